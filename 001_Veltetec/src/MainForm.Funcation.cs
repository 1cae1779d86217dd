/*
 * Handles the main form's rename, Wi-Fi and shutdown dialogs and its pop-up notices. A camera's
 * display name is renamed in the student list first, then in the teacher list. The new name is
 * updated in the visible window labels and saved to ini files, and student renames are also sent
 * out with SendMsgToStudent. The Wi-Fi dialog sends the new name and password to the camera over
 * HTTP, and after that request `CloseMainform` always ends the process, whether the request
 * succeeds or fails. Notice forms are sized and stacked from the bottom of the screen's working
 * area, shake briefly when shown, and close themselves after three seconds.
 */
namespace Veltetec
{
	using AForge.Controls;
	using AxKoDrawLib;
	using Newtonsoft.Json.Linq;//JObject
	using Veltetec.oComponent;
	using oPhotoAlbum2;
	using oTool;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.IO.Ports;
	using System.Linq;
	using System.Management;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;
	using ThoughtWorks.QRCode.Codec; //QrCodeEncoder
	using Microsoft.Win32;

	public partial class MainForm : KoPaLayoutForm
	{
        /// <summary>
        /// Renames every camera whose display name equals oldUserDispName to the text typed in the
        /// dialog, so oldUserDispName must be set before the dialog is shown.
        /// </summary>
        private void MJ_ModifyWifiSSIDform_btOk_Click(object sender, EventArgs e)
        {
            // An empty name leaves the dialog open with nothing changed.
            if (MJ_ModifyWifiSSIDform.txtInputWifiSSID.Text == "")
                return;
            MJ_ModifyWifiSSIDform.btOk.BackColor = this.BackColor;
            MJ_ModifyWifiSSIDform.btOk.ForeColor = this.ForeColor;
            MJ_ModifyWifiSSIDform.btClose.BackColor = this.BackColor;
            MJ_ModifyWifiSSIDform.btClose.ForeColor = this.ForeColor;

            // Stays false unless some student camera matched; the teacher list is searched, and
            // the tree refreshed, only on that basis.
            bool isChanged = false;
            // The loop does not stop at the first match, so all student entries with the old name
            // get the new one.
            for (int j = 0; j< mIPCamApc.Count; j++)
            {
                if (mIPCamApc[j].DisplayUserName == oldUserDispName.ToString())
                {
                    mIPCamApc[j].DisplayUserName = MJ_ModifyWifiSSIDform.txtInputWifiSSID.Text;
                    // Only labels of the visible windows are relabelled; a hidden window keeps its
                    // old label text.
                    foreach (int ii in this.wnds.VisibleWindowIndex)
                    {
                        if (wnds.lbDisplayUserNameList[ii].Text == oldUserDispName.ToString())
                            wnds.lbDisplayUserNameList[ii].Text = MJ_ModifyWifiSSIDform.txtInputWifiSSID.Text;
                    }
                    // The name is stored under the device name in the Name section, so it can be
                    // looked up per device.
                    oLang.WritePrivateProfileString("Name", mIPCamApc[j].szDeviceName.ToString(), MJ_ModifyWifiSSIDform.txtInputWifiSSID.Text, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\UserDispName.ini");
                    Delay(100);
                    isChanged = true;
                    // The payload is the device's IP text, then '#', then the new display name.
                    this.SendMsgToStudent(0, 144, 0, 0, mIPCamApc[j].szIp.ToString() + "#" + mIPCamApc[j].DisplayUserName.ToString());
                }
            }

            // Teacher cameras are renamed only when no student camera carried the old name.
            if (isChanged == false)
            {
                for (int idx= 0; idx < mTeacherIPCam.Count; idx++)
                {
                    if (mTeacherIPCam[idx].DisplayUserName == oldUserDispName.ToString())
                    {
                        mTeacherIPCam[idx].DisplayUserName = MJ_ModifyWifiSSIDform.txtInputWifiSSID.Text;
                        foreach (int ii in this.wnds.VisibleWindowIndex)
                        {
                            if (wnds.lbDisplayUserNameList[ii].Text == oldUserDispName.ToString())
                                wnds.lbDisplayUserNameList[ii].Text = MJ_ModifyWifiSSIDform.txtInputWifiSSID.Text;
                        }
                        oLang.WritePrivateProfileString("Name", mTeacherIPCam[idx].szDeviceName.ToString(), MJ_ModifyWifiSSIDform.txtInputWifiSSID.Text, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\UserDispName.ini");
                        // A teacher rename also stores the name as TeacherCameraSSID in the ini
                        // file named after the product.
                        oLang.WritePrivateProfileString("AdsetForm", "TeacherCameraSSID", MJ_ModifyWifiSSIDform.txtInputWifiSSID.Text, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                        Delay(100);
                        isChanged = true;
                    }
                }
            }
            // With no match anywhere, the dialog stays open and the device tree is left as it was.
            if (isChanged)
            {
                this.treeDevices_Refresh(this.treeDevices);
                MJ_ModifyWifiSSIDform.Close();
            }
        }
        private void MJ_ModifyWifiSSIDform_btClose_Click(object sender, EventArgs e)
        {
            if (MJ_ModifyWifiSSIDform != null)
            {
                if (!MJ_ModifyWifiSSIDform.IsDisposed)
                {
                    MJ_ModifyWifiSSIDform.Close();
                }
            }
        }
        /// <summary>
        /// Applies the main form's font, icon, colours and localized texts to the Wi-Fi dialog.
        /// Each handler is removed before it is added, so calling this again still leaves one
        /// handler per button.
        /// </summary>
        public void ModifyWifiNameFormInit()
        {
            modifyWifiNameform.Font = this.frame.CurFont;
            foreach (Control c in modifyWifiNameform.Controls)
            {
                c.Font = this.frame.CurFont;
            }
            modifyWifiNameform.Icon = this.Icon;
            modifyWifiNameform.BackColor = this.BackColor;
            modifyWifiNameform.ForeColor = this.ForeColor;

            modifyWifiNameform.Text = oLang.oReadLangFromIni("modifyWifiNameform", "Text_modifyWifiNameform");
            modifyWifiNameform.lbWifiName.Text = oLang.oReadLangFromIni("modifyWifiNameform", "Text_lbWifiName");
            modifyWifiNameform.lbWifipassword.Text = oLang.oReadLangFromIni("modifyWifiNameform", "Text_lbWifipassword");
            modifyWifiNameform.btOK.Text = oLang.oReadLangFromIni("modifyWifiNameform", "Text_btOK");
            modifyWifiNameform.btCancel.Text = oLang.oReadLangFromIni("modifyWifiNameform", "Text_btCancel");
            // Both buttons take the fore colour of a lower-toolbar button.
            modifyWifiNameform.btOK.ForeColor = modifyWifiNameform.btCancel.ForeColor = this.theLowerToolbar.ScanOcr.bt0.ForeColor;
            modifyWifiNameform.btOK.Click -= new EventHandler(this.modifyWifiNameform_btOK_Click);
            modifyWifiNameform.btOK.Click += new EventHandler(this.modifyWifiNameform_btOK_Click);

            modifyWifiNameform.btCancel.Click -= new EventHandler(this.modifyWifiNameform_btCancel_Click);
            modifyWifiNameform.btCancel.Click += new EventHandler(this.modifyWifiNameform_btCancel_Click);
        }

        /// <summary>
        /// A password shorter than 8 characters only shows message 78 and keeps the dialog open.
        /// </summary>
        private void modifyWifiNameform_btOK_Click(object sender, EventArgs e)
        {
            if (modifyWifiNameform.txtWifiPassword.Text.ToString().Length < 8)
            {
                MsgFromIni2(78);
            }
            else
            {
                // Values go into the query exactly as typed; for name Lab and password 12345678
                // the query is ?ssid=Lab&passwd=12345678& on port 8196.
                string SetWifiName = "http://" + NetAddress("WifiCameraIP") + ":8196/setap.cgi?ssid=" + modifyWifiNameform.txtWifiName.Text.ToString() + "&passwd=" + modifyWifiNameform.txtWifiPassword.Text.ToString() + "&";
                HttpModifyWifiName(SetWifiName);
            }
        }
        //關閉主程式
        private void CloseMainform()
        {
            // Working mode 3 is left before shutdown, first on the selected camera's view, then on
            // the multi-screen control.
            if (this.frame.SelectedCam != null)
            {
                if (3 == this.VideoDraw.KoGetWorkingMode())
                    this.VideoDraw.KoExitAnyScreenDraw();
            }
            if (3 == this.MultipleScreen.KoGetWorkingMode())
                this.MultipleScreen.KoExitAnyScreenDraw();

            // The main form and its tool forms are hidden first, so nothing stays on screen while
            // the rest of the shutdown runs.
            this.Visible = false;
            if (fulltoolform != null)
            {
                if (!fulltoolform.IsDisposed)
                {
                    fulltoolform.Visible = false;
                }
            }
            if (FormMenu != null)
            {
                if (!FormMenu.IsDisposed)
                {
                    FormMenu.Visible = false;
                }
            }
            if (Qscan != null)
            {
                if (!Qscan.IsDisposed)
                {
                    Qscan.Visible = false;
                }
            }
            if (colorform != null)
            {
                if (!colorform.IsDisposed)
                {
                    colorform.Visible = false;
                }
            }
            if (shapeform != null)
            {
                if (!shapeform.IsDisposed)
                {
                    shapeform.Visible = false;
                }
            }

            Process[] proc1 = Process.GetProcesses();
            // The application's product name decides which recorder process name is searched for;
            // every process with that name is killed.
            if (Application.ProductName == "KoPa Teach")
            {
                foreach (Process theProc1 in proc1)
                {
                    if (theProc1.ProcessName == "ScreenRecorderEnglish")
                    {
                        theProc1.Kill();
                    }
                }
            }
            else
            {
                foreach (Process theProc1 in proc1)
                {
                    if (theProc1.ProcessName == "ScreenRecorder")
                    {
                        theProc1.Kill();
                    }
                }
            }
            if (this.frame.SelectedCam != null)
            {
                if (this.frame.SelectedCam.KoWnd != null)
                {
                    this.frame.SelectedCam.KoWnd.KoCloseAllTools();
                }
            }
            // Tools are closed on every drawing window, not just the selected camera's.
            foreach (AxKoDraw KoWnd in this.wnds.KoWindows)
            {
                KoWnd.KoCloseAllTools();
            }
            if (this.frame.SelectedCam != null)
            {
                // Wireless cameras get the text led,9 as a UDP datagram on port 8196;
                // IPAddress.Parse throws if ConnectedWifi_Ip is not a valid address. Other cameras
                // have their TeLed value set to 0.
                if (this.frame.SelectedCam.IsDevice("wireless", "cam"))
                {
                    UdpClient udpclient = new UdpClient();
                    IPAddress broadcastAddr = IPAddress.Parse(ConnectedWifi_Ip);
                    IPEndPoint endPoint = new IPEndPoint(broadcastAddr, 8196);
                    string sendmsg = "led,9";
                    Byte[] sendBytes = Encoding.ASCII.GetBytes(sendmsg);
                    udpclient.Send(sendBytes, sendBytes.Length, endPoint);
                }
                else
                {
                    this.videoParam.TeLed.Value = 0;
                }
            }
            olv.Dispose();
            if (oThread != null)
            {
                oThread.Abort();
            }
            // Killing its own process ends the program at once, so no close handlers or later code
            // run after this.
            int iCurrentProcessId = Process.GetCurrentProcess().Id;
            Process.GetProcessById(iCurrentProcessId).Kill();//注意！這個method是強制關閉程式！ 
        }
        /// <summary>
        /// Sends the Wi-Fi change as a GET request, then shuts the program down.
        /// </summary>
        public void HttpModifyWifiName(string SetWifiName)
        {
            try
            {
                bool b = Glabal.SetAllowUnsafeHeaderParsing(true);

                HttpWebRequest hRequest = (HttpWebRequest)WebRequest.Create(SetWifiName);
                hRequest.Method = "GET";
                hRequest.ContentType = "text/html;charset=UTF-8";
                hRequest.KeepAlive = false;
                // HTTP/1.0 without keep-alive; the timeout of 1000 ms comes from
                // MAX_SIZE_DEVICE_DESCRIPTION.
                hRequest.ProtocolVersion = HttpVersion.Version10;
                hRequest.Timeout = MAX_SIZE_DEVICE_DESCRIPTION;
                // GetResponse throws WebException on a timeout or an error status. The catch
                // repeats the same steps, so either way message 77 is shown, the dialog closes and
                // the process ends.
                HttpWebResponse hResponse = (HttpWebResponse)hRequest.GetResponse();
                MsgFromIni2(77);
                //關掉本視窗
                if (modifyWifiNameform != null)
                    if (!modifyWifiNameform.IsDisposed)
                        modifyWifiNameform.Close();
                this.CloseMainform();
            }
            catch (WebException ex)
            {
                MsgFromIni2(77);
                //關掉本視窗
                if (modifyWifiNameform != null)
                    if (!modifyWifiNameform.IsDisposed)
                        modifyWifiNameform.Close();

                this.CloseMainform();
            }
        }
        private void modifyWifiNameform_btCancel_Click(object sender, EventArgs e)
        {
            //關掉本視窗
            if (modifyWifiNameform != null)
                if (!modifyWifiNameform.IsDisposed)
                    modifyWifiNameform.Close();
        }
        /// <summary>
        /// Prepares the notice at index as a 200 by 65 topmost form in the bottom-right of the
        /// working area; any exception, such as a bad index, is ignored.
        /// </summary>
        public void MsgeeFormInit_int(string img_name, string tile_txt, int index)
        {
            try
            {
                mNotifyIcon[index].BackColor = this.BackColor;
                mNotifyIcon[index].ForeColor = this.ForeColor;
                mNotifyIcon[index].label1.Text = img_name;
                // Removing the handler before adding it keeps one Shown handler even when a form
                // is set up again.
                mNotifyIcon[index].Shown -= new EventHandler(this.Msgeeform_Shown);
                mNotifyIcon[index].Shown += new EventHandler(this.Msgeeform_Shown);
                mNotifyIcon[index].Text = tile_txt;
                Rectangle rect = Screen.GetWorkingArea(this);
                mNotifyIcon[index].Width = 200;
                mNotifyIcon[index].Height = 65;
                mNotifyIcon[index].label1.Width = mNotifyIcon[index].Width - 3;
                //計算位置
                int pos_y = (rect.Height - (mNotifyIcon[index].Height * mNotifyIcon.Count));
                // When the stack is taller than the working area, the notice goes back to the
                // bottom row.
                if (pos_y < 0)
                    pos_y = rect.Height - mNotifyIcon[index].Height;
                mNotifyIcon[index].Location = new Point(rect.Width - mNotifyIcon[index].Width, pos_y);
                mNotifyIcon[index].TopMost = true;
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Moves the notice down and then up by 5 pixels, waits three seconds, removes it from
        /// mNotifyIcon by matching window handle, then closes it.
        /// </summary>
        private void Msgeeform_Shown(object sender, EventArgs e)
        {

            try
            {
                MsgeeForm frm = sender as MsgeeForm;
                int posx = frm.Location.X;
                int posy = frm.Location.Y;
                frm.Location = new Point(posx, (posy + 5));
                Delay(20);
                frm.Location = new Point(posx, (posy - 5));
                Delay(20);
                frm.Location = new Point(posx, posy);
                DelaySeconds(3);

                if (frm != null)
                    if (!frm.IsDisposed)
                    {
                        for (int j = 0; j < mNotifyIcon.Count; j++)
                        {
                            // Matching is by window handle, so only the list entry for this form
                            // is removed.
                            if (mNotifyIcon[j].Handle == frm.Handle)
                                mNotifyIcon.Remove(mNotifyIcon[j]);
                        }
                        frm.Close();
                        // This clears only the local reference; the form is already closed.
                        frm = null;
                    }
            }
            catch (Exception ex)
            { }
        }
    }
}
