/*
 * Draws and hit-tests a resizable selection frame over the currently selected video window, draws
 * a three-panel calibration bracket, and shows message boxes whose buttons and text come from the
 * language INI. SetP1_P4 moves four line panels, eight square handle panels and PstrN onto the
 * selected player and stores the zoom-adjusted rectangle in DrawWbRec. IsDrawWbRec later reads
 * those same panel positions, turns them into rectangles in one shared coordinate space, and lets
 * ssGetMouseType decide which handle, if any, lies under the mouse; the answer is kept in the
 * MouseTypt field. The MsgFrom* methods parse a "/"-separated MessageBox entry and pick a
 * MsgBox.Show overload by which button labels are present. When Str_StudentAskform is showing, the
 * MsgFromIni2 family and MsgFromToIPCamOpenFaile pass that form along as well.
 */
namespace Veltetec
{
    using Veltetec.oComponent;
    using Veltetec.oComponent.FormEx;
    using Veltetec.oTool;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using AForge.Controls;
    using System.IO;
    using System.Text;
    using System.Linq;
    using System.Threading;
    using AForge.Video;
    using System.Web;
    using System.Net.NetworkInformation;
    using Microsoft.Win32;
    using System.Drawing.Imaging;
    using ThoughtWorks.QRCode.Codec;
    using System.Management;
    using System.Net;
    using OpenCvSharp.Extensions;
    using OpenCvSharp;
    using System.Runtime.CompilerServices;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;
    using System.Net.Http.Headers;
    using System.Net.Http;

