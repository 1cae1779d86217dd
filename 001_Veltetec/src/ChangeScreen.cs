/*
 * Finds a top-level window by its exact title and either sends it a custom message or reads every
 * item string from a ComboBox-class control found beneath it. SendMsgToConnect throws when the
 * window is absent, whereas ClientList then returns an empty array. The combo search checks direct
 * children first, then the children of every descendant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace Veltetec
{
    class ChangeScreen
    {

        // 常量量结束进程
        const int WM_CLOSE = 0x0010;
        const int CB_GETLBTEXT = 0x0148; // 消息码
        const int CB_GETLBTEXTLEN = 0x0149;
        /// <summary>
        /// Falls in the WM_APP range, so its meaning is defined by the receiving window.
        /// </summary>
        const int CUSTOM_MESSAGE = 0x8078; // --上位机委托点击【搜索】按钮

        public string[] ClientList
        {
            // Each read repeats the window lookup and item scan, so callers see current items.
            get { return GetControlText(projectName, controlName); }
        }

        [DllImport("User32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        // 查找窗口句柄
        [DllImport("User32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        // 返回其指定类名和窗口名的窗口的句柄
        [DllImport("user32.dll", SetLastError = true)]
        static extern public IntPtr FindWindowEx(IntPtr hwndParent, uint hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern public IntPtr SendMessage(IntPtr hwnd, uint wMsg, int wParam, StringBuilder lParam);

        // 枚举一个窗口的子窗口, 由应用程序定义的回调函数用来接收父窗口的子窗口的句柄
        [DllImport("user32.dll")]
        public static extern IntPtr EnumChildWindows(IntPtr hWndParent, CallBack lpfn, Int32 lParam);
        public delegate bool CallBack(IntPtr hwnd, int lParam);

        string projectName = "viiShare"; //  上位机程序窗口名
        string controlName = "comboBox"; // 下拉框

        /// <summary>
        /// 点击 搜索 按钮 : UI界面过滤
        /// </summary>
        /// <returns></returns>
        public bool SendMsgToConnect()
        {
            bool flag = false;
            // A null class name makes the match depend on the title alone.
            IntPtr hwnd = FindWindow(null, projectName); //  上位机程序窗口名
            if (hwnd == IntPtr.Zero)
            {
                throw new Exception("Start program first！");
            }
            // The reply is ignored; the zero-handle case has already thrown.
            IntPtr result = SendMessage(hwnd, CUSTOM_MESSAGE, IntPtr.Zero, IntPtr.Zero);
            // Always true at this point.
            flag = hwnd != IntPtr.Zero ? true : false;
            return flag;
        }

        #region 指定下拉框获取内容 : 暂用
        private IntPtr FindWindowEx(IntPtr hwnd, string controlclassname, string controlname, bool bFindChild)
        {
            IntPtr iResult = IntPtr.Zero;
            // A zero after-handle starts the search at the first child.
            iResult = FindWindowEx(hwnd, 0, controlclassname, controlname);

            if (iResult != IntPtr.Zero) return iResult; // 说明找到父句柄了
            else if (!bFindChild) return iResult; // 说明不找子句柄	

            // The callback runs for every descendant and returns false at the first hit, which
            // stops enumeration; the captured iResult carries that hit out.
            IntPtr ichild = EnumChildWindows(hwnd, (h, l) =>
            {
                IntPtr iResult1 = FindWindowEx(h, 0, controlclassname, controlname);
                if (iResult1 == IntPtr.Zero) return true; //能在我们枚举的第一层中“父句柄子句柄”都找到的
                iResult = iResult1;
                return false;
            }, 0);

            return iResult;
        }
        private string[] GetControlText(string windowName, string controlclassname)
        {
            List<string> clientList = new List<string>();
            IntPtr hwnd = FindWindow(null, windowName);
            if (hwnd != IntPtr.Zero)
            {
                IntPtr hComboBox = FindWindowEx(hwnd, "ComboBox", String.Empty, true);
                if (hComboBox != IntPtr.Zero)
                {
                    int i = 0;
                    do
                    {
                        // For an index past the last item the length is negative, so Math.Max
                        // keeps capacity at least 1, and +1 leaves room for the terminator (item
                        // "COM3": 4, capacity 5).
                        int textLen = SendMessage(hComboBox, CB_GETLBTEXTLEN, (IntPtr)i, IntPtr.Zero).ToInt32();
                        StringBuilder str_select = new StringBuilder(Math.Max(textLen, 0) + 1);
                        SendMessage(hComboBox, CB_GETLBTEXT, i, str_select);
                        // An empty string marks the end of the list, so an empty item also ends it
                        // early.
                        if (string.IsNullOrEmpty(str_select.ToString()))
                        {
                            break;
                        }
                        clientList.Add(str_select.ToString());
                        ++i;

                    } while (true);
                }
            }
            return clientList.ToArray();
        }

        #endregion
    }
}
