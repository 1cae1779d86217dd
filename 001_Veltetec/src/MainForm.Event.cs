/*
 * Switches the drawing controls into measurement modes from a measurement pop-up, and prepares the
 * screen-capture and screen-sharing dialogs. Each measurement click handler flips its own flag
 * around ssIsSetingInit, then either goes back to dragging through DocfulldrawTool2BtDrag_Click or
 * sets an entity type on MultipleScreen or on every KoWindows control, and finally closes
 * measureform. RecorScreenMouseFormInit copies the primary screen into a bitmap sized by a
 * device-capability ratio and uses it as a form background, which that form's FormClosing handler
 * disposes along with the file at filepathLoadImage. ScreenCommunicateInit starts viiShare if it
 * is not running, polls ChangeScreen for clients and fills a combo box; picking an entry writes it
 * to viiShare.ini, and the button handler asks ChangeScreen to connect and swaps its caption.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;

using AxKoDrawLib;
using KoDrawLib;

using Veltetec;
using AForge.Video;

namespace Veltetec
{
    partial class MainForm
    {
        #region -Tool--------------------------------------
        /// <summary>
        /// Toggles the entity-91 measurement tool. A first click (flag false) turns it on and arms
        /// the drawing control; a second click (flag true) turns it off and returns to drag mode.
        /// </summary>
        private void measureformbtetCalc4PtAngle2_Click(object sender, EventArgs e)
        {
            // The flag is saved before ssIsSetingInit and restored after it, so the toggle starts
            // from the value the click found, whatever that call does to it.
            bool ssIsbtetCalc4PtAngle2Temp;
            ssIsbtetCalc4PtAngle2Temp = ssIsbtetCalc4PtAngle2;
            ssIsSetingInit();
            ssIsbtetCalc4PtAngle2 = ssIsbtetCalc4PtAngle2Temp;
            // Example: the flag is true on entry, so it is saved as true, restored to true and
            // flipped to false, and the off branch runs.
            ssIsbtetCalc4PtAngle2 = !ssIsbtetCalc4PtAngle2;
            if (!ssIsbtetCalc4PtAngle2)
            {
                // Turning off reuses the drag button's click handler, with the button's window
                // handle as sender and null event args, and then runs ssIsSetingInit again.
                DocfulldrawTool2BtDrag_Click(this.btDrag.Handle, null);
                ssIsSetingInit();
            }
            else
            {
                // The MultipleScreen control is used when the selected window's video player is
                // visible or the screen count is not 1; otherwise each KoWindows control is set up
                // instead.
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible || wnds.ScreenNumber != 1)
                {
                    // The working mode is changed only when it is not already 4, so a control that
                    // is already in that mode gets no extra call.
                    if (MultipleScreen.KoGetWorkingMode() != 4)
                        MultipleScreen.KoSetWorkingMode(4);
                    // MainForm_Activated is called only in Doc mode and only while this form is
                    // shown.
                    if (frame.AppMode == AppMode.Doc && this.Visible)
                    {
                        MainForm_Activated();
                    }
                    // Mouse state and function mode are both set to 0 before the entity type,
                    // which is what this handler sets specifically.
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoSetFunctionMode(0);
                    MultipleScreen.KoSetEntityType(91);
                }
                else
                {
                    // Every KoWindows control gets the same function mode and entity type, so all
                    // windows stay in step.
                    foreach (AxKoDraw kw in wnds.KoWindows)
                    {
                        kw.KoSetFunctionMode(0);
                        kw.KoSetEntityType(91);
                    }
                }
                // The pop-up is closed only if it exists and has not been disposed, because
                // calling Close on a disposed form throws.
                if (measureform != null)
                    if (!measureform.IsDisposed)
                        measureform.Close();
            }

        }
        /// <summary>
        /// Same toggle as the entity-91 tool, for ssIsbtetCalc3PtVertical: restore the flag around
        /// ssIsSetingInit, flip it, then go back to drag mode or arm entity type 83.
        /// </summary>
        private void measureformbtetCalc3PtVertical_Click(object sender, EventArgs e)
        {
            bool ssIsbtetCalc3PtVertical1 = ssIsbtetCalc3PtVertical;
            ssIsSetingInit();
            ssIsbtetCalc3PtVertical = ssIsbtetCalc3PtVertical1;
            ssIsbtetCalc3PtVertical = !ssIsbtetCalc3PtVertical;
            if (!ssIsbtetCalc3PtVertical)
            {
                DocfulldrawTool2BtDrag_Click(this.btDrag.Handle, null);
                ssIsSetingInit();
            }
            else
            {
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible || wnds.ScreenNumber != 1)
                {
                    if (MultipleScreen.KoGetWorkingMode() != 4)
                        MultipleScreen.KoSetWorkingMode(4);
                    if (frame.AppMode == AppMode.Doc && this.Visible)
                    {
                        MainForm_Activated();
                    }
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoSetFunctionMode(0);
                    // Entity type 83 is the only value that sets this handler apart from the other
                    // measurement toggles.
                    MultipleScreen.KoSetEntityType(83);
                }
                else
                {
                    foreach (AxKoDraw kw in wnds.KoWindows)
                    {
                        kw.KoSetFunctionMode(0);
                        kw.KoSetEntityType(83);
                    }
                }
                if (measureform != null)
                    if (!measureform.IsDisposed)
                        measureform.Close();
            }

        }
        /// <summary>
        /// Toggles ssIsbtetCalcPie the same way. When the flag turns on, entity type 52 goes to
        /// MultipleScreen or to every KoWindows control, and then the pop-up is closed.
        /// </summary>
        private void measureformbtetCalcPie_Click(object sender, EventArgs e)
        {
            bool ssIsbtetCalcPie1;
            ssIsbtetCalcPie1 = ssIsbtetCalcPie;
            ssIsSetingInit();
            ssIsbtetCalcPie = ssIsbtetCalcPie1;
            ssIsbtetCalcPie = !ssIsbtetCalcPie;
            if (!ssIsbtetCalcPie)
            {
                DocfulldrawTool2BtDrag_Click(this.btDrag.Handle, null);
                ssIsSetingInit();
            }
            else
            {
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible || wnds.ScreenNumber != 1)
                {
                    if (MultipleScreen.KoGetWorkingMode() != 4)
                        MultipleScreen.KoSetWorkingMode(4);
                    if (frame.AppMode == AppMode.Doc && this.Visible)
                    {
                        MainForm_Activated();
                    }
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoSetFunctionMode(0);
                    MultipleScreen.KoSetEntityType(52);
                }
                else
                {
                    foreach (AxKoDraw kw in wnds.KoWindows)
                    {
                        kw.KoSetFunctionMode(0);
                        kw.KoSetEntityType(52);
                    }
                }
                if (measureform != null)
                    if (!measureform.IsDisposed)
                        measureform.Close();
            }

        }
        /// <summary>
        /// Toggles ssIsbtetCalcPolygon the same way and arms entity type 53 when it turns on.
        /// </summary>
        private void measureformbtetCalcPolygon_Click(object sender, EventArgs e)
        {
            bool ssIsbtetCalcPolygon1;
            ssIsbtetCalcPolygon1 = ssIsbtetCalcPolygon;
            ssIsSetingInit();
            ssIsbtetCalcPolygon = ssIsbtetCalcPolygon1;
            ssIsbtetCalcPolygon = !ssIsbtetCalcPolygon;
            if (!ssIsbtetCalcPolygon)
            {
                DocfulldrawTool2BtDrag_Click(this.btDrag.Handle, null);
                ssIsSetingInit();
            }
            else
            {
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible || wnds.ScreenNumber != 1)
                {
                    if (MultipleScreen.KoGetWorkingMode() != 4)
                        MultipleScreen.KoSetWorkingMode(4);
                    if (frame.AppMode == AppMode.Doc && this.Visible)
                    {
                        MainForm_Activated();
                    }
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoSetFunctionMode(0);
                    MultipleScreen.KoSetEntityType(53);
                }
                else
                {
                    foreach (AxKoDraw kw in wnds.KoWindows)
                    {
                        kw.KoSetFunctionMode(0);
                        kw.KoSetEntityType(53);
                    }
                }
                if (measureform != null)
                    if (!measureform.IsDisposed)
                        measureform.Close();
            }

        }
        /// <summary>
        /// Toggles ssIsbtetCalcRectangle the same way and arms entity type 49 when it turns on.
        /// </summary>
        private void measureformbtetCalcRectangle_Click(object sender, EventArgs e)
        {
            bool ssIsbtetCalcRectangle1;
            ssIsbtetCalcRectangle1 = ssIsbtetCalcRectangle;
            ssIsSetingInit();
            ssIsbtetCalcRectangle = ssIsbtetCalcRectangle1;
            ssIsbtetCalcRectangle = !ssIsbtetCalcRectangle;
            if (!ssIsbtetCalcRectangle)
            {
                DocfulldrawTool2BtDrag_Click(this.btDrag.Handle, null);
                ssIsSetingInit();
            }
            else
            {
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible || wnds.ScreenNumber != 1)
                {
                    if (MultipleScreen.KoGetWorkingMode() != 4)
                        MultipleScreen.KoSetWorkingMode(4);
                    if (frame.AppMode == AppMode.Doc && this.Visible)
                    {
                        MainForm_Activated();
                    }
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoSetFunctionMode(0);
                    MultipleScreen.KoSetEntityType(49);
                }
                else
                {
                    foreach (AxKoDraw kw in wnds.KoWindows)
                    {
                        kw.KoSetFunctionMode(0);
                        kw.KoSetEntityType(49);
                    }
                }
                if (measureform != null)
                    if (!measureform.IsDisposed)
                        measureform.Close();
            }

        }
        /// <summary>
        /// Toggles ssIsbtetCalcFold the same way and arms entity type 54 when it turns on.
        /// </summary>
        private void measureformbtetCalcFold_Click(object sender, EventArgs e)
        {
            bool ssIsbtetCalcFold1;
            ssIsbtetCalcFold1 = ssIsbtetCalcFold;
            ssIsSetingInit();
            ssIsbtetCalcFold = ssIsbtetCalcFold1;
            ssIsbtetCalcFold = !ssIsbtetCalcFold;
            if (!ssIsbtetCalcFold)
            {
                DocfulldrawTool2BtDrag_Click(this.btDrag.Handle, null);
                ssIsSetingInit();
            }
            else
            {
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible || wnds.ScreenNumber != 1)
                {
                    if (MultipleScreen.KoGetWorkingMode() != 4)
                        MultipleScreen.KoSetWorkingMode(4);
                    if (frame.AppMode == AppMode.Doc && this.Visible)
                    {
                        MainForm_Activated();
                    }
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoSetFunctionMode(0);
                    MultipleScreen.KoSetEntityType(54);
                }
                else
                {
                    foreach (AxKoDraw kw in wnds.KoWindows)
                    {
                        kw.KoSetFunctionMode(0);
                        kw.KoSetEntityType(54);
                    }
                }
                if (measureform != null)
                    if (!measureform.IsDisposed)
                        measureform.Close();
            }

        }
        /// <summary>
        /// Toggles ssIsbtetCalcParallelDist2 the same way and arms entity type 90 when it turns on.
        /// </summary>
        private void measureformbtetCalcParallelDist2_Click(object sender, EventArgs e)
        {
            bool ssIsbtetCalcParallelDist21 = ssIsbtetCalcParallelDist2;
            ssIsSetingInit();
            ssIsbtetCalcParallelDist2 = ssIsbtetCalcParallelDist21;
            ssIsbtetCalcParallelDist2 = !ssIsbtetCalcParallelDist2;
            if (!ssIsbtetCalcParallelDist2)
            {
                DocfulldrawTool2BtDrag_Click(this.btDrag.Handle, null);
                ssIsSetingInit();
            }
            else
            {
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible || wnds.ScreenNumber != 1)
                {
                    if (MultipleScreen.KoGetWorkingMode() != 4)
                        MultipleScreen.KoSetWorkingMode(4);
                    if (frame.AppMode == AppMode.Doc && this.Visible)
                    {
                        MainForm_Activated();
                    }
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoSetFunctionMode(0);
                    MultipleScreen.KoSetEntityType(90);
                }
                else
                {
                    foreach (AxKoDraw kw in wnds.KoWindows)
                    {
                        kw.KoSetFunctionMode(0);
                        kw.KoSetEntityType(90);
                    }
                }
                if (measureform != null)
                    if (!measureform.IsDisposed)
                        measureform.Close();
            }

        }
        /// <summary>
        /// Toggles ssIsbtetCalcParallelDist the same way and arms entity type 59 when it turns on.
        /// </summary>
        private void measureformbtetCalcParallelDist_Click(object sender, EventArgs e)
        {
            bool ssIsbtetCalcParallelDist1;
            ssIsbtetCalcParallelDist1 = ssIsbtetCalcParallelDist;
            ssIsSetingInit();
            ssIsbtetCalcParallelDist = ssIsbtetCalcParallelDist1;
            ssIsbtetCalcParallelDist = !ssIsbtetCalcParallelDist;
            if (!ssIsbtetCalcParallelDist)
            {
                DocfulldrawTool2BtDrag_Click(this.btDrag.Handle, null);
                ssIsSetingInit();
            }
            else
            {
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible || wnds.ScreenNumber != 1)
                {
                    if (MultipleScreen.KoGetWorkingMode() != 4)
                        MultipleScreen.KoSetWorkingMode(4);
                    if (frame.AppMode == AppMode.Doc && this.Visible)
                    {
                        MainForm_Activated();
                    }
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoSetFunctionMode(0);
                    MultipleScreen.KoSetEntityType(59);
                }
                else
                {
                    foreach (AxKoDraw kw in wnds.KoWindows)
                    {
                        kw.KoSetFunctionMode(0);
                        kw.KoSetEntityType(59);
                    }
                }
                if (measureform != null)
                    if (!measureform.IsDisposed)
                        measureform.Close();
            }

        }
        /// <summary>
        /// Toggles ssIsbtetCalcLine the same way and arms entity type 48 when it turns on.
        /// </summary>
        private void measureformbtetCalcLine_Click(object sender, EventArgs e)
        {
            bool ssIsbtetCalcLine1;
            ssIsbtetCalcLine1 = ssIsbtetCalcLine;
            ssIsSetingInit();
            ssIsbtetCalcLine = ssIsbtetCalcLine1;
            ssIsbtetCalcLine = !ssIsbtetCalcLine;
            if (!ssIsbtetCalcLine)
            {
                DocfulldrawTool2BtDrag_Click(this.btDrag.Handle, null);
                ssIsSetingInit();
            }
            else
            {
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible || wnds.ScreenNumber != 1)
                {
                    if (MultipleScreen.KoGetWorkingMode() != 4)
                        MultipleScreen.KoSetWorkingMode(4);
                    if (frame.AppMode == AppMode.Doc && this.Visible)
                    {
                        MainForm_Activated();
                    }
                    MultipleScreen.KoSetMouseState(0);
                    MultipleScreen.KoSetFunctionMode(0);
                    MultipleScreen.KoSetEntityType(48);
                }
                else
                {
                    foreach (AxKoDraw kw in wnds.KoWindows)
                    {
                        kw.KoSetFunctionMode(0);
                        kw.KoSetEntityType(48);
                    }
                }
                if (measureform != null)
                    if (!measureform.IsDisposed)
                        measureform.Close();
            }

        }
        /// <summary>
        /// Closes the measurement pop-up as soon as it loses activation, with the same existence
        /// and disposal guard the tool handlers use.
        /// </summary>
        private void measureform_Deactivate(object sender, EventArgs e)
        {
            if (measureform != null)
                if (!measureform.IsDisposed)
                    measureform.Close();
        }
        #endregion
        #region -Tool - Func----------------------------------------------
        public void RecordScreenFormInit()
        {
        }
        /// <summary>
        /// Fills RecorScreenMouselform's background with a snapshot of the whole primary screen,
        /// taken at the scaled pixel size, and sets the form's font from frame.CurFont.
        /// </summary>
        public void RecorScreenMouseFormInit()
        {
            RecorScreenMouselform.Font = frame.CurFont;
            Rectangle srect = new Rectangle();
            srect.X = 0;
            srect.Y = 0;
            srect.Width = Screen.PrimaryScreen.Bounds.Width;
            srect.Height = Screen.PrimaryScreen.Bounds.Height;
            // The handler is removed before it is added, so calling this init more than once still
            // leaves one FormClosing subscription.
            RecorScreenMouselform.FormClosing -= RecorScreenMouselForm_FormClosing;
            RecorScreenMouselform.FormClosing += RecorScreenMouselForm_FormClosing;
            #region 软件整体放大时，需要调整
            // The width factor is the ratio of two GetDeviceCaps values read from the screen DC,
            // and each GetDC is paired with a ReleaseDC.
            IntPtr scrdc = GetDC(IntPtr.Zero);
            int _w = GetDeviceCaps(scrdc, 118);
            int _h = GetDeviceCaps(scrdc, 8);
            float _xRatealp = (float)GetDeviceCaps(scrdc, 118) / (float)GetDeviceCaps(scrdc, 8);
            ReleaseDC(IntPtr.Zero, scrdc);

            scrdc = GetDC(IntPtr.Zero);
            // The height factor is computed the same way from a second pair of capability indices,
            // using a freshly acquired screen DC.
            float _yRatealp = (float)GetDeviceCaps(scrdc, 117) / (float)GetDeviceCaps(scrdc, 10);
            ReleaseDC(IntPtr.Zero, scrdc);

            //全屏：
            int _h2, _w2;
            // Example: with a factor of 1.25, primary bounds of 1536 by 864 become a capture of
            // 1920 by 1080. The casts truncate any fraction.
            _w2 = srect.Width = (int)(srect.Width * _xRatealp);
            _h2 = srect.Height = (int)(srect.Height * _yRatealp);
            #endregion

            // The bitmap has exactly the scaled size, so the BitBlt rectangle starting at 0,0
            // fills it completely.
            Bitmap MyImage = new Bitmap(_w2, _h2);
            using (Graphics g = Graphics.FromImage(MyImage))
            {
                // A Graphics created from a zero window handle gives the screen's device context
                // as the BitBlt source, and the bitmap's own context is the destination.
                Graphics g1 = Graphics.FromHwnd(IntPtr.Zero);
                IntPtr dc1 = g1.GetHdc();
                IntPtr dc2 = g.GetHdc();
                int retval = BitBlt(dc2, srect.X, srect.Y, srect.Width, srect.Height, dc1, srect.X, srect.Y, 0x40CC0020);
                // Both HDCs are released before the image is cloned, so the bitmap is not still
                // held by GDI when it is copied.
                g.ReleaseHdc();
                g1.ReleaseHdc();
                // The form gets a clone, so disposing MyImage right after does not affect the
                // background. The form's closing handler disposes the clone.
                RecorScreenMouselform.BackgroundImage = (Bitmap)MyImage.Clone();
                MyImage.Dispose();

            }
        }
        /// <summary>
        /// Win32 imports used to read the screen's device capabilities for the scale factors.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr ptr);
        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        /// <summary>
        /// On close, the form releases the snapshot bitmap and removes the file at
        /// filepathLoadImage, but only when that file exists.
        /// </summary>
        private void RecorScreenMouselForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            RecorScreenMouselform.BackgroundImage.Dispose();
            if (File.Exists(filepathLoadImage))
            {
                File.Delete(filepathLoadImage);
            }
        }
        /// <summary>
        /// Prepares the screen-sharing dialog. It sets the button caption from the connection
        /// state, makes sure viiShare is running, waits for ChangeScreen to report clients, and
        /// lists them in the combo box.
        /// </summary>
        public void ScreenCommunicateInit()
        {

            // The caption shows the action the button will take: the disconnect caption while
            // AlreadyConnetScreen is true, the connect caption otherwise.
            if (AlreadyConnetScreen)
                sc.btnBigScreenOK.Text = "断开";
            else
                sc.btnBigScreenOK.Text = "连接";
            string[] clientList = null;
            sc.btnBigScreenOK.Click -= btnBigScreenOK_Click;
            sc.btnBigScreenOK.Click += btnBigScreenOK_Click;
            sc.cbScreenComminte.SelectedIndexChanged += cbScreenComminte_SelectedIndexChanged;

            // If no process named viiShare is found, ViiShare.exe from the startup folder is
            // launched with the /hide argument, followed by a 500 ms pause before ChangeScreen is
            // created.
            Process[] pro = Process.GetProcessesByName("viiShare");
            if (pro.Length == 0)
            {
                ProcessStartInfo start = new ProcessStartInfo();
                start.FileName = Application.StartupPath + @"\viiShare\ViiShare.exe";
                start.Arguments = " /hide";
                Process.Start(start);
                Thread.Sleep(500);
            }

            // A new ChangeScreen is created on every call, and the click handler later uses this
            // same instance through cs.
            cs = new ChangeScreen();

            clientList = cs.ClientList;
            int i = 0;
            // Polls until a client appears. Each pass sleeps MAX_PULL_ADDR_NUM milliseconds and
            // reads again, and the pass on which i equals MAX_PULL_ADDR_NUM gives up. That means
            // at most MAX_PULL_ADDR_NUM + 1 sleeps in all.
            while (clientList.Length == 0)
            {
                Thread.Sleep(MAX_PULL_ADDR_NUM);
                clientList = cs.ClientList;
                if (i == MAX_PULL_ADDR_NUM)
                {
                    // On timeout the user is told to start the client, the first viiShare process
                    // found is killed, and the method returns with the combo box left unfilled.
                    MessageBox.Show("请开启客户端！");
                    Process[] aps = Process.GetProcessesByName("viiShare");
                    if (aps.Length != 0)
                    {
                        aps[0].Kill();
                    }

                    return;
                }
                i++;

            }
            // Each reported client string is added in the order ChangeScreen returns it.
            for (int j = 0; j < clientList.Length; j++)
            {
                sc.cbScreenComminte.Items.Add(clientList[j]);
            }
            // Setting index 0 raises SelectedIndexChanged, so the first client is written to
            // viiShare.ini without any user choice.
            sc.cbScreenComminte.SelectedIndex = 0;

        }
        /// <summary>
        /// Asks ChangeScreen to connect. The caption flips only when SendMsgToConnect returns true;
        /// on failure a message is shown, the state is set to not connected, and the caption is
        /// left as it was.
        /// </summary>
        private void btnBigScreenOK_Click(object sender, EventArgs e)
        {
            if (cs.SendMsgToConnect())
            { AlreadyConnetScreen = true; }
            else
            {
                MessageBox.Show("投屏系统未启动"); AlreadyConnetScreen = false;//判断未连接 或软件启动时为断开连接
                return;
            }

            // The caption text itself holds the toggle state, so it swaps between the connect and
            // disconnect strings on each successful click.
            if (sc.btnBigScreenOK.Text == "连接")
            {
                sc.btnBigScreenOK.Text = "断开";

            }
            else
            {
                sc.btnBigScreenOK.Text = "连接";
            }
        }
        /// <summary>
        /// Writes the last '-'-separated part of the selected text, trimmed, as Win8Server in the
        /// SERVER section of viiShare.ini. Example: "room A - host7" splits into two parts and
        /// "host7" is stored; text with no '-' is stored whole.
        /// </summary>
        private void cbScreenComminte_SelectedIndexChanged(object sender, EventArgs e)
        {
            string[] strArray = sc.cbScreenComminte.Text.Split('-');
            string filepath = Application.StartupPath + @"\viiShare\viiShare.ini";
            oLang.WritePrivateProfileString("SERVER", "Win8Server", strArray[strArray.Length - 1].Trim(), filepath);

        }
        #endregion
    }
}