    using System.Net.Sockets;
    using NPOI.SS.UserModel;
    using NPOI.Util;
    using System.Runtime;
    using static Microsoft.Win32.SystemEvents;
    using AForge;
    using System.Collections.Concurrent;
    using DrawingImage = System.Drawing.Image;
    using DrawingPoint = System.Drawing.Point;
    using Point = System.Drawing.Point;
    using Size = System.Drawing.Size;
    using System.Runtime.Serialization.Formatters.Binary;
    using static csPublish.HHSDK;
    using Control = System.Windows.Forms.Control;

    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {




        /// <summary>
        /// Does nothing unless every frame panel and PstrN already exists. Otherwise it moves them
        /// onto the selected player, because Controls.Add takes a control away from its old parent.
        /// It stores the zoom-adjusted rectangle in DrawWbRec and lays out the frame in player
        /// pixels: x, y, width and height place the panels as given.
        /// </summary>
        private void SetP1_P4(int x, int y, int width, int height, int lineWidth, Color color_, string MoveType)
        {
            // 检查控件是否已初始化且PstrN不为空
            if (P1 == null || P2 == null || P3 == null || P4 == null || QP1 == null || QP2 == null || QP3 == null || QP4 == null || QP5 == null || QP6 == null || QP7 == null || QP8 == null || PstrN == null)
            {

            }
            else                                                   //如果不为空执行更新操作
            {
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(P1);// 将控件添加到当前显示窗口
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(P2);
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(P3);
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(P4);
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(QP1);
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(QP2);
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(QP3);
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(QP4);
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(QP5);
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(QP6);
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(QP7);
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(QP8);
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(PstrN);

                //计算放大缩小倍数                               
                float VideoZoomP = GetVideoZoomP();



                // The +0.5 followed by the int cast rounds to nearest for positive values.
                // Example: x = 300 with zoom 1.5 gives 300 / 1.5 + 0.5 = 200.5, which becomes 200.
                // Negative results are truncated toward zero instead.
                this.DrawWbRec.X = (int)(x / VideoZoomP + 0.5);

                this.DrawWbRec.Y = (int)(y / VideoZoomP + 0.5);

                this.DrawWbRec.Width = (int)(width / VideoZoomP + 0.5);

                this.DrawWbRec.Height = (int)(height / VideoZoomP + 0.5);




                int PuncturePOSITIONz = 15;   //设置小圆直径

                int PuncturePOSITIONzNumber = 15;

                //小圆直径也缩放
                PuncturePOSITIONz = (int)(PuncturePOSITIONz * VideoZoomP + 0.5);

                PuncturePOSITIONzNumber = (int)(PuncturePOSITIONzNumber * VideoZoomP + 0.5);



                Panel P1_1 = QP1, P2_2 = QP2, P3_3 = QP3, P4_4 = QP4
                   , P5_5 = QP5, P6_6 = QP6, P7_7 = QP7, P8_8 = QP8;
                Size szStop1 = new Size(PuncturePOSITIONz, PuncturePOSITIONzNumber);
                P8_8.Size = P7_7.Size = P6_6.Size = P5_5.Size = P4_4.Size = P3_3.Size = P2_2.Size = P1_1.Size = szStop1;    //设置小圆大小

                // P1 (left) and P3 (right) are vertical bars lineWidth wide and height tall. P2
                // (top) and P4 (bottom) are horizontal bars width long and lineWidth thick.
                this.P1.Width = this.P3.Width = lineWidth;
                this.P1.Height = this.P3.Height = height;
                this.P2.Height = this.P4.Height = lineWidth;
                this.P2.Width = this.P4.Width = width;
                Panel P3_1 = this.P1, P4_2 = this.P2, P5_3 = this.P3, P6_4 = this.P4;
                Color colorSt1;
                // The four line panels and the eight handles below all take the same color_.
                P6_4.BackColor = P5_3.BackColor = colorSt1 = color_;
                P4_2.BackColor = P3_1.BackColor = colorSt1;

                Panel P5_1 = QP1, P6_2 = QP2, P7_3 = QP3, P8_4 = QP4,
                     P9_5 = QP5, P10_6 = QP6, P11_7 = QP7, P12_8 = QP8;
                Color colorSt2;
                P12_8.BackColor = P11_7.BackColor = P10_6.BackColor = P9_5.BackColor = P8_4.BackColor = P7_3.BackColor = P6_2.BackColor = P5_1.BackColor = colorSt2 = color_;

                this.P1.Location = new Point(x, y);
                this.P2.Location = new Point(x, y);// x+距离方框左上角X坐标大小 y+距离方框左上角y坐标大小
                // The right bar starts at x + width and the bottom bar at y + height, so both sit
                // just outside a width × height area anchored at (x, y).
                this.P3.Location = new Point(x + width, y);
                this.P4.Location = new Point(x, y + height);
                // Each handle is centred on a corner or an edge midpoint by subtracting half its
                // size. QP1 goes top-left, QP2 top-centre, QP3 top-right, QP4 right-centre, QP5
                // bottom-right, QP6 bottom-centre, QP7 bottom-left and QP8 left-centre. Example: x
                // = 100, y = 50, width = 200, 23-pixel handles puts QP1 at (89, 39) and QP2 at
                // (189, 39).
                this.QP1.Location = new Point(this.P1.Location.X - this.QP1.Width / 2, this.P1.Location.Y - this.QP1.Height / 2);
                // The vertical offset borrows QP1's height; this only matches because every handle
                // was given the same size above.
                this.QP2.Location = new Point(this.P2.Location.X + this.P2.Width / 2 - this.QP2.Width / 2, this.P1.Location.Y - this.QP1.Height / 2);
                this.QP3.Location = new Point(this.P3.Location.X - this.QP3.Width / 2, this.P3.Location.Y - this.QP3.Height / 2);
                this.QP4.Location = new Point(this.P3.Location.X - this.QP4.Width / 2, this.P3.Location.Y + this.P3.Height / 2 - this.QP4.Height / 2);
                this.QP5.Location = new Point(this.P3.Location.X - this.QP5.Width / 2, this.P3.Location.Y + this.P3.Height - this.QP5.Height / 2);
                this.QP6.Location = new Point(this.P4.Location.X + this.P4.Width / 2 - this.QP6.Width / 2, this.P4.Location.Y - this.QP6.Height / 2);
                this.QP7.Location = new Point(this.P4.Location.X - this.QP7.Width / 2, this.P4.Location.Y - this.QP7.Height / 2);
                this.QP8.Location = new Point(this.P1.Location.X - this.QP8.Width / 2, this.P1.Location.Y + this.P1.Height / 2 - this.QP8.Height / 2);

                // 将所有界面外化控件移到最上方
                this.P1.BringToFront();
                this.P2.BringToFront();
                this.P3.BringToFront();
                this.P4.BringToFront();
                this.QP1.BringToFront();
                this.QP2.BringToFront();
                this.QP3.BringToFront();
                this.QP4.BringToFront();
                this.QP5.BringToFront();
                this.QP6.BringToFront();
                this.QP7.BringToFront();
                this.QP8.BringToFront();
                this.PstrN.BringToFront();

                // Refresh repaints each panel at once instead of waiting for the next paint cycle.
                this.P1.Refresh();
                this.P2.Refresh();
                this.P3.Refresh();
                this.P4.Refresh();
                this.QP1.Refresh();
                this.QP2.Refresh();
                this.QP3.Refresh();
                this.QP4.Refresh();
                this.QP5.Refresh();
                this.QP6.Refresh();
                this.QP7.Refresh();
                this.QP8.Refresh();
                this.PstrN.Refresh();
            } // end else
        } // end SetP1_P4

        private void QP1_MouseEnter(object sender, EventArgs e)
        {
            // Sets the form's cursor, not the handle's own cursor, when the pointer enters QP1.
            this.Cursor = System.Windows.Forms.Cursors.NoMoveHoriz;
        }


        /// <summary>
        /// Returns true only in two cases. The first is when ssGetMouseType classifies the point as
        /// the Left handle (QP8). The second is when no handle matched and the point lies inside
        /// the frame, in which case MouseTypt becomes included. Any other handle leaves its type in
        /// MouseTypt but returns false.
        /// </summary>
        private bool IsDrawWbRec(DrawingPoint mouse1)    //探测是否为推拉光标位置
        {
            bool iReturn = false;
            Rectangle rec1 = this.DrawWbRec;
            // MouseTypt is cleared before classification, so a result from a previous call cannot
            // carry over.
            MouseTypt = MouseTyptE.UnKnow;
            Rectangle cr = new Rectangle(0, 0, 0, 0);
            // GetWindowRect fills the rectangle for the selected window, and RectangleToClient
            // maps it into this form's client space. Only its X and Y are used afterwards.
            GetWindowRect(this.wnds.KoWindows[wnds.SelectedWindowIndex].Handle, ref cr);
            Rectangle newRectangle = this.RectangleToClient(cr);
            int p1X = this.P1.Location.X;
            int p1Y = this.P1.Location.Y;
            // The frame origin adds up the form location, the player's location, the window's
            // offset in the client area and P1's position. This puts it in the same space as
            // mouse1.
            rec1.Location = new System.Drawing.Point(this.Location.X + this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Location.X + newRectangle.X + p1X,
                                                   this.Location.Y + this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Location.Y + newRectangle.Y + p1Y);
            // The size comes from the displayed top and right bars, not from DrawWbRec, which
            // holds zoom-divided values.
            rec1.Width = this.P2.Width;
            rec1.Height = this.P3.Height;
            // This is the same offset without P1. ssGetMouseType adds each handle's own position
            // to it.
            DrawingPoint ssLocation = new System.Drawing.Point(this.Location.X + this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Location.X + newRectangle.X,
                                                                      this.Location.Y + this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Location.Y + newRectangle.Y);
            MouseTypt = ssGetMouseType(mouse1, this.MouseTypt, ssLocation);
            if (MouseTypt == MouseTyptE.Left)  //拖动准备状态
            {
                iReturn = true;
            } else if (MouseTypt == MouseTyptE.UnKnow)
            {
                if (rec1.Contains(mouse1))
                {
                    MouseTypt = MouseTyptE.included;  //拖动中
                    iReturn = true;
                } else
                {
                    MouseTypt = MouseTyptE.UnKnow;
                    iReturn = false;
                }
            }
            return iReturn;
        }

        /// <summary>
        /// Builds one rectangle per handle in the caller's coordinate space and tests them in order
        /// from QP1 to QP8. The first hit wins, so where handles overlap on a small frame, the
        /// lower-numbered handle is reported. Each result is also written to the console.
        /// </summary>
        private MouseTyptE ssGetMouseType(DrawingPoint mouse1, MouseTyptE MouseTypt11, DrawingPoint ssLocation)
        {
            Rectangle rectanglebrot = new Rectangle(ssLocation.X + this.QP1.Location.X, ssLocation.Y + this.QP1.Location.Y, this.QP1.Width, this.QP1.Height);
            Rectangle rectanglebrot2 = new Rectangle(ssLocation.X + this.QP2.Location.X, ssLocation.Y + this.QP2.Location.Y, this.QP2.Width, this.QP2.Height);
            Rectangle rectanglebrot3 = new Rectangle(ssLocation.X + this.QP3.Location.X, ssLocation.Y + this.QP3.Location.Y, this.QP3.Width, this.QP3.Height);
            Rectangle rectanglebrot4 = new Rectangle(ssLocation.X + this.QP4.Location.X, ssLocation.Y + this.QP4.Location.Y, this.QP4.Width, this.QP4.Height);
            Rectangle rectanglebrot5 = new Rectangle(ssLocation.X + this.QP5.Location.X, ssLocation.Y + this.QP5.Location.Y, this.QP5.Width, this.QP5.Height);
            Rectangle rectanglebrot6 = new Rectangle(ssLocation.X + this.QP6.Location.X, ssLocation.Y + this.QP6.Location.Y, this.QP6.Width, this.QP6.Height);
            Rectangle rectanglebrot7 = new Rectangle(ssLocation.X + this.QP7.Location.X, ssLocation.Y + this.QP7.Location.Y, this.QP7.Width, this.QP7.Height);
            Rectangle rectanglebrot8 = new Rectangle(ssLocation.X + this.QP8.Location.X, ssLocation.Y + this.QP8.Location.Y, this.QP8.Width, this.QP8.Height);
            if (rectanglebrot.Contains(mouse1))
            {
                MouseTypt11 = MouseTyptE.LeftTop;
                Console.WriteLine("test111-1=左上侧");
            } else if (rectanglebrot2.Contains(mouse1))
            {
                MouseTypt11 = MouseTyptE.Top;
                Console.WriteLine("test111-1=上侧");
            } else if (rectanglebrot3.Contains(mouse1))
            {
                MouseTypt11 = MouseTyptE.RightTop;
                Console.WriteLine("test111-1=右上侧");
            } else if (rectanglebrot4.Contains(mouse1))
            {
                MouseTypt11 = MouseTyptE.Right;
                Console.WriteLine("test111-1=右侧");
            } else if (rectanglebrot5.Contains(mouse1))
            {
                MouseTypt11 = MouseTyptE.RightBottom;
                Console.WriteLine("test111-1=右下侧");
            } else if (rectanglebrot6.Contains(mouse1))
            {
                MouseTypt11 = MouseTyptE.Bottom;
                Console.WriteLine("test111-1=下侧");
            } else if (rectanglebrot7.Contains(mouse1))
            {
                MouseTypt11 = MouseTyptE.LeftBottom;
                Console.WriteLine("test111-1=左下侧");
            } else if (rectanglebrot8.Contains(mouse1))
            {
                MouseTypt11 = MouseTyptE.Left;
                Console.WriteLine("test111-1=左侧");
            } else
            {
                // Off every handle while a drag is in progress, the current MouseTypt field is
                // kept; IsDrawWbRec, the only caller, has just reset it to UnKnow.
                if (IsDrawWbRecMouse)
                {
                    // While a drag is active, returns whatever MouseTypt holds at this moment, not
                    // a type derived from the point.
                    MouseTypt11 = MouseTypt;
                    Console.WriteLine("test111-1=拖动中");
                } else
                {
                    MouseTypt11 = MouseTyptE.UnKnow;
                    Console.WriteLine("test111-1=没有在矩形边缘位置");
                }

            }
            return MouseTypt11;
        }

        /// <summary>
        /// Does nothing unless all three calibration panels exist. Otherwise it draws a bracket: a
        /// horizontal bar width long at (x, y), with a vertical tick at each end rising above y.
        /// The zoom-divided rectangle is stored in CalibrationRec.
        /// </summary>
        private void SetCalibration_P1(int x, int y, int width, int height, int lineWidth, Color color_, string MoveType)
        {
            if (Calibration_P1 == null || Calibration_P2 == null || Calibration_P3 == null)
            {

            } else                                                   //如果不为空执行更新操作
            {
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(Calibration_P1);// 将控件添加到当前显示窗口
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(Calibration_P2);
                this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Controls.Add(Calibration_P3);

                //计算放大缩小倍数                               
                float VideoZoomP = GetVideoZoomP();

                // Uses the same rounding as DrawWbRec. Example: y = 75 with zoom 1.5 gives 75 /
                // 1.5 + 0.5 = 50.5, which becomes 50.
                this.CalibrationRec.X = (int)(x / VideoZoomP + 0.5);

                this.CalibrationRec.Y = (int)(y / VideoZoomP + 0.5);

                this.CalibrationRec.Width = (int)(width / VideoZoomP + 0.5);

                this.CalibrationRec.Height = (int)(height / VideoZoomP + 0.5);


                int PuncturePOSITIONz = 15;   //设置小圆直径

                int PuncturePOSITIONzNumber = 15;


                //小圆直径也缩放
                PuncturePOSITIONz = (int)(PuncturePOSITIONz * VideoZoomP + 0.5);

                PuncturePOSITIONzNumber = (int)(PuncturePOSITIONzNumber * VideoZoomP + 0.5);

                Panel P1_1 = this.Calibration_P1, P3_3 = this.Calibration_P3;
                // Each tick is lineWidth wide and as tall as the zoom-scaled handle size. Example:
                // 15 * 1.5 rounds to 23 pixels high at zoom 1.5.
                Size szStop1 = new Size(lineWidth, PuncturePOSITIONzNumber);

                P3_3.Size = P1_1.Size = szStop1;

                //横向
                Calibration_P2.Size = new Size(width, lineWidth);



                Panel P3_1 = Calibration_P1;
                Color colorSt1;

                P3_1.BackColor = this.Calibration_P2.BackColor = this.Calibration_P3.BackColor = colorSt1 = color_;

                // Subtracting the tick's height from y makes the tick's bottom edge meet the top
                // of the bar.
                this.Calibration_P1.Location = new Point(x, y - this.Calibration_P1.Height);
                this.Calibration_P2.Location = new Point(x, y);// x+距离方框左上角X坐标大小 y+距离方框左上角y坐标大小
                // The right tick starts at x + width - 1, so its left edge lies on the bar's last
                // pixel column. Example: x = 100 and width = 200 puts it at 299.
                this.Calibration_P3.Location = new Point((x + this.Calibration_P2.Width) - 1, y - this.Calibration_P1.Height);


                // 将所有界面外化控件移到最上方
                this.Calibration_P1.BringToFront();
                this.Calibration_P2.BringToFront();
                this.Calibration_P3.BringToFront();

                this.Calibration_P1.Refresh();
                this.Calibration_P2.Refresh();
                this.Calibration_P3.Refresh();

            } // end else
        } // end SetCalibration_P1









        /// <summary>
        /// Sends an HTTP/1.0 GET without keep-alive, reads the body as UTF-8 and deserializes it as
        /// Work_vmwificfg. Returns true when all of this succeeds. Any exception logs "Error1508"
        /// with the details and returns false; this includes a timeout, an error status, which
        /// GetResponse raises as a WebException, and a JSON parse error.
        /// </summary>
        private bool HttpGetWork_sys(string url_)
        {

            try
            {

                // Both helpers are asked to allow unsafe header parsing, so the framework does not
                // reject a response whose headers break the HTTP grammar.
                bool result = SetAllowUnsafeHeaderParsing20(true);

                int timeout = MAX_SIZE_DEVICE_DESCRIPTION;
                String Url = url_;
                bool resultB = Glabal.SetAllowUnsafeHeaderParsing(true);
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Url);
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                request.KeepAlive = false;
                request.ProtocolVersion = HttpVersion.Version10;
                // HttpWebRequest.Timeout is in milliseconds, so MAX_SIZE_DEVICE_DESCRIPTION is
                // read as a millisecond count here.
                request.Timeout = timeout;
                Encoding encoding = Encoding.UTF8;
                string resultaa;
                using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
                {
                    resultaa = reader.ReadToEnd();
                }


                UtilJson.Work_vmwificfg rssult = JsonConvert.DeserializeObject<UtilJson.Work_vmwificfg>(resultaa);


                return true;

            } catch (Exception ex)
            {
                writeLog("Error1508");
                writeLog(ex.ToString());


                return false;
            }


        }


