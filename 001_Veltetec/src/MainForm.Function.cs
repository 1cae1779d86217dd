/*
 * Applies the values chosen in the advanced settings dialog to the running form and its INI files,
 * and restarts the selected network camera's decoder after a stream setting change. It also keeps
 * white and black lists of device IDs, shown in blackListform and saved as one-ID-per-line .pgt
 * files, and lists the serial ports that can be opened. ExecuteAdSetting reads the AdtSettingform
 * controls, writes each setting to runtime variables and mostly to the INI, and may call
 * ss_set1200NetWorksetprs as its last step. BlackLIstFormInit must run before the list handlers:
 * it stores the paths used by the delete-all buttons, fills both lists and attaches the handlers.
 * The other list handlers build their file paths from the SSID shown in lbWiFiSSID, and each list
 * change rewrites the whole file from the ListBox through WirteListToPgt.
 */
namespace Veltetec
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Timers;
    using System.IO.Ports;

    using Veltetec.oComponent;
    using ThoughtWorks.QRCode.Codec;
    using System.Collections.Generic;
    using log4net;
    using AppSetZentatoId;
    using System.Net.NetworkInformation;
    
    using System.Net.Sockets;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {

        #region 显示影像设置

        /// <summary>
        /// Switches the camera in the selected video window to a new stream setting: it tears down
        /// the decoder, sends the setting to the camera over HTTP, waits, then builds a fresh
        /// decoder and starts playback. Only players of type USBCamer1200Network are touched; an
        /// empty slot or another device type returns with no change.
        /// </summary>
        private void ss_set1200NetWorksetprs(string s_prs)
        {
            if (hw_Players[wnds.SelectedWindowIndex] != null)
            {
                if (hw_Players[wnds.SelectedWindowIndex].nDeviceType == DVS_MACHINE_TYPE.USBCamer1200Network)
                {
                    // The old decoder is destroyed first and its handle cleared, so the player
                    // does not keep a destroyed context; IsPlaying stays false until the new
                    // stream is started.
                    if (hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl != IntPtr.Zero)
                    {
                        Decode_DestroyCtrl(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl);
                        hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = IntPtr.Zero;
                        hw_Players[wnds.SelectedWindowIndex].IsPlaying = false;
                    }

                    // Shows a localized notice label in a 40-point font, centred horizontally over
                    // Panel2 and raised above its bottom edge by its own height plus
                    // MAX_PULL_ADDR_NUM pixels.
                    lbToAvi.Text = oLang.oReadLangFromIni("MainForm", "Text_lbPresfps_Cheng");
                    lbToAvi.Font = new Font(frame.CurFont.Name, 40);
                    lbToAvi.Location = new Point(
                        this.tabVideoPage.Location.X + this.tabVideoPage.Panel2.Width / 2 - lbToAvi.Width / 2,
                        this.tabVideoPage.Location.Y + this.tabVideoPage.Panel2.Height - lbToAvi.Height - MAX_PULL_ADDR_NUM);
                    lbToAvi.Visible = true;
                    this.lbToAvi.BringToFront();

                    // Sends the setting string to the camera's IP; the fixed two-second wait that
                    // follows gives the device time to apply it before the stream is reopened.
                    bool bRes = HttpSet1200NetworkVideoRes(hw_Players[wnds.SelectedWindowIndex].IP, s_prs.ToString(), hw_Players[wnds.SelectedWindowIndex].nDeviceType);
                    DelaySeconds(2);
                    hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = IntPtr.Zero;
                    hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = Decode_CreateCtrl();
                    // The new context is passed as the user value of the size callback, so the
                    // callback can tell which decoder reported; width and height are then zeroed
                    // so the stream size is learned afresh.
                    Decode_SetVideoSizeCallBack(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, mVideoSizeCallback, hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl);
                    hw_Players[wnds.SelectedWindowIndex].nwidth = hw_Players[wnds.SelectedWindowIndex].nheight = 0;
                    int startResult;
                    if (s_prs.ToString().Contains("1920") && s_prs.Contains("1920"))
                    {
                        startResult = Decode_StartVideo(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, zheima_mode, ((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Handle, "rtsp://" + hw_Players[wnds.SelectedWindowIndex].IP.ToString() + "/av0_0");
                    }
                    else
                    {
                        startResult = Decode_StartVideo(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl, zheima_mode, ((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Handle, hw_Players[wnds.SelectedWindowIndex].Play_url.ToString());
                    }
                    hw_Players[wnds.SelectedWindowIndex].IsPlaying = true;
                }
            }

        }
        /// <summary>
        /// Applies the advanced settings dialog. Each block reads one control, updates the matching
        /// runtime value and, for most settings, writes it to the product INI under the AdsetForm
        /// section or this.sectionName. The blocks are independent; the final frame-rate block may
        /// return early, which skips nothing because it is the last step.
        /// </summary>
        public void ExecuteAdSetting()
        {
            // While either recording flag is set, the recording time label is hidden before the
            // settings are applied.
            if (this.is_recording_ || this.is_recordVideoing_)
                this.lbRecordTime.Visible = false;
            // The language index picks the menu handler to run: 0 Chinese PRC, 1 English, 2
            // ChineseTai, 3 Japanese, 4 Russian, 5 Portuguese, 6 Spanish. Any other index leaves
            // the language unchanged.
            switch (AdtSettingform.cbLanguage.SelectedIndex)
            {
                case 2:
                    tsmnChineseTai_Click(tsmnChineseTai, null);
                    break;

                case 3:
                    tsmnJapanese_Click(tsmnJapanese, null);
                    break;

                case 0:
                    tsmnChinesePRC_Click(tsmnChinesePRC, null);
                    break;

                case 1:
                    tsmnEgnlish_Click(tsmnEgnlish, null);
                    break;

                case 4:
                    tsmnRussian_Click(tsmnRussian, null);
                    break;
                case 5:
                    tsmnPortuguese_Click(tsmnPortuguese, null);
                    break;
                case 6:
                    tsmnSpanish_Click(tsmnSpanish, null);
                    break;
                default:
                    break;
            }
            // The snapshot format is stored both in the INI and in Variables.SanpShotFormat;
            // SelectedItem must be non-null here, or ToString throws.
            oLang.WritePrivateProfileString("AdsetForm", "SanpShotFormat", AdtSettingform.cbSanpShotFromat.SelectedItem.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            AppSetZentatoId.Variables.SanpShotFormat = AdtSettingform.cbSanpShotFromat.SelectedItem.ToString();
            // Index 0 of the audio combo turns snapshot audio on; any other index turns it off,
            // and the result is saved as True or False.
            if (AdtSettingform.cbSnapShotAudio.SelectedIndex == 0)
                AppSetZentatoId.Variables.IsSanpShotAudio = true;
            else
                AppSetZentatoId.Variables.IsSanpShotAudio = false;
            oLang.WritePrivateProfileString("AdsetForm", "IsSnapShotAudio", AppSetZentatoId.Variables.IsSanpShotAudio.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");

            // The meaning of cbMsgSave depends on hudong_mode. In mode 0 it selects MsgSaveMode
            // (index 0 gives 0, anything else 1) and is saved; in mode 1 it drives camera
            // properties and nothing is written to the INI.
            if (hudong_mode == 0)
            {
                if (AdtSettingform.cbMsgSave.SelectedIndex == 0) AppSetZentatoId.Variables.MsgSaveMode = 0;
                else AppSetZentatoId.Variables.MsgSaveMode = 1;
                oLang.WritePrivateProfileString("AdsetForm", "MsgSaveMode", AppSetZentatoId.Variables.MsgSaveMode.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            }
            else if (hudong_mode == 1)
            {
                if (selectedCam != null)
                    if (is_1200USBCamera && AdtSettingform.cbMsgSave.Visible && !(selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678))
                    {
                        if (AdtSettingform.cbMsgSave.SelectedIndex == 0)
                        {
                            selectedCam.Aperture.Val = 460810;
                            selectedCam.Pan.Val = 0;
                        }
                        else if (AdtSettingform.cbMsgSave.SelectedIndex == 1)
                        {
                            selectedCam.Aperture.Val = 460810;
                            selectedCam.Pan.Val = 1;
                        }
                        else if (AdtSettingform.cbMsgSave.SelectedIndex == 2)
                        {
                            selectedCam.Aperture.Val = 460810;
                            selectedCam.Pan.Val = 2;
                        }
                        else if (AdtSettingform.cbMsgSave.SelectedIndex == 3)
                        {
                            selectedCam.Aperture.Val = 460810;
                            selectedCam.Pan.Val = 3;

                        }
                    }
            }
            // IsAddIPadMode follows the checkbox and is not saved to the INI.
            if (AdtSettingform.ckSetupMode.Checked)
                IsAddIPadMode = true;
            else IsAddIPadMode = false;

            // Only indexes 0 to 2 set and save Rd_RecrodTimeMode; with no selection (-1) the
            // previous mode and INI value stay.
            if (AdtSettingform.cbRecordTime.SelectedIndex == 0)
            {
                Rd_RecrodTimeMode = 0;
                oLang.WritePrivateProfileString("AdsetForm", "Rd_RecrodTimeMode", Rd_RecrodTimeMode.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            }
            else if (AdtSettingform.cbRecordTime.SelectedIndex == 1)
            {
                Rd_RecrodTimeMode = 1;
                oLang.WritePrivateProfileString("AdsetForm", "Rd_RecrodTimeMode", Rd_RecrodTimeMode.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            }
            else if (AdtSettingform.cbRecordTime.SelectedIndex == 2)
            {
                Rd_RecrodTimeMode = 2;
                oLang.WritePrivateProfileString("AdsetForm", "Rd_RecrodTimeMode", Rd_RecrodTimeMode.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            }
            // The auto time setting is written through Util.WriteIniString under this.sectionName
            // and mirrored in frame.AutoTimeSet on every call, changed or not.
            Veltetec.oComponent.Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini", this.sectionName, "AutoTimeSet", AdtSettingform.autoTimeSet.Text);
            this.frame.AutoTimeSet = AdtSettingform.autoTimeSet.Text;

            // The whole save-path block runs only when the folder text differs from
            // frame.PictureSavePath. The picture, video, PDF and OCR paths are all set to that
            // same folder.
            if (AdtSettingform.txtAdSnapPicDir.Text != this.frame.PictureSavePath)
            {
                Veltetec.oComponent.Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini", this.sectionName, "PictureSavePath", AdtSettingform.txtAdSnapPicDir.Text);
                this.frame.PictureSavePath = AdtSettingform.txtAdSnapPicDir.Text;

                Veltetec.oComponent.Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini", this.sectionName, "VideoSavePath", AdtSettingform.txtAdSnapPicDir.Text);
                this.frame.VideoSavePath = AdtSettingform.txtAdSnapPicDir.Text;

                Veltetec.oComponent.Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini", this.sectionName, "PDFSavePath", AdtSettingform.txtAdSnapPicDir.Text);
                this.frame.PDFSavePath = AdtSettingform.txtAdSnapPicDir.Text;

                Veltetec.oComponent.Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini", this.sectionName, "OCRSavePath", AdtSettingform.txtAdSnapPicDir.Text);
                this.frame.OCRSavePath = AdtSettingform.txtAdSnapPicDir.Text;

                // A non-empty SaveSelectKeMu adds a subfolder to all four paths: folder "D:\Pics"
                // with "Math" becomes "D:\Pics\Math".
                if (this.frame.SaveSelectKeMu != null)
                {
                    if (this.frame.SaveSelectKeMu != "")
                    {
                        this.frame.PictureSavePath = this.frame.VideoSavePath = this.frame.PDFSavePath = this.frame.OCRSavePath = this.frame.PictureSavePath + "\\" + this.frame.SaveSelectKeMu.ToString();
                    }
                }


                // The default folder is the public Documents folder plus the product name with
                // underscores and spaces removed. Choosing exactly that folder sets PictureOneUrl
                // to false and any other folder sets it to true; the flag is kept both in the
                // application settings and in the INI.
                if (AdtSettingform.txtAdSnapPicDir.Text == "C:\\Users\\Public\\Documents\\" + Application.ProductName.Replace("_", "").Replace(" ", ""))
                {
                    Veltetec.Properties.Settings.Default.PictureOneUrl = false;
                    Veltetec.oComponent.Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini", this.sectionName, "PictureOneUrl", "false");
                }
                else
                {
                    Veltetec.Properties.Settings.Default.PictureOneUrl = true;
                    Veltetec.oComponent.Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + this.frame.AppProductName + ".ini", this.sectionName, "PictureOneUrl", "true");
                }
                // When PictureOneUrl is false, a folder named after today's date in yyyyMMdd form
                // is appended after any subfolder, so files are split per day. A custom folder is
                // used as it stands.
                String sDayPath = DateTime.Now.ToString("yyyyMMdd");
                if (!Veltetec.Properties.Settings.Default.PictureOneUrl)
                {
                    // 照片、视频、PDF文件与OCR文档放到同一日期文件夹中
                    this.frame.PictureSavePath = this.frame.VideoSavePath = this.frame.PDFSavePath = this.frame.OCRSavePath = this.frame.PictureSavePath + "\\" + sDayPath;
                }
                // The final folder is created if it is missing, so later snapshot and recording
                // code can write into it.
                if (!Directory.Exists(this.frame.PictureSavePath.ToString()))
                    Directory.CreateDirectory(this.frame.PictureSavePath.ToString());

                // The camera chosen in the frame gets the new folder for both snapshots and
                // recordings, and VideoSavePath is set equal to PictureSavePath again.
                CamUi selectedCam = this.frame.SelectedCam;
                if (selectedCam != null)
                {
                    selectedCam.SnapDir = this.frame.PictureSavePath;
                    selectedCam.RecordFileDir = this.frame.VideoSavePath = this.frame.PictureSavePath;
                }
                // The comparison is against IsOld_AdtSettingform_txtAdSnapPicDir_Text, not the
                // frame path; when they differ, Tread_LoadDoc runs on a new thread. The line
                // before turns off cross-thread checks on controls for the whole process, not only
                // for that thread.
                if (IsOld_AdtSettingform_txtAdSnapPicDir_Text != AdtSettingform.txtAdSnapPicDir.Text)
                {
                    Control.CheckForIllegalCrossThreadCalls = false;
                    Thread t = new Thread(new ThreadStart(Tread_LoadDoc));//创建线程，调用方法
                    t.Start();//开启线程
                }
                // Run_FileCheck receives a one-item list holding the final folder path.
                ArrayList alllist = new ArrayList();
                alllist.Add(this.frame.PictureSavePath.ToString());
                Run_FileCheck(alllist);
            }


            // The clear-files-on-close option is applied and saved only in IsOneIPCamMode; in
            // other modes the checkbox is ignored.
            if (IsOneIPCamMode)
            {
                IsCloseApp_ClearFile = AdtSettingform.ckCloseApp_ClearFile.Checked;
                oLang.WritePrivateProfileString("AdsetForm", "IsCloseApp_ClearFile", AdtSettingform.ckCloseApp_ClearFile.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");

            }
            // Message 66 is shown only when IsAdSetShowMessage is set.
            if (IsAdSetShowMessage)
                MsgFromIni2(66);

            // The stream setting changes only when the frame-rate combo is visible, its index
            // differs from AdtSettingform_cb1920_30And60_SelectedIndex, and the first teacher
            // camera is a USBCamer1200Network. Index 0 sends "16:9" and index 1 sends "1920*1080"
            // to ss_set1200NetWorksetprs, which acts on the camera in the selected window rather
            // than on mTeacherIPCam[0].
            if (AdtSettingform.cb1920_30And60.Visible)
            {
                if (AdtSettingform.cb1920_30And60.SelectedIndex != AdtSettingform_cb1920_30And60_SelectedIndex)
                {
                    // A null mTeacherIPCam returns at once; because this is the last block, no
                    // other setting is skipped.
                    if (mTeacherIPCam == null)
                        return;
                    if (mTeacherIPCam.Count > 0 && mTeacherIPCam[0].DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network)
                    {
                        if (AdtSettingform.cb1920_30And60.SelectedIndex == 0)
                        {
                            ss_set1200NetWorksetprs("16:9");
                        }
                        else if (AdtSettingform.cb1920_30And60.SelectedIndex == 1)
                        {
                            ss_set1200NetWorksetprs("1920*1080");
                        }
                    }
                }
            }


        }
        #endregion

        #region  黑白名单管理
        /// <summary>
        /// Prepares the list dialog. It stores the two file paths for the delete-all buttons,
        /// copies the font and colours, pins the dialog topmost at the top-left corner, sets the
        /// localized texts, shows the SSID and loads both lists.
        /// </summary>
        public void BlackLIstFormInit(string pszCurAPSSID, string psziPadID, string BlackListFilePath, string WhiteListFilePath)
        {
            UserBlackListFilePath = BlackListFilePath;
            UserWhiteListFilePath = WhiteListFilePath;
            blackListform.Font = frame.CurFont;
            foreach (Control ctl in blackListform.Controls)
            {
                ctl.Font = frame.CurFont;
            }
            blackListform.ForeColor = this.ForeColor;
            blackListform.BackColor = this.BackColor;
            blackListform.btClose.ForeColor = System.Drawing.Color.White;
            blackListform.TopMost = true;
            blackListform.StartPosition = FormStartPosition.Manual;
            blackListform.Location = new Point(0, 0);


            foreach (Control ctl in blackListform.Controls)
            {
                ctl.Font = frame.CurFont;
            }
            blackListform.lbWhiteList.Text = oLang.oReadLangFromIni("blackListform", "Text_label1");
            blackListform.lbBlackList.Text = oLang.oReadLangFromIni("blackListform", "Text_label2");
            blackListform.btClose.Text = oLang.oReadLangFromIni("blackListform", "Text_btClose");

            blackListform.bt_del_SelectBlack.Text = oLang.oReadLangFromIni("blackListform", "Text_bt_del_SelectBlack");
            blackListform.bt_del_SelectWhite.Text = oLang.oReadLangFromIni("blackListform", "Text_bt_del_SelectWhite");
            blackListform.btBlackToWhite.Text = oLang.oReadLangFromIni("blackListform", "Text_btBlackToWhite");
            blackListform.btWhiteToBlack.Text = oLang.oReadLangFromIni("blackListform", "Text_btWhiteToBlack");
            blackListform.btAllWhiteList_DEL.Text = oLang.oReadLangFromIni("blackListform", "Text_btAllWhiteList_DEL");
            blackListform.btAllBlackList_DEL.Text = oLang.oReadLangFromIni("blackListform", "Text_btAllBlackList_DEL");

            // Most handlers later use this SSID text to build file names under SettingIniFilePath
            // + ".\setting\app\": <SSID>.pgt for the white list and <SSID>BlackList.pgt for the
            // black list.
            blackListform.lbWiFiSSID.Text = pszCurAPSSID.ToString();
            // psziPadID is used only to preselect matching entries in the black list; the white
            // list loader ignores it.
            GetWhiteListALLIPadID(psziPadID.ToString(), WhiteListFilePath.ToString());
            GetBlackListALLIPadID(psziPadID.ToString(), BlackListFilePath.ToString());
            // Each handler is removed before it is added, so calling this method again leaves
            // exactly one subscription per event and handlers do not fire twice. Removing a
            // handler that is not attached does nothing.
            blackListform.WhiteList.DoubleClick -= new EventHandler(blackListform_WhiteList_DoubleClick);
            blackListform.WhiteList.DoubleClick += new EventHandler(blackListform_WhiteList_DoubleClick);
            blackListform.BlackList.DoubleClick -= new EventHandler(blackListform_BlackList_DoubleClick);
            blackListform.BlackList.DoubleClick += new EventHandler(blackListform_BlackList_DoubleClick);
            blackListform.btAllBlackList_DEL.Click -= new EventHandler(blackListform_btAllBlackList_DEL_Click);
            blackListform.btAllBlackList_DEL.Click += new EventHandler(blackListform_btAllBlackList_DEL_Click);
            blackListform.btBlackToWhite.Click -= new EventHandler(blackListform_btBlackToWhite_Click);
            blackListform.btBlackToWhite.Click += new EventHandler(blackListform_btBlackToWhite_Click);
            blackListform.bt_del_SelectBlack.Click -= new EventHandler(blackListform_bt_del_SelectBlack_Click);
            blackListform.bt_del_SelectBlack.Click += new EventHandler(blackListform_bt_del_SelectBlack_Click);

            blackListform.btAllWhiteList_DEL.Click -= new EventHandler(blackListform_btAllWhiteList_DEL_Click);
            blackListform.btAllWhiteList_DEL.Click += new EventHandler(blackListform_btAllWhiteList_DEL_Click);
            blackListform.btWhiteToBlack.Click -= new EventHandler(blackListform_btWhiteToBlack_Click);
            blackListform.btWhiteToBlack.Click += new EventHandler(blackListform_btWhiteToBlack_Click);
            blackListform.bt_del_SelectWhite.Click -= new EventHandler(blackListform_bt_del_SelectWhite_Click);
            blackListform.bt_del_SelectWhite.Click += new EventHandler(blackListform_bt_del_SelectWhite_Click);
            blackListform.btAdd.Click -= new EventHandler(blackListform_btAdd_Click);
            blackListform.btAdd.Click += new EventHandler(blackListform_btAdd_Click);

            blackListform.btClose.Click -= new EventHandler(blackListform_btClose_Click);
            blackListform.btClose.Click += new EventHandler(blackListform_btClose_Click);
        }

        /// <summary>
        /// Deletes the white list file recorded by BlackLIstFormInit and empties the list. If the
        /// file is already missing, the list on screen is left as it is.
        /// </summary>
        private void blackListform_btAllWhiteList_DEL_Click(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(UserWhiteListFilePath.ToString()))
            {
                System.IO.File.Delete(UserWhiteListFilePath.ToString());
                blackListform.WhiteList.Items.Clear();
            }
        }
        /// <summary>
        /// Deletes the black list file from BlackLIstFormInit and clears the list, but only when
        /// that file exists.
        /// </summary>
        private void blackListform_btAllBlackList_DEL_Click(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(UserBlackListFilePath.ToString()))
            {
                System.IO.File.Delete(UserBlackListFilePath.ToString());
                blackListform.BlackList.Items.Clear();
            }
        }

        /// <summary>
        /// Moves the first selected white list entry to the black list when MsgFromToWhiteList(79,
        /// ...) returns 1; results 0 and 2 change nothing. Both files are rewritten in full and
        /// message 81 is shown. With no selection, nothing happens.
        /// </summary>
        private void blackListform_btWhiteToBlack_Click(object sender, EventArgs e)
        {
            ListBox iOSWhiteList = blackListform.WhiteList;
            if (iOSWhiteList.SelectedItems.Count <= 0) return;
            string iPadID = iOSWhiteList.SelectedItems[0].ToString();

            switch (MsgFromToWhiteList(79, iPadID))
            {
                case 0:
                    break;
                case 1:
                    blackListform.WhiteList.Items.Remove(iPadID);
                    StringBuilder pszFilePath = new StringBuilder(MAX_PATH);
                    pszFilePath.Append(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + blackListform.lbWiFiSSID.Text + ".pgt");
                    WirteListToPgt(pszFilePath.ToString(), iOSWhiteList);

                    blackListform.BlackList.Items.Add(iPadID);

                    StringBuilder pszFilePath1 = new StringBuilder(MAX_PATH);
                    pszFilePath1.Append(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + blackListform.lbWiFiSSID.Text + "BlackList.pgt");
                    WirteListToPgt(pszFilePath1.ToString(), blackListform.BlackList);

                    MsgFromIni2(81);
                    break;
                case 2:
                    break;
            }
        }

        /// <summary>
        /// Removes the first selected black list ID and rewrites the black list file. Items.Remove
        /// drops only the first matching entry, so a duplicate of that ID stays.
        /// </summary>
        private void blackListform_bt_del_SelectBlack_Click(object sender, EventArgs e)
        {
            ListBox iOSBlackList = blackListform.BlackList;
            if (iOSBlackList.SelectedItems.Count <= 0) return;
            string iPadID = iOSBlackList.SelectedItems[0].ToString();
            blackListform.BlackList.Items.Remove(iPadID);
            StringBuilder pszFilePath1 = new StringBuilder(MAX_PATH);
            pszFilePath1.Append(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + blackListform.lbWiFiSSID.Text + "BlackList.pgt");
            WirteListToPgt(pszFilePath1.ToString(), blackListform.BlackList);
        }
        /// <summary>
        /// Removes the first selected white list ID and rewrites &lt;SSID&gt;.pgt from the
        /// remaining entries.
        /// </summary>
        private void blackListform_bt_del_SelectWhite_Click(object sender, EventArgs e)
        {
            ListBox iOSWhiteList = blackListform.WhiteList;
            if (iOSWhiteList.SelectedItems.Count <= 0) return;
            string iPadID = iOSWhiteList.SelectedItems[0].ToString();
            blackListform.WhiteList.Items.Remove(iPadID);
            StringBuilder pszFilePath = new StringBuilder(MAX_PATH);
            pszFilePath.Append(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + blackListform.lbWiFiSSID.Text + ".pgt");
            WirteListToPgt(pszFilePath.ToString(), iOSWhiteList);
        }
        /// <summary>
        /// Reverse of white-to-black: when MsgFromToBlackList returns 1, the first selected black
        /// entry moves to the white list, both files are rewritten and message 80 is shown.
        /// </summary>
        private void blackListform_btBlackToWhite_Click(object sender, EventArgs e)
        {
            ListBox iOSBlackList = blackListform.BlackList;
            if (iOSBlackList.SelectedItems.Count <= 0) return;
            string iPadID = iOSBlackList.SelectedItems[0].ToString();
            switch (MsgFromToBlackList(79, iPadID))
            {
                case 0:
                    break;
                case 1:
                    blackListform.BlackList.Items.Remove(iPadID);
                    StringBuilder pszFilePath = new StringBuilder(MAX_PATH);
                    pszFilePath.Append(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + blackListform.lbWiFiSSID.Text + "BlackList.pgt");
                    WirteListToPgt(pszFilePath.ToString(), blackListform.BlackList);

                    blackListform.WhiteList.Items.Add(iPadID);

                    StringBuilder pszFilePath1 = new StringBuilder(MAX_PATH);
                    pszFilePath1.Append(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + blackListform.lbWiFiSSID.Text + ".pgt");
                    WirteListToPgt(pszFilePath1.ToString(), blackListform.WhiteList);

                    MsgFromIni2(80);
                    break;
                case 2:
                    break;
            }
        }
        /// <summary>
        /// Closes the dialog unless it is null or already disposed.
        /// </summary>
        private void blackListform_btClose_Click(object sender, EventArgs e)
        {
            if (blackListform != null)
                if (blackListform.IsDisposed != true)
                    blackListform.Close();
        }
        /// <summary>
        /// Adds the typed text to the white list as given and rewrites the white list file. Empty
        /// input is ignored, and no duplicate check is made.
        /// </summary>
        private void blackListform_btAdd_Click(object sender, EventArgs e)
        {
            if (blackListform.inputSSID.Text == "") return;
            blackListform.WhiteList.Items.Add(blackListform.inputSSID.Text);
            StringBuilder pszFilePath = new StringBuilder(MAX_PATH);
            pszFilePath.Append(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + blackListform.lbWiFiSSID.Text + ".pgt");
            WirteListToPgt(pszFilePath.ToString(), blackListform.WhiteList);
        }

        /// <summary>
        /// Reuses the black list double-click path, so this button moves the selected black list
        /// entry to the white list.
        /// </summary>
        private void blackListform_btAddWhiteList_Click(object sender, EventArgs e)
        {
            blackListform_BlackList_DoubleClick(blackListform.BlackList, null);
        }

        /// <summary>
        /// Reuses the white list double-click path to move the selected white list entry to the
        /// black list.
        /// </summary>
        private void blackListform_btAddBlackList_Click(object sender, EventArgs e)
        {
            blackListform_WhiteList_DoubleClick(blackListform.WhiteList, null);
        }

        /// <summary>
        /// The move-to-white-list button is visible only while the black list has a selection.
        /// </summary>
        private void blackListform_BlackList_Click(object sender, EventArgs e)
        {
            ListBox LBox = sender as ListBox;
            if (LBox.SelectedItems.Count <= 0)
            {
                blackListform.btAddWhiteList.Visible = false;
            }
            else
            {
                blackListform.btAddWhiteList.Visible = true;
            }
        }

        /// <summary>
        /// The move-to-black-list button is visible only while the white list has a selection.
        /// </summary>
        private void blackListform_WhiteList_Click(object sender, EventArgs e)
        {
            ListBox LBox = sender as ListBox;
            if (LBox.SelectedItems.Count <= 0)
            {
                blackListform.btAddBlackList.Visible = false;
            }
            else
            {
                blackListform.btAddBlackList.Visible = true;
            }
        }

        /// <summary>
        /// Works on the ListBox passed as sender; BlackLIstFormInit and
        /// blackListform_btAddWhiteList_Click both supply the black list. The flow matches
        /// blackListform_btBlackToWhite_Click.
        /// </summary>
        private void blackListform_BlackList_DoubleClick(object sender, EventArgs e)
        {
            ListBox LBox = sender as ListBox;
            if (LBox.SelectedItems.Count <= 0) return;
            string iPadID = LBox.SelectedItems[0].ToString();
            switch (MsgFromToBlackList(79, iPadID))
            {
                case 0:
                    break;
                case 1:
                    blackListform.BlackList.Items.Remove(iPadID);
                    StringBuilder pszFilePath = new StringBuilder(MAX_PATH);
                    pszFilePath.Append(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + blackListform.lbWiFiSSID.Text + "BlackList.pgt");
                    WirteListToPgt(pszFilePath.ToString(), blackListform.BlackList);

                    blackListform.WhiteList.Items.Add(iPadID);

                    StringBuilder pszFilePath1 = new StringBuilder(MAX_PATH);
                    pszFilePath1.Append(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + blackListform.lbWiFiSSID.Text + ".pgt");
                    WirteListToPgt(pszFilePath1.ToString(), blackListform.WhiteList);

                    MsgFromIni2(80);
                    break;
                case 2:
                    break;
            }
        }

        /// <summary>
        /// When MsgFromToWhiteList returns 1, the selected white entry moves to the black list. The
        /// sender list is what gets written to &lt;SSID&gt;.pgt, so it must be the white list, as
        /// both callers pass.
        /// </summary>
        private void blackListform_WhiteList_DoubleClick(object sender, EventArgs e)
        {
            ListBox LBox = sender as ListBox;
            if (LBox.SelectedItems.Count <= 0) return;
            string iPadID = LBox.SelectedItems[0].ToString();

            switch (MsgFromToWhiteList(79, iPadID))
            {
                case 0:
                    break;
                case 1:
                    blackListform.WhiteList.Items.Remove(iPadID);
                    StringBuilder pszFilePath = new StringBuilder(MAX_PATH);
                    pszFilePath.Append(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + blackListform.lbWiFiSSID.Text + ".pgt");
                    WirteListToPgt(pszFilePath.ToString(), LBox);

                    blackListform.BlackList.Items.Add(iPadID);

                    StringBuilder pszFilePath1 = new StringBuilder(MAX_PATH);
                    pszFilePath1.Append(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + blackListform.lbWiFiSSID.Text + "BlackList.pgt");
                    WirteListToPgt(pszFilePath1.ToString(), blackListform.BlackList);

                    MsgFromIni2(81);
                    break;
                case 2:
                    break;
            }
        }


        #region 黑白名单
        /*
         * 功能:获取黑名单
         */
        public void GetBlackListALLIPadID(string psziPadID, string BlackListFilePath)
        {
            // Refills the black list from the file, one ID per line read with the system default
            // encoding, then selects every line equal to psziPadID. If the dialog is null or
            // disposed, or the file is missing, the list is not touched.
            if (blackListform == null)
                return;
            if (blackListform.IsDisposed)
                return;
            if (System.IO.File.Exists(BlackListFilePath.ToString()))
            {
                blackListform.BlackList.Items.Clear();
                foreach (string lines in System.IO.File.ReadAllLines(BlackListFilePath.ToString(), Encoding.Default))
                {
                    blackListform.BlackList.Items.Add(lines.ToString());
                }
                for (int i = 0; i < blackListform.BlackList.Items.Count; i++)
                {
                    if (blackListform.BlackList.Items[i].ToString() == psziPadID.ToString())
                        blackListform.BlackList.SetSelected(i, true);
                }
            }
        }
        //=====================================================================================
        /*
         * 功能:保存列表pgt
         */
        public void WirteListToPgt(string WhiteListFilePath, ListBox lbox)
        {
            // Rewrites a list file from any ListBox, white or black. The old file is deleted and
            // an empty one created, so an empty list leaves an empty file. Each item is then
            // appended as one gb2312 line, with a new writer per item. Does nothing while the
            // dialog is null or disposed.
            if (blackListform == null)
                return;
            if (blackListform.IsDisposed)
                return;
            if (System.IO.File.Exists(WhiteListFilePath.ToString()))
                System.IO.File.Delete(WhiteListFilePath.ToString());
            System.IO.FileStream fs = new System.IO.FileStream(WhiteListFilePath.ToString(), System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
            fs.Close();
            fs.Dispose();
            for (int i = 0; i < lbox.Items.Count; i++)
            {
                using (StreamWriter strWriter = new StreamWriter(WhiteListFilePath.ToString(), true, Encoding.GetEncoding("gb2312")))
                {
                    strWriter.WriteLine(lbox.Items[i].ToString());
                    strWriter.Close();
                    strWriter.Dispose();
                }
            }
        }

        /*
         * 功能:获取白名单
         */
        public void GetWhiteListALLIPadID(string psziPadID, string WhiteListFilePath)
        {
            if (blackListform == null)
                return;
            if (blackListform.IsDisposed)
                return;
            // Refills the white list from the file, one entry per line, without selecting any
            // entry; a missing file leaves the list unchanged.
            if (System.IO.File.Exists(WhiteListFilePath.ToString()))
            {
                blackListform.WhiteList.Items.Clear();
                foreach (string lines in System.IO.File.ReadAllLines(WhiteListFilePath.ToString(), Encoding.Default))
                {
                    blackListform.WhiteList.Items.Add(lines.ToString());
                }
            }
        }

        //=============================================================================
        /*
         * 功能:判断是否在白名单中存在
         */
        public bool GetID_IsExist_List(string psziPadID, string WhiteListFilePath)
        {
            // Checks a file for an ID stored as the second '#'-separated field of a line:
            // "a#ID7#b" splits into a, ID7 and b, so ID7 matches. Lines without '#' never match,
            // and a missing file gives false.
            bool IsExist = false;
            if (System.IO.File.Exists(WhiteListFilePath.ToString()))
            {
                foreach (string lines in System.IO.File.ReadAllLines(WhiteListFilePath.ToString(), Encoding.Default))  //default
                {
                    string[] s = lines.ToString().Split('#');
                    if (s.Length > 1 && psziPadID.ToString() == s[1].ToString()) return IsExist = true;
                }
            }
            return IsExist;
        }

        #endregion
        #endregion

        #region 预览选中的资源
        /// <summary>
        /// 初始化预览资源
        /// </summary>
        public void BootPreviewResFormInit()
        {

        }
        #endregion

        #region
        /// <summary>
        /// 读取接口数据
        /// </summary>
        private bool SerialPort_GetSerialPortlist()
        {
            // Fills SerialPortlist with every COM port that can be opened and closed again. The
            // return value follows the last port that either opened or threw: COM1 opening and
            // then COM3 throwing returns false, although COM1 is in the list.
            bool b_res = false;
            SerialPortlist.Clear();
            SerialPort Myport;
            string[] ArryPort = SerialPort.GetPortNames();
            foreach (string port in ArryPort)		//获取有效的COM口
            {
                try
                {
                    Myport = new SerialPort(port);
                    Myport.Open();
                    if (Myport.IsOpen)
                    {
                        SerialPortlist.Add(port);
                        Myport.Close();
                        b_res = true;
                    }
                }
                catch (Exception)
                {
                    b_res = false;
                }
            }
            return b_res;
        }

        #endregion
    }
}
