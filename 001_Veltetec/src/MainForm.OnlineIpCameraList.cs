/*
 * Keeps two in-memory camera lists, one teacher slot (mTeacherIPCam) and the student cameras
 * (mIPCamApc), filled from two sources: the device enumeration callback and the SershCamera.ini
 * file. AddIPcam_Camera_ONLine reads the file, adds new cameras, rebuilds the screen tabs and
 * fills temp_del_IPCamlist with every IP it found. delIPcam_Camera_ONLine then uses that list to
 * drop cameras the file no longer names, so it does nothing until the add pass has filled the
 * list. Both passes re-sort the students by the last IP octet, renumber their screens and queue a
 * device-tree refresh on the UI thread. The same file also handles UDP broadcast packets, which
 * carry either teacher-side stream settings or two-byte commands.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Veltetec.oComponent;
using log4net.Core;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm
    {
        #region 搜索到在线摄像头回调
        /// <summary>
        /// Called once per discovered device. A device whose IP is already in either list is
        /// ignored, so repeated enumerations never add duplicates. This callback takes no lock on
        /// the lists, unlike the add and delete passes.
        /// </summary>
        public void sss_OnLineEnumCallbackX64(DVS_MACHINE_TYPE nDeviceType, string pDeviceName, string pIP, IntPtr macAddr, int wPortWeb, int wPortListen, string pSubMask, string pGateway, string pMultiAddr,
                        string pDnsAddr, int wMultiPort, int nChannelNum, int nFindCount, int dwDeviceID)
        {
            // Incremented before the duplicate checks, so it counts every callback, including
            // devices that are then ignored.
            isConistCount++;
            for (int i = 0; i < mIPCamApc.Count; i++)
            {
                if (pIP.ToString() == mIPCamApc[i].szIp.ToString())
                    return;
            }
            for (int i = 0; i < mTeacherIPCam.Count; i++)
            {
                if (pIP.ToString() == mTeacherIPCam[i].szIp.ToString())
                    return;
            }

            IPCam temp = new IPCam();

            // These five sensor types share one working DeviceType, while ExpType on the next
            // lines keeps the reported type. The tree node built below gets the reported type too.
            if (nDeviceType == DVS_MACHINE_TYPE.IMX147_1 ||
                nDeviceType == DVS_MACHINE_TYPE.IMX482_1 ||
                nDeviceType == DVS_MACHINE_TYPE.IMX412_2 ||
                nDeviceType == DVS_MACHINE_TYPE.IMX147_2 ||
                nDeviceType == DVS_MACHINE_TYPE.IMX174_1)
                temp.DeviceType = DVS_MACHINE_TYPE.USBCamer1200Network;
            else
                temp.DeviceType = nDeviceType;

            temp.ExpType = nDeviceType;
            temp.bDecodeDevice = false;
            temp.bChannel = false;
            temp.szIp = pIP;
            temp.port = wPortListen;
            temp.hOpen = (IntPtr)0;
            temp.dwChannelNo = 0;
            temp.dwPlayWndNo = -1;
            temp.dwDeviceID = dwDeviceID;
            temp.szUserName = Login("CameraUser");
            temp.szUserPsw = Login("CameraPassword");
            temp.szDeviceName = pDeviceName;
            // The pull URL is always the camera's own RTSP stream; the push URL below depends on
            // IsReCamear_av0.
            temp.Camera_Pull_rul = "rtsp://" + pIP.ToString() + "/av0_1";
            string[] arr = pIP.Split('.');
            if (IsReCamear_av0)
                temp.Camera_Push_rul = "rtmp://" + HostIP.ToString() + ":1935/hls/ip" + arr[3];
            else
                temp.Camera_Push_rul = "rtsp://" + pIP.ToString() + "/av0_1";

            //读取名字设置，用户在名字列表设置过的以设置的名字显示，否则就以摄像头发来的名字显示
            {
                // UserDispName.ini maps the device name to a user-chosen name. An empty result
                // means no name was saved, so the device's own name is shown.
                string savedName = oLang.oReadStringFromIni("Name", temp.szDeviceName.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\UserDispName.ini");
                if (savedName == "")
                {
                    temp.DisplayUserName = temp.szDeviceName.ToString();
                }
                else
                {
                    temp.DisplayUserName = savedName.ToString();
                }
                string titleSsid = oLang.oReadStringFromIni("AdsetForm", "TeacherCameraSSID", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                // In one-camera mode the teacher name is blanked, so a camera takes the teacher
                // slot only if its display name is also empty.
                if (IsOneIPCamMode)
                {
                    titleSsid = "";
                }
                if (temp.DisplayUserName == titleSsid)  
                {
                    // The teacher list holds at most one camera from this path: a later match
                    // replaces slot 0 instead of adding a second entry.
                    if (mTeacherIPCam.Count == 0)
                        mTeacherIPCam.Add(temp);
                    else
                    {
                        mTeacherIPCam[0] = temp;
                    }
                }
                else
                {
                    // A screen number is given only while free screens remain (tabs × screens per
                    // tab). Cameras beyond that are still listed, but keep their default ScreenNo
                    // and nSubChannel. For example, with 2 tabs of 9 screens the 19th camera gets
                    // no screen.
                    if (mIPCamApc.Count + 1 <= tabVideoScreen.TabCount * MaxScreenCount)
                    {
                        temp.ScreenNo = mIPCamApc.Count + 1;
                        temp.nSubChannel = 1;
                    }

                    mIPCamApc.Add(temp);
                    // A separate NodeProperty copy is built for the device tree. It takes the
                    // display name and screen number already worked out for the IPCam, so the tree
                    // and the list agree.
                    NodeProperty temp2 = new NodeProperty();

                    temp2.DeviceType = nDeviceType;
                    temp2.bDecodeDevice = false;
                    temp2.bChannel = false;
                    temp2.szIp = pIP;
                    temp2.port = wPortListen;
                    temp2.hOpen = (IntPtr)0;
                    temp2.dwChannelNo = 0;
                    temp2.dwPlayWndNo = -1;
                    temp2.dwDeviceID = dwDeviceID;
                    temp2.szUserName = Login("CameraUser");
                    temp2.szUserPsw = Login("CameraPassword");
                    temp2.szDeviceName = pDeviceName;
                    temp2.DisplayUserName = temp.DisplayUserName;
                    temp2.ScreenNo = temp.ScreenNo;
                    AddDevices(temp2);
                }
            }
        }
        #endregion

        #region 删除已不在摄像头列表中的摄像头
        /// <summary>
        /// 删除已不在摄像头列表中的摄像头,并停止其解码播放
        /// </summary>
        public void delIPcam_Camera_ONLine()
        {
            // Any exception, including a bad IP in the sort, is swallowed, so a failed pass leaves
            // the lists as they were at the point of failure.
            try
            {
                // The locks are taken in the order student list, teacher list, IP list. The add
                // pass locks the student list before the teacher list too, which keeps the two
                // from waiting on each other.
                lock (mIPCamApc)
                {
                    lock (mTeacherIPCam)
                    {
                        lock (temp_del_IPCamlist)
                        {
                            // An empty list means the file was missing or had no valid line.
                            // Returning here keeps such a read from removing every camera.
                            if (temp_del_IPCamlist.Count == 0)
                                return;

                            bool teacherRemoved = false;
                            // Despite its name, IsIPInDelList is true for IPs still present in
                            // SershCamera.ini. A camera is removed when its IP is not found there.
                            for (int i = 0; i < mTeacherIPCam.Count; i++)
                            {
                                string ip = mTeacherIPCam[i].szIp.ToString();
                                if (!IsIPInDelList(ip))
                                {
                                    StopPlayerByIP(ip);
                                    // Decrementing i after RemoveAt makes the loop test the
                                    // element that moved into slot i, so neighbouring stale
                                    // cameras are not skipped.
                                    mTeacherIPCam.RemoveAt(i--);
                                    teacherRemoved = true;
                                }
                            }

                            bool studentRemoved = false;
                            for (int i = 0; i < mIPCamApc.Count; i++)
                            {
                                string ip = mIPCamApc[i].szIp.ToString();
                                if (!IsIPInDelList(ip))
                                {
                                    StopPlayerByIP(ip);
                                    mIPCamApc.RemoveAt(i--);
                                    studentRemoved = true;
                                }
                            }

                            // After students are removed, the list is re-sorted and the screens
                            // renumbered from 1, closing the gaps. For example, removing the
                            // second of three cameras leaves screens 1 and 2.
                            if (studentRemoved)
                            {
                                SortIPCamsByIP();
                                for (int i = 0; i < mIPCamApc.Count; i++)
                                {
                                    mIPCamApc[i].ScreenNo = i + 1;
                                }
                            }
                            if (studentRemoved | teacherRemoved)
                            {
                                // BeginInvoke queues the tree refresh on the UI thread without
                                // waiting, so the locks are released before the tree redraws.
                                this.BeginInvoke(setTreeDevices_Refresh);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Compares against each stored entry's string form by exact, case-sensitive match. An
        /// empty list always gives false.
        /// </summary>
        private bool IsIPInDelList(string ip)
        {
            bool found = false;
            for (int i = 0; i < temp_del_IPCamlist.Count; i++)
            {
                if (ip == temp_del_IPCamlist[i].ToString())
                    found = true;
            }
            return found;
        }

        /// <summary>
        /// 销毁指定IP摄像头的解码控件并隐藏其播放窗口
        /// </summary>
        private void StopPlayerByIP(string ip)
        {
            // Stops every player showing this IP, not just the first. Null players and players
            // without an IP are skipped.
            for (int i = 0; i < hw_Players.Length; i++)
            {
                if (hw_Players[i] == null || hw_Players[i].IP == null)
                    continue;
                if (hw_Players[i].IP.ToString() != ip)
                    continue;
                // Only a player with a live decoder context is torn down. The context is zeroed
                // after destruction so a later call cannot destroy it twice. The video window and
                // its name label at KodrawNo are both hidden.
                if (hw_Players[i].m_pH264DecCtxl != IntPtr.Zero)
                {
                    Decode_DestroyCtrl(hw_Players[i].m_pH264DecCtxl);
                    hw_Players[i].m_pH264DecCtxl = IntPtr.Zero;
                    hw_Players[i].IsPlaying = false;
                    ((Control)wnds.VideoSourPlayerlist[hw_Players[i].KodrawNo]).Visible = false;
                    wnds.lbDisplayUserNameList[hw_Players[i].KodrawNo].Visible = false;
                }
            }
        }

        /// <summary>
        /// 按IP最后一段排序学生摄像头并去掉重复IP
        /// </summary>
        private void SortIPCamsByIP()
        {
            // Bubble sort on the numeric last octet, so .9 comes before .10 (a string sort would
            // put .10 first). Only the last octet is compared, and int.Parse throws on a
            // non-numeric octet, which the callers' catch blocks absorb.
            for (int i = 0; i < mIPCamApc.Count; i++)
            {
                for (int j = 0; j < mIPCamApc.Count - 1 - i; j++)
                {
                    int current = int.Parse(mIPCamApc[j].szIp.Split('.')[3]);
                    int next = int.Parse(mIPCamApc[j + 1].szIp.Split('.')[3]);
                    if (current > next)
                    {
                        IPCam swap = mIPCamApc[j];
                        mIPCamApc[j] = mIPCamApc[j + 1];
                        mIPCamApc[j + 1] = swap;
                    }
                }
            }
            // Duplicates are adjacent after the sort, so only neighbouring entries need comparing.
            for (int i = 0; i < mIPCamApc.Count - 1; i++)
            {
                if (mIPCamApc[i].szIp == mIPCamApc[i + 1].szIp)
                {
                    mIPCamApc.RemoveAt(i + 1);
                }
            }
        }
        #endregion

        #region 从摄像头列表文件增加摄像头
        /// <summary>
        /// 读取SershCamera.ini中的摄像头列表,增加教师和学生摄像头并刷新展台页数
        /// </summary>
        public void AddIPcam_Camera_ONLine()
        {
            try
            {
                // The counts are taken before anything is added, so the later comparison can tell
                // whether this pass changed either list.
                int teacherCount = 0;
                int studentCount = 0;
                lock (mTeacherIPCam)
                {
                    teacherCount = mTeacherIPCam.Count;
                }
                lock (mIPCamApc)
                {
                    studentCount = mIPCamApc.Count;
                }
                bool teacherAdded = false;
                // Both working lists are rebuilt from scratch on each pass, so they reflect only
                // the current file contents.
                temp_Add_IPCamlist.Clear();
                temp_del_IPCamlist.Clear();

                string listPath = AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\SershCamera.ini";
                if (File.Exists(listPath))
                {
                    // Each valid line has the form key=value, where the value holds at least six
                    // '#'-separated fields: field 0 is the IP and field 2 the name. Text after a
                    // second '=' is ignored.
                    foreach (string line in File.ReadAllLines(listPath, Encoding.Default))
                    {
                        string[] pair = line.Split('=');
                        if (pair.Length < 2)
                            continue;
                        string[] fields = pair[1].Split('#');
                        if (fields.Length < 6)
                            continue;
                        temp_Add_IPCamlist.Add(line);
                        // Only the IP is kept here; delIPcam_Camera_ONLine reads this list to
                        // decide which cameras still exist.
                        temp_del_IPCamlist.Add(fields[0]);
                    }
                }
                if (temp_Add_IPCamlist.Count == 0)
                    return;

                for (int n = 0; n < temp_Add_IPCamlist.Count; n++)
                {
                    string[] pair = temp_Add_IPCamlist[n].ToString().Split('=');
                    if (pair.Length < 2)
                        continue;
                    string[] fields = pair[1].Split('#');
                    if (fields.Length < 6)
                        continue;

                    string teacherSsid = oLang.oReadStringFromIni("AdsetForm", "TeacherCameraSSID", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                    string camIp = fields[0];
                    string camName = fields[2];

                    lock (mTeacherIPCam)
                    {
                        // A camera whose name matches the teacher setting, ignoring case, fills
                        // the teacher slot only while it is empty. A camera already there is never
                        // replaced by this path.
                        if (mTeacherIPCam.Count == 0 && teacherSsid.ToLower() == camName.ToLower())
                        {
                            mTeacherIPCam.Add(CreateIPCamFromList(camIp, camName));
                            teacherAdded = true;
                        }
                    }
                    // Cameras whose name matches the teacher setting never enter the student list,
                    // even when the teacher slot was already taken.
                    if (teacherSsid.ToLower() != camName.ToLower())
                    {
                        lock (mIPCamApc)
                        {
                            bool exists = false;
                            for (int i = 0; i < mIPCamApc.Count; i++)
                            {
                                if (camIp == mIPCamApc[i].szIp.ToString())
                                    exists = true;
                            }
                            if (!exists && teacherSsid.ToLower() != camName.ToLower())
                            {
                                mIPCamApc.Add(CreateIPCamFromList(camIp, camName));
                            }
                        }
                    }
                }

                lock (mIPCamApc)
                {
                    lock (mTeacherIPCam)
                    {
                        // The tabs, sort and tree refresh run only when a count changed, so a pass
                        // that found nothing new leaves the UI alone.
                        if (teacherCount != mTeacherIPCam.Count || studentCount != mIPCamApc.Count)
                        {
                            // The width of one tab is measured before TabCount changes, so the
                            // control's total width scales with the new tab count.
                            int width = ((Control)tabVideoScreen).Width / tabVideoScreen.TabCount;
                            //每页9屏,最多9页
                            int tabCount = (mIPCamApc.Count + 8) / 9;
                            // Rounds up to whole pages of 9 and keeps the result between 1 and 9.
                            // For example, 10 cameras give (10+8)/9 = 2 tabs, labelled
                            // "1～9|10～18"; 0 cameras still give 1 tab.
                            if (tabCount < 1)
                                tabCount = 1;
                            if (tabCount > 9)
                                tabCount = 9;
                            StringBuilder tabText = new StringBuilder();
                            for (int i = 0; i < tabCount; i++)
                            {
                                if (i > 0)
                                    tabText.Append("|");
                                tabText.Append((i * 9 + 1).ToString() + "～" + (i * 9 + 9).ToString());
                            }
                            tabVideoScreen.TabCount = tabCount;
                            ((Control)tabVideoScreen).Text = tabText.ToString();
                            ((Control)tabVideoScreen).Width = (width * tabVideoScreen.TabCount);

                            // After sorting, each student gets ScreenNo i+1 and sub-channel 1.
                            // Unlike the callback path, this ignores the tab capacity.
                            SortIPCamsByIP();
                            for (int i = 0; i < mIPCamApc.Count; i++)
                            {
                                mIPCamApc[i].ScreenNo = i + 1;
                                mIPCamApc[i].nSubChannel = 1;
                            }
                            this.BeginInvoke(setTreeDevices_Refresh);
                        }
                    }
                }

                if (teacherAdded)
                {
                    // Posts WM_RunningFindNewIPCam only in single-screen layout, with the teacher
                    // camera button selected, outside both full-screen modes, and only when the
                    // selected panel's player is hidden. This keeps a newly found teacher camera
                    // from interrupting a visible stream.
                    if (wnds.ScreenNumber == 1 && btTeacherCamera.Selected && !IsVideoFullScreen && !IsFullScreen &&
                        !((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible)
                    {
                        PostMessage(this.Handle, WM_RunningFindNewIPCam, 0, "0");
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds an entry from a file line with fixed defaults: device type HH5001C, port 5000 and
        /// device ID 0. The name is used as the display name directly, without the UserDispName.ini
        /// lookup. The push URL follows the same IsReCamear_av0 rule as the discovery callback.
        /// </summary>
        private IPCam CreateIPCamFromList(string camIp, string camName)
        {
            IPCam temp = new IPCam();
            temp.DeviceType = DVS_MACHINE_TYPE.HH5001C;
            temp.bDecodeDevice = false;
            temp.bChannel = false;
            temp.szIp = camIp;
            temp.port = 5000;
            temp.hOpen = (IntPtr)0;
            temp.dwChannelNo = 0;
            temp.dwPlayWndNo = -1;
            temp.dwDeviceID = 0;
            temp.szUserName = Login("CameraUser");
            temp.szUserPsw = Login("CameraPassword");
            temp.szDeviceName = camName;
            temp.DisplayUserName = camName;
            temp.Camera_Pull_rul = "rtsp://" + camIp + "/av0_1";
            string[] arr = camIp.Split('.');
            if (IsReCamear_av0)
                temp.Camera_Push_rul = "rtmp://" + HostIP.ToString() + ":1935/hls/ip" + arr[3];
            else
                temp.Camera_Push_rul = "rtsp://" + camIp + "/av0_1";
            return temp;
        }
        #endregion

        #region 设置设备备注格式----->将以前的<名称=paraming>变成<名称=paraming=备注>
        /// <summary>
        /// 设置设备备注格式-----> 将以前的<名称=paraming>变成<名称=paraming=备注>
        /// </summary>
        /// <param name="IPCamName">IP摄像头名称</param>
        /// <param name="NewStd">备注</param>
        /// <returns></returns>
        private bool refresh_oneName(StringBuilder IPCamName, StringBuilder NewStd)
        {
            // Searches only the top-level tree nodes and their direct children. It returns true
            // once a child's name matches.
            bool bo = false;
            try
            {
                lock (treeDevices)
                {
                    foreach (TreeNode mTreeNode in treeDevices.Nodes)
                    {
                        foreach (TreeNode mTreenode in mTreeNode.Nodes)
                        {
                            if (mTreenode.Text != null)
                            {
                                // Nodes with text of the form name=param are matched on the name
                                // part, ignoring case. Any text after a second '=' is replaced by
                                // NewStd, so the node ends up with exactly three parts.
                                string[] tmp_j = mTreenode.Text.ToString().Split('=');
                                if (tmp_j.Length < 2)
                                    continue;
                                if (tmp_j[0].ToString().ToLower() == IPCamName.ToString().ToLower())
                                {
                                    bo = true;
                                    mTreenode.Text = tmp_j[0].ToString() + "=" + tmp_j[1].ToString() + "=" + NewStd.ToString();
                                    break;
                                }
                            }
                        }
                        // The inner break leaves only the child loop; this check also ends the
                        // outer loop, so only the first matching node is changed.
                        if (bo)
                        {
                            break;
                        }
                    }
                }
                return bo;
            }
            catch (Exception )
            {
                return bo;
            }
        }
        #endregion
        #region 替换32位数里的字节顺序
        /// <summary> 
        /// 32位 从大端顺序转换成小端顺序  
        /// </summary>  
        private static int int_EndianBigtoLittle(int value)
        {
            byte[] temp = new byte[4];
            temp[0] = (byte)((value >> 24) & 0x000000FF);
            temp[1] = (byte)((value >> 16) & 0x000000FF);
            temp[2] = (byte)((value >> 8) & 0x000000FF);
            temp[3] = (byte)((value) & 0x000000FF);
            // Reverses the byte order. For example, 0x12345678 becomes 0x78563412. When the low
            // byte of the input is 0x80 or higher, it lands in the sign bit and the result is
            // negative.
            return (temp[0] & 0xFF) | ((temp[1] << 8) & 0xFF00) | ((temp[2] << 16) & 0xFF0000) | ((temp[3] & 0xFF) << 24);
        }
        #endregion

        /// <summary>
        /// Cuts the array at the first zero byte, as with a C-style string. For example,
        /// {65,66,0,67} gives {65,66}, and a leading zero gives an empty array. With no zero byte,
        /// the input array itself is returned.
        /// </summary>
        public byte[] ExtTo_0(byte[] res)
        {
            int tmp_i = -1;
            for (int i = 0; i < res.Length; i++)
            {
                if (res[i] == 0)
                {
                    tmp_i = i;
                    break;
                }
            }
            if (tmp_i != -1)
            {
                byte[] mystr = new byte[tmp_i];
                Array.Copy(res, 0, mystr, 0, tmp_i);
                return mystr;
            }
            else
                return res;

        }

        #region
        /// <summary>
        /// Reads the packet's first four bytes as a header, so a packet shorter than 4 bytes
        /// throws. The array is always returned unchanged; the work happens through side effects on
        /// Camera_User_Info, system commands or posted window messages.
        /// </summary>
        public byte[] BytetoStringArray(byte[] res)
        {
            int Offset = 0;
            byte[] myigpProtocolFlag = new byte[4];
            Array.Copy(res, Offset, myigpProtocolFlag, 0, 4);
            // This branch reads up to offset 168, so it needs at least 169 bytes, or Array.Copy
            // throws into the caller's catch.
            if (myigpProtocolFlag[0] == 0 || myigpProtocolFlag[0] == 236)//来自于教师端的广播子
            {
                Console.WriteLine("收到教师端消息");
                myigpProtocolFlag = new byte[14];
                // The 14 bytes at offset 103 hold the server IP as a zero-terminated string. If
                // that string is empty, the packet is ignored.
                Array.Copy(res, 103, myigpProtocolFlag, 0, 14);
                myigpProtocolFlag = ExtTo_0(myigpProtocolFlag);
                if (Encoding.Default.GetString(myigpProtocolFlag) == "")
                    return res;
                Camera_User_Info.serverIP = Encoding.Default.GetString(myigpProtocolFlag);
                // The two random numbers make the stream name unique. tmp_b falls in 5..199 and
                // tmp_c in 0..199; they are joined without a separator.
                Random tmp_a = new Random(GetRandomSeed());
                Thread.Sleep(VERTRES);
                int tmp_b = tmp_a.Next(5, 200);
                Thread.Sleep(VERTRES);
                int tmp_c = tmp_a.Next(0, 200);
                string[] ip_arr = HostIP.ToString().Split('.');
                StringBuilder tmp_strb_host = new StringBuilder();
                tmp_strb_host.Length = 0;
                // Uses this host's last IP octet, or the literal "IP3333" if HostIP does not split
                // into four parts.
                if (ip_arr.Length >= 4)
                    tmp_strb_host.Append(ip_arr[3]);
                else
                    tmp_strb_host.Append("IP3333");

                Camera_User_Info.StudentUrl = "rtmp://" + Camera_User_Info.serverIP.ToString() + ":1935/hls/ip" + tmp_strb_host.ToString() + "_" + tmp_b.ToString() + tmp_c.ToString();
                Camera_User_Info.StudentAudioUrl = "rtmp://" + Camera_User_Info.serverIP.ToString() + ":1935/hls/stream" + tmp_strb_host.ToString() + "_" + tmp_b.ToString() + tmp_c.ToString();


                myigpProtocolFlag = new byte[14];
                Array.Copy(res, 152, myigpProtocolFlag, 0, 14);
                myigpProtocolFlag = ExtTo_0(myigpProtocolFlag);
                string bc = Encoding.Default.GetString(myigpProtocolFlag);
                myigpProtocolFlag = new byte[1];
                // The verification byte at offset 168 is stored only while the stored value is
                // still 0, so the first non-zero result stays for later packets.
                Array.Copy(res, 168, myigpProtocolFlag, 0, 1);
                //记录教师端发送的验证结果
                if (Camera_User_Info.verified == 0)
                    Camera_User_Info.verified = myigpProtocolFlag[0];
                Console.WriteLine("test收到教师端消息验证结果=" + Camera_User_Info.verified.ToString());
            }
            else
            {
                // Other packets are commands, chosen by the first byte when the second byte is
                // 0x14.
                if (myigpProtocolFlag.Length > 2)
                {
                    //重启命令
                    if (myigpProtocolFlag[0] == 45 && myigpProtocolFlag[1] == 0x14)
                    {
                        // Restarts the machine at once through the system shutdown tool. The
                        // command that follows only posts a window message to this form instead.
                        System.Diagnostics.Process.Start("shutdown", "-r -t 0");
                    }
                    //清空考勤清空名单命令
                    else if (myigpProtocolFlag[0] == CSIDL_COMMON_DOCUMENTS && myigpProtocolFlag[1] == 0x14)
                    {
                        try
                        {
                            // PostMessage hands the work to the form's message loop, so this UDP
                            // callback does not touch UI state directly.
                            PostMessage(this.Handle, WM_ClearAllStudentUser, 0, "0");                            
                        }
                        catch (Exception )
                        {
                        }
                    }
                    //关机命令
                    else if (myigpProtocolFlag[0] == 42 && myigpProtocolFlag[1] == 0x14)
                    {
                        System.Diagnostics.Process.Start("shutdown", "-s -t 0");
                    }
                    //重启进程命令
                    else if (myigpProtocolFlag[0] == 41 && myigpProtocolFlag[1] == 0x14)
                    {
                        PostMessage(this.Handle, WM_ResettingPCSoft, 0, "0");
                    }
                    else if (myigpProtocolFlag[0] == 51 && myigpProtocolFlag[1] == 0x14)
                    {
                        PostMessage(this.Handle, WM_ClearMomey_a, 0, "0");
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Handles each received UDP packet. Packets from this machine's own IP, empty packets and
        /// packets shorter than EM_GETSEL are dropped before parsing.
        /// </summary>
        private void PicUdpListenCB(int bufSize, byte[] buf, string remoteIp, ushort remotePort)
        {
            try
            {

                if (remoteIp.ToString() == HostIP.ToString())
                    return;
                if (bufSize < 1)
                    return;
                if (buf.Length < EM_GETSEL)
                    return;
                // Exceptions from parsing, such as a packet too short for the teacher branch, are
                // logged and not rethrown, so one bad packet does not stop the listener.
                BytetoStringArray(buf);
            }
            catch (Exception ex)
            {
                writeLog("error1-a=1");
                writeLog(ex.ToString());
            }
        }
        #endregion
    }
}