        private void button1_Click(object sender, EventArgs e)
        {

            // Starts the iperf executable from the application folder in server mode (-s), with a
            // 1000M bandwidth argument and a report every second (-i 1).
            DisplayExeCmd(Application.StartupPath + "\\iperf209win64\\iperf.exe", " -s -b 1000M -i 1");

        }//end end start


        unsafe bool SetWirelessIP(int index, string ip, int flags)
        {
            int hr = 0;




            // Pins the ip string so its address can be taken while the fixed block runs.
            fixed (char* ssID = ip)         // 调用 ssID
            {


                // The pinned pointer's value is cast to int and right-aligned in a 10-character
                // field. int.Parse accepts the leading spaces, so hr gets the same number back.
                string strings = String.Format("{0,10:G}", (int)ssID);


                hr = int.Parse(strings);
                MessageBox.Show((strings + "\r\n" + hr.ToString()));
            }

            return true;


        }




        /// <summary>
        /// MsgBoxForForm对话框一组
        /// </summary>
        /// 
        public int MsgFromIni2(int indexMsgIni)
        {
            // MsgFromIni2_Display is a shared field. Every path ends by overwriting this -1, with
            // either the dialog's result or 0.
            MsgFromIni2_Display = -1;
            try
            {
                // The entry has the form field/middle/yes/no/text. A literal "null" in fields 1 to
                // 3 means that button is absent. Example: "A/null/OK/Cancel/Save?" yields doIndex
                // = null, doYesIndex = "OK" and doNoIndex = "Cancel". A slash inside the text
                // splits it further, and only field 4 is shown.
                string sz = oLang.oReadLangFromIni("MessageBox", indexMsgIni.ToString());
                string[] asz = sz.Split('/');
                string doForm = asz[0];
                string doIndex = asz[1] == "null" ? null : asz[1];           // 空值防护，空时doIndex
                string doYesIndex = asz[2] == "null" ? null : asz[2];
                string doNoIndex = asz[3] == "null" ? null : asz[3];
                string showText = "";
                // Message 134 is the only one that gets CameraSN and a space in front of its text.
                if (indexMsgIni == 134)
                    showText = CameraSN + " " + asz[4];
                else
                    showText = asz[4];

                bool isSendToMS = false;
                // The nested ifs short-circuit, so the form is only checked for disposal when it
                // is not null. The flag is set only if the form is also visible and not in its
                // ToClose stage. When set, the form is passed as an extra argument to MsgBox.Show.
                if (this.Str_StudentAskform != null) if (!this.Str_StudentAskform.IsDisposed) if (Str_StudentAskform.Visible && Str_StudentAskform.WindowStage != WindowStage.ToClose) isSendToMS = true;

                if (isSendToMS)
                {
                    // Picks the overload by which labels are present. With neither middle nor yes
                    // label, a one-button dialog uses the no label. With only the middle label
                    // missing, a two-button dialog is shown. Anything else gets the three-button
                    // form, even when the yes label is null.
                    if (doYesIndex == null && doIndex == null)
                    {
                        MsgFromIni2_Display =
                            MsgBox.Show(this, this.Text, showText, doNoIndex, frame.CurFont, IsImageMode, Str_StudentAskform);
                    } else
                    {
                        if (doIndex == null)
                        {
                            MsgFromIni2_Display =
                                MsgBox.Show(this, this.Text, showText, doYesIndex, doNoIndex, frame.CurFont, IsImageMode, Str_StudentAskform);
                        } else
                        {
                            MsgFromIni2_Display =
                                MsgBox.Show(this, this.Text, showText, doIndex, doYesIndex, doNoIndex, frame.CurFont, IsImageMode, Str_StudentAskform);
                        } // end else
                    } // end else
                } else
                {
                    if (doYesIndex == null && doIndex == null)
                    {
                        MsgFromIni2_Display =
                            MsgBox.Show(this, this.Text, showText, doNoIndex, frame.CurFont, IsImageMode);
                    } else
                    {
                        if (doIndex == null)
                        {
                            MsgFromIni2_Display = MsgBox.Show(this, this.Text, showText, doYesIndex, doNoIndex, frame.CurFont, IsImageMode);

                        } else
                        {
                            MsgFromIni2_Display =
                                MsgBox.Show(this, this.Text, showText, doIndex, doYesIndex, doNoIndex, frame.CurFont, IsImageMode);
                        } // end else
                    } // end else
                }
            } catch (Exception ex)
            {
                // Any failure returns 0, including an entry with fewer than five fields, which
                // throws IndexOutOfRange. If no entry can be read at all, no dialog appears.
                MsgFromIni2_Display = 0;
            }
            return MsgFromIni2_Display;

        }//end MsgFromIni2

