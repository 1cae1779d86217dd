/*
 * Lets the main form place a chosen Wi-Fi camera into one of nine preview cells, pick the default
 * Wi-Fi network, enter and write a 32-box serial number, and size a video player inside its cell
 * by a zoom mode. Placing a camera moves camera objects between the SaveWificam and tempWificam
 * slots, renumbers the matching mApcCams entries, relabels the labels in panel3 and rewrites the
 * WirelessCamera1 to WirelessCamera9 keys in the product's ini file. The serial dialog must be
 * prepared by WirteSNformInit before it is shown: its Shown handler prefills the boxes from
 * Get_SN, and its OK handler passes the joined boxes to Wirte_SN. Sizing runs from
 * mn1ScreenSetWindowMode through mmmm1screenSetRectZoomMode, which takes a scale from
 * GetZoomRateFromZoomMode and scales around the old rectangle's centre with ZoomToAnyRate. The
 * resulting rectangle is kept in OlddestRect, which SetRectZoomMode also reads and overwrites, so
 * the order of calls between the two changes its nudge.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AForge.Video;
using Veltetec.oComponent;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.ComponentModel.Design;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Puts the camera whose SSID is ChoseWifiName into the cell picked by the nine radio
        /// buttons. An entry already in SaveWificam is moved there, and an entry from tempWificam
        /// is used only when SaveWificam has none. The method then renumbers mApcCams, refreshes
        /// the labels and saves the placement to the ini file. SaveWificam,
        /// SaveWificamVisbleScreen, SaveWificamScreenNo and wnds.VideoSourPlayerlist are all
        /// indexed by KK up to 8, so each needs at least nine entries.
        /// </summary>
        private void wifiListformbtChoseScreenNo_Click(object sender, EventArgs e)
        {
            // KK is a zero-based cell index. The final else sets it to 0 when no radio button is
            // checked, so the 99999 start value never survives this chain.
            int KK = 99999;
            if (wifiListform.rdScreenNo0.Checked) KK = 0;
            else if (wifiListform.rdScreenNo1.Checked) KK = 1;
            else if (wifiListform.rdScreenNo2.Checked) KK = 2;
            else if (wifiListform.rdScreenNo3.Checked) KK = 3;
            else if (wifiListform.rdScreenNo4.Checked) KK = 4;
            else if (wifiListform.rdScreenNo5.Checked) KK = 5;
            else if (wifiListform.rdScreenNo6.Checked) KK = 6;
            else if (wifiListform.rdScreenNo7.Checked) KK = 7;
            else if (wifiListform.rdScreenNo8.Checked) KK = 8;
            else KK = 0;
            // If the chosen camera already sits in cell KK, nothing moves: the picker panel is
            // hidden and the method returns before any state or ini key changes.
            for (int i = 0; i < SaveWificam.Length; i++)
            {
                if (SaveWificam[i] != null)
                {
                    if (SaveWificam[i].WifiSSID.ToString() == ChoseWifiName.ToString())
                    {
                        if (i == KK)
                        {
                            wifiListform.ChoseScreenNoPl.Visible = false;
                            return;
                        }
                    }
                }
            }
            // Set when SaveWificam or tempWificam holds the chosen SSID. It decides whether the
            // fallback search runs and whether the renumbering and ini steps run at all.
            bool WifiFindOK = false;
            for (int i = 0; i < SaveWificam.Length; i++)
            {
                if (SaveWificam[i] != null)
                {
                    if (SaveWificam[i].WifiSSID.ToString() == ChoseWifiName.ToString())
                    {
                        WifiFindOK = true;
                        // The target cell is taken by another camera. Its label is blanked, its
                        // video is stopped, its player is hidden and the slot is emptied, so the
                        // cell holds one camera only. The loop stops at the first match, which
                        // cannot be KK because the first loop already returned in that case.
                        if (SaveWificam[KK] != null)
                        {
                            //老的相机隐藏
                            foreach (Label itemcontrol in wifiListform.panel3.Controls)
                            {
                                // The foreach casts every control in panel3 to Label, so that
                                // panel must contain only Labels or the loop throws
                                // InvalidCastException. Labels are matched to cameras by control
                                // Name equal to the SSID.
                                if (itemcontrol.Name.ToString() == SaveWificam[KK].WifiSSID.ToString())
                                    itemcontrol.Text = "";
                            }
                            SaveWificam[KK].VideoStatus = VideoStatus.Stoping;
                            wnds.VideoSourPlayerlist[KK].Visible = false;
                            SaveWificamVisbleScreen[KK] = false;
                            SaveWificam[KK] = null;
                        }
                        //新相机显示到此框格
                        if (SaveWificam[i] != null)
                        {
                            // The camera's old cell i is stopped and hidden before the object
                            // moves, so cell i is left blank rather than showing a stale player.
                            SaveWificam[i].VideoStatus = VideoStatus.Stoping;
                            wnds.VideoSourPlayerlist[i].Visible = false;
                            SaveWificamVisbleScreen[i] = false;
                        }
                        // Moves the entry from slot i to slot KK and clears slot i. For example, a
                        // camera at index 4 picked for cell 2 ends up at SaveWificam[2], and
                        // SaveWificam[4] becomes null.
                        SaveWificam[KK] = SaveWificam[i];
                        SaveWificam[i] = null;
                        wnds.VideoSourPlayerlist[KK].Visible = true;
                        SaveWificamVisbleScreen[KK] = true;
                        // The camera is re-pointed at the target player's window handle and client
                        // rectangle before VideoStatus turns to Previewing. This way preview
                        // starts in the new cell at its current size.
                        SaveWificam[KK].HwndParent = wnds.VideoSourPlayerlist[KK].Handle;
                        SaveWificam[KK].PreRegion = wnds.VideoSourPlayerlist[KK].ClientRectangle;
                        SaveWificam[KK].ScreenMode = ScreenMode.Normal;
                        SaveWificam[KK].WndMode = ZoomMode.FitSize;
                        SaveWificam[KK].VideoStatus = VideoStatus.Previewing;
                        // SaveWificamScreenNo stores the one-based cell number, so index 2 stores
                        // 3.
                        SaveWificamScreenNo[KK] = KK + 1;
                        break;
                    }
                }
            }
            // Runs only when no SaveWificam entry matched. The first tempWificam entry with the
            // SSID fills cell KK the same way.
            if (!WifiFindOK)
            {
                for (int i = 0; i < tempWificam.Length; i++)
                {
                    if (tempWificam[i] != null)
                    {
                        if (tempWificam[i].WifiSSID.ToString() == ChoseWifiName.ToString())
                        {
                            WifiFindOK = true;
                            // Here the old occupant of cell KK is stopped and hidden, but its slot
                            // is not set to null. The next line overwrites it.
                            if (SaveWificam[KK] != null)
                            {
                                //老的相机隐藏
                                foreach (Label itemcontrol in wifiListform.panel3.Controls)
                                {
                                    if (itemcontrol.Name.ToString() == SaveWificam[KK].WifiSSID.ToString())
                                        itemcontrol.Text = "";
                                }
                                SaveWificam[KK].VideoStatus = VideoStatus.Stoping;
                                wnds.VideoSourPlayerlist[KK].Visible = false;
                                SaveWificamVisbleScreen[KK] = false;
                            }
                            //新相机显示到此框格
                            SaveWificam[KK] = tempWificam[i];
                            // The tempWificam entry is left in place, unlike the SaveWificam path,
                            // which clears the source slot.
                            wnds.VideoSourPlayerlist[KK].Visible = true;
                            SaveWificamVisbleScreen[KK] = true;
                            SaveWificam[KK].HwndParent = wnds.VideoSourPlayerlist[KK].Handle;
                            SaveWificam[KK].PreRegion = wnds.VideoSourPlayerlist[KK].ClientRectangle;
                            SaveWificam[KK].ScreenMode = ScreenMode.Normal;
                            SaveWificam[KK].WndMode = ZoomMode.FitSize;
                            SaveWificam[KK].VideoStatus = VideoStatus.Previewing;
                            SaveWificamScreenNo[KK] = KK + 1;
                            break;
                        }
                    }
                }
            }
            // No camera with the chosen SSID exists in either array. The method returns with the
            // picker panel still visible, and mApcCams and the ini file are left untouched.
            if (!WifiFindOK)
            {
                return;
            }
            //重新设备格子，替换老格子的名称
            for (int i = 0; i < mApcCams.Count; i++)
            {
                // Any mApcCams entry on the target one-based cell is first marked unassigned with
                // 99999. This keeps a cell number from being held by two entries once the next
                // loop assigns it.
                if (mApcCams[i].ScreenNo.ToString() == (KK + 1).ToString())
                {
                    mApcCams[i].ScreenNo = 99999;
                }
            }
            for (int i = 0; i < mApcCams.Count; i++)
            {
                // Only the first mApcCams entry whose SSID matches the camera now in cell KK gets
                // the cell number KK + 1.
                if (mApcCams[i].SSID.ToString() == SaveWificam[KK].WifiSSID.ToString())
                {
                    mApcCams[i].ScreenNo = KK + 1;
                    break;
                }
            }
            //mark 竞用圈没有动态更新iScreenNo的值，所以需要强制刷新
            
            for (int i = 0; i < mApcCams.Count; i++)
            {
                // Every entry assigned to a cell from 1 to 9 gets its label rewritten, so labels
                // for cameras moved earlier are refreshed too, not just the chosen one. Entries at
                // 99999 keep whatever text they had, which for the displaced camera was blanked
                // above.
                if (mApcCams[i].ScreenNo == 1 || mApcCams[i].ScreenNo == 2 || mApcCams[i].ScreenNo == 3 || mApcCams[i].ScreenNo == 4 || mApcCams[i].ScreenNo == 5 || mApcCams[i].ScreenNo == 6 || mApcCams[i].ScreenNo == 7 || mApcCams[i].ScreenNo == 8 || mApcCams[i].ScreenNo == 9)
                {
                    foreach (Label itemcontrol in wifiListform.panel3.Controls)
                    {
                        if (itemcontrol.Name.ToString() == mApcCams[i].SSID.ToString())
                        {
                            // The label text is the localised prefix read from the language ini
                            // followed by the cell number, for example prefix plus "3" for cell 3.
                            string langss1 = oLang.oReadLangFromIni("wifioptionform", "Text_SelectCamNo");
                            itemcontrol.Text = langss1 + mApcCams[i].ScreenNo.ToString();
                        }
                    }
                }
            }
           
            //重新定义相机位置

            WirelessCamera[0] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera1", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            // All nine WirelessCamera keys are read from the product ini at
            // SettingIniFilePath\setting\app\<frame_AppProductName>.ini, the same file every write
            // below uses.
            WirelessCamera[1] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera2", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            WirelessCamera[2] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera3", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            WirelessCamera[3] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera4", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            WirelessCamera[4] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera5", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            WirelessCamera[5] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera6", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            WirelessCamera[6] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera7", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            WirelessCamera[7] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera8", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            WirelessCamera[8] = oLang.oReadStringFromIni("AdsetForm", "WirelessCamera9", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
      
            // Blanks every key that already names the chosen SSID. After the write below, that
            // SSID appears under exactly one key.
            for (int i = 0; i < WirelessCamera.Length; i++)
            {
                if (WirelessCamera[i].ToString() == ChoseWifiName.ToString())
                {
                    string str = "WirelessCamera" + (i + 1).ToString();
                    oLang.WritePrivateProfileString("AdsetForm", str, "", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                }
            }
            // The key is one-based, so cell index KK = 0 writes WirelessCamera1. The picker panel
            // closes only on this successful path.
            string strtemp = "WirelessCamera" + (KK + 1).ToString();
            oLang.WritePrivateProfileString("AdsetForm", strtemp, SaveWificam[KK].WifiSSID.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            wifiListform.ChoseScreenNoPl.Visible = false;

        }

        /// <summary>
        /// Makes the Wi-Fi checkboxes in panel2 behave as a single choice and saves the sender as
        /// the default network. Every control in panel2 is cast to CheckBox, so that panel must
        /// hold only checkboxes.
        /// </summary>
        private void WifiListForm_cbnew_CheckedChanged(object sender, EventArgs e)
        {
            foreach (CheckBox itemcheckBox in wifiListform.panel2.Controls)
            {
                // The handler is detached while Checked is changed and then reattached. Without
                // this, setting Checked would raise CheckedChanged again and re-enter this method
                // for every box.
                itemcheckBox.CheckedChanged -= WifiListForm_cbnew_CheckedChanged;
                itemcheckBox.Checked = false;
                itemcheckBox.Text = "";
                itemcheckBox.CheckedChanged += WifiListForm_cbnew_CheckedChanged;
            }
            // The sender is the only box left checked, and it gets the fixed default label text.
            // The other boxes are cleared to empty text.
            CheckBox Chose = sender as CheckBox;
            Chose.CheckedChanged -= WifiListForm_cbnew_CheckedChanged;
            Chose.Checked = true;
            Chose.Text = "默认";
            Chose.CheckedChanged += WifiListForm_cbnew_CheckedChanged;
            // The checkbox Name is stored as the WiFiSSID key, and WiFiMode is set to 1. Any
            // exception from the ini writes is swallowed, so the on-screen choice stays even if it
            // was not saved.
            try
            {
                oLang.WritePrivateProfileString("AdsetForm", "WiFiSSID", Chose.Name.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                oLang.WritePrivateProfileString("AdsetForm", "WiFiMode", (1).ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            }
            catch (Exception)
            {
                
            
            }
        }

        /// <summary>
        /// Prepares the serial number dialog before it is shown. It styles every control, disables
        /// all of them until the Shown handler runs, and binds the OK and Shown handlers.
        /// </summary>
        public void WirteSNformInit()
        {
            currentCount = 0;
            WirteSNform1.ForeColor = this.ForeColor;
            WirteSNform1.BackColor = this.BackColor;
            // Text boxes of type TextBoxEx get black on white. Every other control takes the main
            // form's colours.
            foreach (Control itemcontrol in WirteSNform1.Controls)
            {
                itemcontrol.Font = frame.CurFont;
                if ((itemcontrol as TextBoxEx) != null)
                {
                    itemcontrol.BackColor = Color.White;
                    itemcontrol.ForeColor = Color.Black;
                }
                else
                {
                    itemcontrol.BackColor = this.BackColor;
                    itemcontrol.ForeColor = this.ForeColor;
                }
                itemcontrol.Enabled = false;
            }
            WirteSNform1.btAdSetOK.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSetOK");
            // Removing before adding leaves exactly one subscription even when this method runs
            // more than once. Delegate equality matches on target and method, so the new
            // EventHandler instance removes the earlier one.
            WirteSNform1.btAdSetOK.Click -= new EventHandler(WirteSNform1_btAdSetOK_Click);
            WirteSNform1.btAdSetOK.Click += new EventHandler(WirteSNform1_btAdSetOK_Click);
            WirteSNform1.Shown -= new EventHandler(WirteSNform1_Shown);
            WirteSNform1.Shown += new EventHandler(WirteSNform1_Shown);
        }
        /// <summary>
        /// Reads the current serial through Get_SN each time the dialog appears, then enables the
        /// controls that WirteSNformInit disabled.
        /// </summary>
        private void WirteSNform1_Shown(object sender, EventArgs e)
        {
            WirteSNform1_old_SN = Get_SN();
            foreach (Control itemcontrol in WirteSNform1.Controls)
            {
                itemcontrol.Enabled = true;
               
            }
            // With at least seven characters, the first seven boxes get one character each and
            // focus moves to box 8. For example, "ABC1234XYZ" fills the boxes with A, B, C, 1, 2,
            // 3, 4. A shorter value leaves the boxes as they are and focuses box 1.
            if (WirteSNform1_old_SN.Length >= 7)
            {
                WirteSNform1.txtSn1.Text = WirteSNform1_old_SN.Substring(0, 1);
                WirteSNform1.txtSn2.Text = WirteSNform1_old_SN.Substring(1, 1);
                WirteSNform1.txtSn3.Text = WirteSNform1_old_SN.Substring(2, 1);
                WirteSNform1.txtSn4.Text = WirteSNform1_old_SN.Substring(3, 1);
                WirteSNform1.txtSn5.Text = WirteSNform1_old_SN.Substring(4, 1);
                WirteSNform1.txtSn6.Text = WirteSNform1_old_SN.Substring(5, 1);
                WirteSNform1.txtSn7.Text = WirteSNform1_old_SN.Substring(6, 1);
                WirteSNform1.txtSn8.Focus();
            }
            else {
                WirteSNform1.txtSn1.Focus();
            }
        }
       
        /// <summary>
        /// Writes the serial from the 32 boxes to the selected camera and reports progress and the
        /// result in lbMessage. It does nothing when selectedCam is null.
        /// </summary>
        public  void WirteSNform1_btAdSetOK_Click(object sender, EventArgs e)
        {
            if (selectedCam!=null)
            {
                WirteSNform1.lbMessage.Text = "";
                WirteSNform1.lbMessage.Visible = false;
                // The button stays disabled from here until Wirte_SN returns, which keeps a second
                // click from starting another write.
                WirteSNform1.btAdSetOK.Enabled = false;
                // Any empty box among the 32 shows the localised incorrect-SN message. The
                // language file name 0x0804.ini selects the first message set, and any other file
                // selects the English one.
                if (!(WirteSNform1.txtSn1.Text != "" && WirteSNform1.txtSn2.Text != "" && WirteSNform1.txtSn3.Text != "" && WirteSNform1.txtSn4.Text != "" && WirteSNform1.txtSn5.Text != "" && WirteSNform1.txtSn6.Text != ""
                      && WirteSNform1.txtSn7.Text != "" && WirteSNform1.txtSn8.Text != "" && WirteSNform1.txtSn9.Text != "" && WirteSNform1.txtSn10.Text != "" && WirteSNform1.txtSn11.Text != "" && WirteSNform1.txtSn12.Text != ""
                      && WirteSNform1.txtSn13.Text != "" && WirteSNform1.txtSn14.Text != "" && WirteSNform1.txtSn15.Text != "" && WirteSNform1.txtSn16.Text != "" && WirteSNform1.txtSn17.Text != "" && WirteSNform1.txtSn18.Text != ""
                      && WirteSNform1.txtSn19.Text != "" && WirteSNform1.txtSn20.Text != "" && WirteSNform1.txtSn21.Text != "" && WirteSNform1.txtSn22.Text != "" && WirteSNform1.txtSn23.Text != "" && WirteSNform1.txtSn24.Text != ""
                      && WirteSNform1.txtSn25.Text != "" && WirteSNform1.txtSn26.Text != "" && WirteSNform1.txtSn27.Text != "" && WirteSNform1.txtSn28.Text != "" && WirteSNform1.txtSn29.Text != "" && WirteSNform1.txtSn30.Text != ""
                      && WirteSNform1.txtSn31.Text != "" && WirteSNform1.txtSn32.Text != ""))
                {
                    if (frame.LangFileName == "0x0804.ini")
                    {
                        WirteSNform1.lbMessage.Text = "SN不正确，请检验有没有输入错误或空";
                    }
                    else
                    {
                        WirteSNform1.lbMessage.Text = "SN is not correct, please check if there is an error or blank.";
                    }
                    WirteSNform1.lbMessage.Visible = true;
                }
                // The serial is the plain concatenation of boxes 1 to 32 in order, with no
                // separators.
                string txt = WirteSNform1.txtSn1.Text + WirteSNform1.txtSn2.Text + WirteSNform1.txtSn3.Text + WirteSNform1.txtSn4.Text + WirteSNform1.txtSn5.Text + WirteSNform1.txtSn6.Text
                    + WirteSNform1.txtSn7.Text + WirteSNform1.txtSn8.Text + WirteSNform1.txtSn9.Text + WirteSNform1.txtSn10.Text + WirteSNform1.txtSn11.Text + WirteSNform1.txtSn12.Text
                    + WirteSNform1.txtSn13.Text + WirteSNform1.txtSn14.Text + WirteSNform1.txtSn15.Text + WirteSNform1.txtSn16.Text + WirteSNform1.txtSn17.Text + WirteSNform1.txtSn18.Text
                    + WirteSNform1.txtSn19.Text + WirteSNform1.txtSn20.Text + WirteSNform1.txtSn21.Text + WirteSNform1.txtSn22.Text + WirteSNform1.txtSn23.Text + WirteSNform1.txtSn24.Text
                    + WirteSNform1.txtSn25.Text + WirteSNform1.txtSn26.Text + WirteSNform1.txtSn27.Text + WirteSNform1.txtSn28.Text + WirteSNform1.txtSn29.Text + WirteSNform1.txtSn30.Text
                    + WirteSNform1.txtSn31.Text + WirteSNform1.txtSn32.Text;
                WirteSNform1.lbMessage.Visible = true;
                if (frame.LangFileName == "0x0804.ini")
                {
                    WirteSNform1.lbMessage.Text = "SN写入中，请不要关闭。";
                }
                else
                {
                    WirteSNform1.lbMessage.Text = "SN in writing, please don't close.";
                }
                // Refresh repaints the dialog now, so the writing message is visible before the
                // Wirte_SN call, which runs on this UI thread.
                WirteSNform1.Refresh();
                // IsCheckUSBCamera1200_ImageOK is held false only while Wirte_SN runs and is set
                // back to true right after it returns.
                IsCheckUSBCamera1200_ImageOK = false;
                bool IsOK = this.Wirte_SN(txt);

                IsCheckUSBCamera1200_ImageOK = true;
                WirteSNform1.lbMessage.Visible = true;
                // Wirte_SN's boolean result alone chooses the success or failure message.
                if (IsOK)
                {
                    if (frame.LangFileName == "0x0804.ini")
                    {
                        WirteSNform1.lbMessage.Text = "SN写入成功，可以关闭.";
                    }
                    else
                    {
                        WirteSNform1.lbMessage.Text = "SN write successful, can be closed";
                    }
                   
                }
                else
                {
                    if (frame.LangFileName == "0x0804.ini")
                    {
                        WirteSNform1.lbMessage.Text = "SN写入失败";
                    }
                    else
                    {
                        WirteSNform1.lbMessage.Text = "SN write failed";
                    }
                   
                }
                // Re-enables the button so another write can be tried, whatever the result.
                WirteSNform1.btAdSetOK.Enabled = true;
            }
        }
        /// <summary>
        /// Rounds to the nearest integer with halves going away from zero, because the cast
        /// truncates toward zero after the half is added. For example, 2.5 gives 3, 2.4 gives 2 and
        /// -2.5 gives -3.
        /// </summary>
        public int GetMaxInt(float x)
        {
            if (x < 0)
                return (int)(x - 0.5f);
            else if (x > 0)
                return (int)(x + 0.5f);
            else
                return 0;
        }
        /// <summary>
        /// Returns the zoom as a rounded percentage from the width ratio only. A 960-wide rectangle
        /// over a 1920-wide source gives 0.5, which becomes 50.
        /// </summary>
        private int GetCurrentZoomRate(RectangleF curRect, SizeF srcSize)
        {
            float x = 1.0f;
            x = (float)curRect.Width / (float)srcSize.Width;
            return GetMaxInt(x * 100.0f);
        }
        /// <summary>
        /// Computes the scaled rectangle for a zoom mode, centred on the old rectangle's centre,
        /// and records it in OlddestRect. It does not apply the offset that SetRectZoomMode adds.
        /// </summary>
        private RectangleF mmmm1screenSetRectZoomMode(IPCamZoomMode zoomMode, RectangleF rectContainer, RectangleF rectBefore, SizeF srcSize)
        {   
            float destZoomRate = GetZoomRateFromZoomMode(zoomMode, srcSize, rectContainer.Size);

            PointF origin = GetZoomBeforeRectOrgin(rectBefore);

           RectangleF destRect1 = ZoomToAnyRate(rectContainer, rectBefore, srcSize, destZoomRate, origin);
            OlddestRect = destRect1;
            return destRect1;
        }
        /// <summary>
        /// Computes the same rectangle as mmmm1screenSetRectZoomMode and returns the chosen scale
        /// through destZoomRate. It then may nudge the result, based on the previous OlddestRect.
        /// </summary>
        private  RectangleF SetRectZoomMode(IPCamZoomMode zoomMode, RectangleF rectContainer, RectangleF rectBefore, SizeF srcSize,ref float destZoomRate)
        {   
             destZoomRate = GetZoomRateFromZoomMode(zoomMode, srcSize, rectContainer.Size);

            PointF origin = GetZoomBeforeRectOrgin(rectBefore);

            RectangleF destRect1 = ZoomToAnyRate(rectContainer, rectBefore, srcSize, destZoomRate, origin);
            // When the scale is not 1 and both X and Y differ from the last stored rectangle, the
            // result moves 2 right and 3 down and loses 5 of its height. At scale 1, or when X or
            // Y is unchanged, it is returned as computed.
            if (destZoomRate != 1)
            {
                if (OlddestRect.X != destRect1.X
                    && OlddestRect.Y != destRect1.Y)
                {
                    destRect1.X = destRect1.X + 2;
                    destRect1.Y = destRect1.Y + 3;
                    destRect1.Height = destRect1.Height - 5;
                
                }
            }
            // The returned rectangle, nudged or not, becomes the comparison base for the next call
            // to either zoom method.
            OlddestRect = destRect1;
            return destRect1;
        }
        /// <summary>
        /// Scales the source size by destZoomRate and places it so origin keeps the same relative
        /// position it had inside rectBefore.
        /// </summary>
        public RectangleF ZoomToAnyRate(RectangleF rectContainer, RectangleF rectBefore, SizeF srcSize, float destZoomRate, PointF origin)
        {
            float destWidth = srcSize.Width * destZoomRate;
            float destHeight = srcSize.Height * destZoomRate;
            // These are fractions of rectBefore. With rectBefore = (0,0,200,100) and origin
            // (100,50), both are 0.5. A zero width or height gives NaN or infinity in float
            // division rather than an exception.
            float originXRate = (origin.X - rectBefore.X)/ rectBefore.Width;
            float originYRate = (origin.Y - rectBefore.Y) / rectBefore.Height;

            // Continuing the example with a 400x200 source at scale 1, the result is (100 -
            // 0.5*400, 50 - 0.5*200) = (-100,-50), size 400x200. At scale 0.5 it is (0,0), size
            // 200x100.
            float destOriginX = origin.X - originXRate * destWidth;
            float destOriginY = origin.Y - originYRate * destHeight;

            return new RectangleF(destOriginX, destOriginY, destWidth, destHeight);
        }
        /// <summary>
        /// Returns the centre of the rectangle. For (10,20,100,40) that is (60,40).
        /// </summary>
        public PointF GetZoomBeforeRectOrgin(RectangleF rectBefore)
        {
            PointF p1 = new PointF { X = (rectBefore.X + rectBefore.Right) / 2, Y = (rectBefore.Y + rectBefore.Bottom) / 2 };
            return p1;
        }
        /// <summary>
        /// Maps a zoom mode to a scale factor for the source inside the container. Modes without a
        /// case return 1.
        /// </summary>
        private float GetZoomRateFromZoomMode(IPCamZoomMode zoomMode, SizeF srcSize, SizeF containerSize)
        {
            float srcWidth = srcSize.Width;
            float srcHeight = srcSize.Height;
            float containWidth = containerSize.Width;
            float containHeight = containerSize.Height;

            switch (zoomMode)
            {
                // Shrinks without enlarging. A 640x480 source in a 960x540 container stays at 1,
                // while 1920x1080 in 960x540 gives min(0.5, 0.5) = 0.5.
                case IPCamZoomMode.FitSize://等比宽高都缩小到区域内
                    if (srcWidth <= containWidth && srcHeight <= containHeight)
                    {
                        return 1.0f;
                    }

                    return (float)Math.Min(containWidth / srcWidth, containHeight / srcHeight);

                // Takes the larger ratio, so the scaled image covers the container and may
                // overflow it. For example, 640x480 in 960x540 gives max(1.5, 1.125) = 1.5.
                case IPCamZoomMode.FitSizeScale://缩放宽高扩大到区域最小
                    
                    return (float)Math.Max(containWidth / srcWidth, containHeight / srcHeight);
                case IPCamZoomMode.Actual://图像大小
                    return 1.0f;
                // Fit modes keep scale 1 when the source already fits both ways, while their Scale
                // variants always use the ratio. For example, 640 wide in 960 gives 1 for FitWidth
                // but 1.5 for FitWidthScale.
                case IPCamZoomMode.FitWidth:
                    if (srcWidth <= containWidth && srcHeight <= containHeight)
                    {
                        return 1.0f;
                    }
                    return (float)containWidth / srcWidth;
                case IPCamZoomMode.FitWidthScale:
                    return (float)containWidth / srcWidth;
                case IPCamZoomMode.FitHeight:
                    if (srcWidth <= containWidth && srcHeight <= containHeight)
                    {
                        return 1.0f;
                    }
                    return (float)containHeight / srcHeight;
                case IPCamZoomMode.FitHeightScale:
                    return (float)containHeight / srcHeight;
                default:
                    break;
            }

            return 1.0f;
        }
      
        /// <summary>
        /// Returns the signed change to the percentage rate for one zoom step. zoomType 1 gives a
        /// positive step and zoomType 2 a negative one, and any other type gives 0. The input is
        /// first clamped to the range 5 to 200.
        /// </summary>
        private float Get2345ZoomStep(int zoomType, int currentRate)
        {
            int MinStep = 5;
            int MaxStep = 200;
            float currentXRate = (float)currentRate;//当前倍率
            float lastStepSize = 0;//上次步进变化值
            float lastRate = 0.0f;//上次倍率值
            // Because of this clamp, the zoom-in bands above 200 and the zoom-out bands above 200
            // are never reached, except for the exact value 200.
            if (currentXRate > MaxStep)
                currentXRate = MaxStep;
            if (currentXRate < MinStep)
                currentXRate = MinStep;
            // Zooming in multiplies by a factor set by the current band. For example, 30 falls in
            // 25 to 43, so 30 * 1.2 = 36 and the step is 6.
            if (zoomType == 1)//放大
            {
                // A rate at the 200 cap returns a step of 0, because lastRate equals the rate.
                if (currentXRate >= MaxStep)
                {
                    lastRate = currentXRate = (float)MaxStep;
                }
                else if (currentXRate >= 5 && currentXRate < 15)
                {
                    lastRate = currentXRate * 1.45f;
                }
                else if (currentXRate >= 15 && currentXRate < 20)
                {
                    lastRate = currentXRate * 1.33f;
                }
                else if (currentXRate >= 20 && currentXRate < 25)
                {
                    lastRate = currentXRate * 1.25f;
                }
                else if (currentXRate >= 25 && currentXRate < 43)
                {
                    lastRate = currentXRate * 1.2f;
                }
                else if (currentXRate >= 43 && currentXRate < 50)
                {
                    lastRate = currentXRate * 1.16f;
                }
                else if (currentXRate >= 50 && currentXRate < 57)
                {
                    lastRate = currentXRate * 1.14f;
                }
                else if (currentXRate >= 57 && currentXRate < 200)
                {
                    lastRate = currentXRate * 1.15f;
                    
                }
                else if (currentXRate >= 200 && currentXRate < 231)
                {
                    lastRate = currentXRate * 1.155f;
                }
                else if (currentXRate >= 231 && currentXRate < 266)
                {
                    lastRate = currentXRate * 1.15f;
                }
                else if (currentXRate >= 266 && currentXRate < 302)
                {
                    lastRate = currentXRate * 1.135f;
                }
                else if (currentXRate >= 302 && currentXRate < 352)
                {
                    lastRate = currentXRate * 1.166f;
                }
                else if (currentXRate >= 352 && currentXRate < 405)
                {
                    lastRate = currentXRate * 1.15f;
                }
                else if (currentXRate >= 405 && currentXRate < 465)
                {
                    lastRate = currentXRate * 1.148f;
                }
                else if (currentXRate >= 465 && currentXRate < 600)
                {
                    lastRate = currentXRate * 1.15f;
                }
                else if (currentXRate >= MaxStep)
                {
                    lastRate = currentXRate;
                }
                // The step is the new rate minus the current rate, so it is positive when zooming
                // in.
                lastStepSize = lastRate - currentXRate;
            }
            else if (zoomType == 2)//缩小
            {
                // Zooming out divides by the band's factor. For example, 30 gives 30 / 1.2 = 25,
                // so the step is -5.
                if (currentXRate < MinStep)
                {
                    lastRate = currentXRate = (float)MinStep;
                }
              
                else if (currentXRate <= 600 && currentXRate > 465)
                {
                    lastRate = currentXRate / 1.15f;
                }
                else if (currentXRate <= 465 && currentXRate > 405)
                {
                    lastRate = currentXRate / 1.148f;
                }
                else if (currentXRate <= 405 && currentXRate > 352)
                {
                    lastRate = currentXRate / 1.15f;
                }
                else if (currentXRate <= 352 && currentXRate > 302)
                {
                    lastRate = currentXRate / 1.166f;
                }
                else if (currentXRate <= 302 && currentXRate > 266)
                {
                    lastRate = currentXRate / 1.135f;
                }
                else if (currentXRate <= 266 && currentXRate > 231)
                {
                    lastRate = currentXRate / 1.15f;
                }
                else if (currentXRate <= 231 && currentXRate > 200)
                {
                    lastRate = currentXRate / 1.155f;
                }
                else if (currentXRate <= 200 && currentXRate > 57)
                {
                    lastRate = currentXRate / 1.15f;
                }
                else if (currentXRate <= 57 && currentXRate > 50)
                {
                    lastRate = currentXRate / 1.14f;
                }
                else if (currentXRate > 43 && currentXRate <= 50)
                {
                    lastRate = currentXRate / 1.16f;
                }
                else if (currentXRate <= 43 && currentXRate > 25)
                {
                    lastRate = currentXRate / 1.20f;
                }
                else if (currentXRate <= 25 && currentXRate > 20)
                {
                    lastRate = currentXRate / 1.25f;
                }
                else if (currentXRate <= 20 && currentXRate > 15)
                {
                    lastRate = currentXRate / 1.33f;
                }
                else if (currentXRate <= 15 && currentXRate > 10)
                {
                    lastRate = currentXRate / 1.43f;
                }
                // This check stands on its own rather than continuing the else-if chain, and it
                // catches rates from just above 5 to 10. For example, 8 gives 8 / 1.429 ≈ 5.60 and
                // a step of about -2.40. At exactly 5 the new rate stays 5 and the step is 0.
                if (currentXRate <= 10 && currentXRate > 5)
                {
                    lastRate = currentXRate / 1.429f;
                }
                else if (currentXRate <= MinStep)//5
                {
                    lastRate = 5;
                }
                // The step is the negative of the drop, so it comes out negative for zoom out.
                lastStepSize = 0 -(currentXRate - lastRate);
            }
            return lastStepSize;
        }
     
        /// <summary>
        /// Resizes and centres player ScreenNo (one-based) inside its KoWindows cell for the given
        /// zoom mode. It returns the zoom percentage, 0 when the video size is zero, or 1 if any
        /// exception is thrown, such as ScreenNo 0 indexing -1.
        /// </summary>
        private int mn1ScreenSetWindowMode(IPCamZoomMode mode, int videoWidth, int videoHeight, int ScreenNo, ref Point VideoSourPlayerLocation, ref Size VideoSourPlayerSize)
        {

            try
            {
                // A zero width or height returns 0 before any handler is detached or any control
                // is touched.
                if (videoWidth == 0 || videoHeight == 0)
                    return 0;
                //smmm 终于知道为什么多格子的时候size改变有的时候大有的时候小了 是定义在ZoomMode里了面
                for (int i = 0; i < wnds.VideoSourPlayerlist.Count; i++)
                {
                    // The SizeChanged handler is detached from every player while this one is
                    // resized, so the size and location changes below do not raise
                    // wnds_VideoSourPlayerlist_SizeChanged. It is reattached afterwards.
                    wnds.VideoSourPlayerlist[i].SizeChanged -= new System.EventHandler(wnds_VideoSourPlayerlist_SizeChanged);
                }
                SizeF videoSize = new SizeF(videoWidth, videoHeight);
                //smmm 当单格画面时候 1 现在画的图的大小 ，分出来的格子
                Rectangle rectBefore = new Rectangle(wnds.VideoSourPlayerlist[ScreenNo - 1].Location, wnds.VideoSourPlayerlist[ScreenNo - 1].Size);
                if (wnds.ScreenNumber == 1)
                {
                    rectBefore.Location = new Point(0, 0);
                }
                Point Temp1 = new Point() { X = 0, Y = 0 };
                Temp1.X = wnds.KoWindows[ScreenNo - 1].Location.X;
                Temp1.Y = wnds.KoWindows[ScreenNo - 1].Location.Y;
                // The container is the cell window's location and size. Its centre is not used for
                // the scaling origin, only its size for the zoom scale.
                Rectangle rectContainer = new Rectangle(Temp1, wnds.KoWindows[ScreenNo - 1].Size);
                //smmm 当单格画面时候 3 算出来放在哪个格子的最大的比例，比例为整图宽高转track格子的宽高
                RectangleF rectAfter = mmmm1screenSetRectZoomMode(mode, rectContainer, rectBefore, videoSize);
                wnds.VideoSourPlayerlist[ScreenNo - 1].Refresh();
                // The computed X is overwritten further down. Only the computed width and height
                // (truncated to int) and the cell's Y position survive into the final placement.
                wnds.VideoSourPlayerlist[ScreenNo - 1].Location = new System.Drawing.Point(GetMaxInt(rectAfter.Location.X), GetMaxInt(rectAfter.Location.Y));

                wnds.VideoSourPlayerlist[ScreenNo - 1].Width = (int)rectAfter.Size.Width;
                wnds.VideoSourPlayerlist[ScreenNo - 1].Height = (int)rectAfter.Size.Height;
                wnds.VideoSourPlayerlist[ScreenNo - 1].Location = new Point(wnds.VideoSourPlayerlist[ScreenNo - 1].Location.X, (Temp1.Y) + 2);
                // The player is centred within the cell: X = (cell width - player width) / 2, and
                // Y adds the same half difference to the cell Y + 2 set just above. For example, a
                // 400-wide player in a 640-wide cell goes to X = 120.
                wnds.VideoSourPlayerlist[ScreenNo - 1].Location = new System.Drawing.Point(wnds.KoWindows[ScreenNo - 1].Width / 2 - wnds.VideoSourPlayerlist[ScreenNo - 1].Width / 2
                        , wnds.VideoSourPlayerlist[ScreenNo - 1].Location.Y + wnds.KoWindows[ScreenNo - 1].Height / 2 - wnds.VideoSourPlayerlist[ScreenNo - 1].Height / 2);
                //smmm 终于知道为什么多格子的时候size改变有的时候大有的时候小了 是定义在ZoomMode里了面
                for (int i = 0; i < wnds.VideoSourPlayerlist.Count; i++)
                {
                    // Reattaches the handler to every player, so later user-driven size changes
                    // are handled again.
                    wnds.VideoSourPlayerlist[i].SizeChanged += new System.EventHandler(wnds_VideoSourPlayerlist_SizeChanged);
                }

                Delay(2);

                // The selected camera's preview region is taken from the player's new client
                // rectangle, and its window mode is reset to FitSizeFill.
                if (selectedCam != null)
                {
                    selectedCam.PreRegion = wnds.VideoSourPlayerlist[ScreenNo - 1].ClientRectangle;
                    selectedCam.WndMode = ZoomMode.FitSizeFill;//初始值
                }
                // Reports the zoom from the unrounded computed rectangle, not from the integer
                // player size. For example, 960 wide over a 1920 source reports 50.
                return GetCurrentZoomRate(rectAfter, videoSize);
            }
            catch (Exception)
            {
                return 1;
            }
        }
    }
}
