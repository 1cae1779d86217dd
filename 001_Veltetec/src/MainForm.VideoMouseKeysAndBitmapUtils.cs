/*
 * Extends MainForm with text-encoding helpers, a plain-text ID blacklist, snapshot and
 * pause-preview key handling, mouse drag and click handling for the single visible video player,
 * double-click filtering, a periodic file-list refresh, and bitmap, screen-capture and
 * white-balance routines. The drag path shares state across calls: MouseDown records the press
 * point in mouseOff and sets leftFlag, MouseMove turns the pointer offset into a pending location
 * in ddd_left and ddd_top, and MouseUp either handles a click or applies that location with
 * clamping. The frame-push loop reads frames under locRtsp and caches the last grabbed frame in
 * Temp_bytes so it can be reused while is_recordVideoing_ is set.
 */
namespace Veltetec
{
    using AForge.Controls;
    using log4net;
    using Newtonsoft.Json;
    using NPOI.HSSF.UserModel;
    using NPOI.HSSF.Util;
    using NPOI.SS.UserModel;
    using NPOI.SS.Util;
    using NPOI.XSSF.UserModel;
    using oComponent;
    using oTool;
    using OpenCvSharp;
    using OpenCvSharp.Extensions;
    using SmartRelayDemo;
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Management;
    using System.Media;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Timers;
    using System.Web;
    using System.Windows.Forms;
    using Point = System.Drawing.Point;

    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        public QDCodeForm QDCodeform;
        public UserChangeForm userChangeForm;
        public IntPtr publisher_handle_;
        /// <summary>
        /// Screen position of the pointer when the mouse was pressed on the selected player.
        /// MouseMove measures its offset from this point, and MouseUp compares against it to tell a
        /// click from a drag.
        /// </summary>
        private Point mouseOff;
        /// <summary>
        /// Set by MouseDown and cleared by MouseUp, so each press is handled by at most one
        /// MouseUp.
        /// </summary>
        private bool leftFlag;
        public StudentHandUPList studentHandUPList;
        public StudentAskForm StudentAskform;
        public Str_StudentAskForm Str_StudentAskform;
        public toSelcetPullCountForm toSelcetPullCountform;
        public SetScaleForm SetScaleform;
        public AutoFocusForm AutoFocusForm;
        /// <summary>
        /// Copy of the last frame grabbed from the device. ddd_FromFile_void reuses it while
        /// recording instead of grabbing a new frame.
        /// </summary>
        private byte[] Temp_bytes;
        /// <summary>
        /// Stream publishers. Only element 0 is used in this part of the form, as the target of
        /// every pushed frame.
        /// </summary>
        private nt_stream_relay_wrapper[] UsbCamera_Pusher_;
        public Veltetec.oComponent.ComboBoxEx cbFileTypeFilter;
        private SplitContainer tabVideoPage;
        private string filename;