        /// <summary>
        /// A call with no arguments after the index binds to the non-params overload above. This
        /// overload differs only by formatting the text before it is shown.
        /// </summary>
        public int MsgFromIni2(int indexMsgIni, params object[] formatArgs) // 带格式化参数的重载方法
        {
            MsgFromIni2_Display = -1;
            try
            {
                string sz = oLang.oReadLangFromIni("MessageBox", indexMsgIni.ToString());
                string[] asz = sz.Split('/');
                string doForm = asz[0];
                string doIndex = asz[1] == "null" ? null : asz[1];
                string doYesIndex = asz[2] == "null" ? null : asz[2];
                string doNoIndex = asz[3] == "null" ? null : asz[3];
                string showText = "";
                if (indexMsgIni == 134)
                    showText = CameraSN + " " + asz[4];
                else
                    showText = asz[4];

                // 如果有参数，则进行格式化
                if (formatArgs != null && formatArgs.Length > 0)
                {
                    // Formatting runs after the CameraSN prefix is added, so braces in the serial
                    // number are also read as format items. Example: "Saved {0} files" with
                    // argument 3 becomes "Saved 3 files". A malformed format string throws, which
                    // is caught and returns 0.
                    showText = string.Format(showText, formatArgs);
                }

                bool isSendToMS = false;
                if (this.Str_StudentAskform != null) if (!this.Str_StudentAskform.IsDisposed) if (Str_StudentAskform.Visible && Str_StudentAskform.WindowStage != WindowStage.ToClose) isSendToMS = true;

                if (isSendToMS)
                {
                    if (doYesIndex == null && doIndex == null)
                    {
                        MsgFromIni2_Display =
                            MsgBox.Show(this, this.Text, showText, doNoIndex, frame.CurFont, IsImageMode, Str_StudentAskform);
                    }
                    else
                    {
                        if (doIndex == null)
                        {
                            MsgFromIni2_Display =
                                MsgBox.Show(this, this.Text, showText, doYesIndex, doNoIndex, frame.CurFont, IsImageMode, Str_StudentAskform);
                        }
                        else
                        {
                            MsgFromIni2_Display =
                                MsgBox.Show(this, this.Text, showText, doIndex, doYesIndex, doNoIndex, frame.CurFont, IsImageMode, Str_StudentAskform);
                        } // end else
                    } // end else
                }
                else
                {
                    if (doYesIndex == null && doIndex == null)
                    {
                        MsgFromIni2_Display =
                            MsgBox.Show(this, this.Text, showText, doNoIndex, frame.CurFont, IsImageMode);
                    }
                    else
                    {
                        if (doIndex == null)
                        {
                            MsgFromIni2_Display = MsgBox.Show(this, this.Text, showText, doYesIndex, doNoIndex, frame.CurFont, IsImageMode);
                        }
                        else
                        {
                            MsgFromIni2_Display =
                                MsgBox.Show(this, this.Text, showText, doIndex, doYesIndex, doNoIndex, frame.CurFont, IsImageMode);
                        } // end else
                    } // end else
                }
            }
            catch (Exception ex)
            {
                // As in the overload above, any failure, from parsing or from formatting, returns
                // 0.
                MsgFromIni2_Display = 0;
            }
            return MsgFromIni2_Display;
        }//end MsgFromIni2

