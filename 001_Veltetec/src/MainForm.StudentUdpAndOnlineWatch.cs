/*
 * Sends short UDP command packets, made of four header bytes and an optional text payload, several
 * times in a row to give each one more than one chance to arrive. It also runs two background
 * loops and holds Windows account and folder-sharing helpers. One loop checks every 10 s whether a
 * local nginx process exists and launches it if not. The other loop empties the temporary online
 * lists, waits while they are refilled, and nulls device slots that did not reappear, hiding their
 * video windows. It then rescans ONVIF cameras and renumbers them. The reused mSendBuf field and
 * the locked lists are state that calls made at the same time would share.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Ports;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;
using System.Management;
using System.Diagnostics.Eventing.Reader;
using System.Management.Instrumentation;
using Newtonsoft.Json.Linq;
using SmartRelayDemo;
using System.Runtime.InteropServices;
using System.Linq;
using UdpTest;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter, IMyParentForm

    {
        #region //UDP


        /// <summary>
        /// Builds the packet [0x00, 0x82, flag, 0x00] and sends it five times through mUdp, pausing
        /// 10 ms after each send. The third byte is 0x10 when IsVideoParamAdj_ is true and 0x11
        /// when it is false, so one call produces five identical 4-byte datagrams and blocks for
        /// about 50 ms.
        /// </summary>
        private void SendVideoParmStat(bool IsVideoParamAdj_)
        {

            byte IsVideoFull = 0x10;
            // Both branches assign the flag, so the initial 0x10 on the line above never reaches a
            // packet. For example, passing false yields the header 00 82 11 00.
            if (IsVideoParamAdj_) IsVideoFull = 0x10; else IsVideoFull = 0x11;

            // mSendBuf is a shared field, not a local. It must be cleared before each packet, or
            // the bytes of the previous packet would be sent again in front of the new header.
            mSendBuf.Clear();

            byte section1 = 0x00;
            mSendBuf.Add(section1);

            byte section2 = 0x82;
            mSendBuf.Add(section2);

            byte section3 = IsVideoFull;
            mSendBuf.Add(section3);

            byte section4 = 0x00;
            mSendBuf.Add(section4);

            byte[] buf = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buf);

            // Each datagram goes to whatever destination mUdp is set up with. The 10 ms Delay
            // spaces the repeats so they are not sent back to back.
            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();

            section1 = 0x00;
            mSendBuf.Add(section1);

            section2 = 0x82;
            mSendBuf.Add(section2);

            section3 = IsVideoFull;
            mSendBuf.Add(section3);

            section4 = 0x00;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();


            section1 = 0x00;
            mSendBuf.Add(section1);

            section2 = 0x82;
            mSendBuf.Add(section2);

            section3 = IsVideoFull;
            mSendBuf.Add(section3);

            section4 = 0x00;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();

            section1 = 0x00;
            mSendBuf.Add(section1);

            section2 = 0x82;
            mSendBuf.Add(section2);

            section3 = IsVideoFull;
            mSendBuf.Add(section3);

            section4 = 0x00;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();

            section1 = 0x00;
            mSendBuf.Add(section1);

            section2 = 0x82;
            mSendBuf.Add(section2);

            section3 = IsVideoFull;
            mSendBuf.Add(section3);

            section4 = 0x00;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
        }
        /// <summary>
        /// Uses the same five-repeat pattern as SendVideoParmStat, but the second byte is 0x91 and
        /// the third byte is always 0x10, so every call sends the same 4-byte packet five times
        /// with 10 ms gaps.
        /// </summary>
        private void SendToAPPReadVideoParm()
        {

            byte IsVideoFull = 0x10;


            mSendBuf.Clear();

            byte section1 = 0x00;
            mSendBuf.Add(section1);

            byte section2 = 0x91;
            mSendBuf.Add(section2);

            byte section3 = IsVideoFull;
            mSendBuf.Add(section3);

            byte section4 = 0x00;
            mSendBuf.Add(section4);

            byte[] buf = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();
           

            section1 = 0x00;
            mSendBuf.Add(section1);

            section2 = 0x91;
            mSendBuf.Add(section2);

            section3 = IsVideoFull;
            mSendBuf.Add(section3);

            section4 = 0x00;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();


            section1 = 0x00;
            mSendBuf.Add(section1);

            section2 = 0x91;
            mSendBuf.Add(section2);

            section3 = IsVideoFull;
            mSendBuf.Add(section3);

            section4 = 0x00;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();


            section1 = 0x00;
            mSendBuf.Add(section1);

            section2 = 0x91;
            mSendBuf.Add(section2);

            section3 = IsVideoFull;
            mSendBuf.Add(section3);

            section4 = 0x00;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());
            Delay(10);
            mSendBuf.Clear();


            section1 = 0x00;
            mSendBuf.Add(section1);

            section2 = 0x91;
            mSendBuf.Add(section2);

            section3 = IsVideoFull;
            mSendBuf.Add(section3);

            section4 = 0x00;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes("");
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());
            Delay(10);

        }
        
        /// <summary>
        /// Sends the caller's four header bytes plus str5 ten times through mUdp, with a 10 ms
        /// pause after each send. The text is encoded with Encoding.Default, unlike
        /// SendMsgToStudent, which uses UTF-8 and an explicit endpoint.
        /// </summary>
        private void SendMsgToStudent_backup(byte section1, byte section2, byte section3, byte section4, string str5)
        {
            mSendBuf.Clear();
            section1 = section1;
            mSendBuf.Add(section1);

            section2 = section2;
            mSendBuf.Add(section2);

            section3 = section3;
            mSendBuf.Add(section3);

            section4 = section4;
            mSendBuf.Add(section4);

            // Encoding.Default follows the machine's ANSI code page. Non-ASCII text can therefore
            // produce different bytes here than in the UTF-8 variant below, and the receiver must
            // decode to match.
            byte[] buf = System.Text.Encoding.Default.GetBytes(str5);
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());

            Delay(10);
            mSendBuf.Clear();

            section1 = section1;
            mSendBuf.Add(section1);

            section2 = section2;
            mSendBuf.Add(section2);

            section3 = section3;
            mSendBuf.Add(section3);

            section4 = section4;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes(str5);
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());

            Delay(10);
            mSendBuf.Clear();


            section1 = section1;
            mSendBuf.Add(section1);

            section2 = section2;
            mSendBuf.Add(section2);

            section3 = section3;
            mSendBuf.Add(section3);

            section4 = section4;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes(str5);
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());

            Delay(10);
            mSendBuf.Clear();



            section1 = section1;
            mSendBuf.Add(section1);

            section2 = section2;
            mSendBuf.Add(section2);

            section3 = section3;
            mSendBuf.Add(section3);

            section4 = section4;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes(str5);
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());

            Delay(10);
            mSendBuf.Clear();

            section1 = section1;
            mSendBuf.Add(section1);

            section2 = section2;
            mSendBuf.Add(section2);

            section3 = section3;
            mSendBuf.Add(section3);

            section4 = section4;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes(str5);
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());

            Delay(10);
            mSendBuf.Clear();



            section1 = section1;
            mSendBuf.Add(section1);

            section2 = section2;
            mSendBuf.Add(section2);

            section3 = section3;
            mSendBuf.Add(section3);

            section4 = section4;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes(str5);
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());

            Delay(10);
            mSendBuf.Clear();


            section1 = section1;
            mSendBuf.Add(section1);

            section2 = section2;
            mSendBuf.Add(section2);

            section3 = section3;
            mSendBuf.Add(section3);

            section4 = section4;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes(str5);
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());

            Delay(10);
            mSendBuf.Clear();


            section1 = section1;
            mSendBuf.Add(section1);

            section2 = section2;
            mSendBuf.Add(section2);

            section3 = section3;
            mSendBuf.Add(section3);

            section4 = section4;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes(str5);
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());

            Delay(10);
            mSendBuf.Clear();


            section1 = section1;
            mSendBuf.Add(section1);

            section2 = section2;
            mSendBuf.Add(section2);

            section3 = section3;
            mSendBuf.Add(section3);

            section4 = section4;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes(str5);
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());

            Delay(10);
            mSendBuf.Clear();


            section1 = section1;
            mSendBuf.Add(section1);

            section2 = section2;
            mSendBuf.Add(section2);

            section3 = section3;
            mSendBuf.Add(section3);

            section4 = section4;
            mSendBuf.Add(section4);

            buf = System.Text.Encoding.Default.GetBytes(str5);
            mSendBuf.AddRange(buf);

            mUdp.Send(mSendBuf.ToArray());

            Delay(10);
        }
        /// <summary>
        /// Sends ten datagrams to Camera_User_Info.serverIP at listenPort through
        /// IPadToPC_Studet_ONLine_msg. Each datagram is the four header bytes followed by the UTF-8
        /// bytes of str5. For example, the headers 1,2,3,4 with str5 "ab" give a 6-byte datagram:
        /// 01 02 03 04 61 62.
        /// </summary>
        private void SendMsgToStudent(byte section1, byte section2, byte section3, byte section4, string str5)
        {
            for (int I = 0; I < 10; I++)
            {
                // The shared buffer is rebuilt from scratch on every pass, so each of the ten
                // datagrams carries exactly one header and one copy of the text.
                mSendBuf.Clear();
                mSendBuf.Add(section1);

                mSendBuf.Add(section2);

                mSendBuf.Add(section3);

                mSendBuf.Add(section4);

                // UTF-8 uses more than one byte for characters outside ASCII, so the payload
                // length is counted in bytes, not characters.
                byte[] buf = System.Text.Encoding.UTF8.GetBytes(str5);
                mSendBuf.AddRange(buf);
                // The server address is parsed again on every pass. IPAddress.Parse throws
                // FormatException for text that is not an address, and this method has no catch,
                // so the exception reaches the caller.
                IPAddress ipaddr = IPAddress.Parse(Camera_User_Info.serverIP.ToString());
                IPEndPoint point = new IPEndPoint(ipaddr, listenPort);
                IPadToPC_Studet_ONLine_msg.Send(mSendBuf.ToArray(), mSendBuf.ToArray().Length, point);
                if (I > 10) Delay(100);
                    else
                Delay(10);
            }
        }
        #endregion
        /// <summary>
        /// Watcher that waits 10 s and then checks the process list for nginx. If nginx is found,
        /// it returns and the thread ends for good. If not, it starts a hidden cmd.exe and types
        /// commands to run nginx from the Windows_nginx_server\nginx folder under
        /// SettingIniFilePath, then loops to check again.
        /// </summary>
        public void Nginx_Run_Thread()
        {
            while(true)
            {
                try { 
                // The wait comes before the check, so even the first check happens 10 s after the
                // thread starts.
                DelaySeconds(10);

                bool IsNginxExit = false;
                // Process.ProcessName leaves out the ".exe" extension, so the name "nginx" matches
                // nginx.exe.
                Process[] ps = Process.GetProcesses();
                foreach (Process ps_one in ps)
                {
                    if(ps_one.ProcessName == "nginx")
                    {
                        IsNginxExit = true;
                        break;
                    }
                   
                }
                // Returning ends the whole method, not just this pass. After nginx has been seen
                // once, this loop never starts it again.
                if (IsNginxExit) return;
                // With standard input redirected, cmd.exe runs each line written to StandardInput
                // as if it were typed. CreateNoWindow keeps the console hidden.
                var p = new Process();
                p.StartInfo.FileName = "cmd.exe";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                string strdic = AppSetZentatoId.Variables.SettingIniFilePath + "\\Windows_nginx_server\\nginx";
                string strcmd = "nginx";
                // The drive is switched to C: first because cd alone does not change cmd's current
                // drive.
                p.StandardInput.WriteLine("c: ");
                // The folder path is wrapped in quotes so that spaces in SettingIniFilePath stay
                // part of a single argument.
                p.StandardInput.WriteLine("cd \"" + strdic + "\"");
                p.StandardInput.WriteLine(strcmd);
                p.StandardInput.AutoFlush = true;
            }
                catch (Exception EE)
            {
                }
        }
        }
        /// <summary>
        /// Endless reconciliation cycle. It clears OnLine_TempPhoneList and OnLine_TempYeTiJiList,
        /// waits, and then treats any entry not seen in those lists during the wait as gone. This
        /// loop never adds to the temporary lists itself, so it depends on them being filled during
        /// the wait.
        /// </summary>
        public void ONLineRunning_Tread()
        {
            // PhontOnlineCount counts the cycles. Cycles 1 through 30 wait 15 s each, about 7.5
            // minutes in total, and every later cycle waits 10 s.
            AppSetZentatoId.Variables.PhontOnlineCount = 0;
            while (true)
            {
                // The try sits inside the while, so an exception skips only the rest of the
                // current cycle. The next cycle then starts by clearing the lists again.
                try {
                    // The clears are made under the same list objects used as locks elsewhere.
                    // This serializes them with any code that locks those objects before adding
                    // entries.
                    lock (OnLine_TempPhoneList)
                    {
                        OnLine_TempPhoneList.Clear();
                    }
                    lock (OnLine_TempYeTiJiList)
                    {
                        OnLine_TempYeTiJiList.Clear();
                    }
                    // The counter is incremented before the comparison, so the first cycle sees 1
                    // and gets the 15 s wait.
                    AppSetZentatoId.Variables.PhontOnlineCount++;
                    if (AppSetZentatoId.Variables.PhontOnlineCount <= 30) { DelaySeconds(15); } else
                    {
                        DelaySeconds(10);
                    }
                    // Only the first teacher entry is checked, matched by StudentUrl text. If it
                    // did not reappear during the wait, the whole teacher list is emptied.
                    lock (Teher_PhoneList)
                    {
                        if (Teher_PhoneList.Count > 0)
                        {
                            bool findTeacher = false;
                            for (int j = 0; j < OnLine_TempPhoneList.Count; j++)
                            {
                                if (Teher_PhoneList[0].StudentUrl.ToString() == OnLine_TempPhoneList[j].StudentUrl.ToString())
                                {
                                    findTeacher = true;
                                }
                            }
                            if (!findTeacher)
                            {
                                Teher_PhoneList.Clear();
                            }
                        }
                    }
                    // The locks are taken in the order PhoneList, then OnLine_TempPhoneList. Any
                    // other code that takes both locks needs the same order, or the two threads
                    // can deadlock.
                    lock (PhoneList)
                    {
                        lock (OnLine_TempPhoneList)
                        {          
                            for (int i = 0; i < PhoneList.Count; i++)
                            {
                                // Dropped devices are set to null rather than removed, so the
                                // other entries keep their indices. Null slots are skipped in
                                // later cycles.
                                if (PhoneList[i]== null) continue;
                                bool fined = false;
                                for (int j = 0; j < OnLine_TempPhoneList.Count; j++)
                                {
                                    // A device counts as still online when its StudentUrl text
                                    // matches an entry seen during the wait. The name may differ,
                                    // and that case triggers a rename.
                                    if (PhoneList[i].StudentUrl.ToString() == OnLine_TempPhoneList[j].StudentUrl.ToString())
                                    {
                                        fined = true;
                                        #region //重命名
                                        // To rename, the code finds the camera whose PhoneName
                                        // equals the old student name and updates both names. It
                                        // then replaces the camera's DisplayUserName text in the
                                        // tree with the new name. If no camera carries the old
                                        // name, the PhoneList name is not updated, so the mismatch
                                        // is detected again on the next cycle.
                                        if (PhoneList[i].StudentName != OnLine_TempPhoneList[j].StudentName)
                                        {
                                            for (int k = 0; k < mIPCamApc.Count; k++)
                                            {
                                                if (mIPCamApc[k].PhoneName.ToString() == PhoneList[i].StudentName.ToString())
                                                {
                                                    PhoneList[i].StudentName = OnLine_TempPhoneList[j].StudentName;

                                                    mIPCamApc[k].PhoneName = PhoneList[i].StudentName.ToString();

                                                    StringBuilder treeNameFind = new StringBuilder();
                                                    treeNameFind.Length = 0;
                                                    treeNameFind.Append(mIPCamApc[k].DisplayUserName.ToString());

                                                    StringBuilder treeNameReplace = new StringBuilder();
                                                    treeNameReplace.Length = 0;
                                                    treeNameReplace.Append(mIPCamApc[k].PhoneName.ToString());
                                                    refresh_oneName(treeNameFind, treeNameReplace);
                                                    break;
                                                }
                                            }

                                        }
                                        #endregion
                                        // Stops at the first StudentUrl match, so only the first
                                        // matching online entry is used for a rename.
                                        break;
                                    }
                                }
                                // A device not seen during the wait is handled in three steps: its
                                // video window may be hidden, the linked camera's name is cleared,
                                // and its slot is set to null.
                                if (!fined)
                                {
                                    #region //学生掉线了
                                    // ScreenNo is the 1-based camera number assigned in
                                    // sss_OnlineIPCam_Find. The first and last label texts give
                                    // the number range of the page currently shown.
                                    int videoID = PhoneList[i].ScreenNo;
                                    // int.Parse throws if a label does not hold a number. The
                                    // outer catch then ends this cycle, so the remaining devices
                                    // are handled on the next cycle.
                                    int yy_begin = int.Parse(wnds.listLabel[0].Text);
                                    int yy_end = int.Parse(wnds.listLabel[MaxScreenCount - 1].Text);
                                    if (mTeacherStatus == TeacherStatus.Moniting)
                                    {
                                        // The window is touched only while the teacher is
                                        // monitoring and the device's number lies on the current
                                        // page. That range runs from the first label inclusive to
                                        // the last label exclusive.
                                        if (videoID >= yy_begin && videoID < yy_end)
                                        {
                                            int xx = 0;

                                            // xx is the zero-based page index of videoID. For
                                            // example, with MaxScreenCount 9 and videoID 23, the
                                            // checks 23 > 18 and 23 <= 27 give xx = 2. The
                                            // 9-per-page branch covers nine pages, and the other
                                            // branch covers three.
                                            if (MaxScreenCount == 9)
                                            {
                                                if (videoID >= 1 && videoID <= MaxScreenCount) xx = 0;
                                                else
                                                if (videoID > MaxScreenCount && videoID <= MaxScreenCount * 2) xx = 1;
                                                else
                                                if (videoID > MaxScreenCount * 2 && videoID <= MaxScreenCount * 3) xx = 2;
                                                else
                                                if (videoID > MaxScreenCount * 3 && videoID <= MaxScreenCount * 4) xx = 3;
                                                else
                                                if (videoID > MaxScreenCount * 4 && videoID <= MaxScreenCount * 5) xx = 4;
                                                else
                                                if (videoID > MaxScreenCount * 5 && videoID <= MaxScreenCount * 6) xx = 5;
                                                else
                                                if (videoID > MaxScreenCount * 6 && videoID <= MaxScreenCount * 7) xx = 6;
                                                else
                                                if (videoID > MaxScreenCount * 7 && videoID <= MaxScreenCount * 8) xx = 7;
                                                else
                                                if (videoID > MaxScreenCount * 8 && videoID <= MaxScreenCount * 9) xx = 8;
                                            }
                                            else
                                            {
                                                if (videoID >= 1 && videoID <= MaxScreenCount) xx = 0;
                                                else
                                                if (videoID > MaxScreenCount && videoID <= MaxScreenCount * 2) xx = 1;
                                                else
                                                if (videoID > MaxScreenCount * 2 && videoID <= MaxScreenCount * 3) xx = 2;
                                            }
                                            // Converts the camera number into a window index on
                                            // its page. Continuing the example: 23 - 2*9 = 5, then
                                            // minus 1 gives index 4, the fifth window.
                                            int videoID2 = videoID - xx * MaxScreenCount;
                                            videoID2--;
                                            wnds.VideoSourPlayerlist[videoID2].Visible = false;
                                            // The window is always hidden. The relay is stopped
                                            // and its slot set to null only when IsPlaying reports
                                            // false; a relay that is still playing stays in its
                                            // slot.
                                            if (PlayerRelays[videoID2] != null)
                                                if (!PlayerRelays[videoID2].IsPlaying())
                                                {
                                                    PlayerRelays[videoID2].StopPlay();
                                                    PlayerRelays[videoID2] = null;
                                                }
                                        }
                                    }

                                    // Finds the camera whose IP equals the device's Phone_CameraIP
                                    // and clears its PhoneName. It then replaces the
                                    // DisplayUserName text in the tree with that empty name, and
                                    // only the first matching camera is updated.
                                    for (int k = 0; k < mIPCamApc.Count; k++)
                                    {
                                        if (mIPCamApc[k].szIp.ToString() == PhoneList[i].Phone_CameraIP.ToString())
                                        {
                                            mIPCamApc[k].PhoneName = "";

                                            StringBuilder treeNameFind = new StringBuilder();
                                            treeNameFind.Length = 0;
                                            treeNameFind.Append(mIPCamApc[k].DisplayUserName.ToString());

                                            StringBuilder treeNameReplace = new StringBuilder();
                                            treeNameReplace.Length = 0;
                                            treeNameReplace.Append(mIPCamApc[k].PhoneName.ToString());

                                            refresh_oneName(treeNameFind, treeNameReplace);
                                            break;
                                        }
                                    }
                                    PhoneList[i] = null;

                                    #endregion 
                                }
                            }
                           
                        }
                    }
                    // The same reconciliation runs for YeTiJi_PhoneList, keyed by Phone_IP text. A
                    // missing device has its slot set to null, with no window or tree changes, and
                    // the lock order is the list first, then its temporary list.
                    lock (YeTiJi_PhoneList)
                    {
                        lock (OnLine_TempYeTiJiList)
                        {  
                            for (int i = 0; i < YeTiJi_PhoneList.Count; i++)
                            {
                                if (YeTiJi_PhoneList[i] == null) continue;
                                bool fined = false;
                                for (int j = 0; j < OnLine_TempYeTiJiList.Count; j++)
                                {
                                    if (YeTiJi_PhoneList[i].Phone_IP.ToString() == OnLine_TempYeTiJiList[j].Phone_IP.ToString())
                                    {
                                        // There is no break here, so the scan continues after a
                                        // match, but the result is the same because the flag only
                                        // ever becomes true.
                                        fined = true;
                                    }
                                }
                                if (!fined)
                                {
                                    YeTiJi_PhoneList[i] = null;

                                }
                            }
                           }
                    }
                    // The camera rescan runs only while IsCamera_ONLine is set and the form is
                    // enabled, and it runs on this background thread.
                    if (IsCamera_ONLine && this.Enabled)
                    {
                        sss_OnlineIPCam_Find();
                    }
                }
                catch (Exception EE)
                {
                }
            }
        }
        /// <summary>
        /// Records the sizes of the teacher and student camera lists, runs ONVIF discovery on each
        /// matching network card, and reads the results back by index. Devices on the camera subnet
        /// are passed to sss_OnLineEnumCallbackX64. If either list changed size, the student camera
        /// list is resized into tabs, sorted, de-duplicated and renumbered, and the tree is
        /// refreshed.
        /// </summary>
        private void sss_OnlineIPCam_Find()
        {
            try
            {
                int ipcamapc_first = 0;
                int ipcamapctacher_first = 0;
#region  //比较静的摄像头有没有刷新
                // The counts are taken before discovery and compared after it. A change in either
                // count is the only trigger for relayout and renumbering.
                lock(mTeacherIPCam)
                {
                    ipcamapctacher_first = mTeacherIPCam.Count;
                }
                lock (mIPCamApc)
                {
                    ipcamapc_first = mIPCamApc.Count;
                }
#endregion
                bool ReFindTeaher = false;
 
                foreach (Veltetec.Connect.NetworkCard one_card in listNetCards)
                {
                    string card_ip = one_card.IP;
                    // Contains is a substring test, so a card qualifies when its IP text includes
                    // the subnet string anywhere, not only at the start.
                    if (!card_ip.Contains(NetAddress("CameraSubnet"))) continue;
                    mOnvifLib.Startup((uint)(this.Handle), WM_RunningFindNewIPCam, 0, 0, 0, card_ip);
                    mOnvifLib.EnumDevices(1000);
                    Delay(100);

                }

                DelaySeconds(1);
                uint tmpIndex;
                uint Product_ret;
                uint salerField;
                string DeviceSN;
                string szAddr;
                string szTime;
                string manufacturer;
                string szName;
                string model;
                string firmwareVersion;
                uint color;
                uint mask;
                uint depth;
                uint bind;
                uint max_width;
                uint max_height;

                tmpIndex = 0;
                Product_ret = 0;
                salerField = 0;
                DeviceSN = "";
                szAddr = "";
                szTime = "";
                manufacturer = "";
                szName = "";
                model = "";
                firmwareVersion = "";
                color = 0;
                mask = 0;
                depth = 0;
                bind = 0;
                max_width = 0;
                max_height = 0;
                // Reads the discovered devices in index order until GetDeviceHardwareProperty
                // returns something other than 1. tmpIndex is incremented on every path, including
                // skipped entries, so the loop always moves forward.
                do
                {
                    Product_ret = mOnvifLib.GetDeviceHardwareProperty(tmpIndex, out salerField, out DeviceSN, out szAddr, out szTime, out color, out mask,
                                                               out manufacturer, out szName, out model, out firmwareVersion, out bind, out depth, out max_width, out max_height);
                    if (Product_ret ==1)
                    {
                        string[] addr_ip1 = szAddr.ToString().Split('.');
                        // Addresses shorter than three characters are skipped. The others are kept
                        // only when their first three dotted parts, rejoined with dots, equal the
                        // camera subnet string.
                        if (szAddr.Length < 3)
                        {
                            tmpIndex++;
                            continue;
                        }
                        if (addr_ip1[0] + "." + addr_ip1[1] + "." + addr_ip1[2] != NetAddress("CameraSubnet"))
                        {
                            tmpIndex++;
                            continue;
                        }
                        sss_OnLineEnumCallbackX64((DVS_MACHINE_TYPE)(salerField), DeviceSN, szAddr, Marshal.StringToHGlobalAnsi(szTime), (int)color, (int)mask,
                                                   manufacturer, szName, model, firmwareVersion, (int)max_width, (int)bind, (int)depth, (int)max_height);
                    }
                    tmpIndex++;
                } while (Product_ret == 1);
                // The locks are taken in the order mIPCamApc, then mTeacherIPCam. Other code that
                // takes both locks must use the same order to avoid deadlock.
                lock (mIPCamApc)
                {
                    lock (mTeacherIPCam)
                    {
                        if (ipcamapctacher_first != mTeacherIPCam.Count || ipcamapc_first != mIPCamApc.Count)
                        {
                            // widthTable is the current width per tab, so the control's width
                            // scales with the tab count. For example, width 300 with 3 tabs gives
                            // 100; with 12 cameras, 2 tabs are set and the width becomes 200.
                            int widthTable = tabVideoScreen.Width / tabVideoScreen.TabCount;
                            // One tab per nine cameras. The tab text lists the camera-number range
                            // of each tab, and from 73 cameras upward the tab count stays at 9.
                            if(mIPCamApc.Count >= 0 && mIPCamApc.Count <= 9)
                            {
                                tabVideoScreen.TabCount = 1;
                                tabVideoScreen.Text = "1～9";
                            }
                            else
                            if (mIPCamApc.Count > 9 && mIPCamApc.Count <= 18)
                            {
                                tabVideoScreen.TabCount = 2;
                                tabVideoScreen.Text = "1～9|10～18";
                            }
                            else
                            if (mIPCamApc.Count > 18 && mIPCamApc.Count <= 27)
                            {
                                tabVideoScreen.TabCount = 3;
                                tabVideoScreen.Text = "1～9|10～18|19～27";
                            }
                            else
                            if (mIPCamApc.Count > 27 && mIPCamApc.Count <= 36)
                            {
                                tabVideoScreen.TabCount = 4;
                                tabVideoScreen.Text = "1～9|10～18|19～27|28～36";
                            }
                            else
                            if (mIPCamApc.Count > 36 && mIPCamApc.Count <= 45)
                            {
                                tabVideoScreen.TabCount = 5;
                                tabVideoScreen.Text = "1～9|10～18|19～27|28～36|37～45";
                            }
                            else
                            if (mIPCamApc.Count > 45 && mIPCamApc.Count <= 54)
                            {
                                tabVideoScreen.TabCount = 6;
                                tabVideoScreen.Text = "1～9|10～18|19～27|28～36|37～45|46～54";
                            }
                            else
                            if (mIPCamApc.Count > 54 && mIPCamApc.Count <= 63)
                            {
                                tabVideoScreen.TabCount = 7;
                                tabVideoScreen.Text = "1～9|10～18|19～27|28～36|37～45|46～54|55～63";
                            }
                            else
                            if (mIPCamApc.Count > 63 && mIPCamApc.Count <= 72)
                            {
                                tabVideoScreen.TabCount = 8;
                                tabVideoScreen.Text = "1～9|10～18|19～27|28～36|37～45|46～54|55～63|64～72";
                            }
                            else
                            if (mIPCamApc.Count > 72 && mIPCamApc.Count <= 81)
                            {
                                tabVideoScreen.TabCount = 9;
                                tabVideoScreen.Text = "1～9|10～18|19～27|28～36|37～45|46～54|55～63|64～72|73～81";
                            }
                            else
                            {
                                tabVideoScreen.TabCount = 9;
                                tabVideoScreen.Text = "1～9|10～18|19～27|28～36|37～45|46～54|55～63|64～72|73～81";
                            }
                            tabVideoScreen.Width = widthTable * tabVideoScreen.TabCount;
                            // mSorts is filled but not read again in this method. The sort below
                            // reorders mIPCamApc directly.
                            List<IPCam> mSorts = new List<IPCam>();
                            mSorts.Clear();
                            for (int ii = 0; ii < mIPCamApc.Count; ii++)
                            {
                                mSorts.Add(mIPCamApc[ii]);
                            }
                            //ip地址重排序--小的放前面
                            for (int i = 0; i < mIPCamApc.Count; i++)
                            {
                                for (int j = 0; j < mIPCamApc.Count - 1 - i; j++)
                                {
                                    string[] szIp1 = mIPCamApc[j].szIp.Split('.');
                                    int code1 = int.Parse(szIp1[3]);

                                    string[] szIp2 = mIPCamApc[j + 1].szIp.Split('.');
                                    int code2 = int.Parse(szIp2[3]);

                                    if (code1 > code2)
                                    {
                                        IPCam tmp = mIPCamApc[j];
                                        mIPCamApc[j] = mIPCamApc[j + 1];
                                        
                                        mIPCamApc[j + 1] = tmp;
                                    }
                                }
                            }
                            //去重
                            for (int i = 0; i < mIPCamApc.Count - 1; i++)
                            {
                                if (mIPCamApc[i].szIp == mIPCamApc[i + 1].szIp)
                                {
                                    mIPCamApc.RemoveAt(i + 1);
                                }
                            }
                            // Renumbers the cameras 1, 2, 3… in sorted order. ScreenNo is the
                            // number the online loop maps back to a page and window index.
                            for (int i = 0; i < mIPCamApc.Count; i++)
                            {
                                mIPCamApc[i].ScreenNo = i + 1;
                                mIPCamApc[i].nSubChannel = 1;
                            }
                            // BeginInvoke queues the tree refresh on the UI thread and returns
                            // without waiting for it.
                            this.BeginInvoke(this.setTreeDevices_Refresh);
                        }
                    }
                }
                // A teacher camera that appears in this scan, with the count going from 0 to 1,
                // causes a WM_RunningFindNewIPCam message to be posted. This happens only in
                // single-screen view with the teacher button selected, no full screen, and the
                // selected window hidden.
                if(ipcamapctacher_first == 0 && mTeacherIPCam.Count == 1) ReFindTeaher = true;
                if (ReFindTeaher)
                {
                    if (wnds.ScreenNumber == 1 && btTeacherCamera.Selected && !IsVideoFullScreen && !IsFullScreen && !wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
                    {
                        PostMessage((IntPtr)this.Handle, WM_RunningFindNewIPCam, 0, "0");
                    }
                }
            }
            catch (Exception EE)
            {
            }
        }
        #region //添加删除系统用户
        /// <summary>
        /// Fills a level-1 USER_INFO_1 record and calls NetUserAdd with a null server name, which
        /// targets the local machine. Any non-zero status throws, so the method either returns true
        /// or throws and never returns false.
        /// </summary>
        public bool UserAdd(string UserName, string UserPass, string sDescription)
        {
            USER_INFO_1 Account;
            Account = new USER_INFO_1();
            Account.sName = UserName.ToString();
            Account.sPass = UserPass.ToString();
            Account.PasswordAge = 0;
            Account.sPriv = 1;
            Account.sHomeDir = null;
            Account.sComment = sDescription.ToString();
            Account.sFlags = 0x10040;
            Account.sScriptPath = null;
            if (NetUserAdd(null, 1, ref Account, 0) != 0)
            {
                throw new Exception("创建系统用户失败");
            }
            return true;

        }
        /// <summary>
        /// Enumerates local accounts with NetUserEnum at level 1 and throws if the call fails. The
        /// returned string starts with an XML declaration and an INFO line.
        /// </summary>
        public string UserEnum()
        {
            string UserInfo = "<?xml version=\"1.0\" encoding=\"gb2312\" ?>\r\n";
            UserInfo += "<INFO>\r\n";

            int EntriesRead, TotalEntries, Resume_Handle;
            IntPtr bufPtr;
            if (NetUserEnum(null, 1, 0, out bufPtr, -1, out EntriesRead, out TotalEntries, out Resume_Handle) != 0)
            {
                throw new Exception("枚举全部用户失败");
            }
            // iUsers and iter are set up only when at least one entry was read.
            if (EntriesRead > 0)
            {
                USER_INFO_1[] iUsers = new USER_INFO_1[EntriesRead];
                IntPtr iter = bufPtr;
                for (int i = 0; i < EntriesRead; i++)
                {


                }
            }
            // The buffer NetUserEnum allocated is released with NetApiBufferFree on the success
            // path. When enumeration fails, the throw above leaves the method before this line.
            NetApiBufferFree(bufPtr);



            return UserInfo;
        }
        #endregion
        #region //共享目录授权
        /// <summary>
        /// Adds three Allow rules to the file's existing ACL: Modify for Everyone, and FullControl
        /// for Users and EDUadmin. The rules take effect only when SetAccessControl writes the
        /// changed security object back.
        /// </summary>
        private static void AddSecurityControll2File(string filePath)
        {
            FileInfo FI = new FileInfo(filePath);
            System.Security.AccessControl.FileSecurity FS = FI.GetAccessControl();
            FS.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(@"Everyone",
              System.Security.AccessControl.FileSystemRights.Modify,
              System.Security.AccessControl.AccessControlType.Allow));
            FS.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(@"Users",
              System.Security.AccessControl.FileSystemRights.FullControl,
              System.Security.AccessControl.AccessControlType.Allow));
            FS.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(@"EDUadmin",
              System.Security.AccessControl.FileSystemRights.FullControl,
              System.Security.AccessControl.AccessControlType.Allow));
            FI.SetAccessControl(FS);
        }

        /// <summary> 
        /// 共享文件夹 
        /// </summary> 
        /// <param name="FolderPath">文件夹路径</param> 
        /// <param name="ShareName">共享名</param> 
        /// <param name="Description">文件共享描述</param> 
        public static int ShareNetFolder(string FolderPath, string ShareName, string Description)
        {
            // Returns 0 on success and -1 on any failure. The catch absorbs every exception,
            // including the one thrown below for a non-zero WMI status.
            try
            {
                //获取WMI中的共享文件类 
                ManagementClass managementClass = new ManagementClass("Win32_Share");
                //这一步用来设置共享，若要取消共享可以在这里设置 
                ManagementBaseObject inPar = managementClass.GetMethodParameters("Create");
                //设置描述内容 
                inPar["Description"] = Description;
                //设置共享名 
                inPar["Name"] = ShareName;
                //设置共享路径 
                inPar["Path"] = FolderPath;
                //设置为共享路径  0表示为磁盘驱动器，1表示打印队列，2表示设备，3表示IPC 
                inPar["Type"] = 0x0;
                //执行共享，如果共享成功，则返回0 
                ManagementBaseObject outPar = managementClass.InvokeMethod("Create", inPar, null);



                // Create reports its outcome in ReturnValue rather than by throwing. Any non-zero
                // value is turned into an exception, so the caller sees -1.
                if ((uint)(outPar.Properties["ReturnValue"].Value) != 0)
                {
                    throw new Exception("Unable to share directory.");
                }
                // Permissions are set only after the share was created. If SetAccessControl fails,
                // the method returns -1 even though the share already exists.
                System.Security.AccessControl.DirectorySecurity dSPermissions = new System.Security.AccessControl.DirectorySecurity();

                dSPermissions.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(@"Everyone",
              System.Security.AccessControl.FileSystemRights.FullControl,
              System.Security.AccessControl.AccessControlType.Allow));
                Directory.SetAccessControl(FolderPath, dSPermissions);

            }
            catch
            {
                return -1;
            }
            return 0;
        }
        #endregion
    }
}
