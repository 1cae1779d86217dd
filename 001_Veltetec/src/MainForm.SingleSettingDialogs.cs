/*
 * Builds two single-purpose versions of the shared AdtSettingform dialog and runs the
 * counted-click timers that post window messages to the main form. Each init method hides every
 * control on the dialog and restyles it. It then shows and positions only the controls it needs
 * and attaches its own OK handler, which saves the choice to the product's INI file and closes the
 * dialog. The click handlers add to currentCount and start threadTimer if it is not running; the
 * timer callbacks compare that count with VERTRES and post a message once it is reached. All of
 * these share threadTimer, currentCount and TimerUp_count, so one click series and its timer are
 * live at a time.
 */
using log4net;
using System;
using System.Windows.Forms;
using System.Threading;
using Veltetec.oTool;
using System.Collections;
using System.IO;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Returns a fixed company name for five listed frame.LangFileName values; any other
        /// language file gives the empty string. The sProductName argument is not read.
        /// </summary>
        string sGetCompanyName(string sProductName)
        {
            string CompanyName = "";
            switch (frame.LangFileName)
            {
                case "0x0404.ini":
                    CompanyName ="示例電子科技有限公司";
                    break;
                case "0x0804.ini":
                    CompanyName = "示例电子科技有限公司";
                    break;
                case "0x0409.ini":
                    CompanyName = "EXAMPLE ELECTRONIC TECHNOLOGY CO.,LTD.";
                    break;
                case "0x0416.ini":
                    CompanyName = "EXAMPLE ELECTRONIC TECHNOLOGY CO.,LTD.";
                    break;
                case "0x040A.ini":
                    CompanyName = "EXAMPLE ELECTRONIC TECHNOLOGY CO.,LTD.";
                    break;
            }
            return CompanyName;
        }

        /// <summary>
        /// Pulls the digits that follow "REV_" in a hardware id string. For "ABC_REV_1234X",
        /// splitting on "REV_" gives ["ABC_", "1234X"], and the first four characters "1234" parse
        /// as an int and are returned.
        /// </summary>
        private string GetFWVersion(string hardid)
        {
            string FWVer = "";

            try
            {
                string[] sArray = { "REV_" };
                // RemoveEmptyEntries drops an empty piece before a leading "REV_". So for
                // "REV_12_REV_3456", index 1 is "3456" rather than "12".
                string[] sVarArray = hardid.Split(sArray, StringSplitOptions.RemoveEmptyEntries);
                FWVer = (sVarArray[1]).Substring(0, 4);
                int intX = 0;
                bool isEquals = int.TryParse(FWVer, out intX);
                // When four characters do not parse, as with "12AB", the first three ("12A") are
                // taken. That three-character string is returned whether or not it parses.
                if (!isEquals)
                {
                    FWVer = (sVarArray[1]).Substring(0, 3);
                    isEquals = int.TryParse(FWVer, out intX);
                    if (!isEquals)
                    {
                    }
                }
                return FWVer;
            }
            catch (Exception)
            {
                // A null id, a missing "REV_" (no index 1), or fewer than four characters after it
                // makes the code throw before FWVer is set, so "" is returned.
                return FWVer;
            }
        }

        /// <summary>
        /// Sets up AdtSettingform so that it only edits the picture save folder. It restyles and
        /// hides every control, fills in localized texts and icons, then shows just the path label,
        /// text box, browse button and OK. The dialog must already exist, because it is
        /// dereferenced with no null check.
        /// </summary>
        public void AdtSettingform_onlySetPicturePathInit()
        {
            AdtSettingform.ForeColor = this.ForeColor;
            AdtSettingform.BackColor = this.BackColor;
            AdtSettingform.Text = "";
            // Hides every child control first; the lines further down make visible only the few
            // this variant uses.
            foreach (Control btn in AdtSettingform.Controls)
            {
                btn.Font = frame.CurFont;
                btn.BackColor = this.BackColor;
                btn.ForeColor = this.ForeColor;
                btn.Visible = false;
            }
            // The same default/over images are set on all four browse buttons, including the three
            // that stay hidden, so they look the same if another layout shows them.
            string PicstrTemp = "oTool.Resources.ToolEdit.";
            AdtSettingform.btAdSnapPicDirBrowse.ImageDefault = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");
            AdtSettingform.btAdSnapPicDirBrowse.ImageOver = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdSnapPicDirBrowse.ImageSelect = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdSnapPicDirBrowse.ImageDisable = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");

            AdtSettingform.btAdSnapPdfDirBrowse.ImageDefault = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");
            AdtSettingform.btAdSnapPdfDirBrowse.ImageOver = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdSnapPdfDirBrowse.ImageSelect = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdSnapPdfDirBrowse.ImageDisable = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");

            AdtSettingform.btAdSnapOcrDirBrowse.ImageDefault = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");
            AdtSettingform.btAdSnapOcrDirBrowse.ImageOver = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdSnapOcrDirBrowse.ImageSelect = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdSnapOcrDirBrowse.ImageDisable = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");


            AdtSettingform.btAdRecordDirBrowse.ImageDefault = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");
            AdtSettingform.btAdRecordDirBrowse.ImageOver = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdRecordDirBrowse.ImageSelect = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdRecordDirBrowse.ImageDisable = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");

            // Each caption comes from the "AdSetForm" section of the language INI through oLang,
            // so the dialog follows the current UI language.
            AdtSettingform.btAdSetOK.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSetOK");
            AdtSettingform.btAdSetApply.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSetApply");
            AdtSettingform.btAdSetCancel.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSetCancel");
            AdtSettingform.lbSanpShotFormat.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbSanpShotFormat");
            AdtSettingform.lbAdSnapPicPath.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbAdSnapPicPath");
            AdtSettingform.lbAdSnapPdfPath.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbAdSnapPdfPath");
            AdtSettingform.lbAdSnapOcrPath.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbAdSnapOcrPath");
            AdtSettingform.lbAdRecordPath.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbAdRecordPath");
            AdtSettingform.btAdSnapPicDirBrowse.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSnapPicDirBrowse");
            AdtSettingform.btAdSnapPdfDirBrowse.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSnapPdfDirBrowse");
            AdtSettingform.btAdSnapOcrDirBrowse.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSnapOcrDirBrowse");
            AdtSettingform.btAdRecordDirBrowse.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdRecordDirBrowse");

            AdtSettingform.ckSetupMode.Text = oLang.oReadLangFromIni("AdSetForm", "Text_ckSetupMode"); ;
            AdtSettingform.btNetWorkTest.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btNetWorkTest");


            AdtSettingform.lbAdSnapPicPath.ForeColor = this.ForeColor;
            AdtSettingform.btAdSnapPicDirBrowse.ForeColor = this.ForeColor;
            AdtSettingform.btAdSnapPdfDirBrowse.ForeColor = this.ForeColor;
            AdtSettingform.btAdSnapOcrDirBrowse.ForeColor = this.ForeColor;
            AdtSettingform.btAdRecordDirBrowse.ForeColor = this.ForeColor;
            AdtSettingform.ckSetupMode.ForeColor = this.ForeColor;
            AdtSettingform.btAdSetOK.ForeColor = System.Drawing.Color.White;

            AdtSettingform.lbAdSnapPicPath.Visible = true;
            AdtSettingform.txtAdSnapPicDir.Visible = true;
            AdtSettingform.btAdSnapPicDirBrowse.Visible = true;
            // Stacks the controls from the title bar down. The label sits 2 px below the title
            // bar, the 460-px text box 5 px under the label, and the browse button 5 px to the
            // right of the text box.
            AdtSettingform.lbAdSnapPicPath.Location = new System.Drawing.Point(10, AdtSettingform.TitleBarHeight + 2);
            AdtSettingform.txtAdSnapPicDir.Width = 460;
            AdtSettingform.txtAdSnapPicDir.Location = new System.Drawing.Point(10, AdtSettingform.lbAdSnapPicPath.Location.Y + AdtSettingform.lbAdSnapPicPath.Height + 5);
            AdtSettingform.btAdSnapPicDirBrowse.Location = new System.Drawing.Point(AdtSettingform.txtAdSnapPicDir.Location.X + AdtSettingform.txtAdSnapPicDir.Width + 5, AdtSettingform.txtAdSnapPicDir.Location.Y);
            AdtSettingform.btAdSetOK.Visible = true;
            // Centres OK horizontally, 20 px below the text box. For example, a 560-px dialog with
            // a 100-px button puts it at X = 280 - 50 = 230.
            AdtSettingform.btAdSetOK.Location = new System.Drawing.Point(AdtSettingform.Width / 2 - AdtSettingform.btAdSetOK.Width / 2, AdtSettingform.txtAdSnapPicDir.Location.Y + AdtSettingform.txtAdSnapPicDir.Height + 20);
            // Removing the delegate before adding it keeps exactly one subscription when this init
            // runs more than once; removing a handler that is not attached does nothing.
            AdtSettingform.btAdSnapPicDirBrowse.Click -= new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdSnapPicDirBrowse.Click += new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdSnapPdfDirBrowse.Click -= new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdSnapPdfDirBrowse.Click += new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdSnapOcrDirBrowse.Click -= new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdSnapOcrDirBrowse.Click += new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdRecordDirBrowse.Click -= new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdRecordDirBrowse.Click += new EventHandler(OnBtDirBrowse);
            // One value from the "PictureSavePath" key fills all four path text boxes. It is also
            // stored in IsOld_AdtSettingform_txtAdSnapPicDir_Text, which the OK handler compares
            // against to decide whether to start a reload.
            AdtSettingform.txtAdSnapOcrDir.Text = AdtSettingform.txtAdSnapPicDir.Text = AdtSettingform.txtAdSnapPdfDir.Text = AdtSettingform.txtAdRecordFileDir.Text = IsOld_AdtSettingform_txtAdSnapPicDir_Text = oLang.oReadStringFromIni("AdsetForm", "PictureSavePath", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");//快照图片的路径

            // Subscribes to AdtSettingform_lbLanguage_Click, whose body is empty, so pressing this
            // label has no effect.
            AdtSettingform.lbAdSnapPicPath.MouseDown -= new MouseEventHandler(AdtSettingform_lbLanguage_Click);
            AdtSettingform.lbAdSnapPicPath.MouseDown += new MouseEventHandler(AdtSettingform_lbLanguage_Click);
            // Same detach-then-attach pattern, so OK runs btOnlySetPicturePath_Click once per
            // click.
            AdtSettingform.btAdSetOK.Click -= new EventHandler(btOnlySetPicturePath_Click);
            AdtSettingform.btAdSetOK.Click += new EventHandler(btOnlySetPicturePath_Click);
        }

        //选择工作路径
        public void btOnlySetPicturePath_Click(object sender, EventArgs e)
        {

            // Saving only happens when the typed folder differs from frame.PictureSavePath. Either
            // way the dialog is closed at the end.
            if (AdtSettingform.txtAdSnapPicDir.Text != frame.PictureSavePath)
            {
                string sPath = AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini";
                // Writes the chosen folder to the picture, video, PDF and OCR keys, and copies it
                // into the matching frame fields, so all four outputs share one folder.
                oComponent.Util.WriteIniString(sPath, sectionName, "PictureSavePath", AdtSettingform.txtAdSnapPicDir.Text);
                frame.PictureSavePath = AdtSettingform.txtAdSnapPicDir.Text;
                oComponent.Util.WriteIniString(sPath, sectionName, "VideoSavePath", AdtSettingform.txtAdSnapPicDir.Text);
                frame.VideoSavePath = AdtSettingform.txtAdSnapPicDir.Text;
                oComponent.Util.WriteIniString(sPath, sectionName, "PDFSavePath", AdtSettingform.txtAdSnapPicDir.Text);
                frame.PDFSavePath = AdtSettingform.txtAdSnapPicDir.Text;
                oComponent.Util.WriteIniString(sPath, sectionName, "OCRSavePath", AdtSettingform.txtAdSnapPicDir.Text);
                frame.OCRSavePath = AdtSettingform.txtAdSnapPicDir.Text;

                // With the PictureOneUrl setting off, all four frame paths get a yyyyMMdd
                // subfolder: folder X becomes X\ followed by eight date digits. The INI keys
                // written above keep the undated folder, so the date is added again each time this
                // runs.
                string today_date = DateTime.Now.ToString("yyyyMMdd");
                if (!Properties.Settings.Default.PictureOneUrl)
                {
                    frame.VideoSavePath = frame.PictureSavePath = frame.PDFSavePath = frame.OCRSavePath = frame.PictureSavePath + "\\" + today_date;
                }
                // Creates the possibly dated folder now, so later saves and the file check find it
                // in place.
                if (!Directory.Exists(frame.PictureSavePath.ToString()))
                    Directory.CreateDirectory(frame.PictureSavePath.ToString());
                // Compares with the value read when the dialog was initialised, not with
                // frame.PictureSavePath. Tread_LoadDoc therefore runs on a new thread only when
                // the text box ends up different from the loaded setting.
                if (IsOld_AdtSettingform_txtAdSnapPicDir_Text != AdtSettingform.txtAdSnapPicDir.Text)
                {
                    CheckForIllegalCrossThreadCalls = false;
                    Thread ParallaxThread = new Thread(new ThreadStart(Tread_LoadDoc));
                    ParallaxThread.Start();
                }

                // Run_FileCheck receives a one-item list holding the new picture folder.
                ArrayList filelist = new ArrayList();
                filelist.Add(frame.PictureSavePath.ToString());
                Run_FileCheck(filelist);
            }
            if (AdtSettingform != null)
                if (!AdtSettingform.IsDisposed)
                    AdtSettingform.Close();
        }
        //截图格式选择
        public void AdtSettingform_onlySetSnapFromtInit()
        {

            // Counterpart of the picture-path init that shows only the snapshot format label, its
            // combo box and OK. It also shrinks the dialog's height to fit them.
            AdtSettingform.ForeColor = this.ForeColor;
            AdtSettingform.BackColor = this.BackColor;
            AdtSettingform.Text = "";
            foreach (Control btn in AdtSettingform.Controls)
            {
                btn.Font = frame.CurFont;
                btn.BackColor = this.BackColor;
                btn.ForeColor = this.ForeColor;
                btn.Visible = false;
            }
            string PicstrTemp = "oTool.Resources.ToolEdit.";
            AdtSettingform.btAdSnapPicDirBrowse.ImageDefault = oTool.Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");
            AdtSettingform.btAdSnapPicDirBrowse.ImageOver = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdSnapPicDirBrowse.ImageSelect = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdSnapPicDirBrowse.ImageDisable = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");

            AdtSettingform.btAdSnapPdfDirBrowse.ImageDefault = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");
            AdtSettingform.btAdSnapPdfDirBrowse.ImageOver = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdSnapPdfDirBrowse.ImageSelect = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdSnapPdfDirBrowse.ImageDisable = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");

            AdtSettingform.btAdSnapOcrDirBrowse.ImageDefault = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");
            AdtSettingform.btAdSnapOcrDirBrowse.ImageOver = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdSnapOcrDirBrowse.ImageSelect = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdSnapOcrDirBrowse.ImageDisable = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");


            AdtSettingform.btAdRecordDirBrowse.ImageDefault = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");
            AdtSettingform.btAdRecordDirBrowse.ImageOver = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdRecordDirBrowse.ImageSelect = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_over.png");
            AdtSettingform.btAdRecordDirBrowse.ImageDisable = Rs.GetEmbeddedResourceImage(PicstrTemp + "dakai_default.png");

            AdtSettingform.btAdSetOK.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSetOK");
            AdtSettingform.btAdSetApply.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSetApply");
            AdtSettingform.btAdSetCancel.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSetCancel");
            AdtSettingform.lbSanpShotFormat.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbSanpShotFormat");
            AdtSettingform.lbAdSnapPicPath.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbAdSnapPicPath");
            AdtSettingform.lbAdSnapPdfPath.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbAdSnapPdfPath");
            AdtSettingform.lbAdSnapOcrPath.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbAdSnapOcrPath");
            AdtSettingform.lbAdRecordPath.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbAdRecordPath");
            AdtSettingform.btAdSnapPicDirBrowse.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSnapPicDirBrowse");
            AdtSettingform.btAdSnapPdfDirBrowse.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSnapPdfDirBrowse");
            AdtSettingform.btAdSnapOcrDirBrowse.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSnapOcrDirBrowse");
            AdtSettingform.btAdRecordDirBrowse.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdRecordDirBrowse");

            AdtSettingform.ckSetupMode.Text = oLang.oReadLangFromIni("AdSetForm", "Text_ckSetupMode"); ;
            AdtSettingform.btNetWorkTest.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btNetWorkTest");

            // Loads the saved snapshot format from the product INI into the shared variable. An
            // empty result is replaced by ".jpg" before it is used to select the combo item.
            AppSetZentatoId.Variables.SanpShotFormat = oLang.oReadStringFromIni("AdsetForm", "SanpShotFormat", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            if (AppSetZentatoId.Variables.SanpShotFormat == "")
            {
                AppSetZentatoId.Variables.SanpShotFormat = ".jpg";
            }
            AdtSettingform.cbSanpShotFromat.SelectedItem = AppSetZentatoId.Variables.SanpShotFormat;

            AdtSettingform.lbAdSnapPicPath.ForeColor = this.ForeColor;
            AdtSettingform.btAdSnapPicDirBrowse.ForeColor = this.ForeColor;
            AdtSettingform.btAdSnapPdfDirBrowse.ForeColor = this.ForeColor;
            AdtSettingform.btAdSnapOcrDirBrowse.ForeColor = this.ForeColor;
            AdtSettingform.btAdRecordDirBrowse.ForeColor = this.ForeColor;
            AdtSettingform.ckSetupMode.ForeColor = this.ForeColor;
            AdtSettingform.btAdSetOK.ForeColor = System.Drawing.Color.White;


            AdtSettingform.lbSanpShotFormat.Visible = true;
            // The format label sits 2 px below the title bar and the combo box 5 px under it. OK
            // is centred 20 px below the combo box.
            AdtSettingform.lbSanpShotFormat.Location = new System.Drawing.Point(10, AdtSettingform.TitleBarHeight + 2);
            AdtSettingform.cbSanpShotFromat.Visible = true;
            AdtSettingform.cbSanpShotFromat.ForeColor = System.Drawing.Color.White;
            AdtSettingform.cbSanpShotFromat.Location = new System.Drawing.Point(10, AdtSettingform.lbSanpShotFormat.Location.Y + AdtSettingform.lbSanpShotFormat.Height + 5);
            AdtSettingform.btAdSetOK.Visible = true;
            AdtSettingform.btAdSetOK.Location = new System.Drawing.Point(AdtSettingform.Width / 2 - AdtSettingform.btAdSetOK.Width / 2, AdtSettingform.cbSanpShotFromat.Location.Y + AdtSettingform.cbSanpShotFromat.Height + 20);
            // The dialog ends 10 px below the OK button, so no empty space remains where the
            // hidden controls would be.
            AdtSettingform.Height = AdtSettingform.btAdSetOK.Location.Y + AdtSettingform.btAdSetOK.Height + 10;
            AdtSettingform.btAdSnapPicDirBrowse.Click -= new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdSnapPicDirBrowse.Click += new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdSnapPdfDirBrowse.Click -= new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdSnapPdfDirBrowse.Click += new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdSnapOcrDirBrowse.Click -= new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdSnapOcrDirBrowse.Click += new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdRecordDirBrowse.Click -= new EventHandler(OnBtDirBrowse);
            AdtSettingform.btAdRecordDirBrowse.Click += new EventHandler(OnBtDirBrowse);
            // The path text boxes are filled here as well even though they stay hidden. This also
            // resets IsOld_AdtSettingform_txtAdSnapPicDir_Text to the stored picture path.
            AdtSettingform.txtAdSnapOcrDir.Text = AdtSettingform.txtAdSnapPicDir.Text = AdtSettingform.txtAdSnapPdfDir.Text = AdtSettingform.txtAdRecordFileDir.Text = IsOld_AdtSettingform_txtAdSnapPicDir_Text = oLang.oReadStringFromIni("AdsetForm", "PictureSavePath", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");//快照图片的路径

            AdtSettingform.btAdSetOK.Click -= new EventHandler(btonlySetSnapFromt_Click);
            AdtSettingform.btAdSetOK.Click += new EventHandler(btonlySetSnapFromt_Click);
        }

        /// <summary>
        /// Handler for OK in the format-only dialog. It persists the selected combo item under
        /// "SanpShotFormat", updates the shared variable and closes the dialog.
        /// </summary>
        public void btonlySetSnapFromt_Click(object sender, EventArgs e)
        {
            if (AdtSettingform != null)
                if (!AdtSettingform.IsDisposed)
                {
                    // The INI file is written before the in-memory variable, so a later init that
                    // reads the INI sees the same value.
                    oLang.WritePrivateProfileString("AdsetForm", "SanpShotFormat", AdtSettingform.cbSanpShotFromat.SelectedItem.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                    AppSetZentatoId.Variables.SanpShotFormat = AdtSettingform.cbSanpShotFromat.SelectedItem.ToString();
                    AdtSettingform.Close();
                }
        }

        /// <summary>
        /// Callback of threadTimer for the click series started by dtSettingform_about_FWverUPData.
        /// It runs on a thread-pool thread once every VERTRES milliseconds. It posts WM_UPdateForm
        /// to the form's window once the click count reaches VERTRES.
        /// </summary>
        void WM_FWverUPTimerUp(object value)
        {
            // Counts ticks. After more than 200 ticks the series is dropped: both counters reset
            // and the timer stops, so the clicks must all come within about 201 × VERTRES ms.
            TimerUp_count++;
            if (TimerUp_count > 200)
            {
                TimerUp_count = 0;
                currentCount = 0;
                // Due time Infinite stops further callbacks. Clearing the field lets the next
                // click create a new timer.
                threadTimer.Change(Timeout.Infinite, VERTRES);
                threadTimer = null;
            }
            // Right after a timeout reset currentCount is 0, so this branch is skipped on that
            // tick.
            if (currentCount >= VERTRES)
            {
                // PostMessage only queues WM_UPdateForm for the form's own thread and returns, so
                // the work is done on the UI thread, not in this timer thread.
                PostMessage(this.Handle, WM_UPdateForm, 0, "0");
                TimerUp_count = 0;
                currentCount = 0;
                try
                {
                    if (threadTimer != null)
                        threadTimer.Change(Timeout.Infinite, VERTRES);
                    // Closes the settings dialog and drops the reference, so a later settings
                    // action has to create a new one.
                    if (AdtSettingform != null)
                        if (!AdtSettingform.IsDisposed)
                        {
                            AdtSettingform.Close();
                            AdtSettingform = null;
                        }
                }
                catch { }
                threadTimer = null;
            }
        }

        /// <summary>
        /// MouseDown handler: each press adds one to currentCount. The first press also creates the
        /// timer, stopped at first, then starts it with Change(0, VERTRES) so it fires at once and
        /// then every VERTRES ms. Later presses while the timer exists only add to the count.
        /// </summary>
        public void dtSettingform_about_FWverUPData(Object sender, MouseEventArgs e)
        {
            try
            {
                currentCount++;
                if (threadTimer == null)
                {
                    this.TimerUp_count = 0;
                    threadTimer = new System.Threading.Timer(new System.Threading.TimerCallback(WM_FWverUPTimerUp), null, Timeout.Infinite, VERTRES);
                    threadTimer.Change(0, VERTRES);
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Same counting scheme as the firmware callback. On reaching VERTRES it posts
        /// WM_USB1200CameraWorkModeSetup and stops the timer, but leaves AdtSettingform open.
        /// </summary>
        void WM_USB1200CameraWorkModeSetupTimerUp(object value)
        {
            TimerUp_count++;
            if (TimerUp_count > 200)
            {
                TimerUp_count = 0;
                currentCount = 0;
                threadTimer.Change(Timeout.Infinite, VERTRES);
                threadTimer = null;
            }
            if (currentCount >= VERTRES)
            {
                // Counters reset before the timer is stopped, so a click that arrives now starts
                // counting from zero.
                PostMessage(this.Handle, WM_USB1200CameraWorkModeSetup, 0, "0");
                TimerUp_count = 0;
                currentCount = 0;
                try
                {
                    if (threadTimer != null)
                        threadTimer.Change(Timeout.Infinite, VERTRES);
                }
                catch { }
                threadTimer = null;
            }
        }
        /// <summary>
        /// Has an empty body; it exists so the picture-path init has a matching MouseDown handler
        /// to attach.
        /// </summary>
        public void AdtSettingform_lbLanguage_Click(Object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Same pattern for the serial-number tool.
        /// </summary>
        void WM_USB1200CameraWirteSNTimerUp(object value)
        {
            // Uses the same 200-tick limit as the other callbacks. A series that times out clears
            // both counters before the threshold test below.
            TimerUp_count++;
            if (TimerUp_count > 200)
            {
                TimerUp_count = 0;
                currentCount = 0;
                threadTimer.Change(Timeout.Infinite, VERTRES);
                threadTimer = null;
            }
            if (currentCount >= VERTRES)
            {
                PostMessage(this.Handle, WM_USB1200CameraWirteSN, 0, "0");
                TimerUp_count = 0;
                currentCount = 0;
                // The local copy means the null check and the Change call use one reference, even
                // if the field is cleared meanwhile.
                System.Threading.Timer snTimer = threadTimer;
                if (snTimer != null)
                    snTimer.Change(Timeout.Infinite, VERTRES);
                threadTimer = null;
            }
        }
        /// <summary>
        /// Starts the click series whose callback posts WM_USB1200CameraWirteSN. As in the firmware
        /// handler, only the first press creates and starts the timer, and every press adds to
        /// currentCount.
        /// </summary>
        public void AdtSettingform_lbRecordTime_MouseDown(Object sender, MouseEventArgs e)
        {
            currentCount++;
            if (threadTimer == null)
            {
                this.TimerUp_count = 0;
                threadTimer = new System.Threading.Timer(new System.Threading.TimerCallback(WM_USB1200CameraWirteSNTimerUp), null, Timeout.Infinite, VERTRES);
                threadTimer.Change(0, VERTRES);
            }
        }

        /// <summary>
        /// Same pattern again for WM_CameraSetform: count ticks, give up after 200, and on reaching
        /// VERTRES clicks post the message and stop the timer.
        /// </summary>
        void WM_CameraSetformTimerUp(object value)
        {
            TimerUp_count++;
            if (TimerUp_count > 200)
            {
                TimerUp_count = 0;
                currentCount = 0;
                threadTimer.Change(Timeout.Infinite, VERTRES);
                threadTimer = null;
            }
            if (currentCount >= VERTRES)
            {
                PostMessage(this.Handle, WM_CameraSetform, 0, "0");
                TimerUp_count = 0;
                currentCount = 0;
                // Reads threadTimer once into a local so the stop call uses the same timer that
                // was checked for null.
                System.Threading.Timer camTimer = threadTimer;
                if (camTimer != null)
                    camTimer.Change(Timeout.Infinite, VERTRES);
                threadTimer = null;
            }
        }
    }
}