        /// <summary>
        /// Follows MsgFromIni2, but always puts camName and a space in front of the INI text,
        /// whatever the index.
        /// </summary>
        public int MsgFromToIPCamOpenFaile(int indexMsgIni, string camName)
        {
            try
            {
                // The reset happens inside the try block here, so it also comes before any parsing
                // failure.
                MsgFromIni2_Display = -1;
                string sz = oLang.oReadLangFromIni("MessageBox", indexMsgIni.ToString());
                string[] asz = sz.Split('/');
                string doForm = asz[0];
                string doIndex = asz[1] == "null" ? null : asz[1];           // 空值防护，空时doIndex
                string doYesIndex = asz[2] == "null" ? null : asz[2];
                string doNoIndex = asz[3] == "null" ? null : asz[3];
                string showText = camName + " " + asz[4];

                bool isSendToMS = false;
                if (this.Str_StudentAskform != null) if (!this.Str_StudentAskform.IsDisposed) if (Str_StudentAskform.Visible && Str_StudentAskform.WindowStage != WindowStage.ToClose) isSendToMS = true;

                if (isSendToMS)
                {
                    if (doYesIndex == null && doIndex == null)
                    {
                        MsgFromIni2_Display =
                            MsgBox.Show(this, this.Text, showText, doNoIndex, frame.CurFont, IsImageMode, Str_StudentAskform);
                    }
                    else
                    {
                        if (doIndex == null)
                        {
                            MsgFromIni2_Display =
                                MsgBox.Show(this, this.Text, showText, doYesIndex, doNoIndex, frame.CurFont, IsImageMode, Str_StudentAskform);
                        }
                        else
                        {
                            MsgFromIni2_Display =
                                MsgBox.Show(this, this.Text, showText, doIndex, doYesIndex, doNoIndex, frame.CurFont, IsImageMode, Str_StudentAskform);
                        } // end else
                    } // end else
                }
                else
                {
                    if (doYesIndex == null && doIndex == null)
                    {
                        MsgFromIni2_Display =
                            MsgBox.Show(this, this.Text, showText, doNoIndex, frame.CurFont, IsImageMode);
                    }
                    else
                    {
                        if (doIndex == null)
                        {
                            MsgFromIni2_Display = MsgBox.Show(this, this.Text, showText, doYesIndex, doNoIndex, frame.CurFont, IsImageMode);

                        }
                        else
                        {
                            MsgFromIni2_Display =
                                MsgBox.Show(this, this.Text, showText, doIndex, doYesIndex, doNoIndex, frame.CurFont, IsImageMode);
                        } // end else
                    } // end else
                }
            }
            catch (Exception ex)
            {
                MsgFromIni2_Display = 0;
            }
            return MsgFromIni2_Display;
        }



