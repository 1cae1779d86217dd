/*
 * Partial piece of the main window that talks to the selected camera, rebuilds the UI language and
 * font, and prepares menus and save folders at startup. A wireless camera is polled over UDP for
 * its LED level, and the slider's exposure step is mapped to a device value; non-wireless cameras
 * get raw slider values. State is shared through this.frame: the selected camera, the four save
 * paths, the product name, the language file name and the current font. Whenever code sets a
 * control's value itself, it first detaches that control's change handler and reattaches it
 * afterwards. InitAsemblyInformation sets frame.AppProductName, which SoftwareUiLangueAndFont uses
 * as the ini section and file name, so it must run first.
 */
namespace Veltetec
{
    using AForge.Video;
    using AxKoDrawLib;
    using oComponent;
    using oComponent.FormEx;
    using oTool;
    using OpenCvSharp;
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Management;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    /// <summary>
    /// 處理畫面顯示與usb連接到裝置時顯示訊息
    /// </summary>
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region"wifi"
        /// <summary>
        /// wifi led定時要求
        /// </summary>
        public void WifiLedTimer_Chcek()
        {
            // With no camera selected the poll does nothing.
            CamUi mCam = this.frame.SelectedCam;

            if (mCam == null)
                return;

            // Only a device identified as ("wireless", "cam") is polled; any other camera returns
            // at once.
            if (!mCam.IsDevice("wireless", "cam"))
                return;

            // The loop has no exit condition. It ends only when something inside throws, and the
            // empty catch swallows that, so the calling thread is blocked until then.
            try
            {
                while (true)
                {
                    // One request per second, plus however long the reply takes.
                    Thread.Sleep(1000);
                    UdpClient udpClient = new UdpClient();
                    // ConnectedWifi_Ip is parsed on every pass; an address that does not parse
                    // throws FormatException and ends the polling.
                    IPAddress ipAddress = IPAddress.Parse(this.ConnectedWifi_Ip);

                    IPEndPoint ipremote = new IPEndPoint(ipAddress, 8196);

                    Byte[] senddata = new Byte[200];
                    // GetBytes replaces the 200-byte array, so exactly the three ASCII bytes of
                    // "led" are sent.
                    senddata = Encoding.ASCII.GetBytes("led");
                    udpClient.Send(senddata, senddata.Length, ipremote);

                    Byte[] Recvbytes = new Byte[200];
                    // Receive blocks until a datagram arrives, since no timeout is set here, and
                    // ipremote is overwritten with the sender's endpoint.
                    Recvbytes = udpClient.Receive(ref ipremote);
                    // The reply must be an ASCII decimal integer; otherwise Int32.Parse below
                    // throws and polling stops.
                    String getData = Encoding.ASCII.GetString(Recvbytes);

                    udpClient.Close();

                    // The handler is detached so that setting the slider here does not run
                    // TeLed_ValueChaned, then reattached at once.
                    this.videoParam.TeLed.TrackValueChaned -= new EventHandler(this.TeLed_ValueChaned);
                    this.videoParam.TeLed.Value = Int32.Parse(getData);
                    this.videoParam.TeLed.TrackValueChaned += new EventHandler(this.TeLed_ValueChaned);

                    // A reply of "0" unchecks the LED box and any other number checks it; for
                    // example, "35" puts the slider at 35 and checks the box.
                    if (Int32.Parse(getData) == 0)
                    {
                        this.videoParam.CkLed.CheckedChanged -= new EventHandler(this.CkLed_CheckedChanged);
                        this.videoParam.CkLed.Checked = false;
                        this.videoParam.CkLed.CheckedChanged += new EventHandler(this.CkLed_CheckedChanged);

                    }
                    else
                    {
                        this.videoParam.CkLed.CheckedChanged -= new EventHandler(this.CkLed_CheckedChanged);
                        this.videoParam.CkLed.Checked = true;
                        this.videoParam.CkLed.CheckedChanged += new EventHandler(this.CkLed_CheckedChanged);
                    }
                    // The toolbar text mirrors the slider's value after assignment, not the raw
                    // reply string.
                    this.theLowerToolbar.LedUser1.Ledtxt.Text = this.videoParam.TeLed.Value.ToString();

                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// wifi Exposure
        /// </summary>
        public void Tread_TeExposure()
        {

            // SelectedCam is used without the null check that WifiLedTimer_Chcek performs.
            if (this.frame.SelectedCam.IsDevice("wireless", "cam"))
            {

                // Steps 1–8 map to multiples of 100, and steps 9–16 climb unevenly up to 2050; for
                // example, step 12 sets 1150. A slider value outside 1–16 leaves the exposure
                // unchanged.
                switch (this.videoParam.TeExposure.Value)
                {
                    case 1: this.frame.SelectedCam.Exposure.Val = 100; break;
                    case 2: this.frame.SelectedCam.Exposure.Val = 200; break;
                    case 3: this.frame.SelectedCam.Exposure.Val = 300; break;
                    case 4: this.frame.SelectedCam.Exposure.Val = 400; break;
                    case 5: this.frame.SelectedCam.Exposure.Val = 500; break;
                    case 6: this.frame.SelectedCam.Exposure.Val = 600; break;
                    case 7: this.frame.SelectedCam.Exposure.Val = 700; break;
                    case 8: this.frame.SelectedCam.Exposure.Val = 800; break;
                    case 9: this.frame.SelectedCam.Exposure.Val = 850; break;
                    case 10: this.frame.SelectedCam.Exposure.Val = 950; break;
                    case 11: this.frame.SelectedCam.Exposure.Val = 1050; break;
                    case 12: this.frame.SelectedCam.Exposure.Val = 1150; break;
                    case 13: this.frame.SelectedCam.Exposure.Val = 1300; break;
                    case 14: this.frame.SelectedCam.Exposure.Val = 1450; break;
                    case 15: this.frame.SelectedCam.Exposure.Val = 1700; break;
                    case 16: this.frame.SelectedCam.Exposure.Val = 2050; break;
                }
            }
            else
            {
                // A non-wireless camera takes the slider value directly as its exposure.
                this.frame.SelectedCam.Exposure.Val = this.videoParam.TeExposure.Value;
            }
        }
        #endregion

        public void Tread_ScanMsgFrom()
        {
        }

        /// <summary>
        /// 設定led session
        /// </summary>
        public void Tread_LedSetting()
        {
            // These two identifier pairs skip LED setup entirely.
            if (this.frame.SelectedCam.IsDevice("04f2", "3008") || this.frame.SelectedCam.IsDevice("04f2", "300b"))
                return;

            // A stored value of zero means nothing is applied: the device, the slider and the
            // checkbox keep their state.
            if (0 != this.frame.CurrentLEDValue)
            {
                // The device gets the value first. The slider, checkbox and toolbar text are then
                // synced, with handlers detached so they do not fire back.
                this.frame.SelectedCam.LedValue.Val = this.frame.CurrentLEDValue;

                this.videoParam.TeLed.TrackValueChaned -= new EventHandler(this.TeLed_ValueChaned);
                this.videoParam.TeLed.Value = this.frame.CurrentLEDValue;
                this.videoParam.TeLed.TrackValueChaned += new EventHandler(this.TeLed_ValueChaned);
                this.videoParam.CkLed.CheckedChanged -= new EventHandler(this.CkLed_CheckedChanged);
                this.videoParam.CkLed.Checked = true;
                this.videoParam.CkLed.CheckedChanged += new EventHandler(this.CkLed_CheckedChanged);
                this.theLowerToolbar.ledUser1.Ledtxt.Text = this.frame.CurrentLEDValue.ToString();

            }
        }

        private void cbFileTypeFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            //回復分頁設定
            TabPicMes_SelectedIndex_To_0();
            // The handler assumes its sender is a ComboBox.
            ComboBox cb = sender as ComboBox;
            switch (cb.SelectedIndex)
            {
                // Index 0 loads the picture, PDF, video and OCR folders in one call.
                case 0:
                    this.olv.AddItems2ListView(this.Handle, new string[] { this.frame.PictureSavePath, this.frame.PDFSavePath, this.frame.VideoSavePath, this.frame.OCRSavePath });
                    break;
                // Indexes 1–4 each load one type from its own folder; any other index adds
                // nothing, but the list is still reloaded below.
                case 1:
                    this.olv.AddItems2ListViewType(this.Handle, "Photo", true, this.frame.PictureSavePath);
                    break;
                case 2:
                    this.olv.AddItems2ListViewType(this.Handle, "PDF", true, this.frame.PDFSavePath);
                    break;
                case 3:
                    this.olv.AddItems2ListViewType(this.Handle, "Video", true, this.frame.VideoSavePath);
                    break;
                case 4:
                    this.olv.AddItems2ListViewType(this.Handle, "OCR", true, this.frame.OCRSavePath);
                    break;
            }
            // Called after the items are added, so the view reflects the chosen filter.
            this.olv.LoadDocs2ListView(false);
            this.tabLowerToolbar.Focus();
        }



        /// <summary>
        /// 此方法為強調軟體多語系功能與字體調整功能
        /// </summary>

        public void SoftwareUiLangueAndFont()
        {
            {

                //先讀取檔案
                if (oLang.oReadStringFromIni(this.frame.AppProductName, "Language", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini") == "99999")    //用來判斷是否有檔案
                {

                    // The value "99999" counts as no stored language. The current UI culture's
                    // LCID is written as four lowercase hex digits; for example, LCID 2052 becomes
                    // "0x0804.ini".
                    oLang.WritePrivateProfileString(this.frame.AppProductName, "Language", string.Format("0x{0:x4}.ini", System.Globalization.CultureInfo.CurrentUICulture.LCID), System.IO.Path.Combine(AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\", this.frame.AppProductName + ".ini"));
                    this.frame.CurFont = new System.Drawing.Font("黑体", setFontSize, this.Font.Style);
                }


                //讀取設定
                switch (oLang.oReadStringFromIni(this.frame.AppProductName, "Language", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini"))
                {
                    // This first switch chooses only the font for the stored language.
                    case "0x0404.ini":  //繁體中文
                            // Traditional Chinese and Japanese keep the form's current font size;
                            // the other languages use setFontSize.
                            this.frame.CurFont = new System.Drawing.Font("黑体",this.Font.Size, this.Font.Style);
                            break;
                    case "0x0411.ini":  //日
                            this.frame.CurFont = new System.Drawing.Font("ms gothic",this.Font.Size, this.Font.Style);
                            break;
                    case "0x0804.ini":  //簡體中文
                            this.frame.CurFont = new System.Drawing.Font("黑体", setFontSize, this.Font.Style);
                            break;
                    case "0x0409.ini":  //英文
                            this.frame.CurFont = new System.Drawing.Font("Arial", setFontSize, this.Font.Style);
                            break;
                    case "0x0416.ini":  //葡萄牙
                            this.frame.CurFont = new System.Drawing.Font("Arial", setFontSize, this.Font.Style);
                            break;
                    case "0x040A.ini":  //西班牙
                            this.frame.CurFont = new System.Drawing.Font("Arial", setFontSize, this.Font.Style);
                            break;
                    case "0x0419.ini":  //俄羅斯
                            this.frame.CurFont = new System.Drawing.Font("Arial", setFontSize, this.Font.Style);
                            break;
                    // If the read still gives the no-language value, the culture-based name is
                    // written again.
                    case "99999" :
                        oLang.WritePrivateProfileString(this.frame.AppProductName, "Language", string.Format("0x{0:x4}.ini", System.Globalization.CultureInfo.CurrentUICulture.LCID), System.IO.Path.Combine(AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\", this.frame.AppProductName + ".ini"));
                        this.frame.CurFont = new System.Drawing.Font("黑体", setFontSize, this.Font.Style);
                        break;
                    // An unrecognised name is replaced by English and written back, so later reads
                    // of the key return "0x0409.ini".
                    default:  //英文
                        this.frame.LangFileName = "0x0409.ini";
                        oLang.WritePrivateProfileString(this.frame.AppProductName, "Language", "0x0409.ini", System.IO.Path.Combine(AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\", this.frame.AppProductName + ".ini"));
                        this.frame.CurFont = new System.Drawing.Font("Arial", setFontSize, this.Font.Style);
                        break;

                }

                //讀取設定
                switch (oLang.oReadStringFromIni(this.frame.AppProductName, "Language", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini"))
                {
                    // The key is read again after the writes above, and any name still not in this
                    // list is forced to English once more.
                    case "0x0404.ini":  //繁體中文
                    case "0x0411.ini":  //日
                    case "0x0804.ini": //簡體中文
                    case "0x0409.ini":  //英文
                    case "0x0416.ini":  //葡萄牙
                    case "0x040A.ini":  //西班牙
                    case "0x0419.ini":  //俄羅斯
                        break;
                    default:  //英文
                        this.frame.LangFileName = "0x0409.ini";
                        oLang.WritePrivateProfileString(this.frame.AppProductName, "Language", "0x0409.ini", System.IO.Path.Combine(AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\", this.frame.AppProductName + ".ini"));
                        this.frame.CurFont = new System.Drawing.Font("Arial", setFontSize, this.Font.Style);
                        break;
                }


                // The form takes the chosen font before oInitUILang, which is given the same font.
                this.Font = frame.CurFont;
                // oInitUILang receives the Lang folder under the startup path and the stored
                // language name; its result becomes LangFileName, which the drawing windows use
                // below.
                this.frame.LangFileName = oLang.oInitUILang(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath + "\\setting\\", "Lang\\"), oLang.oReadStringFromIni(this.frame.AppProductName, "Language", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + this.frame.AppProductName + ".ini"), this, this.frame.CurFont);

                // Detached so that resetting the index to 0 and relabelling the items do not
                // reload the file list.
                cbFileTypeFilter.SelectedIndexChanged -= this.cbFileTypeFilter_SelectedIndexChanged;
                cbFileTypeFilter.SelectedIndex = 0;
                // Each guard skips an item the combo does not have, so a shorter list only gets
                // the labels it has room for.
                if (cbFileTypeFilter.Items.Count > 0) cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
                if (cbFileTypeFilter.Items.Count > 1) cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
                if (cbFileTypeFilter.Items.Count > 2) cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
                if (cbFileTypeFilter.Items.Count > 3) cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
                if (cbFileTypeFilter.Items.Count > 4) cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");
                cbFileTypeFilter.SelectedIndexChanged += this.cbFileTypeFilter_SelectedIndexChanged;



                //左側清單參數
                this.Header1.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Name");
                this.Header2.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Type");
                this.Header3.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_LastEditTime");
                this.Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size");
                this.Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");

                // The tab bar and skin-setting captions come from the MainForm section of the
                // language file.
                this.tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_KoPaVidetabbar");
                this.SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting");

                //文件功能設定

                Docdrawset.ccColor.Tiltle = oLang.oReadLangFromIni("Docdrawset", "Text_ColorTiltle");

                Docdrawset.ccColor.Text = oLang.oReadLangFromIni("Docdrawset", "Text_ColorText");


                Docmeasureset.ccColor.Tiltle = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorTiltle");
                Docmeasureset.ccColor.Text = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorText");

                // Each drawing window loads the language file named by LangFileName, set just
                // above.
                foreach (AxKoDraw kd in wnds.KoWindows)
                {
                    kd.KoSetLanguageFile(System.IO.Path.Combine(Application.StartupPath, "setting\\Lang\\" + frame.LangFileName));
                }

                // Window defaults are set after the language files are loaded, and only then does
                // each window get a new empty document.
                this.SetKoWindowDefValue();
                foreach (AxKoDraw kd in wnds.KoWindows)
                {
                    kd.KoNewDocument("", -1);
                }
            }




        }

        /// <summary>
        /// 此方法為依據版本的不同載入不同的標題與版本顯示
        /// </summary>

        public void InitAsemblyInformation()
        {

            // The product name becomes the ini section and file name that the language setup
            // reads.
            frame.AppProductName = Application.ProductName;
            // Each attribute read here must exist on the executing assembly; a missing one makes
            // the cast yield null, and reading its property throws.
            frame.AppMainTilte = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute))).Title;
            Version appVersion = new Version(Application.ProductVersion);


            //目前最新更新版本

            if (this.hudong_mode == 1)
            {
                // The version strings depend on hudong_mode and, in mode 1, on one product name;
                // appVersion is not used for them.
                frame.VerMajor = "4";
                if (Application.ProductName == "Brilerex Image") frame.VerMinor = "3.16";
                else frame.VerMinor = "6";
            }
            else
            {
                frame.VerMajor = "1";
                frame.VerMinor = "1.1";
            }

            // Short company name comes from the trademark attribute, full name from the company
            // attribute.
            frame.CompanyName = ((AssemblyTrademarkAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTrademarkAttribute))).Trademark;
            frame.CompanyNameFull = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute))).Company;
            frame.AppCopyRight = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute))).Copyright;

            if ("8888" == this.frame.LimitedPasswordSW)
            {

            }
        }

        /// <summary>
        /// 初始化設定
        /// </summary>
        private void InitAdSeting(FrameClass frame)
        {
            // Save folders are checked and created before any menu handler is hooked.
            IsFilePathExist();


            // Removing each handler before adding it keeps exactly one subscription, even if
            // InitAdSeting runs more than once.
            this.mnSetting.Click -= new EventHandler(this.mnSetting_Click);
            this.mnSetting.Click += new EventHandler(this.mnSetting_Click);
            this.tsmnAbout.Click -= new EventHandler(this.tsmnAbout_Click);
            this.tsmnAbout.Click += new EventHandler(this.tsmnAbout_Click);
            this.tsmnHelp.Click -= new EventHandler(this.FormMenumnHelp_Click);
            this.tsmnHelp.Click += new EventHandler(this.FormMenumnHelp_Click);
            // The menu and its help item are shown, the strip beside the thumbnail buttons it is
            // anchored with (its designed place lies past the top panel's right edge).
            this.mnAdVancedSetting.Visible = this.tsmnHelp.Visible = true;
            this.mnGlobaSet.Left = this.DoclistThumbnail.Left - this.mnGlobaSet.Width;


            // The language menu items use the same remove-then-add pattern.
            this.tsmnChinesePRC.Click -= new EventHandler(this.tsmnChinesePRC_Click);
            this.tsmnChinesePRC.Click += new EventHandler(this.tsmnChinesePRC_Click);
            this.tsmnEgnlish.Click -= new EventHandler(this.tsmnEgnlish_Click);
            this.tsmnEgnlish.Click += new EventHandler(this.tsmnEgnlish_Click);
            this.tsmnChineseTai.Click -= tsmnChineseTai_Click;
            this.tsmnChineseTai.Click += tsmnChineseTai_Click;

            this.tsmnJapanese.Click -= new EventHandler(this.tsmnJapanese_Click);
            this.tsmnJapanese.Click += new EventHandler(this.tsmnJapanese_Click);
            this.tsmnSweden.Click -= new EventHandler(this.tsmnSweden_Click);
            this.tsmnSweden.Click += new EventHandler(this.tsmnSweden_Click);
            this.tsmnDeutsch.Click -= new EventHandler(this.tsmnDeutsch_Click);
            this.tsmnDeutsch.Click += new EventHandler(this.tsmnDeutsch_Click);
            this.tsmnRussian.Click -= new EventHandler(this.tsmnRussian_Click);
            this.tsmnRussian.Click += new EventHandler(this.tsmnRussian_Click);
        }

        /// <summary>
        /// 確認檔案路徑是否存在
        /// </summary>
        public void IsFilePathExist()
        {

            // A null or empty path is skipped and an existing folder is left alone. A failed
            // create shows the exception text, and the next path is still checked.
            if (!string.IsNullOrEmpty(this.frame.PictureSavePath))
            {
                if (!System.IO.Directory.Exists(this.frame.PictureSavePath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(this.frame.PictureSavePath);
                    }
                    catch (Exception e1)
                    {
                        System.Windows.Forms.MessageBox.Show(e1.ToString());
                    }
                }
            }
            if (!string.IsNullOrEmpty(this.frame.VideoSavePath))
            {
                if (!System.IO.Directory.Exists(this.frame.VideoSavePath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(this.frame.VideoSavePath);
                    }
                    catch (Exception e2)
                    {
                        System.Windows.Forms.MessageBox.Show(e2.ToString());
                    }
                }
            }
            if (!string.IsNullOrEmpty(this.frame.PDFSavePath))
            {
                if (!System.IO.Directory.Exists(this.frame.PDFSavePath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(this.frame.PDFSavePath);
                    }
                    catch (Exception e3)
                    {
                        System.Windows.Forms.MessageBox.Show(e3.ToString());
                    }
                }
            }
            if (!string.IsNullOrEmpty(this.frame.OCRSavePath))
            {
                if (!System.IO.Directory.Exists(this.frame.OCRSavePath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(this.frame.OCRSavePath);
                    }
                    catch (Exception e4)
                    {
                        System.Windows.Forms.MessageBox.Show(e4.ToString());
                    }
                }
            }
        }

        /// <summary>使用指令叫出說明文件</summary>
        private void FormMenumnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // The help file is expected at help\help.pdf beneath the startup folder.
                string path = Path.Combine(System.Windows.Forms.Application.StartupPath, @"help\help.pdf");
                // The file opens through its shell file association; any failure, such as a
                // missing file, is ignored.
                System.Diagnostics.Process.Start(path);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>啟用產品選項</summary>
        private void tsmnAbout_Click(object sender, EventArgs e)
        {
            // If cf exists and is not disposed, it is restored when hidden and the About form is
            // not opened.
            if (null != cf)
                if (!cf.IsDisposed)
                {
                    if (cf.WindowStage == oComponent.WindowStage.WindowHiden)
                        cf.WindowStage = oComponent.WindowStage.WindowNormal;
                    return;
                }

            // A new About form is built each time, and InitAboutSetting runs after construction
            // and before the dialog is shown.
            fmAboutSet = new AboutForm();
            InitAboutSetting();
            fmAboutSet.ShowDialog();
            // A form shown with ShowDialog is not disposed on close, so it is disposed here
            // explicitly.
            fmAboutSet.Dispose();
        }




    #region Setting
    private void mnSetting_Click(object sender, EventArgs e)
        {

        }



        #endregion
    }
}
