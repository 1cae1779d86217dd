/*
 * Serves the main form's ruler dialog, stream pulling and pushing, playback in the video grid, and
 * toolbar icon paths. PullFormInit must run before the pull button is used: it builds splScreen,
 * whose window handles PlayGroup passes to OnPlay, and it fills the URL list that OnPull reads.
 * OnPlay chooses per window between a hardware decode context held in hw_Players and a relay
 * wrapper held in PlayerRelays, depending on IsRtspMode. OnPull and OnPush share the relays array,
 * so index 0 of a pull and push 0 act on the same wrapper. SetIcoPath supplies the resource
 * prefixes that InitTipButtonImage combines with an image name.
 */
using Veltetec.oComponent;
using System;
using System.Windows.Forms;
#pragma warning disable 0219

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {

        /// <summary>
        /// Applies the ruler dialog's two checkboxes to the selected window, then closes the
        /// dialog. The video player's visibility decides the target: the shared MultipleScreen
        /// object if the player is shown, otherwise that window's own KoWindows entry.
        /// </summary>
        public void ShowRusform1_btAdSetOK_Click(object sender, EventArgs e)
        {//标尺显示或隐藏设置
            if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)//若当前选中窗口是视频窗口
            {
                MultipleScreen.KoSetParam(89, 0, ShowRusform1.Ck_SnapSave.Checked ? 1 : 0);
                MultipleScreen.KoSetParam(88, 0, 1);
                MultipleScreen.KoShowCrossRule(ShowRusform1.CK_ShowRusIsShow.Checked ? 1 : 0);
                float fontSize = AppSetZentatoId.Variables.st_Font.Size;
                // The ruler size is 0.6 times the configured font size, truncated by the int cast:
                // size 10 gives 6 and size 9 gives 5.4, passed as 5.
                float num = 0.6f * fontSize;
                MultipleScreen.KoSetCrossRuleParam(255, (int)GetCustomColor(AppSetZentatoId.Variables.st_LineColor), (int)GetCustomColor(AppSetZentatoId.Variables.st_LineColor), (int)num);
                // Only slot 0 of the video-side lists is updated, whichever window is selected,
                // and only when the list already has an entry.
                if (VideoRusIsSnapSave.Count > 0)
                {
                    VideoRusIsSnapSave[0] = ShowRusform1.Ck_SnapSave.Checked;
                }
                if (VideoShowRusIsShow.Count > 0)
                {
                    VideoShowRusIsShow[0] = ShowRusform1.CK_ShowRusIsShow.Checked;
                }
            }
            else
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(89, 0, ShowRusform1.Ck_SnapSave.Checked ? 1 : 0);
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(88, 0, 1);
                wnds.KoWindows[wnds.SelectedWindowIndex].KoShowCrossRule(ShowRusform1.CK_ShowRusIsShow.Checked ? 1 : 0);
                float fontSize = AppSetZentatoId.Variables.st_Font.Size;
                float num = 0.6f * fontSize;
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetCrossRuleParam(255, (int)GetCustomColor(AppSetZentatoId.Variables.st_LineColor), (int)GetCustomColor(AppSetZentatoId.Variables.st_LineColor), (int)num);
                // The document-side lists are indexed by window number, so they are written only
                // once they hold at least 9 entries.
                if (!(DocRusIsSnapSave.Count < 9))
                {
                    DocRusIsSnapSave[wnds.SelectedWindowIndex] = ShowRusform1.Ck_SnapSave.Checked;
                }
                if (!(DocShowRusIsShow.Count < 9))
                {
                    DocShowRusIsShow[wnds.SelectedWindowIndex] = ShowRusform1.CK_ShowRusIsShow.Checked;
                }

            }
            // The dialog closes only while it still exists and is not disposed, so a second close
            // is skipped.
            if (ShowRusform1 != null) if (!ShowRusform1.IsDisposed) ShowRusform1.Close();
        }
        public void ShowRusform1_btCancel_Click(object sender, EventArgs e)
        {
            if (ShowRusform1 != null) if (!ShowRusform1.IsDisposed) ShowRusform1.Close();
        }


        //以下是推拉流功能
        public void PullFormInit()
        {
            // Copies the main form's font and colours onto the pull form and each of its direct
            // child controls.
            pullForm.Font = frame.CurFont;
            foreach (Control control in pullForm.Controls) { control.Font = frame.CurFont; }
            pullForm.ForeColor = ForeColor;
            pullForm.BackColor = BackColor;
            // Sixteen panels are handed over. ScreenNumber then decides how many are laid out, and
            // only the indexes in VisibleWindowIndex are made visible.
            splScreen = new splScreenR(pullForm.MainPanel, new Panel[] { pullForm.panel1, pullForm.panel2, pullForm.panel3, pullForm.panel4, pullForm.panel5, pullForm.panel6, pullForm.panel7, pullForm.panel8, pullForm.panel9, pullForm.panel10, pullForm.panel11, pullForm.panel12, pullForm.panel13, pullForm.panel14, pullForm.panel15, pullForm.panel16 });
            splScreen.ScreenNumber = MaxScreenCount;
            foreach (int ScreenId in splScreen.VisibleWindowIndex)
            {
                splScreen.KoWindows[ScreenId].Visible = true;
            }
            splScreen.BindWindow = true;
            // Keys from the XML go to the name list and values go to the URL list. OnPull pairs
            // the two lists by position, so a URL's index must match its name's index.
            mConfig = new ConfigManager(Application.StartupPath + "\\config\\PullStreamURL.xml");
            mPullURLs = mConfig.ReadKeyAndValue("PullStreamURL");
            foreach (string url in mPullURLs.Keys)
            {
                pullForm.listStudentName.Items.Add(url);
            }

            foreach (string name in mPullURLs.Values)
            {
                pullForm.listStudentURL.Items.Add(name);
            }

            // Removing the handler before adding it keeps exactly one subscription when this init
            // runs more than once.
            pullForm.btPull.Click -= new EventHandler(pullForm_btPull_Click);
            pullForm.btPull.Click += new EventHandler(pullForm_btPull_Click);

        }
        /// <summary>
        /// Ends any push in progress first, then relabels the button (stop monitoring) when idle
        /// and starts playback of group 0 in the split screen.
        /// </summary>
        private void pullForm_btPull_Click(object sender, EventArgs e)
        {
            if (mTeacherStatus == TeacherStatus.Teaching)
            {
                btPush_Click(null, null);
            }
            if (mTeacherStatus == TeacherStatus.None)
            {
                pullForm.btPull.Text = "停止监控";
            }
            PlayGroup(0);
            if (mTeacherStatus == TeacherStatus.Moniting)
            {
                PlayGroup(0);
                // While monitoring, the group-switch button is disabled.
                pullForm.btPreGrouPulls.Enabled = false;
            }
        }
        /// <summary>
        /// Works as a toggle for one audio slot. If the same URL is already playing it returns.
        /// Otherwise it stops the old stream, or creates a wrapper on first use, and then starts or
        /// stops playback.
        /// </summary>
        private void PlayAudio(bool isTcpMode, nint pullHandle, int ddkodrawNo, string AudioUrl)
        {
            try
            {
                if (AudioRelays[ddkodrawNo] != null)
                {
                    var relay = AudioRelays[ddkodrawNo];
                    if (relay.Pull_url == AudioUrl && relay.is_playing_)
                    {
                        return;
                    }
                    else
                    {
                        relay.StopPlay();
                    }
                }
                else
                {
                    // The slot index doubles as the key into AudioRelays, so each draw window owns
                    // at most one audio wrapper.
                    AudioRelays[ddkodrawNo] = new SmartRelayDemo.nt_stream_relay_wrapper(pullHandle);
                }
                var r = AudioRelays[ddkodrawNo];
                r.Pull_url = AudioUrl;
                if (!r.IsPlaying())
                {
                    nint ss1 = IntPtr.Zero;
                    // Opens a player on the hidden audio panel's handle, lets the wrapper
                    // configure it for the URL, starts it, and records the handle and playing flag
                    // in the shared variables.
                    NT.NTSmartPlayerSDK.NT_SP_Open(out ss1, audiopanel.Handle, 0, IntPtr.Zero);
                    r.InitAudioCommonSDKParam(ss1, AudioUrl);
                    var ret = NT.NTSmartPlayerSDK.NT_SP_StartPlay(ss1);
                    AppSetZentatoId.Variables.ask_isPlaying = true;
                    AppSetZentatoId.Variables.ask_pullhandle = ss1;
                    if (ret != 0)
                    {
                        MessageBox.Show("播放失败..");
                        return;
                    }
                }
                else
                {
                    r.StopPlay();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts video in window ddkodrawNo. In RTSP mode it rebuilds a decode context. Otherwise
        /// it reuses or creates a relay wrapper bound to pullHandle.
        /// </summary>
        private void OnPlay(int index, bool isTcpMode, nint pullHandle, int ddkodrawNo, string url)
        {
            if (IsRtspMode)
            {
                // Any earlier decode context for this window is destroyed and cleared before a new
                // one is created, so each window holds one context at a time.
                if (hw_Players[ddkodrawNo].m_pH264DecCtxl != IntPtr.Zero)
                {
                    Decode_DestroyCtrl(hw_Players[ddkodrawNo].m_pH264DecCtxl);
                    hw_Players[ddkodrawNo].m_pH264DecCtxl = IntPtr.Zero;
                    hw_Players[ddkodrawNo].IsPlaying = false;//hw rtsp播放状态设置
                }
                wnds.VideoSourPlayerlist[ddkodrawNo].Visible = true;
                hw_Players[ddkodrawNo].m_pH264DecCtxl = IntPtr.Zero;
                hw_Players[ddkodrawNo].m_pH264DecCtxl = Decode_CreateCtrl();
                if (hw_Players[ddkodrawNo].m_pH264DecCtxl == IntPtr.Zero)
                {
                    MessageBox.Show("创建链接实例失败NO=" + ddkodrawNo);
                }
                // The context pointer itself is passed as the callback's user value, which lets
                // the shared size callback tell the windows apart.
                Decode_SetVideoSizeCallBack(hw_Players[ddkodrawNo].m_pH264DecCtxl, mVideoSizeCallback, hw_Players[ddkodrawNo].m_pH264DecCtxl);
                // Width and height are reset to zero until the size callback reports the real
                // frame size.
                hw_Players[ddkodrawNo].nwidth = hw_Players[ddkodrawNo].nheight = 0;
                // The display number is one-based across tabs. For example, with tab 1,
                // MaxScreenCount 16 and window 2 it is 1*16+2+1 = 19.
                hw_Players[ddkodrawNo].DisplayScreenNo = tabVideoScreen.SelectedIndex * MaxScreenCount + ddkodrawNo + 1;
                hw_Players[ddkodrawNo].KodrawNo = ddkodrawNo;
                hw_Players[ddkodrawNo].IP = NetAddress("RouterIP");
                hw_Players[ddkodrawNo].Maliu = 0;
                hw_Players[ddkodrawNo].IsPlaying = true;//hw_rtsp播放状态
                hw_Players[ddkodrawNo].mDisplay = true;
                hw_Players[ddkodrawNo].Pull_url = url;
                hw_Players[ddkodrawNo].Play_url = url;

                // Decoding renders straight into the window's video player handle using the
                // current zheima_mode.
                int nret = Decode_StartVideo(hw_Players[ddkodrawNo].m_pH264DecCtxl, zheima_mode, wnds.VideoSourPlayerlist[ddkodrawNo].Handle, url.ToString());//拉流
                if (nret != 0)
                {
                    MessageBox.Show("播放视频失败NO=" + ddkodrawNo);
                }


            }
            else
            {
                // An existing relay is stopped before reuse, so a window never plays two URLs at
                // once.
                if (PlayerRelays[ddkodrawNo] != null)
                {
                    var r1 = PlayerRelays[ddkodrawNo];
                    if (r1.IsPlaying()) r1.StopPlay();
                }
                else
                {
                    PlayerRelays[ddkodrawNo] = new SmartRelayDemo.nt_stream_relay_wrapper(pullHandle);
                }
                wnds.VideoSourPlayerlist[ddkodrawNo].Visible = true;
                var r = PlayerRelays[ddkodrawNo];
                r.Pull_url = url;
                if (!r.IsPlaying())
                {
                    // A failed start returns before the size callback is registered.
                    if (!r.StartPlay(url, isTcpMode, true)) return;
                }
                else
                {
                    r.StopPlay();
                }
                // Registers the size callback on the relay's pull handle, with the player window
                // handle as its context.
                NT.NTSmartPlayerSDK.NT_SP_SetVideoSizeCallBack(r.GetPull_handle(), wnds.VideoSourPlayerlist[ddkodrawNo].Handle, video_size_call_back_);
            }

        }

        /// <summary>
        /// Plays every window of one group. With MaxScreenCount 9, group 0 covers indexes 0..8 and
        /// group 1 covers 9..17. The split-screen window handle is passed as the pull handle, and
        /// the same index serves as the draw slot.
        /// </summary>
        void PlayGroup(int groupIndex)
        {
            for (int i = groupIndex * MaxScreenCount; i < (groupIndex + 1) * MaxScreenCount; i++)
            {
                OnPlay(i, true, splScreen.KoWindows[i].Handle, i, "");
            }
        }

        /// <summary>
        /// Toggles pulling for the URL at position index: it starts the pull and sets the status to
        /// monitoring, or stops both pull and push and returns the status to none.
        /// </summary>
        private void OnPull(int index, bool isTcpMode, nint pullHandle)
        {

            // The bound comes from the count of configured URLs, so a stale list index is ignored.
            if (index < 0 || index >= mPullURLs.Keys.Count) return;
            if (relays[index] == null)
            {
                relays[index] = new SmartRelayDemo.nt_stream_relay_wrapper(pullHandle);
            }

            var r = relays[index];
            if (!r.IsPulling())
            {
                var url = (pullForm.listStudentURL.Items[index] as string);
                // If the pull fails to start, the status is left unchanged.
                if (!r.StartPull(url, isTcpMode)) return;
                mTeacherStatus = TeacherStatus.Moniting;

            }
            else
            {
                r.StopPull();
                r.StopPush();
                mTeacherStatus = TeacherStatus.None;
            }


        }

        /// <summary>
        /// Styles the push form like the pull form and rewires its four handlers with
        /// remove-then-add, so repeated init does not fire handlers twice.
        /// </summary>
        public void PushFormInit()
        {
            pushForm.Font = frame.CurFont;
            foreach (Control control in pushForm.Controls) { control.Font = frame.CurFont; }
            pushForm.ForeColor = ForeColor;
            pushForm.BackColor = BackColor;

            pushForm.btPush.Click -= new EventHandler(pushForm_btPush_Click);
            pushForm.btPush.Click += new EventHandler(pushForm_btPush_Click);

            pushForm.ckPushScreen.CheckedChanged -= new EventHandler(pushForm_ckPushScreen_CheckedChanged);
            pushForm.ckPushScreen.CheckedChanged += new EventHandler(pushForm_ckPushScreen_CheckedChanged);

            pushForm.ckPushCamera.CheckedChanged -= new EventHandler(pushForm_ckPushCamera_CheckedChanged);
            pushForm.ckPushCamera.CheckedChanged += new EventHandler(pushForm_ckPushCamera_CheckedChanged);

            pushForm.btStopPush.Click -= new EventHandler(pushForm_btStopPush_Click);
            pushForm.btStopPush.Click += new EventHandler(pushForm_btStopPush_Click);
            // Both push buttons take the form's background colour.
            pushForm.btStopPush.BackColor = pushForm.btPush.BackColor = BackColor;
        }
        /// <summary>
        /// Toggles publishing on relay slot index, judged by whether the wrapper has a push handle.
        /// The button caption switches between stop teaching and start teaching, and isPushing
        /// follows the state.
        /// </summary>
        private void OnPush(int index)
        {
            if (index < 0 || index >= MAX_PUSH_NUM) return;
            if (relays[index] == null)
            {
                // This wrapper is created without a pull handle, unlike the ones made in OnPull.
                relays[index] = new SmartRelayDemo.nt_stream_relay_wrapper();
            }

            var r = relays[index];
            if (r.GetPushHandle() == IntPtr.Zero)
            {
                // The server address is read from the text box at each start. If the start fails,
                // caption and flag stay as they were.
                if (!r.StartPush(pushForm.txtPushServerAdd.Text)) return;
                pushForm.btPush.Text = "停止授课";
                isPushing = true;

            }
            else
            {
                r.StopPush();
                pushForm.btPush.Text = "开始授课";
                isPushing = false;
            }
        }

        private void pushForm_btStopPush_Click(object sender, EventArgs e)
        {
        }

        private void pushForm_btPush_Click(object sender, EventArgs e)
        {
            // Stores the selected window as a one-based number, so window index 0 is stored as 1,
            // and then toggles push slot 0.
            PushCameraScreenNO = wnds.SelectedWindowIndex + 1;
            OnPush(0);
        }

        private void pushForm_ckPushScreen_CheckedChanged(object sender, EventArgs e)
        {
            // The two checkboxes stay mutually exclusive. Checking Screen sets Camera false, and
            // Camera's handler then sets Screen to !false, which is unchanged and raises no
            // further event, so the bounce ends.
            pushForm.ckPushCamera.Checked = !pushForm.ckPushScreen.Checked;
        }
        private void pushForm_ckPushCamera_CheckedChanged(object sender, EventArgs e)
        {
            pushForm.ckPushScreen.Checked = !pushForm.ckPushCamera.Checked;
        }

        /// <summary>
        /// Opens the publisher once and reuses the handle afterwards. Camera is checked first, so
        /// it wins if both boxes are somehow set, and caps stays 0 if neither is checked.
        /// </summary>
        bool OpenPublisherHandle()//开启推摄像头函数
        {
            if (publisher_handle_ != IntPtr.Zero)
            {
                return true;
            }
            uint caps = 0;
            uint pic_channles = 0;
            if (pushForm.ckPushCamera.Checked)
            {
                caps = 4;
            }
            else if (pushForm.ckPushScreen.Checked)
            {
                caps = 1;
            }
            var rc = NT.NTSmartPublisherSDK.NT_PB_Open(out publisher_handle_, caps, pic_channles, 0, IntPtr.Zero);
            if (rc != 0)
            {
                MessageBox.Show("NT_PB_Open failed!");
                return false;
            }
            else
            {
                // On a successful open the handle count is reset to zero.
                publisher_handle_count_ = 0;
                // rc2 is 0 whenever the first open produced a handle. Otherwise the open is
                // retried with the same caps.
                var rc2 = publisher_handle_ != IntPtr.Zero ? 0 : NT.NTSmartPublisherSDK.NT_PB_Open(out publisher_handle_, caps, pic_channles, 0, IntPtr.Zero);
                if (rc2 != 0)
                {
                    MessageBox.Show("Call open failed!");
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Maps the current IsImageMode (0, 1 or 2) and a button state (0 to 3) to an
        /// embedded-resource prefix. For example, mode 2 with state 1 gives the NewUiMax lock
        /// folder, and any other pair falls back to the NewUiNon valid folder. The trailing dot
        /// lets callers append a file name.
        /// </summary>
        private string SetIcoPath(int stat)
        {
            int tempMode = IsImageMode;
            // 根据IsImageMode的值和stat参数确定要使用的图标文件夹
            if (tempMode == 0 && stat == 0)
                return "oTool.Resources.NewUiMin.鼠标放置.";
            else if (tempMode == 0 && stat == 1)
                return "oTool.Resources.NewUiMin.锁定.";
            else if (tempMode == 0 && stat == 2)
                return "oTool.Resources.NewUiMin.选中.";
            else if (tempMode == 0 && stat == 3)
                return "oTool.Resources.NewUiMin.有效.";
            else if (tempMode == 1 && stat == 0)
                return "oTool.Resources.NewUiNon.鼠标放置.";
            else if (tempMode == 1 && stat == 1)
                return "oTool.Resources.NewUiNon.锁定.";
            else if (tempMode == 1 && stat == 2)
                return "oTool.Resources.NewUiNon.选中.";
            else if (tempMode == 1 && stat == 3)
                return "oTool.Resources.NewUiNon.有效.";
            else if (tempMode == 2 && stat == 0)
                return "oTool.Resources.NewUiMax.鼠标放置.";
            else if (tempMode == 2 && stat == 1)
                return "oTool.Resources.NewUiMax.锁定.";
            else if (tempMode == 2 && stat == 2)
                return "oTool.Resources.NewUiMax.选中.";
            else if (tempMode == 2 && stat == 3)
                return "oTool.Resources.NewUiMax.有效.";
            else return "oTool.Resources.NewUiNon.有效.";
        }


        /// <summary>
        /// Follows the same mapping as the one-argument overload, except that the mode is passed in
        /// instead of read from IsImageMode.
        /// </summary>
        private string SetIcoPath(int stat, int imagemode_)
        {
            int tempMode = imagemode_;
            // 根据IsImageMode的值和stat参数确定要使用的图标文件夹
            if (tempMode == 0 && stat == 0)
                return "oTool.Resources.NewUiMin.鼠标放置.";
            else if (tempMode == 0 && stat == 1)
                return "oTool.Resources.NewUiMin.锁定.";
            else if (tempMode == 0 && stat == 2)
                return "oTool.Resources.NewUiMin.选中.";
            else if (tempMode == 0 && stat == 3)
                return "oTool.Resources.NewUiMin.有效.";
            else if (tempMode == 1 && stat == 0)
                return "oTool.Resources.NewUiNon.鼠标放置.";
            else if (tempMode == 1 && stat == 1)
                return "oTool.Resources.NewUiNon.锁定.";
            else if (tempMode == 1 && stat == 2)
                return "oTool.Resources.NewUiNon.选中.";
            else if (tempMode == 1 && stat == 3)
                return "oTool.Resources.NewUiNon.有效.";
            else if (tempMode == 2 && stat == 0)
                return "oTool.Resources.NewUiMax.鼠标放置.";
            else if (tempMode == 2 && stat == 1)
                return "oTool.Resources.NewUiMax.锁定.";
            else if (tempMode == 2 && stat == 2)
                return "oTool.Resources.NewUiMax.选中.";
            else if (tempMode == 2 && stat == 3)
                return "oTool.Resources.NewUiMax.有效.";
            else return "oTool.Resources.NewUiNon.有效.";
        }

        #region 视频教学目标切换
        /// <summary>
        /// Loads four state images for one button from the current mode's folders: state 3 for
        /// default, 0 for hover, 2 for selected and 1 for disabled.
        /// </summary>
        private void InitTipButtonImage(TipButton tipButton, string imageName)
        {
            // 此处是关于功能按钮图标的设置
            string path = SetIcoPath(3);
            // The resource name is the prefix plus the image name. For example, mode 1 with
            // "Play.png" looks up the NewUiNon valid folder followed by "Play.png".
            tipButton.ImageDefault = oTool.Rs.GetEmbeddedResourceImage(path + imageName);
            path = SetIcoPath(0);
            tipButton.ImageOver = oTool.Rs.GetEmbeddedResourceImage(path + imageName);

            path = SetIcoPath(2);
            tipButton.ImageSelect = oTool.Rs.GetEmbeddedResourceImage(path + imageName);
            path = SetIcoPath(1);
            tipButton.ImageDisable = oTool.Rs.GetEmbeddedResourceImage(path + imageName);
        }
        #endregion

    }
}
#pragma warning restore 0219