        //ip消息框

        public int MsgFromToIPid(int indexMsgIni, string psziPadName, string WifiCameSSID)
        {

            // Has no try block, so a malformed entry or a null argument throws to the caller and
            // does not return 0. The dialog is never routed to Str_StudentAskform.
            string sz = oLang.oReadLangFromIni("MessageBox", indexMsgIni.ToString());
            string[] asz = sz.Split('/');
            string doForm = asz[0];
            string doIndex = asz[1] == "null" ? null : asz[1];           // 空值防护，空时doIndex
            string doYesIndex = asz[2] == "null" ? null : asz[2];
            string doNoIndex = asz[3] == "null" ? null : asz[3];
            string showText = asz[4];
            System.Drawing.Font serifFont11 = new Font(doForm, this.Font.Size, this.Font.Style);


            string sttestaaa1 = oLang.oReadLangFromIni("blackListform", "Text_Msg3");
            string sttestaaa2 = oLang.oReadLangFromIni("blackListform", "Text_Msg4");

            // Replaces the INI text completely with Text_Msg3, the pad name in brackets,
            // Text_Msg4, and the SSID in brackets followed by "?".
            showText = sttestaaa1.ToString() + "[" + psziPadName.ToString() + "]" + sttestaaa2.ToString() + "[" + WifiCameSSID.ToString() + "]" + "?";

            // Always uses the two-button overload with the yes and no labels, whatever field 1
            // holds.
            return Veltetec.oComponent.FormEx.MsgBox.Show(this, this.Text, showText, doYesIndex, doNoIndex, frame.CurFont, IsImageMode);
        }

