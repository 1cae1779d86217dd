/*
 * Partial MainForm code that sets up the document-mode toolbars and splitters, runs the camera
 * Wi-Fi settings dialog, and prepares the full-screen teacher window. The settings dialog takes
 * its values from two sources in order. Read_CameraSetting fills Camera_User_Info first, then an
 * HTTP query to the camera overwrites the router SSID and password when the camera's reply holds
 * them. The fields are then copied into CameraSetform, laid out as one stacked column, and written
 * back as a '#'-joined string when OK is pressed. The teacher window Pushform1 is sized to the
 * primary screen and either shows a centred caption or plays TeacherPushUrl through
 * PlayerRelays[0] into its panel.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oTool;
using static Veltetec.oTool.TheUpperToolbar;
using System;
using System.Configuration;
using System.Resources;
using System.Threading;
using AForge.Controls;
using System.IO;
using System.Media;
using Veltetec;
using Newtonsoft.Json;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Web;
using System.Net;
using log4net;
using log4net.Config;
using log4net.Util;
using log4net.Appender;
using SmartRelayDemo;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region 文件模式
        /// <summary>
        /// Restores the document page layout and toolbars for the given frame, then hands off to
        /// DocOnScreen unless group teaching is selected on the lower toolbar.
        /// </summary>
        private void InitDocPageUI(FrameClass frame)
        {
            // The splitter layout is restored only when a thumbnail button is still selected. Both
            // selections are cleared at the end of the block, so a later call skips this block
            // until a button is selected again.
            if (DoclistThumbnail.Bt1.Selected || DoclistThumbnail.Bt0.Selected)
            {
                spEx3.EnableDragSplitterLine = spEx2.EnableDragSplitterLine = spEx1.EnableDragSplitterLine = true; ;
                // The min size and splitter distance come from values saved on the frame, so the
                // user's last split comes back rather than the designer default.
                spEx3.Panel1MinSize = frame.Before_spEx3_Panel1MinSize;
                spEx3.SplitterDistance = frame.Before_spEx3_SplitterDistance;
                // Stores the width of the right-hand side, not the left. For example, a width of
                // 1000 and a distance of 700 store 300.
                spEx3.befor_Collapse_SplitterDistance = spEx3.Width - spEx3.SplitterDistance;
                spEx3.Dock = DockStyle.Fill;
                this.TabPicMes.Dock = DockStyle.Fill;
                this.panelEx1.Visible = true;
                lvDoc.Dock = DockStyle.Right;
                lvDoc.View = View.LargeIcon; //iconSize
                DoclistThumbnail.Bt1.Selected = DoclistThumbnail.Bt0.Selected = false;
                DoctoolEdit.Visible = DoctheLowerToolbar.Visible = true;
            }
            AppMode mode = frame.AppMode;
            // Picture mode leaves the screen-layout buttons as they are; only other modes change
            // them below.
            if (mode == AppMode.Picture)
            {
            }
            else
            {
                // Booth start mode shows the one-, two- and four-screen buttons. Every other
                // non-picture mode hides them. The split-screen button is hidden in both cases.
                if (this.frame.StartMode == StartMode.Booth)
                {
                    tabVideoPage.BackColor= tabVideoScreen.BackColor = spExleft.Panel1.BackColor = btTeacherCamera.BackColor = tabVideoPage.Panel1.BackColor = Color.FromArgb(255, 50, 50, 50);//20160824
                    DoctheLowerToolbar.BtSplitScreen.Visible = false;
                    DoctheLowerToolbar.Bt1Screen.Visible = DoctheLowerToolbar.Bt2Screen.Visible = DoctheLowerToolbar.Bt4Screen.Visible = true;
                }
                else
                {
                    DoctheLowerToolbar.BtSplitScreen.Visible = false;
                    DoctheLowerToolbar.Bt1Screen.Visible = DoctheLowerToolbar.Bt2Screen.Visible = DoctheLowerToolbar.Bt4Screen.Visible = false;
                }
            }

            DoctheLowerToolbar.BtGroupTeaching.Visible = false;
            DoctheLowerToolbar.BtBooth.Visible = false;
            DoctheLowerToolbar.Bttec.Visible = false;
            // The lower toolbar is hidden while the four tab controls switch to their second page
            // and is shown again afterwards. Index 1 requires each control to have at least two
            // pages.
            theLowerToolbar.Visible = false;
            tabTool.SelectedTab = tabTool.TabPages[1];
            tabLowerToolbar.SelectedTab = tabLowerToolbar.TabPages[1];
            tabUpperToolbar.SelectedTab = tabUpperToolbar.TabPages[1];
            tabUpperToolbar1.SelectedTab = tabUpperToolbar1.TabPages[1];//
            theLowerToolbar.Visible = true;
            DoctheLowerToolbar.BtScreenSyn.Visible = false;
            if (!theLowerToolbar.BtGroupTeaching.Selected)
                DocOnScreen(frame);
        }
        private void InitDocSplitWindow(FrameClass frame)
        {
            SetDocPreviewRegion();
        }
        public void SetDocPreviewRegion()
        {
          
        }
        /// <summary>
        /// Copies the frame's stored tool type into its VideoTool selector and keeps tabTool in
        /// step for type 0.
        /// </summary>
        private void DocOnSetVideoTool(FrameClass frame)
        {
            if (frame.VideoTool != null)
            {
                // The handler is detached while SelectedIndex is set in code, so this programmatic
                // change does not raise DocVideoTool_SelectedIndexChanged. It is attached again
                // right after.
                frame.VideoTool.SelectedIndexChanged -= DocVideoTool_SelectedIndexChanged;
                // The enum value is used directly as the list index, so the enum order must match
                // the item order in VideoTool.
                frame.VideoTool.SelectedIndex = (int)frame.VideoToolType;
                frame.VideoTool.SelectedIndexChanged += DocVideoTool_SelectedIndexChanged;
            }

            // Only tool type 0 copies videoTool's index into tabTool; other types leave tabTool on
            // its current page.
            if ((int)frame.VideoToolType == 0)
                tabTool.SelectedIndex = videoTool.SelectedIndex;
        }
        private void DocVideoTool_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 載入CameraSet視窗
        /// </summary>
        public void CameraSetformInit()
        {
            // Styles the dialog from the main form's font and colours before any sizes are
            // computed. Label heights below depend on this font.
            CameraSetform.Font = frame.CurFont;
            CameraSetform.Text = "";
            CameraSetform.BackColor = this.BackColor;
            CameraSetform.ForeColor = this.ForeColor;
            CameraSetform.txtCameraName.BackColor = CameraSetform.txtPhoneToSSID.BackColor = CameraSetform.txtPhoneToSSIDPassWord.BackColor = CameraSetform.txtsGateWay.BackColor = CameraSetform.BackColor;
            CameraSetform.txtCameraName.ForeColor = CameraSetform.txtRouterPassWord.ForeColor = CameraSetform.txtRouterSSID.ForeColor = CameraSetform.txtPhoneToSSID.ForeColor = CameraSetform.txtPhoneToSSIDPassWord.ForeColor = CameraSetform.txtsGateWay.ForeColor = CameraSetform.ForeColor;
            // The router SSID and password boxes get a gray background, which marks them apart
            // from the editable fields styled above.
            CameraSetform.txtRouterSSID.BackColor = CameraSetform.txtRouterPassWord.BackColor = Color.Gray;

            // Only direct children of the dialog get the font. Controls nested inside panels keep
            // their own.
            foreach (Control item in CameraSetform.Controls)
            {
                item.Font = frame.CurFont;
            }

            CameraSetform.TopMost = true;//視窗顯示在上方
            CameraSetform.BringToFront();

            // Every caption is read from the language ini under the MainForm section, so new
            // labels need a matching key there.
            CameraSetform.lbtiltleName.Text = oLang.oReadLangFromIni("MainForm", "Text_CameraSetform_lbtiltleName");
            CameraSetform.lbCameraName.Text = oLang.oReadLangFromIni("MainForm", "Text_CameraSetform_lbCameraName");
            CameraSetform.lbRouterSSID.Text = oLang.oReadLangFromIni("MainForm", "Text_CameraSetform_lbRouterSSID");
            CameraSetform.lbRouterPassWord.Text = oLang.oReadLangFromIni("MainForm", "Text_CameraSetform_lbRouterPassWord");
            CameraSetform.lbPhoneToSSID.Text = oLang.oReadLangFromIni("MainForm", "Text_CameraSetform_lbPhoneToSSID");
            CameraSetform.lbPhoneToSSIDPassWord.Text = oLang.oReadLangFromIni("MainForm", "Text_CameraSetform_lbPhoneToSSIDPassWord");
            CameraSetform.lbsGateWay.Text = oLang.oReadLangFromIni("MainForm", "Text_CameraSetform_lbsGateWay");
            CameraSetform.btOK.Text = oLang.oReadLangFromIni("MainForm", "Text_CameraSetform_btOK");
            CameraSetform.btCancel.Text = oLang.oReadLangFromIni("MainForm", "Text_CameraSetform_btCancel");
            //取得資料

            #region //取得設定檔資料
            //取得設定檔資料
            Read_CameraSetting();
            //連線讀取資訊
            HttpGetAPCmode_SSIDandPassword(ref Camera_User_Info.RouterSSID, ref Camera_User_Info.RouterPassWord);
            #endregion

            //放到各個欄位
            CameraSetform.txtCameraName.Text = (Camera_User_Info.DisplayUserName == null) ? "" : Camera_User_Info.DisplayUserName.ToString();
            // Null fields become empty strings so the boxes never show stale text from an earlier
            // opening.
            CameraSetform.txtRouterSSID.Text = (Camera_User_Info.RouterSSID == null) ? "" : Camera_User_Info.RouterSSID.ToString();
            CameraSetform.txtRouterPassWord.Text = (Camera_User_Info.RouterPassWord == null) ? "" : Camera_User_Info.RouterPassWord.ToString();
            CameraSetform.txtPhoneToSSID.Text = (Camera_User_Info.Phone_RouterSSID == null) ? "" : Camera_User_Info.Phone_RouterSSID.ToString();
            CameraSetform.txtPhoneToSSIDPassWord.Text = (Camera_User_Info.Phone_RouterPassWord == null) ? "" : Camera_User_Info.Phone_RouterPassWord.ToString();
            CameraSetform.txtsGateWay.Text = (Camera_User_Info.sGateWay == null) ? "" : Camera_User_Info.sGateWay.ToString();

            #region 按鈕功能
            //按鈕功能
            CameraSetform.btOK.Click -= CameraSetform_btOK_Click;
            // Removing the handler before adding it keeps exactly one subscription, even when this
            // method runs each time the dialog is opened.
            CameraSetform.btOK.Click += CameraSetform_btOK_Click;
            CameraSetform.btCancel.Click -= CameraSetform_btCancel_Click;
            CameraSetform.btCancel.Click += CameraSetform_btCancel_Click;
            #endregion

            #region 調整UI
            //調整UI
            if (IsImageMode == 1)
            {
                #region //小畫面，預設為 6吋螢幕
                // Small-screen sizing. The buttons take their width from MAX_PULL_ADDR_NUM, and
                // the title sits VERTRES below the title bar. Only the width of this Size
                // survives, because Height is recomputed at the end.
                CameraSetform.Size = new Size(607, 473);
                CameraSetform.btOK.Size = CameraSetform.btCancel.Size = new Size(MAX_PULL_ADDR_NUM, 35);
                CameraSetform.lbtiltleName.Location = new Point(CameraSetform.lbtiltleName.Location.X, CameraSetform.TitleBarHeight + VERTRES);
                CameraSetform.txtCameraName.Width = CameraSetform.txtRouterPassWord.Width = CameraSetform.txtRouterSSID.Width = CameraSetform.txtPhoneToSSID.Width = CameraSetform.txtPhoneToSSIDPassWord.Width = CameraSetform.txtsGateWay.Width = 330;
                #endregion
            }
            else if (IsImageMode == 2)
            {
                // Mode 2 uses a taller 50-pixel title bar, and the title offset below is computed
                // from it. Its boxes are 530 wide instead of 330.
                CameraSetform.IsMaxMinBoxMode = 2;
                CameraSetform.TitleBarHeight = 50;
                CameraSetform.Size = new Size(807, 540);
                CameraSetform.btOK.Size = CameraSetform.btCancel.Size = new Size(180, 50);
                CameraSetform.lbtiltleName.Location = new Point(CameraSetform.lbtiltleName.Location.X, CameraSetform.TitleBarHeight + VERTRES);
                CameraSetform.txtCameraName.Width = CameraSetform.txtRouterPassWord.Width = CameraSetform.txtRouterSSID.Width = CameraSetform.txtPhoneToSSID.Width = CameraSetform.txtPhoneToSSIDPassWord.Width = CameraSetform.txtsGateWay.Width = 530;
            }
            else if (IsImageMode == 0)
            {
                #region //大畫面
                // Mode 0 also moves the whole field column to X = 130. Modes 1 and 2 keep the
                // designer X of lbCameraName. Any IsImageMode outside 0 to 2 skips all sizing and
                // keeps the designer sizes.
                CameraSetform.Size = new Size(580, 400);
                CameraSetform.btOK.Size = CameraSetform.btCancel.Size = new Size(MAX_PULL_ADDR_NUM, 35);
                CameraSetform.lbtiltleName.Location = new Point(CameraSetform.lbtiltleName.Location.X, CameraSetform.TitleBarHeight + VERTRES);
                CameraSetform.txtCameraName.Width = CameraSetform.txtRouterPassWord.Width = CameraSetform.txtRouterSSID.Width = CameraSetform.txtPhoneToSSID.Width = CameraSetform.txtPhoneToSSIDPassWord.Width = CameraSetform.txtsGateWay.Width = 330;
                CameraSetform.lbCameraName.Location = new Point(130, CameraSetform.lbCameraName.Location.Y);
                #endregion
            }


            // Centres the title horizontally, using the width chosen above. For example, a width
            // of 580 and a 200-wide title give X = 190.
            CameraSetform.lbtiltleName.Location = new Point(CameraSetform.Width / 2 - CameraSetform.lbtiltleName.Width / 2, CameraSetform.lbtiltleName.Location.Y);
            // From here each label sits 20 pixels below the previous box, and each box sits 5
            // pixels below its label. All of them share lbCameraName's X. For example, a title at
            // Y = 60 with height 30 puts lbCameraName at Y = 110.
            CameraSetform.lbCameraName.Location = new Point(CameraSetform.lbCameraName.Location.X, CameraSetform.lbtiltleName.Location.Y + 20 + CameraSetform.lbtiltleName.Height);

            CameraSetform.txtCameraName.Location = new Point(CameraSetform.lbCameraName.Location.X, CameraSetform.lbCameraName.Location.Y + 5 + CameraSetform.lbCameraName.Height);

            CameraSetform.lbRouterSSID.Location = new Point(CameraSetform.lbCameraName.Location.X, CameraSetform.txtCameraName.Location.Y + 20 + CameraSetform.txtCameraName.Height);
            CameraSetform.txtRouterSSID.Location = new Point(CameraSetform.lbCameraName.Location.X, CameraSetform.lbRouterSSID.Location.Y + 5 + CameraSetform.lbRouterSSID.Height);

            CameraSetform.lbRouterPassWord.Location = new Point(CameraSetform.lbCameraName.Location.X, CameraSetform.txtRouterSSID.Location.Y + 20 + CameraSetform.txtRouterSSID.Height);
            CameraSetform.txtRouterPassWord.Location = new Point(CameraSetform.lbCameraName.Location.X, CameraSetform.lbRouterPassWord.Location.Y + 5 + CameraSetform.lbRouterPassWord.Height);

            CameraSetform.lbsGateWay.Location = new Point(CameraSetform.lbCameraName.Location.X, CameraSetform.txtRouterPassWord.Location.Y + 20 + CameraSetform.txtRouterPassWord.Height);
            CameraSetform.txtsGateWay.Location = new Point(CameraSetform.lbCameraName.Location.X, CameraSetform.lbsGateWay.Location.Y + 5 + CameraSetform.lbsGateWay.Height);

            // The phone SSID pair is placed after the gateway pair, so the on-screen order differs
            // from the order the fields were filled in.
            CameraSetform.lbPhoneToSSID.Location = new Point(CameraSetform.lbCameraName.Location.X, CameraSetform.txtsGateWay.Location.Y + 20 + CameraSetform.txtsGateWay.Height);
            CameraSetform.txtPhoneToSSID.Location = new Point(CameraSetform.lbCameraName.Location.X, CameraSetform.lbPhoneToSSID.Location.Y + 5 + CameraSetform.lbPhoneToSSID.Height);

            CameraSetform.lbPhoneToSSIDPassWord.Location = new Point(CameraSetform.lbCameraName.Location.X, CameraSetform.txtPhoneToSSID.Location.Y + 20 + CameraSetform.txtPhoneToSSID.Height);
            CameraSetform.txtPhoneToSSIDPassWord.Location = new Point(CameraSetform.lbCameraName.Location.X, CameraSetform.lbPhoneToSSIDPassWord.Location.Y + 5 + CameraSetform.lbPhoneToSSIDPassWord.Height);

            // The OK button's right edge sits 30 pixels left of centre, and Cancel's left edge
            // sits 30 pixels right of centre. For example, a width of 580 with 120-wide buttons
            // puts OK at X = 140 and Cancel at X = 320.
            CameraSetform.btOK.Location = new Point(CameraSetform.Width / 2 - (CameraSetform.btOK.Width + 30), CameraSetform.txtPhoneToSSIDPassWord.Location.Y + 20 + CameraSetform.txtPhoneToSSIDPassWord.Height);
            CameraSetform.btCancel.Location = new Point(CameraSetform.Width / 2 + (30), CameraSetform.btOK.Location.Y);

            // The form height shrinks or grows to end 20 pixels below the buttons, overriding the
            // height set in the size branches.
            CameraSetform.Height = CameraSetform.btCancel.Location.Y + CameraSetform.btCancel.Height + 20;
            #endregion
        }
        /// <summary>
        /// Reads the camera's APC-mode SSID and password into ssid_ and password_
        /// </summary>
        private bool HttpGetAPCmode_SSIDandPassword(ref string ssid_, ref string password_)
        {
            // Any failure, including a timeout, a non-success status or a JSON error, is logged
            // and returns false. In that case ssid_ and password_ keep the values they came in
            // with.
            try
            {
                //讀取資訊過程─20160825
                bool status20;
                status20 = SetAllowUnsafeHeaderParsing20(true);

                // HttpWebRequest.Timeout is in milliseconds, so this waits up to one second for
                // the camera.
                int timeoutseconds = 1000;
                string url = "";
                // The host comes from NetAddress("WifiConfigIP"). Port 8196 and the wificfg.cgi
                // get action are fixed in the URL.
                url = @"http://" + NetAddress("WifiConfigIP") + @":8196/wificfg.cgi?action=get";
                bool status = Glabal.SetAllowUnsafeHeaderParsing(true);
                //發出請求
                var WebRequest = (HttpWebRequest)System.Net.WebRequest.Create(url);
                WebRequest.Method = "GET";
                WebRequest.ContentType = "text/html;charset=UTF-8";
                WebRequest.KeepAlive = false;
                // HTTP/1.0 with KeepAlive off closes the connection after the single reply.
                WebRequest.ProtocolVersion = HttpVersion.Version10;
                WebRequest.Timeout = timeoutseconds;
                //接收app端回傳回來的data
                bool useAscii = true;

                var response = (System.Net.HttpWebResponse)WebRequest.GetResponse();
                // The bool argument turns on byte-order-mark detection. Without a mark,
                // StreamReader decodes as UTF-8.
                StreamReader sr = new StreamReader(response.GetResponseStream(), useAscii);
                string result = sr.ReadToEnd();
                response.Close();
                //把資料讀到destring並拿出我們須要的字
                //先用"}"做切割，讓搜尋的字串變短減短resoures
                //不做切割直接用IndexOf搜尋也可
                //但需要使用Substring去做局部處理
                string[] astr = result.Split('}');
                for (int i = 0; i < astr.Length; i++)
                {
                    // A piece is parsed only if it contains all three words "apc", "enable" and
                    // "key". When several pieces match, the last one wins.
                    if (astr[i].Contains("apc") && astr[i].Contains("enable") && astr[i].Contains("key"))
                    {
                        // Puts back the brace lost in the split, then drops the first character.
                        // For example, the first piece of [{"apc":"A","enable":1,"key":"K"}] is
                        // [{"apc":"A","enable":1,"key":"K". Adding '}' and dropping '[' leaves a
                        // whole object; for later pieces the dropped character is the separating
                        // comma.
                        string destring = astr[i] + '}';
                        destring = destring.Substring(1, destring.Length - 1);
                        UtilJson.WifiAPCmode_SSIDandPassword item = JsonConvert.DeserializeObject<UtilJson.WifiAPCmode_SSIDandPassword>(destring);
                        // The ref targets are written in place, so the caller's Camera_User_Info
                        // fields change directly.
                        ssid_ = item.apc;
                        password_ = item.key;
                    }
                }
                // True is returned even when no piece matched. In that case the ref values are
                // left unchanged.
                return true;
            }
            catch (Exception e)
            {
                // Logs a fixed error code first, then the full exception text on a second line.
                writeLog("Error1508");
                writeLog(e.ToString());
                return false;
            }
        }
        /// <summary>
        /// Commit revision of user define
        /// </summary>
        public void CameraSetform_btOK_Click(object sender, EventArgs e)
        {
            // Only the camera name, phone SSID, phone password and gateway must be non-empty. The
            // router SSID and password may be blank. If any required field is empty, nothing is
            // saved and the dialog stays open.
            if (CameraSetform.txtCameraName.Text != "" &&CameraSetform.txtPhoneToSSID.Text != "" && CameraSetform.txtPhoneToSSIDPassWord.Text != "" && CameraSetform.txtsGateWay.Text != "")
            {
                Camera_User_Info.DisplayUserName = CameraSetform.txtCameraName.Text;
                Camera_User_Info.RouterSSID = CameraSetform.txtRouterSSID.Text;
                Camera_User_Info.RouterPassWord = CameraSetform.txtRouterPassWord.Text;
                Camera_User_Info.Phone_RouterSSID = CameraSetform.txtPhoneToSSID.Text;
                Camera_User_Info.Phone_RouterPassWord = CameraSetform.txtPhoneToSSIDPassWord.Text;
                Camera_User_Info.sGateWay = CameraSetform.txtsGateWay.Text;
                // Saves the six fields joined by '#', in the numbered order below, with a trailing
                // '#'. For example, values Cam, R, P, Ph, PP and GW give "Cam#R#P#Ph#PP#GW#".
                Wirte_CameraSetting(
                    //  Write to setting
                     Camera_User_Info.DisplayUserName + "#" +//1st
                     Camera_User_Info.RouterSSID + "#" +//2nd
                     Camera_User_Info.RouterPassWord + "#" +//3rd
                     Camera_User_Info.Phone_RouterSSID + "#" +//4th
                     Camera_User_Info.Phone_RouterPassWord + "#" +//5th
                     Camera_User_Info.sGateWay + "#" //6th
                     );
                // The dialog is closed only after the write, and only if it still exists and has
                // not been disposed.
                if (CameraSetform != null)
                    if (!CameraSetform.IsDisposed)
                        CameraSetform.Close();
            }
        }
        /// <summary>
        /// Close Setting page
        /// </summary>
        public void CameraSetform_btCancel_Click(object sender, EventArgs e)
        {
            // Closing goes through the same null and IsDisposed checks as OK. Nothing in
            // Camera_User_Info changes, so edits in the boxes are dropped.
            if (CameraSetform != null)
                if (!CameraSetform.IsDisposed)
                    CameraSetform.Close();
        }

        #endregion
        #region 教師端相關設定
        /// <summary>
        /// 載入教師端taecher mode
        /// </summary>
        public void PushForm1form_SuZhengInit()
        {
            //背景軟體設定
            Pushform1.ForeColor = this.ForeColor;
            Pushform1.BackColor = this.BackColor;//20160824

            // Covers the whole primary screen from its top-left corner and stays above other
            // windows.
            Pushform1.TopMost = true;//視窗顯示在上方
            Pushform1.Location = new Point(0, 0);
            Pushform1.Size = new System.Drawing.Size(Screen.PrimaryScreen.Bounds.Size.Width, Screen.PrimaryScreen.Bounds.Size.Height);

            // Unlike the camera dialog, the direct children here also take the main form's
            // colours, not just its font.
            foreach (Control item in Pushform1.Controls)
            {
                item.Font = frame.CurFont;
                item.BackColor = this.BackColor;
                item.ForeColor = this.ForeColor;
            }
            // This variant hides both capture buttons and shows only a caption.
            Pushform1.btPrintScreen.Visible = false;
            Pushform1.btRecordScreen.Visible = false;

            Pushform1.FullScreenMainPanel.Location = new Point(0, 0);
            Pushform1.FullScreenMainPanel.Size = new System.Drawing.Size(Screen.PrimaryScreen.Bounds.Size.Width, Screen.PrimaryScreen.Bounds.Size.Height);
            // The inner panel is re-parented into the main panel and given its full size, so its
            // own origin is the top-left of the screen area.
            Pushform1.FullScreenPanel.Parent = Pushform1.FullScreenMainPanel;
            Pushform1.FullScreenPanel.Location =   Pushform1.FullScreenMainPanel.Location;
            Pushform1.FullScreenPanel.Width = Pushform1.FullScreenMainPanel.Width;//20160824
            Pushform1.FullScreenPanel.Height = Pushform1.FullScreenMainPanel.Height;//20160824

            // A new 60-point font in the current font family is created for the caption.
            Pushform1.lbBlackSuZheng.Font = new Font(frame.CurFont.Name, 60);//新字體

            Pushform1.lbBlackSuZheng.ForeColor = Color.White;
            Pushform1.lbBlackSuZheng.Text = oLang.oReadLangFromIni("MainForm", "Text_btBlackScreen");////教師螢幕
            Pushform1.lbBlackSuZheng.Visible = true;//20160824
            Pushform1.lbBlackSuZheng.BringToFront();//20160824
            // Centres the caption in the panel. For example, a 1920×1080 panel and a 400×100
            // caption give (760, 490). This uses the caption's size after its text and font were
            // set.
            Pushform1.lbBlackSuZheng.Location = new Point(Pushform1.FullScreenPanel.Width / 2 - Pushform1.lbBlackSuZheng.Width / 2, Pushform1.FullScreenPanel.Height / 2 - Pushform1.lbBlackSuZheng.Height / 2);//20160824
        }
        /// <summary>
        /// 載入教師端stream mode
        /// </summary>
        public void PushForm1formInit()
        {
            //背景軟體設定
            Pushform1.ForeColor = this.ForeColor;
            Pushform1.BackColor = this.BackColor;//20160824

            Pushform1.TopMost = true;//視窗顯示在上方
            Pushform1.Location = new Point(0, 0);
            Pushform1.Size = new System.Drawing.Size(Screen.PrimaryScreen.Bounds.Size.Width, Screen.PrimaryScreen.Bounds.Size.Height);

            foreach (Control item in Pushform1.Controls)
            {
                item.Font = frame.CurFont;
                item.BackColor = this.BackColor;
                item.ForeColor = this.ForeColor;
            }

            // Here the main panel is docked to fill, so the width and height copied on the next
            // lines are the size after docking.
            Pushform1.FullScreenMainPanel.Location = Pushform1.Location;
            Pushform1.FullScreenMainPanel.Dock = DockStyle.Fill;
            Pushform1.FullScreenPanel.Parent = Pushform1.FullScreenMainPanel;
            Pushform1.FullScreenPanel.Location = Pushform1.FullScreenMainPanel.Location;
            Pushform1.FullScreenPanel.Width = Pushform1.FullScreenMainPanel.Width;//20160824
            Pushform1.FullScreenPanel.Height = Pushform1.FullScreenMainPanel.Height;//20160824

            Pushform1.btPrintScreen.ForeColor = Pushform1.btRecordScreen.ForeColor = Pushform1.ForeColor;
            Pushform1.btPrintScreen.BackColor = Pushform1.btRecordScreen.BackColor = Pushform1.BackColor;

            Pushform1.btPrintScreen.Text = oLang.oReadLangFromIni("DoctheLowerToolbar", "ToolTipText_btPrintScrenn");
            Pushform1.btRecordScreen.Text = oLang.oReadLangFromIni("DoctheLowerToolbar", "ToolTipText_btRecordScreen");


            // Each button gets the same image file through four SetIcoPath indexes: 3 for default,
            // 0 for hover, 2 for selected and 1 for disabled.
            string IconItem;
            IconItem = SetIcoPath(3);
            Pushform1.btPrintScreen.ImageDefault = Rs.GetEmbeddedResourceImage(IconItem + "授课拍照.png");
            IconItem = SetIcoPath(0);
            Pushform1.btPrintScreen.ImageOver = Rs.GetEmbeddedResourceImage(IconItem + "授课拍照.png");
            IconItem = SetIcoPath(2);
            Pushform1.btPrintScreen.ImageSelect = Rs.GetEmbeddedResourceImage(IconItem + "授课拍照.png");
            IconItem = SetIcoPath(1);
            Pushform1.btPrintScreen.ImageDisable = Rs.GetEmbeddedResourceImage(IconItem + "授课拍照.png");
            IconItem = SetIcoPath(3);
            Pushform1.btRecordScreen.ImageDefault = Rs.GetEmbeddedResourceImage(IconItem + "授课录屏.png");
            IconItem = SetIcoPath(0);
            Pushform1.btRecordScreen.ImageOver = Rs.GetEmbeddedResourceImage(IconItem + "授课录屏.png");
            IconItem = SetIcoPath(2);
            Pushform1.btRecordScreen.ImageSelect = Rs.GetEmbeddedResourceImage(IconItem + "授课录屏.png");
            IconItem = SetIcoPath(1);
            Pushform1.btRecordScreen.ImageDisable = Rs.GetEmbeddedResourceImage(IconItem + "授课录屏.png");

            // Removing each handler before adding it keeps a single subscription across repeated
            // calls.
            Pushform1.btRecordScreen.Click -= btRecordScreen_Click;
            Pushform1.btRecordScreen.Click += btRecordScreen_Click;
            Pushform1.btPrintScreen.Click -= btPrintScrenn_Click;
            Pushform1.btPrintScreen.Click += btPrintScrenn_Click;
            //播放教師端
            PlayerRelays[0] = new nt_stream_relay_wrapper(Pushform1.FullScreenPanel.Handle);//20160824

            // The wrapper's pull URL is set before the play check.
            nt_stream_relay_wrapper info = PlayerRelays[0];
            info.Pull_url = Camera_User_Info.TeacherPushUrl;

            // Playback starts only if this wrapper is not already playing.
            if (!info.IsPlaying())                             //如果没在播放
            {
                // If playback fails to start, the method returns here and the size callback below
                // is never registered.
                if (!info.StartPlay(Camera_User_Info.TeacherPushUrl, true, true))
                {
                    return;
                }
            }
            // Registers video_size_call_back_ against the wrapper's pull handle and the panel
            // handle, after playback has started.
            NT.NTSmartPlayerSDK.NT_SP_SetVideoSizeCallBack(info.GetPull_handle(), Pushform1.FullScreenPanel.Handle, this.video_size_call_back_);

        }
        #endregion
    }
}
