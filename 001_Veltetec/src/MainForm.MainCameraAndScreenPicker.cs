/*
 * Picks the main camera from the cameras found on the network, and sets up several small dialogs.
 * A refresh clears mTeacherIPCam and mIPCamApc and runs a search. It then fills in missing SSIDs
 * with an HTTP query to each camera and lists the names, with mTeacherIPCam first. The draw
 * handler shades the row that matches mTeacherIPCam[0], and Connect moves the chosen camera to
 * index 0 and writes its SSID to the app's ini file. The screen picker turns 1-based window
 * numbers into wnds.VisibleWindowIndex and applies a 2, 4, 6 or 9 split. The remaining init
 * methods copy font, colours and language text onto message and layout forms, and remove each
 * handler before adding it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.IO;
using Microsoft.Win32;
using Veltetec.oComponent;
using System.Management;

using AForge.Video;
using AForge.Controls;

using OpenCvSharp;
using OpenCvSharp.Extensions;

using Veltetec.oTool;
using System.Net.Http;
using System.Web;
using Microsoft.VisualBasic;
using Veltetec;
using Newtonsoft.Json;
using log4net;
using ThoughtWorks.QRCode.Codec;
using ThoughtWorks;
using System.Runtime.Remoting.Messaging;
using System.Media;
using Veltetec.Connect;
using Point = System.Drawing.Point;

namespace Veltetec
{
     public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter, IMyParentForm
    {
        #region 初始化相关

        /// <summary>
        /// Makes the camera named by the menu item's text, at IP SelectIPCamList[listSerial].szIp,
        /// the main camera at mTeacherIPCam[0]. A USBCamer1200Network device is matched by SSID and
        /// any other type by DisplayUserName. Only the first match is used. Returns true once a
        /// match sits at index 0, and false if neither list holds one.
        /// </summary>
        private bool SetmTeacherIPCamToSSID_void(ToolStripMenuItem ss_yy_item, int listSerial)
        {
            string ssid = ss_yy_item.Text.ToString();
            Boolean succeedIsZero = false;
            string addip = SelectIPCamList[listSerial].szIp;
            try
            {

                for (int i = 0; i < mTeacherIPCam.Count; i++)
                {
                    // && binds tighter than ||, so this reads as (USB type, SSID and IP match) or
                    // (other type, DisplayUserName and IP match).
                    if (mTeacherIPCam[i].DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network && mTeacherIPCam[i].SSID == ssid && mTeacherIPCam[i].szIp == addip ||
                        mTeacherIPCam[i].DeviceType != DVS_MACHINE_TYPE.USBCamer1200Network && mTeacherIPCam[i].DisplayUserName == ssid && mTeacherIPCam[i].szIp == addip)
                    {
                        // The match is already the main camera, so nothing moves.
                        if (i == 0)
                        {
                            succeedIsZero = true;
                            break;
                        }
                        // A swap rather than a move: the old main camera takes slot i, so the list
                        // length and order of the other entries are unchanged.
                        IPCam iPCamTemp = mTeacherIPCam[0];
                        mTeacherIPCam[0] = mTeacherIPCam[i];
                        mTeacherIPCam[i] = iPCamTemp;
                        succeedIsZero = true;
                        break;
                    }
                }
                // mIPCamApc is searched only when mTeacherIPCam held no match.
                if (succeedIsZero == false)
                {
                    for (int i = 0; i < mIPCamApc.Count; i++)
                    {
                        if (mIPCamApc[i].DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network && mIPCamApc[i].SSID == ssid && mIPCamApc[i].szIp == addip ||
                            mIPCamApc[i].DeviceType != DVS_MACHINE_TYPE.USBCamer1200Network && mIPCamApc[i].DisplayUserName == ssid && mIPCamApc[i].szIp == addip)
                        {
                            // Swaps across the two lists: the match becomes mTeacherIPCam[0] and
                            // the old main camera takes its slot in mIPCamApc. If mTeacherIPCam is
                            // empty, the match just moves into it.
                            if (mTeacherIPCam.Count == 0)
                            {
                                mTeacherIPCam.Add(mIPCamApc[i]);
                                mIPCamApc.RemoveAt(i);
                                succeedIsZero = true;
                                break;
                            }
                            IPCam iPCamTemp = mTeacherIPCam[0];
                            mTeacherIPCam[0] = mIPCamApc[i];
                            mIPCamApc[i] = iPCamTemp;
                            succeedIsZero = true;
                            break;
                        }
                    }

                }
                return succeedIsZero;

            }
            catch (Exception e)
            {
                // An exception, such as an out-of-range listSerial, returns whatever was reached
                // before it, so a swap already made still counts as success.
                return succeedIsZero;
            }

        }
        /// <summary>
        /// True when the name, lowercased with every space removed, equals bf_camera or fl_camera;
        /// for example "Ab Cd" is compared as "abcd". A null name throws NullReferenceException.
        /// </summary>
        Boolean InPutCameraNameIsTwoCamera(string CameraName)
        {
            Boolean isInPut = false;
            if (CameraName.ToLower().Replace(" ", "") == bf_camera || CameraName.ToLower().Replace(" ", "") == fl_camera)
                isInPut = true;
            return isInPut;
        }
        /// <summary>
        /// Gives every camera in both lists an SSID. USBCamer1200Network devices whose names are
        /// not one of the two names above are queried over HTTP, but only while their SSID is still
        /// empty. All other devices copy DisplayUserName into SSID on every call. Each query can
        /// block for its 500 ms timeout, twice on failure, on the calling thread.
        /// </summary>
        private void GetAllIPCamWiFimodeSSID_void()
        {
            for (int i = 0; i < mTeacherIPCam.Count; i++)
            {

                if (mTeacherIPCam[i].DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network && InPutCameraNameIsTwoCamera(mTeacherIPCam[i].DisplayUserName) == false)
                {

                    // A non-empty SSID is kept, so a camera is queried at most once until the
                    // refresh clears the lists.
                    if (mTeacherIPCam[i].SSID == "")
                    {
                        int WifiMode_ver_2 = -1;
                        string ssid = "";
                        bool isOk = HttpGetWiFISSIDAndVer_2(mTeacherIPCam[i].szIp, ref WifiMode_ver_2, ref ssid);
                        // One retry after a failed query.
                        if (isOk == false)
                        {
                            isOk = HttpGetWiFISSIDAndVer_2(mTeacherIPCam[i].szIp, ref WifiMode_ver_2, ref ssid);
                        }
                        // If both tries fail, DisplayUserName is used as the SSID, so the list
                        // entry still has a label and SSID matching works against that name.
                        if (isOk)
                            mTeacherIPCam[i].SSID = ssid;
                        else
                            mTeacherIPCam[i].SSID = mTeacherIPCam[i].DisplayUserName;

                        // Written even on failure, when the query has left it at -1.
                        mTeacherIPCam[i].WifiMode_ver_2 = WifiMode_ver_2;
                    }
                }
                else
                {
                    mTeacherIPCam[i].SSID = mTeacherIPCam[i].DisplayUserName;
                }
            }

            // mIPCamApc gets the same steps; the list box and the matching code read SSID the same
            // way for both lists, so the two loops must stay in step.
            for (int i = 0; i < mIPCamApc.Count; i++)
            {
                if (mIPCamApc[i].DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network && InPutCameraNameIsTwoCamera(mIPCamApc[i].DisplayUserName) == false)
                {
                    if (mIPCamApc[i].SSID == "")
                    {
                        int WifiMode_ver_2 = -1;
                        string ssid = "";
                        bool isOk = HttpGetWiFISSIDAndVer_2(mIPCamApc[i].szIp, ref WifiMode_ver_2, ref ssid);
                        if (isOk == false)
                        {
                            isOk = HttpGetWiFISSIDAndVer_2(mIPCamApc[i].szIp, ref WifiMode_ver_2, ref ssid);
                        }
                        if (isOk)
                            mIPCamApc[i].SSID = ssid;
                        else
                            mIPCamApc[i].SSID = mIPCamApc[i].DisplayUserName;
                        mIPCamApc[i].WifiMode_ver_2 = WifiMode_ver_2;
                    }
                }
                else
                {
                    mIPCamApc[i].SSID = mIPCamApc[i].DisplayUserName;
                }
            }
        }
        /// <summary>
        /// Rebuilds the camera list from scratch. The buttons are disabled and label1 is shown
        /// while the search and SSID queries run inside this handler, and both are restored at the
        /// end.
        /// </summary>
        private void SelectIPCamform_btRef_Click(object sender, EventArgs e)
        {
            SelectIPCamform.btConnect.Enabled = SelectIPCamform.btCancel.Enabled = SelectIPCamform.btRef.Enabled = false;
            SelectIPCamform.label1.Visible = true;
            SelectIPCamform.listBox1.Items.Clear();
            // Both lists are emptied, so every camera is found again and every SSID is queried
            // again.
            mTeacherIPCam.Clear();
            mIPCamApc.Clear();
            SearchesCameraVoid();
            GetAllIPCamWiFimodeSSID_void();
            // Called with the SSID saved by the last Connect; the returned flag is not read.
            bool isSetTecherIPCam = SetmTeacherIPCamToSSID_void(AppSetZentatoId.Variables.WIFImodeFW_SSID);
            // mTeacherIPCam entries are added first, so list row 0 is mTeacherIPCam[0] whenever
            // that list is non-empty.
            for (int i = 0; i < mTeacherIPCam.Count; i++)
            {
                // USB devices show their SSID and other types their DisplayUserName, which are the
                // keys the camera matching compares against.
                if (mTeacherIPCam[i].DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network)
                    SelectIPCamform.listBox1.Items.Add(mTeacherIPCam[i].SSID);
                else
                    SelectIPCamform.listBox1.Items.Add(mTeacherIPCam[i].DisplayUserName);
            }
            for (int i = 0; i < mIPCamApc.Count; i++)
            {
                if (mIPCamApc[i].DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network)
                    SelectIPCamform.listBox1.Items.Add(mIPCamApc[i].SSID);
                else
                    SelectIPCamform.listBox1.Items.Add(mIPCamApc[i].DisplayUserName);
            }
            if (SelectIPCamform.listBox1.Items.Count > 0)
            {
                SelectIPCamform.listBox1.SelectedIndex = 0;
            }
            SelectIPCamform.label1.Visible = false;
            SelectIPCamform.btConnect.Enabled = SelectIPCamform.btCancel.Enabled = SelectIPCamform.btRef.Enabled = true;
        }

        /// <summary>
        /// Forces a repaint so DrawItem re-evaluates its highlight, which depends on SelectedIndex.
        /// </summary>
        private void SelectIPCamfor_listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectIPCamform.listBox1.Refresh();
        }

        /// <summary>
        /// Sends an HTTP/1.0 GET for sysinfo.cgi on port 8196 of d_ip with a 500 ms timeout, then
        /// scans the reply line by line. Both ref values are reset first, so on failure they read
        /// -1 and "". Returns true whenever the request and parsing finish without an exception,
        /// even if no line matched, in which case the reset values remain.
        /// </summary>
        private Boolean HttpGetWiFISSIDAndVer_2(string d_ip, ref int WifiMode_ver_2, ref string ssid)
        {
            try
            {
                WifiMode_ver_2 = -1;
                ssid = "";
                // Both helpers turn on relaxed header parsing before the request; their return
                // values are not read.
                bool http_code = SetAllowUnsafeHeaderParsing20(true);
                int Timeout = 500;
                string httpurl = "";
                httpurl = "http://" + d_ip + ":8196/sysinfo.cgi";
                bool retCode = Glabal.SetAllowUnsafeHeaderParsing(true);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(httpurl);
                req.Method = "GET";
                req.ContentType = "text/html;charset=UTF-8";
                req.KeepAlive = false;
                // HTTP/1.0 with KeepAlive off gives each query its own connection.
                req.ProtocolVersion = HttpVersion.Version10;
                req.Timeout = Timeout;
                bool exist = true;
                // GetResponse throws on a timeout or a non-success status, which ends in the catch
                // and returns false.
                HttpWebResponse rsp = (HttpWebResponse)req.GetResponse();
                // The true argument lets StreamReader detect the encoding from a byte order mark.
                StreamReader reader = new StreamReader(rsp.GetResponseStream(), exist);
                String InfoWificontent = reader.ReadToEnd(); //获取所有返回的数据．
                // The reply is split on '\n' only; each useful line is read as one JSON object
                // followed by one extra character.
                string[] retlines = InfoWificontent.Split(new char[] { '\n' });

                for (int i = 0; i < retlines.Length; i++)
                {
                    if (retlines[i].Contains("firmware_ver"))
                    {
                        // Drops the line's last character and deserializes the rest as
                        // WifiModeSystemInfo; a line that doesn't parse throws and the whole call
                        // returns false.
                        string strNewtip1 = retlines[i].Substring(0, retlines[i].Length - 1);
                        UtilJson.WifiModeSystemInfo infoT = Newtonsoft.Json.JsonConvert.DeserializeObject<UtilJson.WifiModeSystemInfo>(strNewtip1);
                        // Takes the single character at index 2 of firmware_ver as the number; for
                        // example "ab3cd" gives 3. A non-digit there, or a shorter string, throws.
                        WifiMode_ver_2 = int.Parse(infoT.firmware_ver.Substring(2, 1));
                    }
                    else if (retlines[i].Contains("ap") && retlines[i].Contains("ssid") && retlines[i].Contains("channel") && retlines[i].Contains("apclient") == false)
                    {
                        // Reached for a line naming ap, ssid and channel but not apclient; if
                        // several lines qualify, the last one sets ssid.
                        string strNewtip1 = retlines[i].Substring(0, retlines[i].Length - 1);
                        UtilJson.WifiModeSystemInfo infoT = Newtonsoft.Json.JsonConvert.DeserializeObject<UtilJson.WifiModeSystemInfo>(strNewtip1);
                        ssid = infoT.ssid;
                    }
                }
                return true;
            }
            catch (Exception eee)
            {
                // Failures are logged and returned as false, which lets the caller retry once.
                writeLog("Error108");
                writeLog(eee.ToString());
                return false;
            }
        }

        /// <summary>
        /// Owner-draws each row. It paints the background and focus rectangle, then fills the row
        /// in sssHeaderFlag if it names mTeacherIPCam[0], then draws the text left-aligned and
        /// vertically centred. For USB devices the fill is skipped while the row is selected, so
        /// the selection colour shows; for other types it is drawn either way.
        /// </summary>
        private void SelectIPCamform_listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            // 声明一个绘制对象
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;// 左对齐
            sf.LineAlignment = StringAlignment.Center; // 垂直居中对齐

            // Index is -1 when the list is empty, and then only the background is painted.
            if (e.Index >= 0)
            {
                if (mTeacherIPCam.Count > 0)
                {
                    if (mTeacherIPCam[0].DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network && mTeacherIPCam[0].SSID == SelectIPCamform.listBox1.Items[e.Index].ToString() && e.Index != SelectIPCamform.listBox1.SelectedIndex ||
                        mTeacherIPCam[0].DeviceType != DVS_MACHINE_TYPE.USBCamer1200Network && mTeacherIPCam[0].DisplayUserName == SelectIPCamform.listBox1.Items[e.Index].ToString())
                    {
                        e.Graphics.FillRectangle(new SolidBrush(sssHeaderFlag), e.Bounds);
                    }

                }

                e.Graphics.DrawString(SelectIPCamform.listBox1.Items[e.Index].ToString(), e.Font,
                new SolidBrush(e.ForeColor), e.Bounds, sf);
            }
        }

        private void SelectIPCamform_buttonEx1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Moves the selected camera to mTeacherIPCam[0], records whether its SSID equals the saved
        /// one, saves the SSID under WIFImodeFW/SSID and closes the picker.
        /// </summary>
        private void SelectIPCamform_btConnect_Click(object sender, EventArgs e)
        {
            string tt = mTeacherIPCam.Count > 0 ? mTeacherIPCam[0].szIp : "";
            if (SelectIPCamform.listBox1.SelectedItem != null)
                SetmTeacherIPCamToSSID_void(SelectIPCamform.listBox1.SelectedItem.ToString());

            // With no camera in the list, nothing is saved and the previous SSID stays.
            if (mTeacherIPCam.Count >= 1)
            {
                // Compared before the overwrite below; doing the overwrite first would make the
                // flag always true.
                if (AppSetZentatoId.Variables.WIFImodeFW_SSID == mTeacherIPCam[0].SSID)
                    is_selectCameraIsSameCamera = true;
                else
                    is_selectCameraIsSameCamera = false;

                AppSetZentatoId.Variables.WIFImodeFW_SSID = mTeacherIPCam[0].SSID.ToString();
                // The ini path is SettingIniFilePath + "\setting\app\" + the product name +
                // ".ini"; for example the base C:\App and the name X give
                // C:\App\setting\app\X.ini.
                oLang.WritePrivateProfileString("WIFImodeFW", "SSID", (mTeacherIPCam[0].SSID.ToString()), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            }
            SelectIPCamform.Close();
            // Cleared after Close so no reference to the closed form remains here.
            SelectIPCamform = null;
        }


        /// <summary>
        /// Looks for cameras on every network card. Each card gets one call and then three repeated
        /// set-to-UDP requests to this machine's address on the camera network (HostIP, from [Network] LocalIP),
        /// with 500 ms waits, so about 2 s per card. With no cards it returns at once, and
        /// IsRunningCheckNewCamera stays true. When the loop ends the check is over: the callback, which counted
        /// the check's devices without ending a round, counts the rounds the SDK goes on searching afresh.
        /// </summary>
        void SearchesCameraVoid()
        {
            IsRunningCheckNewCamera = true;
            SearchNetworkCards();
            if (listNetCards.Count <= 0) return;
            foreach (NetworkCard network in listNetCards)
            {
                IPCamAPkkTOoUDP();
                Delay(500);
                IPCamSetToUDP(HostIP.ToString());
                Delay(500);
                IPCamSetToUDP(HostIP.ToString());
                Delay(500);
                IPCamSetToUDP(HostIP.ToString());
                Delay(500);
            }
            isConistCount = 0;
            IsRunningCheckNewCamera = false;
        }

        /// <summary>
        /// Prepares the screen picker. It calls the drag-button handler, copies the font and
        /// colours, re-wires its four handlers and loads the button and option texts from the
        /// language ini. It then checks the two-screen option and shows lbmsg until the mlbMsg
        /// timer fires.
        /// </summary>
        public void SelectScreenToFormInit()
        {
            DocfulldrawTool2BtDrag_Click(btDrag, null);
            selectScreenToForm.Text = "";
            selectScreenToForm.Font = frame.CurFont;
            foreach (Control c in selectScreenToForm.Controls)
            {
                c.Font = frame.CurFont;
            }
            selectScreenToForm.ForeColor = this.ForeColor;
            selectScreenToForm.BackColor = this.BackColor;
            selectScreenToForm.Location = new Point(0, 0);
            // Each handler is removed before it is added, so calling this init again leaves one
            // subscription instead of firing the handler twice.
            selectScreenToForm.btOK.Click -= new System.EventHandler(selectScreenToForm_btOK_Click);
            selectScreenToForm.btOK.Click += new System.EventHandler(selectScreenToForm_btOK_Click);
            selectScreenToForm.btCancel.Click -= new System.EventHandler(selectScreenToForm_btCancel_Click);
            selectScreenToForm.btCancel.Click += new System.EventHandler(selectScreenToForm_btCancel_Click);
            selectScreenToForm.SelectScreenToList.DoubleClick -= new System.EventHandler(selectScreenToForm_SelectScreenToList_DoubleClick);
            selectScreenToForm.SelectScreenToList.DoubleClick += new System.EventHandler(selectScreenToForm_SelectScreenToList_DoubleClick);
            selectScreenToForm.btDel.Click -= new System.EventHandler(selectScreenToForm_btDel_Click);
            selectScreenToForm.btDel.Click += new System.EventHandler(selectScreenToForm_btDel_Click);


            selectScreenToForm.btOK.Text = oLang.oReadLangFromIni("selectScreenToForm", "Text_btOK");
            selectScreenToForm.btCancel.Text = oLang.oReadLangFromIni("selectScreenToForm", "Text_btCancel");
            selectScreenToForm.lbmsg.Text = oLang.oReadLangFromIni("selectScreenToForm", "Text_lbmsg");
            selectScreenToForm.btDel.Text = oLang.oReadLangFromIni("selectScreenToForm", "Text_btDel");
            // The count label shows the item count at init time; the delete handlers do not update
            // it.
            selectScreenToForm.lbSelectScreenCount.Text = oLang.oReadLangFromIni("selectScreenToForm", "Text_lbSelectScreenCount") + ":" + selectScreenToForm.SelectScreenToList.Items.Count.ToString();
            selectScreenToForm.gbSelectScreen.Text = oLang.oReadLangFromIni("selectScreenToForm", "Text_gbSelectScreen");
            selectScreenToForm.rd2Screen.Text = oLang.oReadLangFromIni("selectScreenToForm", "Text_rd2Screen");
            selectScreenToForm.rd2Screen.Checked = true;
            selectScreenToForm.rd4Screen.Text = oLang.oReadLangFromIni("selectScreenToForm", "Text_rd4Screen");
            selectScreenToForm.rd6Screen.Text = oLang.oReadLangFromIni("selectScreenToForm", "Text_rd6Screen");
            selectScreenToForm.rd9Screen.Text = oLang.oReadLangFromIni("selectScreenToForm", "Text_rd9Screen");

            selectScreenToForm.lbmsg.Visible = true;
            // Replaces lbmsg's font with the same family at 15 points.
            selectScreenToForm.lbmsg.Font = new Font(selectScreenToForm.lbmsg.Font.Name, 15f);
            selectScreenToForm.lbmsg.BackColor = this.selectScreenToForm.SelectScreenToList.BackColor;
            mlbMsg.Elapsed -= new System.Timers.ElapsedEventHandler(CloseLbMsg);
            mlbMsg.Elapsed += new System.Timers.ElapsedEventHandler(CloseLbMsg);
            // AutoReset false makes the timer raise Elapsed, and so call CloseLbMsg, once after
            // each init.
            mlbMsg.AutoReset = false;
            mlbMsg.Enabled = true;
        }

        /// <summary>
        /// Removes the first selected entry by value; Items.Remove deletes the first item equal to
        /// that string, so of two identical entries the earlier one goes.
        /// </summary>
        private void selectScreenToForm_btDel_Click(object sender, EventArgs e)
        {
            if (selectScreenToForm.SelectScreenToList.SelectedItems.Count > 0)
            {
                string s = selectScreenToForm.SelectScreenToList.SelectedItems[0].ToString();
                selectScreenToForm.SelectScreenToList.Items.Remove(s);
            }
        }

        /// <summary>
        /// Does nothing when the form is null or already disposed.
        /// </summary>
        private void selectScreenToForm_btCancel_Click(object sender, EventArgs e)
        {
            if (selectScreenToForm != null)
            {
                if (selectScreenToForm.IsDisposed == false)
                {
                    selectScreenToForm.Close();
                }
            }
        }
        /// <summary>
        /// Timer callback that hides lbmsg, skipped when the form is null or disposed.
        /// </summary>
        public void CloseLbMsg(object source, System.Timers.ElapsedEventArgs e)
        {
            if (selectScreenToForm != null)
            {
                if (selectScreenToForm.IsDisposed == false)
                {
                    selectScreenToForm.lbmsg.Visible = false;
                }
            }
        }
        /// <summary>
        /// Removes the entry like btDel, but reads the list from sender, which must be a ListBox.
        /// </summary>
        private void selectScreenToForm_SelectScreenToList_DoubleClick(object sender, EventArgs e)
        {
            ListBox t = sender as ListBox;
            if (t.SelectedItems.Count > 0)
            {
                string s = t.SelectedItems[0].ToString();
                selectScreenToForm.SelectScreenToList.Items.Remove(s);
            }
        }

        /// <summary>
        /// Checks that the list fits the chosen layout. For example, five entries with the
        /// four-screen option show message 82 and keep the form open. An empty list returns with no
        /// message.
        /// </summary>
        private void selectScreenToForm_btOK_Click(object sender, EventArgs e)
        {
            if (selectScreenToForm.SelectScreenToList.Items.Count == 0) return;
            if (selectScreenToForm.rd2Screen.Checked && selectScreenToForm.SelectScreenToList.Items.Count > 2)
            {
                MsgFromIni2(82);
                return;
            }
            else if (selectScreenToForm.rd4Screen.Checked && selectScreenToForm.SelectScreenToList.Items.Count > 4)
            {
                MsgFromIni2(82);
                return;
            }
            else if (selectScreenToForm.rd6Screen.Checked && selectScreenToForm.SelectScreenToList.Items.Count > 6)
            {
                MsgFromIni2(82);
                return;
            }
            else if (selectScreenToForm.rd9Screen.Checked && selectScreenToForm.SelectScreenToList.Items.Count > 9)
            {
                MsgFromIni2(82);
                return;
            }

            wnds.VisibleWindowIndex.Clear();
            for (int i = 0; i < selectScreenToForm.SelectScreenToList.Items.Count; i++)
            {
                // Entries are 1-based window numbers, so "3" becomes index 2; a non-numeric entry
                // throws FormatException.
                wnds.VisibleWindowIndex.Add(int.Parse(selectScreenToForm.SelectScreenToList.Items[i].ToString()) - 1);
            }
            // IsSelectNO_Visible is set only around the layout call and then cleared; the toolbar
            // button's Handle is passed as sender.
            wnds.IsSelectNO_Visible = true;
            if (selectScreenToForm.rd2Screen.Checked)
            {
                mn2Screen_Click(DoctheLowerToolbar.Bt2Screen.Handle, null);
            }
            else if (selectScreenToForm.rd4Screen.Checked)
            {
                mn4Screen_Click(DoctheLowerToolbar.Bt4Screen.Handle, null);
            }
            else if (selectScreenToForm.rd6Screen.Checked)
            {
                mn6Screen_Click(DoctheLowerToolbar.Bt6Screen.Handle, null);
            }
            else if (selectScreenToForm.rd9Screen.Checked)
            {
                mn9Screen_Click(DoctheLowerToolbar.Bt9Screen.Handle, null);
            }
            else
            {
                // With no option checked, this returns before the flag is cleared and before the
                // form closes.
                return;
            }
            wnds.IsSelectNO_Visible = false;
            selectScreenToForm.Close();
        }

        /// <summary>
        /// Styles the send-file message form and titles it with the language text followed by
        /// filename. The width is set to the label's right edge plus 5; for example, a label at x
        /// 20 with width 200 gives 225.
        /// </summary>
        public void sendfileMsgformInit(string filename)
        {
            foreach (Control c in sendfileMsgform.Controls)
            {
                c.Font = frame.CurFont;
            }
            sendfileMsgform.BackColor = this.BackColor;
            sendfileMsgform.ForeColor = this.ForeColor;
            sendfileMsgform.Font = frame.CurFont;
            sendfileMsgform.lbtext_2.Font = frame.CurFont;

            sendfileMsgform.Text = oLang.oReadLangFromIni("ToWorkHomeform", "Text_lb_text1") + filename;
            sendfileMsgform.lbtext_2.Text = oLang.oReadLangFromIni("ToWorkHomeform", "Text_lbtext2");
            Rectangle r = Screen.GetWorkingArea(this);
            sendfileMsgform.StartPosition = FormStartPosition.CenterScreen;
            sendfileMsgform.Width = sendfileMsgform.lbtext_2.Location.X + sendfileMsgform.lbtext_2.Width + 5;
        }


        /// <summary>
        /// Styles the message form with the Text_ClearMonmey text at 25 points and no title bar;
        /// filename is not read here.
        /// </summary>
        public void LoginMsgformInit(string filename)
        {
            foreach (Control c in LoginMsgform.Controls)
            {
                c.Font = frame.CurFont;
            }
            LoginMsgform.BackColor = this.BackColor;
            LoginMsgform.ForeColor = this.ForeColor;
            this.LoginMsgform.Font = frame.CurFont;
            this.LoginMsgform.lbtext_2.Font = frame.CurFont;

            this.LoginMsgform.lbtext_2.Text = oLang.oReadLangFromIni("MainForm", "Text_ClearMonmey");
            LoginMsgform.Text = "";
            this.LoginMsgform.lbtext_2.Font = new Font(this.LoginMsgform.lbtext_2.Font.Name, 25f);
            // Centres the label in the form's current size; for example, a form of 400x200 and a
            // label of 100x40 give (150, 80).
            this.LoginMsgform.lbtext_2.Location = new Point(this.LoginMsgform.Width / 2 - this.LoginMsgform.lbtext_2.Width / 2, this.LoginMsgform.Height / 2 - this.LoginMsgform.lbtext_2.Height / 2);

            LoginMsgform.ShowTitleBar = false;
            // The width then shrinks to the label's right edge plus 5, which is 150 + 100 + 5 =
            // 255 in that example.
            LoginMsgform.Width = LoginMsgform.lbtext_2.Location.X + LoginMsgform.lbtext_2.Width + 5;
            LoginMsgform.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Styles the layout form, keeps it on top, and wires its buttons, text boxes, context menu
        /// and form events, removing each handler before adding it. ck_IsShowLagoutForm is checked
        /// when IsShowLoyoutForm is false, so the box holds the inverse of that flag.
        /// </summary>
        public void showLayoutFormInit()
        {
            ShowLayoutform.Font = frame.CurFont;

            ShowLayoutform.TopMost = true;
            DocfulldrawTool2BtDrag_Click(btDrag, null);
            // Runs before the specific colours below, so those settings override this loop.
            foreach (Control c in this.ShowLayoutform.Controls)
            {
                c.Font = frame.CurFont;
                c.BackColor = this.BackColor;
                c.ForeColor = this.ForeColor;
            }
            ShowLayoutform.layouPanel.BackColor = Color.Gray;
            ShowLayoutform.PL_new_row_h.BackColor = Color.Black;
            ShowLayoutform.ForeColor = this.ForeColor;
            ShowLayoutform.BackColor = this.BackColor;
            ShowLayoutform.Icon = this.Icon;
            ShowLayoutform.Text = "";
            ShowLayoutform.mnDxRight.Renderer = new WindowsApplication1.MyMenuRender();

            this.ShowLayoutform.btNew.Click -= new System.EventHandler(this.ShowLayoutform_btNew_Click);
            this.ShowLayoutform.btNew.Click += new System.EventHandler(this.ShowLayoutform_btNew_Click);

            // Both text boxes share DDDD_KeyPress.
            this.ShowLayoutform.txt_row.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.DDDD_KeyPress);
            this.ShowLayoutform.txt_row.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DDDD_KeyPress);

            this.ShowLayoutform.txt_h.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.DDDD_KeyPress);
            this.ShowLayoutform.txt_h.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DDDD_KeyPress);

            this.ShowLayoutform.btnew_ok.Click -= new System.EventHandler(this.btnew_ok_Click);
            this.ShowLayoutform.btnew_ok.Click += new System.EventHandler(this.btnew_ok_Click);

            this.ShowLayoutform.btSave.Click -= new System.EventHandler(this.ShowLayoutform_btSave_Click);
            this.ShowLayoutform.btSave.Click += new System.EventHandler(this.ShowLayoutform_btSave_Click);

            this.ShowLayoutform.buttonEx1.Click -= new System.EventHandler(this.ShowLayoutform_buttonEx1_Click);
            this.ShowLayoutform.buttonEx1.Click += new System.EventHandler(this.ShowLayoutform_buttonEx1_Click);





            this.ShowLayoutform.mnDx_ReName.Click -= new System.EventHandler(this.ShowLayoutform_mnDx_ReName_Click);
            this.ShowLayoutform.mnDx_ReName.Click += new System.EventHandler(this.ShowLayoutform_mnDx_ReName_Click);

            this.ShowLayoutform.mnDx_Selcel_IPcam_list.Click -= new System.EventHandler(this.ShowLayoutform_mnDx_Selcel_IPcam_list_Click);
            this.ShowLayoutform.mnDx_Selcel_IPcam_list.Click += new System.EventHandler(this.ShowLayoutform_mnDx_Selcel_IPcam_list_Click);


            this.ShowLayoutform.mnDx_del.Click -= new System.EventHandler(this.ShowLayoutform_mnDx_del_Click);
            this.ShowLayoutform.mnDx_del.Click += new System.EventHandler(this.ShowLayoutform_mnDx_del_Click);

            this.ShowLayoutform.mnOpenIPcam.Click -= new System.EventHandler(this.ShowLayoutform_mnOpenIPcam_Click);
            this.ShowLayoutform.mnOpenIPcam.Click += new System.EventHandler(this.ShowLayoutform_mnOpenIPcam_Click);

            this.ShowLayoutform.isok_cancel_txt.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_isok_cancel_txt");
            this.ShowLayoutform.isok_cancel_OK.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_isok_cancel_OK");
            this.ShowLayoutform.isok_cancel_Cancel.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_isok_cancel_Cancel");
            ShowLayoutform.ck_IsShowLagoutForm.Checked = !IsShowLoyoutForm;
            ShowLayoutform.ck_IsShowLagoutForm.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_ck_IsShowLagoutForm");
            ShowLayoutform.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.ShowLayoutform_FormClosing);
            ShowLayoutform.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ShowLayoutform_FormClosing);

            ShowLayoutform.FormClosed -= new System.Windows.Forms.FormClosedEventHandler(this.ShowLayoutform_FormClosed);
            ShowLayoutform.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ShowLayoutform_FormClosed);

            ShowLayoutform.ck_IsShowLagoutForm.CheckedChanged -= new System.EventHandler(this.ShowLayoutform_ck_IsShowLagoutForm_CheckedChanged);
            ShowLayoutform.ck_IsShowLagoutForm.CheckedChanged += new System.EventHandler(this.ShowLayoutform_ck_IsShowLagoutForm_CheckedChanged);


            ShowLayoutform.lb_Row.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_lb_Row");
            ShowLayoutform.lb_h.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_lb_h");
            ShowLayoutform.btnew_ok.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_btnew_ok");
            ShowLayoutform.btNew.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_btNew");

            ShowLayoutform.btSave.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_btSave");

            ShowLayoutform.mnDx_del.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_mnDx_del");
            ShowLayoutform.mnDx_ReName.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_mnDx_ReName");
            ShowLayoutform.mnDx_Selcel_IPcam_list.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_lb_selcel_IPcam_list");
            ShowLayoutform.mnOpenIPcam.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_mnOpenIPcam");

            ShowLayoutform.lbReName.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_lbReName");
            ShowLayoutform.btReName_OK.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_btReName_OK");
            ShowLayoutform.btReName_Cancel.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_btReName_Cancel");

            ShowLayoutform.lb_selcel_IPcam_list.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_lb_selcel_IPcam_list");
            // The list panel's OK and Cancel buttons reuse the rename buttons' texts.
            ShowLayoutform.bt_selcel_IPcam_list_OK.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_btReName_OK");
            ShowLayoutform.bt_selcel_IPcam_list_Cancel.Text = oLang.oReadLangFromIni("ShowLayoutform", "Text_btReName_Cancel");
            ShowLayoutform.pl_selcel_IPcam_list.VisibleChanged -= new EventHandler(ShowLayoutform_pl_selcel_IPcam_list_VisibleChanged);
            ShowLayoutform.pl_selcel_IPcam_list.VisibleChanged += new EventHandler(ShowLayoutform_pl_selcel_IPcam_list_VisibleChanged);

            ShowLayoutform.pl_selcel_IPcam_list.BackColor = ShowLayoutform.cb_IPcam_list.BackColor = ShowLayoutform.BackColor;
            ShowLayoutform.cb_IPcam_list.ForeColor = Color.White;
            ShowLayoutform.pl_newReName.BackColor = ShowLayoutform.BackColor;
            ShowLayoutform.mnDxRight.BackColor = ShowLayoutform.BackColor; ;
            ShowLayoutform.mnDxRight.ForeColor = ShowLayoutform.ForeColor;
        }

        /// <summary>
        /// Repaints the layout form when the box is toggled, if the form is still open.
        /// </summary>
        private void ShowLayoutform_ck_IsShowLagoutForm_CheckedChanged(object sender, EventArgs e)
        {
            if (ShowLayoutform != null)
            {
                if (ShowLayoutform.IsDisposed == false) ShowLayoutform.Refresh();
            }
        }
        /// <summary>
        /// After the layout form closes, forces a full collection and waits for finalizers. On
        /// Windows NT it then calls SetProcessWorkingSetSize with -1 and -1, which asks Windows to
        /// trim the process working set.
        /// </summary>
        private void ShowLayoutform_FormClosed(object sender, FormClosedEventArgs e)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
            }

        }

        #endregion
    }
}