        public int MsgFromToWhiteList(int indexMsgIni, string psziPadID)
        {

            // As in MsgFromToIPid, nothing is caught here, so a short entry throws to the caller.
            string sz = oLang.oReadLangFromIni("MessageBox", indexMsgIni.ToString());
            string[] asz = sz.Split('/');
            string doForm = asz[0];
            string doIndex = asz[1] == "null" ? null : asz[1];           // 空值防护，空时doIndex
            string doYesIndex = asz[2] == "null" ? null : asz[2];
            string doNoIndex = asz[3] == "null" ? null : asz[3];
            string showText = asz[4];
            System.Drawing.Font serifFont11 = new Font(doForm, this.Font.Size, this.Font.Style);


            string sttestaaa11 = oLang.oReadLangFromIni("blackListform", "Text_Msg1");



            // The message is the pad ID followed directly by Text_Msg1, with no separator.
            showText = psziPadID + sttestaaa11.ToString();




            return Veltetec.oComponent.FormEx.MsgBox.Show(this, this.Text, showText, doYesIndex, doNoIndex, frame.CurFont, IsImageMode);


        }
        //移入

        public int MsgFromToBlackList(int indexMsgIni, string psziPadID)
        {

            // Works like MsgFromToWhiteList but uses Text_Msg2. It also always shows the
            // two-button dialog, and an error is thrown to the caller.
            string sz = oLang.oReadLangFromIni("MessageBox", indexMsgIni.ToString());
            string[] asz = sz.Split('/');
            string doForm = asz[0];
            string doIndex = asz[1] == "null" ? null : asz[1];           // 空值防护，空时doIndex
            string doYesIndex = asz[2] == "null" ? null : asz[2];
            string doNoIndex = asz[3] == "null" ? null : asz[3];
            string showText = asz[4];
            System.Drawing.Font serifFont11 = new Font(doForm, this.Font.Size, this.Font.Style);


            string sttestaaa11 = oLang.oReadLangFromIni("blackListform", "Text_Msg2");



            // The pad ID is joined directly to Text_Msg2, with no separator between them.
            showText = psziPadID + sttestaaa11.ToString();


            return Veltetec.oComponent.FormEx.MsgBox.Show(this, this.Text, showText, doYesIndex, doNoIndex, frame.CurFont, IsImageMode);


        }