        /// <summary>
        /// Converts a client-area point of the given window into screen coordinates, in place.
        /// </summary>
        [DllImport("user32", EntryPoint = "ClientToScreen")]
        public static extern int ClientToScreen(IntPtr hwnd, ref POINTAPI lpPoint);
        /// <summary>
        /// Creating a DC for "DISPLAY" gives a device context for the whole screen. Each DC made
        /// this way is released with DeleteDC.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "CreateDC")]
        private static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);
        [DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
        private static extern bool DeleteDC(IntPtr hdc);
        /// <summary>
        /// Block pixel copy between two device contexts, used here to copy screen pixels into a
        /// bitmap.
        /// </summary>
        [DllImport("Gdi32.dll")]
        public static extern int BitBlt(IntPtr hDC, int x, int y, int nWidth, int nHeight, IntPtr hSrcDC, int xSrc, int ySrc, int dwRop);
        /// <summary>
        /// Pending top-left position of the dragged player, in its parent's client coordinates.
        /// MouseMove computes it and MouseUp clamps and applies it.
        /// </summary>
        private int ddd_left;
        private int ddd_top;
        /// <summary>
        /// While true, the push loop reuses Temp_bytes instead of grabbing a new frame.
        /// </summary>
        public bool is_recordVideoing_;
        /// <summary>
        /// Re-entry guard for the double-click path in ProcessVidwoWindowMsg. It is set before the
        /// handler call and cleared after it.
        /// </summary>
        public bool IS_WM_LBUTTONDBLCLK_Working;
        public Thread SnapKeyThread;
        public FocusMarker FocusMarker;
        /// <summary>
        /// Number of snap-key presses counted since the last SnapKeyCheck pass. SnapKeyCheck reads
        /// it after a wait and resets it to zero.
        /// </summary>
        public int snapKeyCount;
        /// <summary>
        /// Toggled by KeySetPausePreview. It decides whether the next toggle pauses or resumes.
        /// </summary>
        public bool IsPausePreview;
        /// <summary>
        /// One-shot flag. After the first call of dddSavePicture it stays true, so later calls save
        /// nothing.
        /// </summary>
        private bool ssss99999;
        /// <summary>
        /// Lock taken for each pass of the frame-push loop in ddd_FromFile_void.
        /// </summary>
        private object locRtsp = new object();
        /// <summary>
        /// Target frame size for frames posted to the publisher. The push loop allocates
        /// destWidth*destHeight*4 bytes per frame from these values.
        /// </summary>
        private int destWidth;
        private int destHeight;

        /// <summary>
        /// Encodes the string to UTF-8 and decodes it back. Well-formed text comes back unchanged,
        /// and lone surrogate halves come back as U+FFFD because this UTF8Encoding uses the
        /// replacement fallback.
        /// </summary>
        public static string get_uft8(string unicodeString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[]buuuus7 = encoding.GetBytes(unicodeString);
            string jbfj76=encoding.GetString(buuuus7);
            return jbfj76;
        }
        /// <summary>
        /// Inverse of bianma. The regex finds the first run of whole 8-digit binary groups, each
        /// group becomes one byte, and the bytes are read as UTF-16LE. For example,
        /// "0100000100000000" gives bytes 0x41 0x00, which decode to "A". Leftover digits short of
        /// 8 are ignored. With no match, Captures is empty and the result is an empty string.
        /// </summary>
        public static string jiema(string s)
        {
            CaptureCollection cs = Regex.Match(s, "([01]{8})+").Groups[1].Captures;
            byte[] data = new byte[cs.Count];
            for (int i = 0; i < cs.Count; i++)
            {
                data[i] = Convert.ToByte(cs[i].Value, 2);
            }
            return Encoding.Unicode.GetString(data, 0, data.Length);
        }
        /// <summary>
        /// Writes each UTF-16LE byte of the string as 8 binary digits, zero-padded on the left. "A"
        /// becomes "0100000100000000", so the output is 16 characters per UTF-16 code unit.
        /// </summary>
        public static string bianma(string s)
        {
            byte[] data = Encoding.Unicode.GetBytes(s);
            StringBuilder sb = new StringBuilder(data.Length * 8);
            foreach (byte b in data)
            {
                sb.Append(Convert.ToString(b, 2).PadLeft(8, '0'));
            }
            return sb.ToString();
        }
        /// <summary>
        /// Returns true only when some line of the file equals the ID exactly: case-sensitive, with
        /// no trimming. The file is read with the system default code page. A missing file, or no
        /// matching line, gives false.
        /// </summary>
        public bool GetBlackListIsIPadID(string psziPadID, string BlackListFilePath)
        {
            if (File.Exists(BlackListFilePath.ToString()))
            {
                string[] tmps = File.ReadAllLines(BlackListFilePath.ToString(), Encoding.Default);
                foreach (string _blId in tmps)
                {
                    if (psziPadID.ToString() == _blId.ToString())
                    {
                        return true;
                    }
                }
            }
            else
            {
                return false;
            }
            return false;
        }
        /// <summary>
        /// Appends the ID as a new line unless an identical line already exists, so an ID is never
        /// stored twice. A duplicate still returns true. Any I/O or encoding exception returns
        /// false.
        /// </summary>
        public bool WriteIPadIDToBlackList(string psziPadID, string BlackListFilePath)
        {
            try
            {
                if (File.Exists(BlackListFilePath.ToString()))
                {
                    string[] tmps = File.ReadAllLines(BlackListFilePath.ToString(), Encoding.Default);
                    foreach (string _blId in tmps)
                    {
                        if (psziPadID.ToString() == _blId.ToString())
                        {
                            return true;
                        }
                    }
                }
                // OpenOrCreate makes sure the file exists before the appending writer opens it.
                // The stream is closed at once.
                FileStream aFile = new FileStream(BlackListFilePath.ToString(), FileMode.OpenOrCreate, FileAccess.ReadWrite);
                aFile.Close();
                aFile.Dispose();
                // Appends in GB2312. Characters with no GB2312 form are written through that
                // encoding's fallback.
                using (StreamWriter sw1 = new StreamWriter(BlackListFilePath.ToString(), true, Encoding.GetEncoding("gb2312")))
                {
                    sw1.WriteLine(psziPadID.ToString());
                    sw1.Close();
                    sw1.Dispose();
                }
                return true;
            }
            catch (Exception ex) {
                return false;
            }
        }
        /// <summary>
        /// Encodes the text as UTF-8, converts those bytes to GB2312 and decodes them as GB2312.
        /// Characters GB2312 cannot represent come out as the encoding's fallback character. Null
        /// input, or a failure to get the encoding, returns null.
        /// </summary>
        public string UTF8ToGB2312(string str)
        {
            try
            {
                Encoding utf8 = Encoding.GetEncoding(65001);
                Encoding gb2312 = Encoding.GetEncoding("gb2312");
                byte[] GB = utf8.GetBytes(str);
                GB = Encoding.Convert(utf8, gb2312, GB);
                string trueStr = gb2312.GetString(GB);
                return trueStr;
            }
            catch (Exception ex) {
                return null;
            }
        }
        /// <summary>
        /// Toggles between paused and live preview of the selected camera, and switches the ScanOcr
        /// Bt2 button's tooltip and its four state images to match. With no selected camera it does
        /// nothing.
        /// </summary>
        private void KeySetPausePreview()
        {
            CamUi camuiData = this.frame.SelectedCam;
            if (camuiData == null) return;
            string sourestring = "oTool.Resources.ScanOcr.";
            if (!this.IsPausePreview)
            {
                this.IsPausePreview = true;
                camuiData.VideoStatus = VideoStatus.Pausing;
                this.theLowerToolbar.ScanOcr.Bt2.Text = oLang.oReadLangFromIni("ScanOcr", "ToolTipText_StartPre");
                this.theLowerToolbar.ScanOcr.Bt2.ImageDefault = Rs.GetEmbeddedResourceImage(sourestring + "startPre_down.png");
                this.theLowerToolbar.ScanOcr.Bt2.ImageOver = Rs.GetEmbeddedResourceImage(sourestring + "startPre_over.png");
                this.theLowerToolbar.ScanOcr.Bt2.ImageSelect = Rs.GetEmbeddedResourceImage(sourestring + "startPre_down.png");
                this.theLowerToolbar.ScanOcr.Bt2.ImageDisable = Rs.GetEmbeddedResourceImage(sourestring + "startPre_disable.png");
            }
            else
            {
                this.IsPausePreview = false;
                // When resuming, the status is set to Pausing and then to Previewing.
                camuiData.VideoStatus = VideoStatus.Pausing;
                camuiData.VideoStatus = VideoStatus.Previewing;
                this.theLowerToolbar.ScanOcr.Bt2.Text = oLang.oReadLangFromIni("ScanOcr", "ToolTipText_bt2");
                this.theLowerToolbar.ScanOcr.Bt2.ImageDefault = Rs.GetEmbeddedResourceImage(sourestring + "pauhpre_default.png");
                this.theLowerToolbar.ScanOcr.Bt2.ImageOver = Rs.GetEmbeddedResourceImage(sourestring + "pauhpre_over.png");
                this.theLowerToolbar.ScanOcr.Bt2.ImageSelect = Rs.GetEmbeddedResourceImage(sourestring + "pauhpre_down.png");
                this.theLowerToolbar.ScanOcr.Bt2.ImageDisable = Rs.GetEmbeddedResourceImage(sourestring + "pauhpre_disable.png");
            }
        }

        /// <summary>
        /// Decides a single snap-key press from a repeated one. It waits
        /// MAX_SIZE_DEVICE_DESCRIPTION milliseconds so further presses can raise snapKeyCount. More
        /// than one press then takes a snapshot through FrozenKey_Aperture8, and a count of 0 or 1
        /// runs btTraf_Click. The counter is reset on every path, and exceptions are swallowed.
        /// </summary>
        private void SnapKeyCheck()
        {
            try
            {
                CamUi camuiData = this.frame.SelectedCam;
                if (camuiData == null) return;
                Thread.Sleep(MAX_SIZE_DEVICE_DESCRIPTION);
                if (this.snapKeyCount > 1)
                {
                    this.snapKeyCount = 0;
                    bool IsKeySetPausePreview = false;
                    if (IsKeySetPausePreview == false)
                    {
                        this.FrozenKey_Aperture8();
                    }
                }
                else
                {
                    this.snapKeyCount = 0;
                    btTraf_Click(null, null);
                }
                this.snapKeyCount = 0;
                this.SnapKeyThread.Abort();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Picks the snapshot folder and takes a snapshot. The PDF folder is used only when a snap
        /// file type is selected in the combo box and the camera's type is ".pdf"; otherwise the
        /// picture folder is used.
        /// </summary>
        private void FrozenKey_Aperture8()
        {
            CamUi camuiData = this.frame.SelectedCam;
            if (camuiData == null) return;
            if (this.videoParam.CbSnapFileType.SelectedItem == null)
            {
                camuiData.SnapDir = this.frame.PictureSavePath;
            }
            else
            {
                if (camuiData.SnapFileType.ToString() == ".pdf")
                {
                    camuiData.SnapDir = this.frame.PDFSavePath;
                }
                else
                {
                    camuiData.SnapDir = this.frame.PictureSavePath;
                }
            }
            // At 3200×2400 no shutter sound plays before the snapshot, and the method waits
            // MAX_SIZE_DEVICE_DESCRIPTION ms after it instead. At other resolutions, PlaySync
            // blocks until the sound has finished, before SnapShot runs.
            if (camuiData.SnapRes != "3200×2400")
            {
                if (AppSetZentatoId.Variables.IsSanpShotAudio)
                {
                    SoundPlayer sndPlayer = new SoundPlayer(System.Windows.Forms.Application.StartupPath + "\\Res\\SnapVoice.wav");
                    sndPlayer.PlaySync();
                }
            }
            camuiData.SnapShot();
            if (camuiData.SnapRes == "3200×2400")
            {
                Thread.Sleep(MAX_SIZE_DEVICE_DESCRIPTION);
            }
        }
        private void RotateKey_Aperture9()
        {
        }
        /// <summary>
        /// ClientToScreen on the origin (0,0) gives the screen position of the panel's client area.
        /// The rectangle uses the panel's outer Width and Height and is tested against the
        /// screen-coordinate MousePosition.
        /// </summary>
        private bool is_MousePositionContains(Panel sends)
        {
            bool contains = false;
            MainForm.POINTAPI point = new MainForm.POINTAPI();
            MainForm.ClientToScreen(sends.Handle, ref point);
            Rectangle r1 = new Rectangle(0, 0, 0, 0);
            r1.X = point.x;
            r1.Y = point.y;
            r1.Width = sends.Width;
            r1.Height = sends.Height;
            if (r1.Contains(MousePosition))
            {
                contains = true;
            }
            return contains;
        }
        private void USBCamera_VideoSourPlayerlist_MouseBLCLK_void(VideoSourcePlayer sender)
        {
        }
        /// <summary>
        /// Records the press only in single-screen layout with the selected player visible, so
        /// MouseMove and MouseUp act only on a press recorded here.
        /// </summary>
        private void USBCamera_VideoSourPlayerlist_MouseDown_void()
        {
            if ((this.wnds.ScreenNumber == 1) && this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible)
            {
                this.mouseOff.X = MousePosition.X;
                this.mouseOff.Y = MousePosition.Y;
                this.leftFlag = true;
            }
        }

        /// <summary>
        /// With the pointer exactly where it was pressed, the release counts as a click. That sets
        /// the auto-focus window when the focus form is shown. Any movement makes it a drag, and
        /// the clamped pending location is applied. Outside single-screen layout, or with the
        /// player hidden, it calls wnd_setEnabledPlaying(false) instead.
        /// </summary>
        private void USBCamera_VideoSourPlayerlist_MouseUp_void(VideoSourcePlayer sender)
        {
            if ((this.wnds.ScreenNumber == 1) && this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible)
            {
                VideoSourcePlayer player1 = sender as VideoSourcePlayer;
                if (this.leftFlag)
                {
                    this.leftFlag = false;
                    if ((this.mouseOff.X == MousePosition.X) && (this.mouseOff.Y == MousePosition.Y))
                    {
                        if ((this.AutoFocusForm != null) && this.AutoFocusForm.Visible)
                        {
                            Point point = player1.PointToClient(this.mouseOff);
                            // Negative client coordinates mean the press was left of or above the
                            // player, so no focus window is set.
                            if ((point.X >= 0) && (point.Y >= 0))
                            {
                                this.AutoFocusForm.SetAFWindow(point, player1.Size);
                                // The focus marker is shown only in automatic modes. In manual
                                // mode the window is set but no marker appears.
                                if (this.AutoFocusForm.CurrentMode != Veltetec.Motor.Enums.AFMode.Manual)
                                {
                                    this.FocusMarker.ShowAt(player1);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Clamping keeps at least num (MAX_PULL_ADDR_NUM) pixels of the player
                        // inside Panel2. For example, with Panel2 800 wide, a player 640 wide and
                        // num 50, a left edge of 760 becomes 750. A right edge at 30 puts the left
                        // edge at -(640-50) = -590, leaving the last 50 pixels showing. All four
                        // tests use the unclamped corner points.
                        Rectangle rectangle1 = this.tabVideoPage.Panel2.ClientRectangle;
                        Rectangle rectangle2 = player1.ClientRectangle;
                        Point point3 = new Point(this.ddd_left, this.ddd_top);
                        Point point2 = new Point(this.ddd_left + rectangle2.Width, this.ddd_top);
                        Point point4 = new Point(this.ddd_left + rectangle2.Width, this.ddd_top + rectangle2.Height);
                        Point point5 = new Point(this.ddd_left, this.ddd_top + rectangle2.Height);
                        int num = MAX_PULL_ADDR_NUM;
                        if (point3.X >= (rectangle1.Width - num))
                        {
                            this.ddd_left = rectangle1.Width - num;
                        }
                        if (point2.X <= num)
                        {
                            this.ddd_left = -(rectangle2.Width - num);
                        }
                        if (point4.Y <= num)
                        {
                            this.ddd_top = -(rectangle2.Height - num);
                        }
                        if (point2.Y >= (rectangle1.Height - num))
                        {
                            this.ddd_top = rectangle1.Height - num;
                        }
                        player1.Location = new Point(this.ddd_left, this.ddd_top);
                        // Relayout and repaint after the move.
                        this.IPCam_MultipleScreen_OneScreen_Size();
                        this.spEx3.Refresh();
                    }
                }
            }
            else
            {
                this.wnd_setEnabledPlaying(false);
            }
        }
        /// <summary>
        /// Pending location = the player's current location plus the pointer's offset from the
        /// press point. The player does not move during the drag, so the offset is cumulative. This
        /// runs whether or not a press was recorded; only MouseUp, gated by leftFlag, applies the
        /// values.
        /// </summary>
        private void USBCamera_VideoSourPlayerlist_MouseMove_void(object sender)
        {
            if ((this.wnds.ScreenNumber == 1) && this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Visible)
            {
                VideoSourcePlayer player1 = sender as VideoSourcePlayer;
                this.ddd_left = player1.Left + (MousePosition.X - this.mouseOff.X);
                this.ddd_top = player1.Top + (MousePosition.Y - this.mouseOff.Y);
            }
        }
        /// <summary>
        /// Makes the player window that hosts the selected camera the selected window. If no player
        /// handle matches HwndParent, SelectedWindowIndex is left as it was.
        /// </summary>
        private void Mouse_down_usbOpenForm()
        {
            if (this.selectedCam == null) return;
            for (int num2 = 0; num2 < this.wnds.VideoSourPlayerlist.Count; num2++)
            {
                if (this.selectedCam.HwndParent == this.wnds.VideoSourPlayerlist[num2].Handle)
                {
                    this.wnds.SelectedWindowIndex = num2;
                    break;
                }
            }
        }

        /// <summary>
        /// Only the 0x203 case does anything. Every other listed value, and any unlisted one, ends
        /// without action, and nothing happens when no camera is selected.
        /// </summary>
        private void ProcessVidwoWindowMsg(IntPtr wparam)
        {
            if (this.selectedCam == null) return;
            switch (((int)wparam))
            {
                case 0x201:
                    break;

                case 0x202:
                    break;

                case 0x200:
                    break;

                case 0x203:
                    try
                    {
                        // The double-click is ignored while any of these dialogs is open and not
                        // disposed.
                        if ((this.AdtSettingform != null) && !this.AdtSettingform.IsDisposed) break;

                        if ((this.userChangeForm != null) && !this.userChangeForm.IsDisposed) break;

                        if ((this.QDCodeform != null) && !this.QDCodeform.IsDisposed) break;

                        // Str_StudentAskform is handled differently from the other dialogs. A
                        // double-click inside its screen rectangle is ignored. Otherwise the form
                        // is made topmost and processing continues to the checks below.
                        if ((this.Str_StudentAskform != null) && !this.Str_StudentAskform.IsDisposed)
                        {
                            POINTAPI pointapi = new POINTAPI();
                            ClientToScreen(this.Str_StudentAskform.Handle, ref pointapi);
                            Rectangle rectangle = new Rectangle(0, 0, 0, 0);
                            rectangle.X = pointapi.x;
                            rectangle.Y = pointapi.y;
                            rectangle.Width = this.Str_StudentAskform.Width;
                            rectangle.Height = this.Str_StudentAskform.Height;
                            if (rectangle.Contains(MousePosition))
                            {
                                break;
                            }
                            this.Str_StudentAskform.TopMost = true;
                        }
                        if ((this.studentHandUPList != null) && !this.studentHandUPList.IsDisposed)
                        {
                            break;
                        }
                        if ((this.toSelcetPullCountform != null) && !this.toSelcetPullCountform.IsDisposed)
                        {
                            break;
                        }
                        if ((this.StudentAskform != null) && !this.StudentAskform.IsDisposed)
                        {
                            break;
                        }
                        if ((this.cf != null) && !this.cf.IsDisposed)
                        {
                            break;
                        }
                        if ((this.SetScaleform != null) && !this.SetScaleform.IsDisposed)
                        {
                            break;
                        }
                        // The double-click handler runs only when the pointer is inside the video
                        // panel and no earlier call is still in progress.
                        bool mouseInVideoPanel = this.is_MousePositionContains(this.tabVideoPage.Panel2);
                        if (!this.IS_WM_LBUTTONDBLCLK_Working & mouseInVideoPanel)
                        {
                            this.IS_WM_LBUTTONDBLCLK_Working = true;
                            this.USBCamera_VideoSourPlayerlist_MouseBLCLK_void(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex]);
                            this.IS_WM_LBUTTONDBLCLK_Working = false;
                        }
                    }
                    catch (Exception e1)
                    {
                        // Errors are logged, not rethrown, so the caller continues.
                        this.writeLog("error111-3");
                        this.writeLog(e1.ToString());
                    }
                    break;

                case 0x20a:
                    break;

                case 0x204:
                    break;

                case 0x100:
                    break;

                case 0x205:
                    break;

                case 0x206:
                    break;

                case 0x207:
                    break;

                case 0x208:
                    break;

                case 0x209:
                    break;
            }
        }

        /// <summary>
        /// Timer callback that reloads the file list. Filter index 0 adds the picture, PDF, video
        /// and OCR folders together, and indexes 1 to 4 add one typed folder each. Any other index,
        /// such as -1 with nothing selected, skips the add step. LoadDocs2ListView(false) runs in
        /// every case.
        /// </summary>
        public void RefreshStartTimer_time(object source, System.Timers.ElapsedEventArgs e)
        {
            switch (cbFileTypeFilter.SelectedIndex)
            {
                case 0: this.olv.AddItems2ListView(this.Handle, new string[] { this.frame.PictureSavePath, this.frame.PDFSavePath, this.frame.VideoSavePath, this.frame.OCRSavePath});
                    break;
                case 1: this.olv.AddItems2ListViewType(this.Handle, "Photo", true, frame.PictureSavePath);
                    break;
                case 2: this.olv.AddItems2ListViewType(this.Handle, "PDF", true, frame.PDFSavePath);
                    break;
                case 3: this.olv.AddItems2ListViewType(this.Handle, "Video", true, frame.VideoSavePath);
                    break;
                case 4: this.olv.AddItems2ListViewType(this.Handle, "OCR", true, frame.OCRSavePath);
                    break;
            }
            this.olv.LoadDocs2ListView(false);
        }

        /// <summary>
        /// The override does not call the base method, so the form's MouseWheel event is not
        /// raised.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
        }
        /// <summary>
        /// Splits an int into 4 bytes, lowest byte first (little-endian). For example, 258 gives 02
        /// 01 00 00, and -1 gives FF FF FF FF.
        /// </summary>
        private byte[] toLH(int n)
        {
            byte[] b = new byte[4];
            b[0] =(byte)(n&0xff);
            b[1] =(byte)(n>>8&0xff);
            b[2] =(byte)(n>>16&0xff);
            b[3] =(byte)(n>>24&0xff);
            return b;
        }
        /// <summary>
        /// Copies each B, G, R triplet and adds an alpha of 255, so the result is fully opaque. The
        /// 24-bit source is locked as Format24bppRgb. The caller owns the returned bitmap.
        /// </summary>
        public unsafe Bitmap Bit24To32(Bitmap bmp24)
        {
            BitmapData data24 = bmp24.LockBits(new Rectangle(0, 0, bmp24.Width, bmp24.Height),
                    ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            Bitmap bmp32 = new Bitmap(bmp24.Width, bmp24.Height, PixelFormat.Format32bppArgb);
            BitmapData data32 = bmp32.LockBits(new Rectangle(0, 0, bmp32.Width, bmp32.Height),
                    ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            byte* scan24 = (byte*)data24.Scan0.ToPointer();
            byte* scan32 = (byte*)data32.Scan0.ToPointer();
            for (int i = 0; i < bmp32.Height; ++i)
            {
                for (int j = 0; j < bmp32.Width; ++j)
                {
                    *scan32++ = *scan24++;
                    *scan32++ = *scan24++;
                    *scan32++ = *scan24++;
                    *scan32++ = 255;
                }
                // Skips the row padding. A 3-pixel-wide 24-bit row holds 9 bytes but has a stride
                // of 12, so 3 bytes are skipped. For 32-bit rows the stride is exactly width*4, so
                // nothing is skipped.
                scan24 += data24.Stride - bmp24.Width * 3;
                scan32 += data32.Stride - bmp32.Width * 4;
            }
            bmp32.UnlockBits(data32);
            bmp24.UnlockBits(data24);
            return bmp32;
        }

        /// <summary>
        /// Fits the image inside destWidth×destHeight, keeping its aspect ratio, and centres it on
        /// a transparent canvas of exactly that size. It only shrinks: smaller images are drawn at
        /// natural size. On success the source bitmap is disposed, so the caller must not use it
        /// afterwards. On an exception the source is returned.
        /// </summary>
        private Bitmap ZoomImage(Bitmap bitmap, int destWidth, int destHeight)
        {
            try
            {
                System.Drawing.Image sourImage = bitmap;

                int width = 0, height = 0;
                //按比例缩放   
                int sourWidth = sourImage.Width;
                int sourHeight = sourImage.Height;

                if (sourHeight > destHeight || sourWidth > destWidth)
                {
                    // Cross-multiplying compares the two aspect ratios without division. For
                    // 1920×1080 into 640×480, 1920*480 = 921600 is more than 1080*640 = 691200, so
                    // the width is capped: 640×360, drawn 60 pixels from the top. Integer division
                    // truncates.
                    if ((sourWidth * destHeight) > (sourHeight * destWidth))
                    {
                        width = destWidth;
                        height = (destWidth * sourHeight) / sourWidth;
                    }
                    else
                    {
                        height = destHeight;
                        width = (sourWidth * destHeight) / sourHeight;
                    }
                }
                else
                {
                    width = sourWidth;
                    height = sourHeight;
                }
                Bitmap destBitmap = new Bitmap(destWidth, destHeight);
                Graphics g = System.Drawing.Graphics.FromImage(destBitmap);

                g.Clear(System.Drawing.Color.Transparent);

                //设置画布的描绘质量   
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                g.DrawImage(sourImage, new Rectangle((destWidth - width) / 2, (destHeight - height) / 2, width, height), 0, 0, sourImage.Width, sourImage.Height, GraphicsUnit.Pixel);
                g.Dispose();

                //以下代码为保存图片时，设置压缩质量   
                EncoderParameters encoderParams = new EncoderParameters();
                long[] quality = new long[1];
                quality[0] = 100;

                EncoderParameter encoderParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                encoderParams.Param[0] = encoderParam;

                sourImage.Dispose();
                return destBitmap;
            }
            catch
            {
                return bitmap;
            }
        }

        /// <summary>
        /// Wraps a raw buffer of width*height*4 bytes as a 32-bit bitmap. One block copy is enough
        /// because a 32-bit row's stride equals width*4. A shorter buffer makes Marshal.Copy throw.
        /// </summary>
        private Bitmap BytesToImage(int width, int height, byte[] bgr32Data)
        {

            Stopwatch _saveBitmapStopwatch = new Stopwatch();
            _saveBitmapStopwatch.Start();

            Bitmap Bitmap100 = new Bitmap(width, height, PixelFormat.Format32bppRgb);
            System.Drawing.Imaging.BitmapData Bitmap100Data = Bitmap100.LockBits(new Rectangle(Point.Empty, Bitmap100.Size),
                System.Drawing.Imaging.ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
            System.Runtime.InteropServices.Marshal.Copy(bgr32Data, 0, Bitmap100Data.Scan0, width * height * 4);
            Bitmap100.UnlockBits(Bitmap100Data);
            _saveBitmapStopwatch.Stop();
            TimeSpan tspan = _saveBitmapStopwatch.Elapsed;

            // Rotating 180° and then flipping horizontally equals a vertical flip, so the buffer's
            // first row ends up at the bottom.
            Bitmap100.RotateFlip(RotateFlipType.Rotate180FlipX);

            return Bitmap100;
        }
        /// <summary>
        /// Saves a single debug frame to a fixed file path. Only the first call does anything. The
        /// buffer is read as 3 bytes per pixel, so the stride is PreRsW*3.
        /// </summary>
        private void dddSavePicture(byte[] pbuf, int PreRsW, int PreRsH)
        {
            if (this.ssss99999 == false)
            {
                this.ssss99999 = true;
                Image _bmpDup = this.GetImg(pbuf, PreRsW, PreRsH, PreRsW * 3);
                _bmpDup.Save("d:\\ss777.png");
                _bmpDup.Dispose();
            }
        }
        /// <summary>
        /// Push loop with no exit. Each pass, under locRtsp, takes a BGR32 frame of
        /// ddMainWidth×ddMainHeight, scales it to destWidth×destHeight and posts it to publisher
        /// 0's image layer, then waits with Delay(1). Exceptions are logged and the loop continues.
        /// </summary>
        private void ddd_FromFile_void()
        {
            while (true)
            {
                try
                {
                    lock (this.locRtsp)
                    {
                        Stopwatch _saveBitmapStopwatch = new Stopwatch();
                        _saveBitmapStopwatch.Start();
                        int width = this.ddMainWidth;
                        int height = this.ddMainHeight;
                        int channel = 4;

                        byte[] pbuf = new byte[width * height * channel];
                        if (this.is_recordVideoing_)
                        {
                            // While recording, the frame cached by an earlier grab is reused. This
                            // needs a non-recording pass to have filled Temp_bytes first.
                            pbuf = Temp_bytes.Clone() as byte[];
                        }
                        else
                        {
                            oDshowEx.GrabberBGR32ImageData(
                                selectedCam.DevPtr,
                                pbuf,
                                0,
                                0);

                            _saveBitmapStopwatch.Stop();
                            TimeSpan tspan1 = _saveBitmapStopwatch.Elapsed;
                            // Caches a copy of the new frame for reuse while recording.
                            Temp_bytes = pbuf.Clone() as byte[];
                        }



                        byte[] destBuf = new byte[this.destWidth * this.destHeight * channel];
                        oDshowEx.ZoomImage(pbuf, width, height, destBuf, this.destWidth, this.destHeight, channel);

                        // Describes one packed plane: stride destWidth*4 and size
                        // destWidth*destHeight*4. Only index 0 of the 16-entry plane arrays is
                        // filled.
                        NT.NT_PB_Image image = new NT.NT_PB_Image();
                        image.cb_size_ = (uint)Marshal.SizeOf(image);
                        image.format_ = 1;

                        image.width_ = destWidth;
                        image.height_ = destHeight;

                        image.stride_ = new int[16];
                        image.stride_[0] = (destWidth) * 4;

                        image.plane_ = new IntPtr[16];
                        image.plane_[0] = BytesToIntPtr(destBuf);

                        image.plane_size_ = new int[16];
                        image.plane_size_[0] = destWidth * destHeight * 4;

                        NT.NTSmartPublisherSDK.NT_PB_PostLayerImage(this.UsbCamera_Pusher_[0].publisher_handle_, 0, this.UsbCamera_Pusher_[0].image_layer_index_, ref image, 0, IntPtr.Zero);
                        Delay(1);
                    }
                }
                catch (Exception ex)
                {
                    this.writeLog("error1571");
                    this.writeLog(ex.ToString());
                }
            }
        }
        /// <summary>
        /// Captures a screen region near the control by copying display pixels with BitBlt. The
        /// origin is scaled up by 30% of its own value and the size cut by 30%, with truncation.
        /// For example, origin (100,200) with size 400×300 becomes (130,260) with size 280×210. The
        /// caller owns the returned bitmap.
        /// </summary>
        private unsafe Bitmap WBDrawToScreenBmp(System.Windows.Forms.Control control, string filename, int x, int y, int width, int height)
        {
            IntPtr hDC = CreateDC("DISPLAY", null, null, (IntPtr)0);
            Graphics g1 = Graphics.FromHdc(hDC);
            Point point = control.PointToScreen(control.Location);
            point.X = point.X - (control.Location.X - x);
            point.Y = point.Y - (control.Location.Y - y);
            point.X = point.X + (int)(0.3f * point.X);
            point.Y = point.Y + (int)(0.3f * point.Y);
            width = width - (int)(0.3f * width);
            height = height - (int)(0.3f * height);
            Bitmap bitmap = new Bitmap(width, height, g1);
            Graphics g2 = Graphics.FromImage(bitmap);

            IntPtr dc1 = g1.GetHdc();
            IntPtr dc2 = g2.GetHdc();

            BitBlt(dc2, 0, 0, width, height, dc1, point.X, point.Y, (int)TernaryRasterOperations.SRCCOPY);
            g1.ReleaseHdc(dc1);
            g2.ReleaseHdc(dc2);
            g2.Dispose();
            g1.Dispose();
            // Releases the display DC made by CreateDC, after both Graphics objects are disposed.
            DeleteDC(hDC);


            return bitmap;
        }
        /// <summary>
        /// Gray-world white balance. Each channel is scaled by overall mean divided by channel
        /// mean. For example, means B 100, G 120, R 140 average to 120, giving gains 1.2, 1.0 and
        /// about 0.857. The merged result is saved as a JPEG to a fixed path.
        /// </summary>
        private void balanceWhite(Mat src, Mat wbScr_)
        {
            Mat dst = new Mat();
            Mat[] bgr;
            Cv2.Split(src, out bgr);
            Mat b = bgr[0];
            Mat g = bgr[1];
            Mat r = bgr[2];
            double bAve = Cv2.Mean(b).Val0;
            double gAve = Cv2.Mean(g).Val0;
            double rAve = Cv2.Mean(r).Val0;
            //三个通道求平均值
            double bgrAve = (bAve + gAve + rAve) / 3;
            //求白平衡增益
            double bCoffe = bgrAve / bAve;
            double gCoffe = bgrAve / gAve;
            double rCoffe = bgrAve / rAve;
            //通过白平衡增益计算白平衡后BGR三通道的值
            //源图像，与：0，输出图像，输出图像类型
            Cv2.AddWeighted(b, bCoffe, b, 0, 0, b);
            Cv2.AddWeighted(g, gCoffe, g, 0, 0, g);
            Cv2.AddWeighted(r, rCoffe, r, 0, 0, r);

            Cv2.Merge(bgr, dst);

            Bitmap balanced = MatToBitmap(dst);
            balanced.Save("d:\\test11000111.jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
        }
        /// <summary>
        /// Adjustment loop. Each pass captures the region given by P1, P2 and P3, computes integer
        /// channel averages, and nudges the blue or red white-balance track bar up by 1, then waits
        /// 500 ms. It returns once the green and blue averages are within 2 of each other. If the
        /// conversion yields null, the pass repeats at once.
        /// </summary>
        private void SetP1_P4_oThread_void()
        {
            int redMax = -1;
            int greenMax = -1;
            int blueMax = -1;
            while (true)
            {
                Rectangle rectangleP1_P4 = this.GetP1_P4_LocationAndSize();
                Bitmap areaBitmap = WBDrawToScreenBmp(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex], "",
                    rectangleP1_P4.X,
                    rectangleP1_P4.Y,
                    rectangleP1_P4.Width,
                    rectangleP1_P4.Height);

                Mat wbScr_ = BitmapToMat(areaBitmap);
                int redAverage = 0;
                int greenAverage = 0;
                int blueAverage = 0;


                if (wbScr_ != null)
                {
                    for (int i = 0; i < wbScr_.Width; i++)
                    {
                        for (int j = 0; j < wbScr_.Height; j++)
                        {
                            // Reads each pixel as three bytes in B, G, R order, so index 2 is red
                            // and index 0 is blue.
                            Vec3b vec3b = wbScr_.At<Vec3b>(j, i);
                            redAverage += vec3b[2];
                            greenAverage += vec3b[1];
                            blueAverage += vec3b[0];
                        }
                    }

                    redAverage /= (wbScr_.Width * wbScr_.Height);
                    greenAverage /= (wbScr_.Width * wbScr_.Height);
                    blueAverage /= (wbScr_.Width * wbScr_.Height);

                    if (redAverage > redMax)
                    {
                        redMax = redAverage;
                    }
                    if (greenAverage > greenMax)
                    {
                        greenMax = greenAverage;
                    }
                    if (blueAverage > blueMax)
                    {
                        blueMax = blueAverage;
                    }



                    int greenBlueGap = Math.Abs(greenAverage - blueAverage);
                    if (greenBlueGap <= 2)
                    {
                        return;
                    }
                    // redMax has just been raised to at least redAverage, so this branch depends
                    // on red being above blue.
                    if (redAverage > blueAverage && redAverage <= redMax)
                    {
                        videoParam.TeWBB.Value = videoParam.TeWBB.Value + 1;

                        this.videoParam_TeWBB_IPCam_TrackValueChaned(this.videoParam.TeWBB.Value, null);
                        Delay(500);
                    }
                    else
                    {
                        videoParam.TeWBR.Value = videoParam.TeWBR.Value + 1;

                        this.videoParam_TeWBR_IPCam_TrackValueChaned(this.videoParam.TeWBR.Value, null);
                        Delay(500);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the ratio of the displayed player width to the source frame width. For example,
        /// a 960-pixel player showing 1920-wide preview gives 0.5. With a camera selected,
        /// ddMainWidth and ddMainHeight are first refreshed from its preview resolution string.
        /// </summary>
        private float GetVideoZoomP()
        {
            float bili = 1;
            if (this.selectedCam != null)
            {
                this.ReadResToInt(this.selectedCam.PreviewRes.ToString(), ref this.ddMainWidth, ref this.ddMainHeight);
                bili = ((float)this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Width) / (float)this.ddMainWidth;
            }
            else
            {
                // Without a selected camera, the source width comes from the matching hw_Players
                // entry.
                bili = ((float)this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Width) / (float)this.hw_Players[this.wnds.SelectedWindowIndex].nwidth;
            }
            return bili;
        }
        /// <summary>
        /// Location comes from P1, width from P2 and height from P3. SetP1_P4_oThread_void uses the
        /// result as the capture region.
        /// </summary>
        private Rectangle GetP1_P4_LocationAndSize()
        {
            return new Rectangle(0, 0, 0, 0)
            {
                Location = new Point(this.P1.Location.X,this.P1.Location.Y),
                Width = this.P2.Width,
                Height = this.P3.Height
            };
        }
    }
}