        private void videoParam_Load(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Reads the camera selected in the frame first, so its current preview resolution can
            // be reselected after the list is rebuilt.
            CamUi cam = frame.SelectedCam;
            // Clearing first keeps the six resolutions from piling up when the button is clicked
            // again.
            this.videoParam.CbPreviewRes.Items.Clear();
            this.videoParam.CbPreviewRes.Items.Add("640×320");
            this.videoParam.CbPreviewRes.Items.Add("800×600");

            this.videoParam.CbPreviewRes.Items.Add("1024×768");
            this.videoParam.CbPreviewRes.Items.Add("1280×720");
            this.videoParam.CbPreviewRes.Items.Add("1280×960");

            this.videoParam.CbPreviewRes.Items.Add("2592×1944");
            // An item is selected only if cam.PreviewRes equals one of these strings exactly,
            // including the "×" sign.
            this.videoParam.CbPreviewRes.SelectedItem = cam.PreviewRes;
        }

        private void tbResult_KeyPress(object sender, KeyPressEventArgs e)
        {
        }


        private void panelEx1_Paint(object sender, PaintEventArgs e)
        {
            // 绘制边框
            ControlPaint.DrawBorder(e.Graphics, panelEx1.ClientRectangle,
                Color.CadetBlue, 1, ButtonBorderStyle.None,
                Color.CadetBlue, 1, ButtonBorderStyle.None,
                Color.CadetBlue, 1, ButtonBorderStyle.None,
                Color.CadetBlue, 1, ButtonBorderStyle.Solid);
        }

        private void DocCkRemoveBackground_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void TabPicMes_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

    }
}
