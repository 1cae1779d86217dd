/*
 * Wraps a native player SDK and a native publisher SDK so that a stream can be pulled, played,
 * pushed to a URL, published through local RTSP servers, or relayed from pull to push. Pulling and
 * playing share one player handle, pull_handle_, and each stop path closes it only when the other
 * activity is off. Pulled frames arrive in OnVideoDataHandle and OnAudioDataHandle and are posted
 * under push_handle_mutex_ to whatever push_handle_ holds, so a relay is StartPull plus a push
 * start such as Camera_StartPush. RTSP publishing needs OnStart to run a server first. The
 * Rtsp_Start family then attaches every running server to publisher_handle_, whose starts
 * publisher_handle_count_ counts until Rtsp_Stop closes it. Many settings are read from
 * AppSetZentatoId.Variables, and some are written back to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SmartRelayDemo
{
    /// <summary>
    /// All handles and flags are plain instance fields, and push_handle_mutex_ is the only lock. It
    /// is taken around push_handle_ in the frame callbacks, SetPushHandle, GetPushHandle and the
    /// two stop-push methods.
    /// </summary>
    class nt_stream_relay_wrapper
    {
        /// <summary>
        /// Null until OnStart first runs. From then on it refers to the same dictionary object as
        /// rtsp_servers_, so a ServerHandle change made through either one is seen by the start
        /// methods, which pick running servers from this field.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, nt_rtsp_server_info> rtsp_server_info_list_;
        /// <summary>
        /// These delegate fields hold the callbacks handed to the player SDK. Keeping them in
        /// fields keeps the delegates reachable for as long as native code may call them.
        /// </summary>
        private NT.SP_SDKPullStreamVideoDataCallBack pull_stream_video_data_call_back_;
        private NT.SP_SDKPullStreamAudioDataCallBack pull_stream_audio_data_call_back_;
        private NT.SP_SDKEventCallBack event_call_back_;
        private SetEventCallBack set_event_call_back_;

        /// <summary>
        /// Upper bound on the server index that OnStart and OnStop accept. It matches the five
        /// default entries that SetRtspServers creates.
        /// </summary>
        const int RTSP_SERVERS_NUM = 5;
        ////////////////////////////////////////////////////////////////
        public IntPtr m_pH264DecCtxl = IntPtr.Zero;
        /////////////////////
        public IntPtr pull_handle_ = IntPtr.Zero;
        /// <summary>
        /// Publisher that receives relayed frames. While it is zero, the frame callbacks drop
        /// everything they get.
        /// </summary>
        public IntPtr push_handle_ = IntPtr.Zero;
        public IntPtr player_handle_ = IntPtr.Zero;
        /// <summary>
        /// Passed to NT_SP_Open as the render window. The parameterless constructor leaves it zero.
        /// </summary>
        private IntPtr render_wnd_ = IntPtr.Zero;
        /// <summary>
        /// Lock object for push_handle_, shared by the frame callbacks and every method that sets
        /// or clears the push handle.
        /// </summary>
        private Object push_handle_mutex_ = new Object();
        /// <summary>
        /// Together with is_playing_, this decides who may close pull_handle_: a stop or failure
        /// path closes the handle only when the other flag is false.
        /// </summary>
        private bool is_pulling_ = false;
        public bool is_playing_ = false;
        /// <summary>
        /// Only StartPull reads this, and nothing in the class changes it, so every pull opened by
        /// StartPull opens muted.
        /// </summary>
        private bool is_mute_ = true;
        public int DisplayScreenNo = 0;
        public int KodrawNo = 0;
        public string IP = "";
        public int Maliu = 1;
        public string Pull_url = "";
        public string Push_url = "";
        public string Play_url = "";
        public bool IsRtspMode = false;
        public bool IsPlayAutAudio = false;
        public nt_stream_relay_wrapper(IntPtr render_wnd)
        {
            //
            //render_wnd cannot be null
            //
            render_wnd_ = render_wnd;
        }
        public nt_stream_relay_wrapper()
        {
        }
        [DllImport("kernel32", EntryPoint = "CopyMemory")]
        private static extern void CopyMemory(IntPtr Destination, IntPtr Source, uint Length);

        /// <summary>
        /// Registered on each new player handle by OpenPullHandle. The end-of-play event stops
        /// playback, and the meta-connected event stops pulling, which also closes the shared
        /// handle when nothing is playing. Every other event id is ignored.
        /// </summary>
        void EventCallBack(IntPtr handle, IntPtr user_data, uint event_id, long param1, long param2, ulong param3, [MarshalAs(UnmanagedType.LPStr)] string param4, [MarshalAs(UnmanagedType.LPStr)] string param5, IntPtr param6)
        {
            if ((uint)NT.NT_SP_Event_EType.E_SP_EVENT_EVENT_PLAY_EOF == event_id)//播放结束了
            {
                StopPlay();
            }
            else if ((uint)NT.NT_SP_Event_EType.E_SP_EVENT_META_CONNECTED == event_id)
            {
                StopPull();
            }
        }
        /// <summary>
        /// Video frame callback installed by StartPull. The payload is forwarded as the same
        /// pointer and size, together with the key-frame flag and both timestamps taken from the
        /// info block. The zero check and the post happen inside one lock, so a stop path holding
        /// the same lock cannot clear the handle between them.
        /// </summary>
        void OnVideoDataHandle(IntPtr handle, IntPtr user_data, uint video_codec_id, IntPtr data, uint size, IntPtr info, IntPtr reserve)
        {
            // A null data pointer, a zero size or a missing info block ends the call before any
            // marshalling, so PtrToStructure never reads from a null pointer.
            if (data == IntPtr.Zero) { return; }
            if (size < 1) { return; }
            if (info == IntPtr.Zero) { return; }
            // PtrToStructure copies the native info block into a managed struct at callback time.
            NT.NT_SP_PullStreamVideoDataInfo stream_info = (NT.NT_SP_PullStreamVideoDataInfo)Marshal.PtrToStructure(info, typeof(NT.NT_SP_PullStreamVideoDataInfo));
            lock (push_handle_mutex_)
            {
                if (push_handle_ == System.IntPtr.Zero)
                {
                    return;
                }
                NT.NTSmartPublisherSDK.NT_PB_PostVideoEncodedDataV2(push_handle_, video_codec_id, data, size, stream_info.is_key_frame_,
                        stream_info.timestamp_, stream_info.presentation_timestamp_);
            }
        }
        /// <summary>
        /// Audio counterpart of OnVideoDataHandle with the same guards and lock. It forwards the
        /// codec parameter block and its size from the info struct instead of a presentation
        /// timestamp.
        /// </summary>
        void OnAudioDataHandle(IntPtr handle, IntPtr user_data, uint audio_codec_id, IntPtr data, uint size, IntPtr info, IntPtr reserve)
        {
            if (data == IntPtr.Zero) { return; }
            if (size < 1) { return; }
            if (info == IntPtr.Zero) { return; }
            NT.NT_SP_PullStreamAuidoDataInfo stream_info = (NT.NT_SP_PullStreamAuidoDataInfo)Marshal.PtrToStructure(info, typeof(NT.NT_SP_PullStreamAuidoDataInfo));
            lock (push_handle_mutex_)
            {
                if (push_handle_ == System.IntPtr.Zero)
                {
                    return;
                }
                NT.NTSmartPublisherSDK.NT_PB_PostAudioEncodedData(push_handle_, audio_codec_id, data, size, stream_info.is_key_frame_,
                        stream_info.timestamp_, stream_info.parameter_info_, stream_info.parameter_info_size_);
            }
        }
        /// <summary>
        /// Changes mute on the live player only while playing; at any other time it does nothing.
        /// is_mute_ is not updated, so a later StartPlay takes its mute state from its own
        /// argument.
        /// </summary>
        public void SetMute(bool is_mute)
        {
            if (!is_playing_) { return; }
            NT.NTSmartPlayerSDK.NT_SP_SetMute(pull_handle_, is_mute ? 1 : 0);
        }
        public bool IsPulling()
        {
            return is_pulling_;
        }
        public bool IsPlaying()
        {
            return is_playing_;
        }

        /// <summary>
        /// Creates the shared player handle on demand. If a handle already exists it returns true
        /// at once and ignores url, TCP mode and mute, so a play started during a pull reuses the
        /// pull's URL and settings. pull_handle_ is assigned only after SetURL succeeds. Every
        /// failure path returns false and leaves pull_handle_ zero.
        /// </summary>
        public bool OpenPullHandle(string url, bool is_rtsp_tcp_mode, bool is_mute)
        {
            if (pull_handle_ != System.IntPtr.Zero) { return true; }
            if (String.IsNullOrEmpty(url)) { return false; }
            IntPtr player_handle = IntPtr.Zero;
            // The handle is opened into a local first, so pull_handle_ never holds a handle whose
            // URL has not been set.
            uint result = NT.NTSmartPlayerSDK.NT_SP_Open(out player_handle, render_wnd_, 0, IntPtr.Zero);
            if (result != 0)
            {
                return false;
            }
            if (player_handle == System.IntPtr.Zero)
            {
                return false;
            }
            // A fresh event delegate is created on every open and stored in the field, so the
            // registered callback stays reachable.
            event_call_back_ = new NT.SP_SDKEventCallBack(EventCallBack);
            NT.NTSmartPlayerSDK.NT_SP_SetEventCallBack(player_handle, (IntPtr)0, event_call_back_);
            NT.NTSmartPlayerSDK.NT_SP_SetBuffer(player_handle, 200);//caching 200ms
            NT.NTSmartPlayerSDK.NT_SP_SetFastStartup(player_handle, 1);//quick start
            NT.NTSmartPlayerSDK.NT_SP_SetRTSPTcpMode(player_handle, is_rtsp_tcp_mode ? 1 : 0);
            NT.NTSmartPlayerSDK.NT_SP_SetRTSPTcpMode(player_handle, is_rtsp_tcp_mode ? 1 : 0);
            NT.NTSmartPlayerSDK.NT_SP_SetMute(player_handle, is_mute ? 1 : 0);//mute
            // A failed SetURL closes the freshly opened handle before returning false, so nothing
            // reaches pull_handle_.
            if (NT.NTSmartPlayerSDK.NT_SP_SetURL(player_handle, url) != 0)
            {
                NT.NTSmartPlayerSDK.NT_SP_Close(player_handle);
                player_handle = System.IntPtr.Zero;//如果出错，页面会返回，置空句柄
                return false;
            }
            pull_handle_ = player_handle;
            return true;
        }
        /// <summary>
        /// Configures a player handle opened elsewhere for low-latency audio and stores it in the
        /// player_handle_ field. The parameter has the same name as the field, so only
        /// this.player_handle_ refers to the field. While is_playing_ is set it returns true
        /// without touching anything. A zero handle or an empty URL returns false.
        /// </summary>
        public bool InitAudioCommonSDKParam(IntPtr player_handle_, string url)
        {
            if (is_playing_) { return true; }
            if (IntPtr.Zero == player_handle_) { return false; }
            if (String.IsNullOrEmpty(url)) { return false; }
            // TCP mode is always on here, whatever mode the other open paths use.
            int is_rtsp_tcp_mode = 1;
            NT.NTSmartPlayerSDK.NT_SP_SetBuffer(player_handle_, 100); //与DirectSoundPlayer.cs自定义音频播放设置缓冲区冲突
            NT.NTSmartPlayerSDK.NT_SP_SetRTSPTcpMode(player_handle_, is_rtsp_tcp_mode);
            NT.NTSmartPlayerSDK.NT_SP_SetMute(player_handle_, 0);//mute
            NT.NTSmartPlayerSDK.NT_SP_SetFastStartup(player_handle_, 1);//quick start
            NT.NTSmartPlayerSDK.NT_SP_SetLowLatencyMode(player_handle_, 1);//ultra-low delay
            NT.NTSmartPlayerSDK.NT_SP_SetReportDownloadSpeed(player_handle_, 1, 1);//download speed trigger rate and trigger interval
            NT.NTSmartPlayerSDK.NT_SP_SetURL(player_handle_, url);//set url
            this.player_handle_ = player_handle_;
            return true;
        }
        /// <summary>
        /// Private writer for push_handle_. The URL push paths call it only after their publisher
        /// has started, so the frame callbacks see either zero or a started publisher from these
        /// paths.
        /// </summary>
        void SetPushHandle(IntPtr handle)
        {
            lock (push_handle_mutex_)
            {
                push_handle_ = handle;
            }
        }
        /// <summary>
        /// Read under the lock. The push starters use it to refuse a second publisher while one is
        /// registered.
        /// </summary>
        public IntPtr GetPushHandle()
        {
            lock (push_handle_mutex_)
            {
                return push_handle_;
            }
        }
        public IntPtr GetPull_handle()
        {
            return pull_handle_;
        }
        /// <summary>
        /// Starts pulling on the shared handle and opens it if needed, always muted through
        /// is_mute_. It returns false when a pull is already running. Frame callbacks are installed
        /// before the pull starts; they forward only while push_handle_ is nonzero, so frames are
        /// relayed only after a push has been registered.
        /// </summary>
        public bool StartPull(string url, bool is_rtsp_tcp_mode)
        {
            if (is_pulling_) { return false; }
            //初始分配内存	
            if (!OpenPullHandle(url, is_rtsp_tcp_mode, is_mute_)) { return false; }

            pull_stream_video_data_call_back_ = new NT.SP_SDKPullStreamVideoDataCallBack(OnVideoDataHandle);
            pull_stream_audio_data_call_back_ = new NT.SP_SDKPullStreamAudioDataCallBack(OnAudioDataHandle);
            NT.NTSmartPlayerSDK.NT_SP_SetPullStreamVideoDataCallBack(pull_handle_, (IntPtr)0, pull_stream_video_data_call_back_);
            NT.NTSmartPlayerSDK.NT_SP_SetPullStreamAudioDataCallBack(pull_handle_, (IntPtr)0, pull_stream_audio_data_call_back_);
            uint result = NT.NTSmartPlayerSDK.NT_SP_StartPullStream(pull_handle_);
            if (result != 0)
            {
                // The handle is closed after a failed start only when playback is not using it;
                // otherwise it is left open for the player.
                if (!is_playing_)
                {
                    NT.NTSmartPlayerSDK.NT_SP_Close(pull_handle_);
                    pull_handle_ = IntPtr.Zero;
                }
                return false;
            }
            is_pulling_ = true;
            return true;
        }
        /// <summary>
        /// Does nothing when not pulling. Otherwise it stops the pull, keeps the handle while
        /// playback still uses it, or closes and zeroes it when nothing else does.
        /// </summary>
        public void StopPull()
        {
            if (!is_pulling_)
            {
                return;
            }
            NT.NTSmartPlayerSDK.NT_SP_StopPullStream(pull_handle_);
            // Playback shares this handle, so closing it while is_playing_ is true would stop
            // rendering as well.
            if (!is_playing_)
            {
                NT.NTSmartPlayerSDK.NT_SP_Close(pull_handle_);
                pull_handle_ = IntPtr.Zero;
            }
            is_pulling_ = false;
        }

        /// <summary>
        /// Starts rendering on the shared handle. Play_url is recorded before the play call, so it
        /// holds the URL even when the play fails. Mute is set again after the open because
        /// OpenPullHandle skips all its settings when the handle already exists for a pull. Any
        /// exception returns false and leaves is_playing_ unchanged.
        /// </summary>
        public bool StartPlay(string url, bool is_rtsp_tcp_mode, bool is_mute)
        {
            try
            {
                if (is_playing_)
                {
                    return false;
                }

                //初始分配内存	
                if (!OpenPullHandle(url, is_rtsp_tcp_mode, is_mute)) { return false; }
                this.Play_url = url;
                NT.NTSmartPlayerSDK.NT_SP_SetMute(pull_handle_, is_mute ? 1 : 0);
                uint result = NT.NTSmartPlayerSDK.NT_SP_StartPlay(pull_handle_);

                if (result == 0)
                {
                    is_playing_ = true;
                    return true;
                }
                else
                {
                    // A failed play closes the handle only when no pull relies on it; while
                    // pulling, the handle survives.
                    if (!is_pulling_)
                    {
                        NT.NTSmartPlayerSDK.NT_SP_Close(pull_handle_);
                        pull_handle_ = IntPtr.Zero;
                    }
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// When IsPlayAutAudio is set, is_playing_ and pull_handle_ are first replaced with values
        /// from AppSetZentatoId.Variables, so the handle that is stopped and closed is the one
        /// stored there, which may differ from the one this object opened. SDK exceptions from stop
        /// and from close are caught separately, so is_playing_ ends up false either way. The outer
        /// catch also clears it.
        /// </summary>
        public void StopPlay()
        {
            try
            {
                if (IsPlayAutAudio == true)
                {
                    this.is_playing_ = AppSetZentatoId.Variables.ask_isPlaying;
                    this.pull_handle_ = AppSetZentatoId.Variables.ask_pullhandle;
                }

                if (!is_playing_) { return; }
                if (pull_handle_ == IntPtr.Zero) { return; }
                try
                {
                    NT.NTSmartPlayerSDK.NT_SP_StopPlay(pull_handle_);
                }
                catch (Exception)
                {
                }
                // As in StopPull, the handle is closed only when the other activity is off; a
                // running pull keeps it.
                if (!is_pulling_)
                {
                    try
                    {
                        NT.NTSmartPlayerSDK.NT_SP_Close(pull_handle_);
                    }
                    catch (Exception)
                    {
                    }
                    pull_handle_ = IntPtr.Zero;
                }
                is_playing_ = false;
            }
            catch (Exception)
            {

                is_playing_ = false;
            }
        }
        //////////////////////////////////////////////////////////////////////////////////////
        public void SetRtspServers(Dictionary<int, nt_rtsp_server_info> rtsp_servers)
        {
            //清空赋默认值
            if (rtsp_servers.Count == 0)
            {
                // Acts only when the argument is empty. It then adds five entries keyed 0 to 4,
                // with ports 554, 8554, 18554, 28554 and 38554 and zero server handles, to
                // rtsp_servers_, and the argument itself stays empty. Calling it again with an
                // empty argument throws, because Dictionary.Add rejects the keys that already
                // exist. OnStart calls it only while rtsp_server_info_list_ is null.
                int[] port_list = { 554, 8554, 18554, 28554, 38554 };
                int num = 0;
                foreach (int port in port_list)
                {

                    nt_rtsp_server_info info = new nt_rtsp_server_info(port);
                    rtsp_servers_.Add(num, info);
                    num++;
                }
            }
        }
        /// <summary>
        /// Per-server default settings tables, keyed 0 to 4 like rtsp_servers_. GetValue refills
        /// them on every OnStart.
        /// </summary>
        public Dictionary<int, int> edit_port_list_ = new Dictionary<int, int>();
        public Dictionary<int, string> edit_user_name_list_ = new Dictionary<int, string>();
        public Dictionary<int, string> edit_password_list_ = new Dictionary<int, string>();
        public Dictionary<int, bool> multicast_list_ = new Dictionary<int, bool>();
        public Dictionary<int, bool> ssm_list_ = new Dictionary<int, bool>();
        public Dictionary<int, string> multicast_address_list_ = new Dictionary<int, string>();
        bool sss = false;
        /// <summary>
        /// Resets all six tables to their defaults: five ports, empty user names and passwords,
        /// multicast off, SSM on, and one multicast address per entry. The Clear before each batch
        /// of Add calls lets this run on every OnStart without a duplicate-key exception.
        /// Veltetec.MainForm.NetAddress is called once per entry, five times in each run.
        /// </summary>
        private void GetValue()
        {
            edit_port_list_.Clear();
            edit_port_list_.Add(0, 554);
            edit_port_list_.Add(1, 8554);
            edit_port_list_.Add(2, 18554);
            edit_port_list_.Add(3, 28554);
            edit_port_list_.Add(4, 38554);

            edit_user_name_list_.Clear();
            edit_user_name_list_.Add(0, "");
            edit_user_name_list_.Add(1, "");
            edit_user_name_list_.Add(2, "");
            edit_user_name_list_.Add(3, "");
            edit_user_name_list_.Add(4, "");

            edit_password_list_.Clear();
            edit_password_list_.Add(0, "");
            edit_password_list_.Add(1, "");
            edit_password_list_.Add(2, "");
            edit_password_list_.Add(3, "");
            edit_password_list_.Add(4, "");

            multicast_list_.Clear();
            multicast_list_.Add(0, false);
            multicast_list_.Add(1, false);
            multicast_list_.Add(2, false);
            multicast_list_.Add(3, false);
            multicast_list_.Add(4, false);

            ssm_list_.Clear();//是否开启SSM
            ssm_list_.Add(0, true);
            ssm_list_.Add(1, true);
            ssm_list_.Add(2, true);
            ssm_list_.Add(3, true);
            ssm_list_.Add(4, true);

            multicast_address_list_.Clear();
            multicast_address_list_.Add(0, Veltetec.MainForm.NetAddress("Multicast"));//IP地址
            multicast_address_list_.Add(1, Veltetec.MainForm.NetAddress("Multicast"));//IP地址
            multicast_address_list_.Add(2, Veltetec.MainForm.NetAddress("Multicast"));//IP地址
            multicast_address_list_.Add(3, Veltetec.MainForm.NetAddress("Multicast"));//IP地址
            multicast_address_list_.Add(4, Veltetec.MainForm.NetAddress("Multicast"));//IP地址
        }
        /// <summary>
        /// Returns the live dictionary rather than a copy. OnStart relies on this to make
        /// rtsp_server_info_list_ and rtsp_servers_ the same object.
        /// </summary>
        public Dictionary<int, nt_rtsp_server_info> GetRtspServers()
        {
            return rtsp_servers_;
        }
        public Dictionary<int, nt_rtsp_server_info> rtsp_servers_ = new Dictionary<int, nt_rtsp_server_info>();
        /// <summary>
        /// Stops and closes the RTSP server in slot index and zeroes its handle, so OnStart can
        /// open that slot again. It returns false for an index outside 0 to RTSP_SERVERS_NUM - 1 or
        /// past the populated entries, and for a slot with no server. Streams attached to the
        /// server are not stopped here; StopPush and UsbCameraStopPush call Rtsp_Stop before this.
        /// </summary>
        public bool OnStop(int index)
        {
            //注意下标，现在是默认5个，大于5个会出错
            if (rtsp_servers_ == null)
            {
                return false;
            }
            if (index < 0)
            {
                return false;
            }
            if (index >= RTSP_SERVERS_NUM)
            {
                return false;
            }
            if (index >= (rtsp_servers_.Count))
            {
                return false;
            }
            nt_rtsp_server_info info = rtsp_servers_[index];
            if (info.ServerHandle() == System.IntPtr.Zero)
            {
                return false;
            }

            //关闭RTSP发布服务
            NT.NTSmartPublisherSDK.NT_PB_StopRtspServer(info.ServerHandle());
            // The slot handle is zeroed only after both stop and close, because a zero handle is
            // what marks the slot as free.
            NT.NTSmartPublisherSDK.NT_PB_CloseRtspServer(info.ServerHandle());
            info.ServerHandle(System.IntPtr.Zero);

            return true;
        }
        /// <summary>
        /// Opens, configures and starts one RTSP server in slot index. The range check comes before
        /// the lazy setup: on first use, SetRtspServers fills rtsp_servers_ with the five defaults
        /// and rtsp_server_info_list_ is pointed at it. A slot that already has a server returns
        /// false with no change. Every SDK failure shows a message box and closes the server opened
        /// here.
        /// </summary>
        public bool OnStart(int index)
        {
            //注意下标，现在是默认5个，大于5个会出错
            if (index < 0)
            {
                return false;
            }
            if (index >= RTSP_SERVERS_NUM)
            {
                return false;
            }

            if (rtsp_servers_ == null)
            {
                return false;
            }
            if (rtsp_server_info_list_ == null)
            {
                rtsp_server_info_list_ = new System.Collections.Generic.Dictionary<int, nt_rtsp_server_info>();
                SetRtspServers(rtsp_server_info_list_);
                rtsp_server_info_list_ = GetRtspServers();
            }
            if (index >= (rtsp_servers_.Count))
            {
                return false;
            }

            // Runs on every call and refills the six settings tables with their defaults.
            GetValue();//获取列表里的数据

            nt_rtsp_server_info info = rtsp_servers_[index];
            if (info.ServerHandle() != System.IntPtr.Zero)
            {
                return false;
            }

            IntPtr rtsp_server = IntPtr.Zero;
            // The server is opened into a local and stored in the slot only after
            // NT_PB_StartRtspServer returns 0, so in this class a nonzero ServerHandle marks a
            // started server.
            uint result = NT.NTSmartPublisherSDK.NT_PB_OpenRtspServer(ref rtsp_server, 0);
            if (result != 0)
            {
                MessageBox.Show("创建rtsp server实例失败! 请检查sdk有效性.");
                return false;
            }
            if (System.IntPtr.Zero == rtsp_server)
            {
                MessageBox.Show("创建rtsp server实例失败! 请检查sdk有效性.");
                return false;
            }

            // The port is 554 for every slot, whatever the index and whatever port rtsp_servers_
            // holds for it.
            int port = 554;
            //这个是rtsp服务的端口
            if (NT.NTSmartPublisherSDK.NT_PB_SetRtspServerPort(rtsp_server, port) != 0)
            {
                NT.NTSmartPublisherSDK.NT_PB_CloseRtspServer(rtsp_server);
                rtsp_server = IntPtr.Zero;
                MessageBox.Show("设置rtsp server端口失败,请检查端口是否重复或者端口不在范围内!");
                return false;
            }

            // Every server gets an empty user name and an empty password.
            String user_name = "";
            String pwd = "";
            NT.NTSmartPublisherSDK.NT_PB_SetRtspServerUserNamePassword(rtsp_server, user_name, pwd);//设置rtsp server的用户名和密码

            if (NT.NTSmartPublisherSDK.NT_PB_StartRtspServer(rtsp_server, 0) == 0)
            {
                info.ServerHandle(rtsp_server);
            }
            else
            {
                // A failed start closes the server here, so the slot keeps its zero handle and
                // OnStart can be retried.
                NT.NTSmartPublisherSDK.NT_PB_CloseRtspServer(rtsp_server);
                rtsp_server = IntPtr.Zero;
                MessageBox.Show("启动rtsp server失败, 请检查设置的端口是否被占用!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Record for one RTSP server slot, with getter and setter method pairs. The constructor
        /// sets only the port and a zero server handle; the other fields stay null or false until
        /// set. A zero handle marks the slot as not running, and OnStart, OnStop and the stream
        /// start methods test for it.
        /// </summary>
        public class nt_rtsp_server_info
        {
            int port_;
            System.String user_name_;
            System.String password_;
            Boolean is_multicast_;
            Boolean is_ssm_;
            System.String multicast_address_;
            IntPtr server_handle_;

            public int Port()
            {
                return port_;
            }
            public void Port(int val)
            {
                port_ = val;
            }
            public String UserName()
            {
                return user_name_;
            }
            public void UserName(String val)
            {
                user_name_ = val;
            }
            public String Password()
            {
                return password_;
            }
            public void Password(String val)
            {
                password_ = val;
            }
            public Boolean IsMulticast()
            {
                return is_multicast_;
            }
            public void IsMulticast(Boolean val)
            {
                is_multicast_ = val;
            }
            public Boolean IsSSM()
            {
                return is_ssm_;
            }
            public void IsSSM(Boolean val)
            {
                is_ssm_ = val;
            }
            public String MulticastAddress()
            {
                return multicast_address_;
            }
            public void MulticastAddress(String val)
            {
                multicast_address_ = val;
            }
            public IntPtr ServerHandle()
            {
                return server_handle_;
            }

            public void ServerHandle(IntPtr val)
            {
                server_handle_ = val;
            }


            public nt_rtsp_server_info(int port)
            {
                port_ = port;
                server_handle_ = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Single-plane frame description: width, height, a pointer to the pixel data, and bytes
        /// per row.
        /// </summary>
        public struct NT_VideoFrame
        {
            public int width_;
            public int height_;
            public IntPtr plane_;
            public int stride_;
        }
        /// <summary>
        /// Camera entry with a name, an id and a list of capture capabilities.
        /// </summary>
        public struct CameraInfo
        {
            public string name_;
            public string id_;
            public List<NT.NT_PB_VideoCaptureCapability> capabilities_;
        }

        #region 回调函数

        private NT.NT_PB_SDKEventCallBack pb_event_call_back_;
        private PbSetEventCallBack pb_set_event_call_back_;

        public void PbSDKEventCallBack(IntPtr handle, IntPtr user_data, uint event_id, long param1, long param2, ulong param3, ulong param4, [MarshalAs(UnmanagedType.LPStr)] string param5, [MarshalAs(UnmanagedType.LPStr)] string param6, IntPtr param7)
        {
        }

        private delegate void SetEventCallBack(uint event_id, long param1, long param2, ulong param3, [MarshalAs(UnmanagedType.LPStr)] string param4, [MarshalAs(UnmanagedType.LPStr)] string param5, IntPtr param6);
        private delegate void PbSetEventCallBack(uint event_id, long param1, long param2, ulong param3, ulong param4, [MarshalAs(UnmanagedType.LPStr)] string param5, [MarshalAs(UnmanagedType.LPStr)] string param6, IntPtr param7);
        private delegate void SetVideoPreviewImageCallBack(NT_VideoFrame frame);
        private NT.NT_PB_SDKVideoPreviewImageCallBack video_preview_image_callback_;
        private SetVideoPreviewImageCallBack set_video_preview_image_callback_;
        #endregion

        #region 程序自动调用的函数

        /// <summary>
        /// Managed mirror of a layer config that is marshalled into unmanaged memory. The common
        /// base_ block comes first, followed by the four colour bytes, so field order and types
        /// decide the native layout.
        /// </summary>
        public struct NT_PB_RGBARectangleLayerConfig
        {
            public NT.NT_PB_LayerBaseConfig base_;
            public byte red_;
            public byte green_;
            public byte blue_;
            public byte alpha_;
        }
        /// <summary>
        /// Screen layer config mirror: a common base block, a clip rectangle, two reserve fields
        /// and a scale filter mode.
        /// </summary>
        public struct NT_PB_ScreenLayerConfigV2
        {
            public NT.NT_PB_LayerBaseConfig base_;
            public NT.NT_PB_RectRegion clip_region_;
            public IntPtr reserve1_;
            public uint reserve2_;
            public int scale_filter_mode_;
        }
        #endregion
        #region 方法函数

        /// <summary>
        /// Index of the external-frame layer. It is set to 1 when the USB layers are built, and
        /// UsbCamera_Image reads it to choose the layer its images go to.
        /// </summary>
        public int image_layer_index_ = 0;
        private int rgba_layer_index_;
        private int screen_layer_index_;
        /// <summary>
        /// Number of successful RTSP stream starts on publisher_handle_ not yet matched by
        /// Rtsp_Stop. Options are applied only while it is below 1, a failed start closes the
        /// handle only at 0, and Rtsp_Stop closes the handle when the count falls to 0. Example:
        /// Rtsp_Start takes it from 0 to 1, and Rtsp_Stop takes it back to 0 and closes.
        /// </summary>
        private int publisher_handle_count_ = 0;
        public IntPtr publisher_handle_ = System.IntPtr.Zero;//参数用于接收sdk实例句柄

        /// <summary>
        /// Opens the shared RTSP publisher handle if none is open and resets the count to 0,
        /// because a new handle has no streams. Audio is requested only when
        /// AppSetZentatoId.Variables.IsPush_audio is set. A nonzero SDK result shows a message box;
        /// a zero result that still yields a zero handle returns false with no message.
        /// </summary>
        public bool OpenPublisherHandle()
        {
            if (publisher_handle_ != System.IntPtr.Zero)
            {
                return true;
            }
            uint video_option = 1;
            uint audio_option = 0;
            if (AppSetZentatoId.Variables.IsPush_audio)
            {
                audio_option = 1;
            }
            else
            {
                audio_option = 0;
            }
            publisher_handle_count_ = 0;
            if (NT.NTSmartPublisherSDK.NT_PB_Open(out publisher_handle_, video_option, audio_option, 0, IntPtr.Zero) != 0)
            {
                MessageBox.Show("Call open failed!");
                return false;
            }
            return publisher_handle_ != System.IntPtr.Zero;
        }
        /// <summary>
        /// Same as OpenPublisherHandle but with the fixed video option 4 and audio always off.
        /// </summary>
        public bool UsbCameraH264DataOpenPublisherHandle(IntPtr ss_haldle)
        {
            if (publisher_handle_ != System.IntPtr.Zero)
            {
                return true;
            }
            uint video_option = 4;
            uint audio_option = 0;
            publisher_handle_count_ = 0;
            if (NT.NTSmartPublisherSDK.NT_PB_Open(out publisher_handle_, video_option, audio_option, 0, IntPtr.Zero) != 0)
            {
                MessageBox.Show("Call open failed!");
                return false;
            }
            return publisher_handle_ != System.IntPtr.Zero;
        }
        /// <summary>
        /// Same as OpenPublisherHandle but with the fixed video option 3 and audio always off.
        /// </summary>
        public bool UsbCameraOpenPublisherHandle(IntPtr ss_haldle)
        {
            if (publisher_handle_ != System.IntPtr.Zero)
            {
                return true;
            }
            uint video_option = 3;
            uint audio_option = 0;
            publisher_handle_count_ = 0;
            if (NT.NTSmartPublisherSDK.NT_PB_Open(out publisher_handle_, video_option, audio_option, 0, IntPtr.Zero) != 0)
            {
                MessageBox.Show("Call open failed!");
                return false;
            }
            return publisher_handle_ != System.IntPtr.Zero;
        }
        /// <summary>
        /// Reads the primary screen's full bounds in pixels.
        /// </summary>
        private void GetScreenSize(ref int width, ref int height)
        {
            width = Screen.PrimaryScreen.Bounds.Width;
            height = Screen.PrimaryScreen.Bounds.Height;
        }
        /// <summary>
        /// Rounds d up to the next multiple of a. The mask form works only when a is a power of
        /// two, as in each call here (2, 4, 8, 16). Example: d = 1366 and a = 16 give (1366 + 15)
        /// &amp; ~15 = 1381 &amp; ~15 = 1376.
        /// </summary>
        private int NT_ByteAlign(int d, int a)
        {
            return (d + (a - 1)) & ~(a - 1);
        }
        /// <summary>
        /// Computes a capture region and its scaled size. The inputs are fixed strings, so the rate
        /// parses as 75 and is clamped to 2.0, and the zero width and height make it fall back to
        /// the whole primary screen at origin 0,0. Example: a 1920 x 1080 screen gives 3840 x 2160,
        /// which are already multiples of 16 and 8. A nonzero region would first have its width
        /// aligned up to 2 and its height up to 4.
        /// </summary>
        private void GetScreenScaleConfigInfo(ref int left, ref int top, ref int w, ref int h, ref int scale_w, ref int scale_h)
        {
            left = 0;
            top = 0;
            w = 0;
            h = 0;
            scale_w = 0;
            scale_h = 0;
            double scale_rate = double.Parse("75");
            if (scale_rate < 0.2)
            {
                scale_rate = 0.2;
            }
            else if (scale_rate > 2.0)
            {
                scale_rate = 2.0;
            }
            left = int.Parse("0");
            top = int.Parse("0");
            w = int.Parse("0");
            h = int.Parse("0");
            if (w == 0 || h == 0)
            {
                left = 0;
                top = 0;
                GetScreenSize(ref w, ref h);
            }
            else
            {
                w = NT_ByteAlign(w, 2);
                h = NT_ByteAlign(h, 4);
            }
            scale_w = Convert.ToInt32(w * scale_rate);
            scale_h = Convert.ToInt32(h * scale_rate);
            scale_w = NT_ByteAlign(scale_w, 16);
            scale_h = NT_ByteAlign(scale_h, 8);
        }
        /// <summary>
        /// Applies screen-capture encoding options from AppSetZentatoId.Variables to
        /// publisher_handle_; Rtsp_Start calls it only before the first stream start. The clip is
        /// set with all four values 0, and the encoder profile is always 0 + 1 = 1. Audio is set to
        /// AAC with echo cancellation, AGC and VAD off and noise suppression on.
        /// </summary>
        private void SetCommonOptionToPublisherSDK()
        {
            NT.NTSmartPublisherSDK.NT_PB_SetScreenClip(publisher_handle_, 0, 0, 0, 0);
            NT.NTSmartPublisherSDK.NT_PB_SetFrameRate(publisher_handle_, (uint)AppSetZentatoId.Variables.edit_frame_rate_);
            NT.NTSmartPublisherSDK.NT_PB_SetFrameRate(publisher_handle_, (uint)AppSetZentatoId.Variables.edit_frame_rate_);
            NT.NTSmartPublisherSDK.NT_PB_EnableDXGIScreenCapturer(publisher_handle_, 0);
            NT.NTSmartPublisherSDK.NT_PB_DisableAeroScreenCapturer(publisher_handle_, 0);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoBitRate(publisher_handle_, AppSetZentatoId.Variables.edit_bit_rate_);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoMaxBitRate(publisher_handle_, AppSetZentatoId.Variables.edit_video_max_bitrate_);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoKeyFrameInterval(publisher_handle_, AppSetZentatoId.Variables.edit_key_frame_);
            int profile_sel = 0;
            if (profile_sel != -1) { NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderProfile(publisher_handle_, profile_sel + 1); }
            NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderSpeed(publisher_handle_, AppSetZentatoId.Variables.edit_video_encode_speed_);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoCompareSameImage(publisher_handle_, 1, 0);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoMaxKeyFrameInterval(publisher_handle_, 0);
            NT.NTSmartPublisherSDK.NT_PB_SetPublisherAudioCodecType(publisher_handle_, (int)NT.NT_PB_AudioCodecType.NT_PB_AUDIO_CODEC_TYPE_AAC);
            NT.NTSmartPublisherSDK.NT_PB_SetEchoCancellation(publisher_handle_, 0, 100);
            NT.NTSmartPublisherSDK.NT_PB_SetNoiseSuppression(publisher_handle_, 1);
            NT.NTSmartPublisherSDK.NT_PB_SetAGC(publisher_handle_, 0);
            NT.NTSmartPublisherSDK.NT_PB_SetVAD(publisher_handle_, 0);
        }
        /// <summary>
        /// Builds the layer stack for USB camera publishing and sets fixed encoder options.
        /// Existing layers are cleared first. Then a solid RGBA rectangle layer at index 0 and an
        /// external-frame layer at index 1 are added, both covering s_width x s_height from the
        /// origin. Each config is marshalled into a temporary HGlobal block that is freed as soon
        /// as NT_PB_AddLayerConfig returns.
        /// </summary>
        private void UsbCameraSetCommonOptionToPublisherSDK(IntPtr ss_haldle, int s_width, int s_height)
        {
            NT.NTSmartPublisherSDK.NT_PB_ClearLayersConfig(publisher_handle_, 0, 0, IntPtr.Zero);
            int red = 200;
            int green = 128;
            int blue = 128;
            int alpha = 255;
            int width = s_width;
            int height = s_height;

            //背景矩形图层
            NT_PB_RGBARectangleLayerConfig rgba_layer_config = new NT_PB_RGBARectangleLayerConfig();
            rgba_layer_config.base_.type_ = 3;
            rgba_layer_config.base_.index_ = 0;
            rgba_layer_config.base_.enable_ = 1;
            rgba_layer_config.base_.region_.x_ = 0;
            rgba_layer_config.base_.region_.y_ = 0;
            rgba_layer_config.base_.region_.width_ = width;
            rgba_layer_config.base_.region_.height_ = height;
            // These two fields describe the marshalled struct to the SDK: offset_ is the position
            // of base_ inside it, and cb_size_ is its total size.
            rgba_layer_config.base_.offset_ = Marshal.OffsetOf(rgba_layer_config.GetType(), "base_").ToInt32();
            rgba_layer_config.base_.cb_size_ = (uint)Marshal.SizeOf(rgba_layer_config);
            // BitConverter.GetBytes returns the int's bytes in machine order. On little-endian
            // Windows element 0 is the low byte, so 200 becomes the byte value 200 and 255 stays
            // 255.
            rgba_layer_config.red_ = BitConverter.GetBytes(red)[0];
            rgba_layer_config.green_ = BitConverter.GetBytes(green)[0];
            rgba_layer_config.blue_ = BitConverter.GetBytes(blue)[0];
            rgba_layer_config.alpha_ = BitConverter.GetBytes(alpha)[0];
            IntPtr rgba_conf = Marshal.AllocHGlobal(Marshal.SizeOf(rgba_layer_config));
            Marshal.StructureToPtr(rgba_layer_config, rgba_conf, true);
            // The same type value 3 is written into base_.type_ and passed as the call's type
            // argument. The result is only printed to the console, and the method goes on whatever
            // it is.
            uint rgba_result = NT.NTSmartPublisherSDK.NT_PB_AddLayerConfig(publisher_handle_, 0, rgba_conf, 3, 0, IntPtr.Zero);
            Console.WriteLine("[摄像头和屏幕相互切换] NT_PB_AddLayerConfig, rgba: " + rgba_result.ToString() + Environment.NewLine);
            Marshal.FreeHGlobal(rgba_conf);

            //外部视频帧图层
            NT.NT_PB_ExternalVideoFrameLayerConfig external_layer_config = new NT.NT_PB_ExternalVideoFrameLayerConfig();
            external_layer_config.base_.type_ = 5;
            external_layer_config.base_.index_ = 1;
            // Recorded so UsbCamera_Image posts its images to this layer.
            image_layer_index_ = external_layer_config.base_.index_;
            external_layer_config.base_.enable_ = 1;
            external_layer_config.base_.region_.x_ = 0;
            external_layer_config.base_.region_.y_ = 0;
            external_layer_config.base_.region_.width_ = width;
            external_layer_config.base_.region_.height_ = height;
            external_layer_config.base_.offset_ = Marshal.OffsetOf(external_layer_config.GetType(), "base_").ToInt32();
            external_layer_config.base_.cb_size_ = (uint)Marshal.SizeOf(external_layer_config);
            IntPtr external_conf = Marshal.AllocHGlobal(Marshal.SizeOf(external_layer_config));
            Marshal.StructureToPtr(external_layer_config, external_conf, true);
            uint external_result = NT.NTSmartPublisherSDK.NT_PB_AddLayerConfig(publisher_handle_, 0, external_conf, 5, 0, IntPtr.Zero);
            Console.WriteLine("NT_PB_AddLayerConfig, 1: " + external_result.ToString() + Environment.NewLine);
            Marshal.FreeHGlobal(external_conf);

            // Fixed USB options: 22 frames per second, bit rate and maximum bit rate 1024, key
            // frame interval 22, and no flip or rotation.
            NT.NTSmartPublisherSDK.NT_PB_SetFrameRate(publisher_handle_, 22);
            NT.NTSmartPublisherSDK.NT_PB_FlipVerticalCamera(publisher_handle_, 0);
            NT.NTSmartPublisherSDK.NT_PB_FlipHorizontalCamera(publisher_handle_, 0);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoBitRate(publisher_handle_, 1024);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoMaxBitRate(publisher_handle_, 1024);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoKeyFrameInterval(publisher_handle_, 22);
            int rotate_degress = 0;
            NT.NTSmartPublisherSDK.NT_PB_RotateCamera(publisher_handle_, rotate_degress);
            int profile_sel = 0;
            if (profile_sel != -1) { NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderProfile(publisher_handle_, profile_sel + 1); }
            NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderSpeed(publisher_handle_, 3);
            NT.NTSmartPublisherSDK.NT_PB_SetPublisherAudioCodecType(publisher_handle_, (int)NT.NT_PB_AudioCodecType.NT_PB_AUDIO_CODEC_TYPE_AAC);
            NT.NTSmartPublisherSDK.NT_PB_SetEchoCancellation(publisher_handle_, 0, 100);
            NT.NTSmartPublisherSDK.NT_PB_SetNoiseSuppression(publisher_handle_, 1);
            NT.NTSmartPublisherSDK.NT_PB_SetAGC(publisher_handle_, 0);
            NT.NTSmartPublisherSDK.NT_PB_SetVAD(publisher_handle_, 0);
        }
        /// <summary>
        /// Fixed options for the UsbCameraH264Data path: 30 frames per second, bit rate and maximum
        /// 4096, key frame interval 30. No layers are configured here, unlike
        /// UsbCameraSetCommonOptionToPublisherSDK.
        /// </summary>
        private void UsbCameraH264DataSetCommonOptionToPublisherSDK(IntPtr ss_haldle, int s_width, int s_height)
        {
            NT.NTSmartPublisherSDK.NT_PB_SetFrameRate(publisher_handle_, 30);
            NT.NTSmartPublisherSDK.NT_PB_FlipVerticalCamera(publisher_handle_, 0);
            NT.NTSmartPublisherSDK.NT_PB_FlipHorizontalCamera(publisher_handle_, 0);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoBitRate(publisher_handle_, 4096);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoMaxBitRate(publisher_handle_, 4096);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoKeyFrameInterval(publisher_handle_, 30);
            int rotate_degress = 0;
            NT.NTSmartPublisherSDK.NT_PB_RotateCamera(publisher_handle_, rotate_degress);
            int profile_sel = 0;
            if (profile_sel != -1) { NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderProfile(publisher_handle_, profile_sel + 1); }
            NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderSpeed(publisher_handle_, 3);
            NT.NTSmartPublisherSDK.NT_PB_SetPublisherAudioCodecType(publisher_handle_, (int)NT.NT_PB_AudioCodecType.NT_PB_AUDIO_CODEC_TYPE_AAC);
            NT.NTSmartPublisherSDK.NT_PB_SetEchoCancellation(publisher_handle_, 0, 100);
            NT.NTSmartPublisherSDK.NT_PB_SetNoiseSuppression(publisher_handle_, 1);
            NT.NTSmartPublisherSDK.NT_PB_SetAGC(publisher_handle_, 0);
            NT.NTSmartPublisherSDK.NT_PB_SetVAD(publisher_handle_, 0);
        }
        /// <summary>
        /// Releases one stream start. It decrements the count and stops the RTSP stream on
        /// publisher_handle_, and closes and zeroes the handle only when the count reaches exactly
        /// 0. It always returns true. push_handle_ is left for the caller to clear.
        /// </summary>
        public bool Rtsp_Stop()
        {
            publisher_handle_count_--;
            NT.NTSmartPublisherSDK.NT_PB_StopRtspStream(publisher_handle_);
            if (publisher_handle_count_ == 0)
            {
                NT.NTSmartPublisherSDK.NT_PB_Close(publisher_handle_);
                publisher_handle_ = System.IntPtr.Zero;
            }
            return true;
        }
        /// <summary>
        /// Returns an HGlobal copy of the bytes, which the caller owns and must free with
        /// FreeHGlobal. If the copy throws, the block is freed here and the exception is rethrown,
        /// so that path allocates nothing lasting.
        /// </summary>
        private IntPtr BytesToIntPtr(byte[] rgb32Bytes)
        {
            //指针非托管内存地址
            int rgb32BytesLength = rgb32Bytes.Length;

            IntPtr rgb32BytesIntPtr = Marshal.AllocHGlobal(rgb32BytesLength);   // 非托管内存申请字节内存
            try
            {
                Marshal.Copy(rgb32Bytes, 0, rgb32BytesIntPtr, rgb32BytesLength);   // 字节数组拷贝到非托管内存
                return rgb32BytesIntPtr;
            }
            catch
            {
                Marshal.FreeHGlobal(rgb32BytesIntPtr);      // 释放非托管内存
                throw;
            }
        }
        /// <summary>
        /// Posts one still image from a fixed bitmap path to the external-frame layer of
        /// publisher_handle_. The bitmap is locked as 32-bit ARGB, copied out, then unlocked and
        /// disposed before the post, which releases the file early. Only slot 0 of the 16-entry
        /// stride, plane and size arrays is filled. Any exception returns false.
        /// </summary>
        public bool UsbCamera_Image()//usb相机图片推送
        {
            try
            {
                Bitmap myimage = (Bitmap)Image.FromFile(@"C:\Users\Public\Documents\a1.bmp");
                Rectangle rectangle = new Rectangle(0, 0, myimage.Width, myimage.Height);
                System.Drawing.Imaging.BitmapData bitmapData = myimage.LockBits(rectangle, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                IntPtr ptr = bitmapData.Scan0;
                // The buffer size uses the stride, not width x 4, because rows may be padded.
                // Example: a 640 x 480 image has stride 2560, so 2560 x 480 = 1,228,800 bytes.
                int bytes = bitmapData.Stride * myimage.Height;
                byte[] rgb32Bytes = new byte[bytes];
                Marshal.Copy(ptr, rgb32Bytes, 0, bytes);
                int image_width = myimage.Width;
                int image_height = myimage.Height;
                int image_stride = bitmapData.Stride;
                myimage.UnlockBits(bitmapData);
                myimage.Dispose();

                NT.NT_PB_Image cImage = new NT.NT_PB_Image();
                cImage.cb_size_ = (uint)Marshal.SizeOf(cImage);
                cImage.format_ = (int)NT.NT_PB_Video_PlusFormat.NT_PB_VIDEO_PLUS_FORMAT_RGBA;
                cImage.width_ = image_width;
                cImage.height_ = image_height;
                cImage.stride_ = new int[16];
                cImage.stride_[0] = image_stride;
                cImage.plane_ = new IntPtr[16];
                cImage.plane_[0] = BytesToIntPtr(rgb32Bytes);
                cImage.plane_size_ = new int[16];
                cImage.plane_size_[0] = bytes;

                try
                {
                    // The finally block frees the unmanaged copy whether or not the post throws.
                    NT.NTSmartPublisherSDK.NT_PB_PostLayerImage(publisher_handle_, 0, image_layer_index_, ref cImage, 0, IntPtr.Zero);
                }
                finally
                {
                    Marshal.FreeHGlobal(cImage.plane_[0]);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// Starts an RTSP stream on the UsbCameraH264Data path. It collects every slot in
        /// rtsp_server_info_list_ with a nonzero server handle and refuses with a message when
        /// there is none. It then opens the publisher if needed and applies fixed options only for
        /// the first start. On success push_handle_ points at the publisher and the count goes up
        /// by one. On failure the handle is closed only when no earlier start holds it.
        /// </summary>
        public bool UsbCameraH264DataToRtsp_Start(IntPtr ss_hladle, int s_width, int s_height)//使用USB采集数据到RTS服务器
        {
            //使用摄像头显示发布rtsp流先启动rtsp服务
            //启动rtsp服务之后在判断是否启动摄像头
            System.Collections.Generic.Dictionary<int, nt_rtsp_server_info> rtsp_server_info = new System.Collections.Generic.Dictionary<int, nt_rtsp_server_info>();

            // A null list, which is the state before the first OnStart, leaves the set empty and
            // leads to the message below.
            if (rtsp_server_info_list_ != null)
            {
                foreach (KeyValuePair<int, nt_rtsp_server_info> kvp in rtsp_server_info_list_)
                {
                    if (kvp.Value.ServerHandle() != System.IntPtr.Zero)
                    {
                        rtsp_server_info.Add(kvp.Key, kvp.Value);
                    }
                }
            }
            if (rtsp_server_info.Count == 0)
            {
                MessageBox.Show("没有启动rtsp服务，请先点击\"配置查看rtsp服务\"按钮启动rtsp服务.");
                return false;
            }
            if (publisher_handle_ == System.IntPtr.Zero)//如果是0则表示刚刚open 没有推送
            {
                if (!UsbCameraH264DataOpenPublisherHandle(ss_hladle))
                {
                    return false;//不走下面程序
                }
            }
            // Options are applied only before the first start on this handle, so later starts keep
            // the configuration already in place.
            if (publisher_handle_count_ < 1)
            {
                UsbCameraH264DataSetCommonOptionToPublisherSDK(ss_hladle, s_width, s_height);
            }
            if (publisher_handle_ == System.IntPtr.Zero) { return false; }

            //设置发布流请求路径的名称
            NT.NTSmartPublisherSDK.NT_PB_SetRtspStreamName(publisher_handle_, "av0_1");
            // Clearing first makes the attached list match exactly the servers running now.
            NT.NTSmartPublisherSDK.NT_PB_ClearRtspStreamServer(publisher_handle_);//清除rtsp server列表
            foreach (KeyValuePair<int, nt_rtsp_server_info> kvp in rtsp_server_info)
            {
                //这是关联rtsp服务
                NT.NTSmartPublisherSDK.NT_PB_AddRtspStreamServer(publisher_handle_, kvp.Value.ServerHandle(), 0);//添加rtsp server
            }
            NT.NTSmartPublisherSDK.NT_PB_SetPostUserDataQueueMaxSize(publisher_handle_, 3, 0);

            uint publisher_result = NT.NTSmartPublisherSDK.NT_PB_StartRtspStream(publisher_handle_, 0);
            if (publisher_result != 0)
            {
                if (publisher_handle_count_ == 0)
                {
                    NT.NTSmartPublisherSDK.NT_PB_Close(publisher_handle_);
                    publisher_handle_ = System.IntPtr.Zero;
                }
                MessageBox.Show("调用发布rtsp流接口失败");
                return false;
            }
            push_handle_ = publisher_handle_;
            publisher_handle_count_++;
            return true;
        }

        /// <summary>
        /// Same flow as UsbCameraH264DataToRtsp_Start, but it opens with the other USB video option
        /// and, on the first start, builds the colour and external-frame layers at s_width x
        /// s_height. Images for the external layer come from UsbCamera_Image.
        /// </summary>
        public bool UsbCameraToRtsp_Start(IntPtr ss_hladle, int s_width, int s_height)//使用USB采集数据到RTS服务器
        {
            //使用摄像头显示发布rtsp流先启动rtsp服务
            //启动rtsp服务之后在判断是否启动摄像头
            System.Collections.Generic.Dictionary<int, nt_rtsp_server_info> rtsp_server_info = new System.Collections.Generic.Dictionary<int, nt_rtsp_server_info>();

            if (rtsp_server_info_list_ != null)
            {
                foreach (KeyValuePair<int, nt_rtsp_server_info> kvp in rtsp_server_info_list_)
                {
                    if (kvp.Value.ServerHandle() != System.IntPtr.Zero)
                    {
                        rtsp_server_info.Add(kvp.Key, kvp.Value);
                    }
                }
            }
            if (rtsp_server_info.Count == 0)
            {
                MessageBox.Show("没有启动rtsp服务，请先点击\"配置查看rtsp服务\"按钮启动rtsp服务.");
                return false;
            }
            if (publisher_handle_ == System.IntPtr.Zero)//如果是0则表示刚刚open 没有推送
            {
                if (!UsbCameraOpenPublisherHandle(ss_hladle))//摄像头使用主动模式推送USB视频流
                {
                    return false;//不走下面程序
                }
            }
            if (publisher_handle_count_ < 1)
            {
                UsbCameraSetCommonOptionToPublisherSDK(ss_hladle, s_width, s_height);
            }
            if (publisher_handle_ == System.IntPtr.Zero) { return false; }

            //设置发布流请求路径的名称
            NT.NTSmartPublisherSDK.NT_PB_SetRtspStreamName(publisher_handle_, "av0_1");
            NT.NTSmartPublisherSDK.NT_PB_ClearRtspStreamServer(publisher_handle_);//清除rtsp server列表
            foreach (KeyValuePair<int, nt_rtsp_server_info> kvp in rtsp_server_info)
            {
                //这是关联rtsp服务
                NT.NTSmartPublisherSDK.NT_PB_AddRtspStreamServer(publisher_handle_, kvp.Value.ServerHandle(), 0);//添加rtsp server
            }
            NT.NTSmartPublisherSDK.NT_PB_SetPostUserDataQueueMaxSize(publisher_handle_, 3, 0);

            uint publisher_result = NT.NTSmartPublisherSDK.NT_PB_StartRtspStream(publisher_handle_, 0);
            if (publisher_result != 0)
            {
                if (publisher_handle_count_ == 0)
                {
                    NT.NTSmartPublisherSDK.NT_PB_Close(publisher_handle_);
                    publisher_handle_ = System.IntPtr.Zero;
                }
                MessageBox.Show("调用发布rtsp流接口失败");
                return false;
            }
            push_handle_ = publisher_handle_;
            publisher_handle_count_++;
            return true;
        }

        public void SDKVideoPreviewImageCallBack(IntPtr handle, IntPtr user_data, IntPtr image)
        {
        }

        //设置Rtsp设置信息
        public bool Rtsp_Start()
        {
            // Screen-capture RTSP start. It follows the same server gathering, open-once and
            // counting rules as the USB variants, but reapplies frame rate, bit rates, profile,
            // speed and, when IsPush_audio is set, the audio options on every call. Before using
            // them it writes 2048 into edit_bit_rate_ and edit_video_max_bitrate_ and 6 into
            // edit_video_encode_speed_, so those shared values change as a side effect. The stream
            // name is stream1.
            System.Collections.Generic.Dictionary<int, nt_rtsp_server_info> rtsp_server_info = new System.Collections.Generic.Dictionary<int, nt_rtsp_server_info>();
            if (rtsp_server_info_list_ != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<int, nt_rtsp_server_info> kvp in rtsp_server_info_list_)
                {
                    if (kvp.Value.ServerHandle() != System.IntPtr.Zero)
                    {
                        rtsp_server_info.Add(kvp.Key, kvp.Value);
                    }
                }
            }
            if (rtsp_server_info.Count == 0)
            {
                MessageBox.Show("没有启动rtsp服务，请先点击\"配置查看rtsp服务\"按钮启动rtsp服务.");
                return false;
            }
            if (publisher_handle_ == System.IntPtr.Zero)
            {
                if (!OpenPublisherHandle())
                {
                    return false;
                }
            }

            // On the first start this sets the base options, which the lines below then override
            // in part.
            if (publisher_handle_count_ < 1)
            {
                SetCommonOptionToPublisherSDK();
            }


            NT.NTSmartPublisherSDK.NT_PB_SetFrameRate(publisher_handle_, uint.Parse(AppSetZentatoId.Variables.edit_frame_rate_.ToString()));
            NT.NTSmartPublisherSDK.NT_PB_EnableDXGIScreenCapturer(publisher_handle_, 0);//关闭intel集显会花屏
            NT.NTSmartPublisherSDK.NT_PB_DisableAeroScreenCapturer(publisher_handle_, 0);//关闭Win7等操作系统才生效

            AppSetZentatoId.Variables.edit_bit_rate_ = 2048;
            AppSetZentatoId.Variables.edit_video_max_bitrate_ = 2048;//重要参数2048

            // With IsAve_bit_rate_ set, the bit rate sent is 2048; otherwise 0 is sent. Quality is
            // fixed at 10, and the maximum is the 2048 written above.
            if (AppSetZentatoId.Variables.IsAve_bit_rate_) { NT.NTSmartPublisherSDK.NT_PB_SetVideoBitRate(publisher_handle_, AppSetZentatoId.Variables.edit_bit_rate_); }//固定码率 2048
            else NT.NTSmartPublisherSDK.NT_PB_SetVideoBitRate(publisher_handle_, 0);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoQuality(publisher_handle_, 10);

            NT.NTSmartPublisherSDK.NT_PB_SetVideoMaxBitRate(publisher_handle_, AppSetZentatoId.Variables.edit_video_max_bitrate_);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoKeyFrameInterval(publisher_handle_, AppSetZentatoId.Variables.edit_key_frame_);
            // A profile_sel of -1 skips the call; any other value n is sent as n + 1, so 0 becomes
            // 1.
            int profile_sel = AppSetZentatoId.Variables.profile_sel;
            if (profile_sel != -1) { NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderProfile(publisher_handle_, profile_sel + 1); }
            AppSetZentatoId.Variables.edit_video_encode_speed_ = 6;
            NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderSpeed(publisher_handle_, AppSetZentatoId.Variables.edit_video_encode_speed_);

            if (AppSetZentatoId.Variables.IsPush_audio)//声音相关的最后开始设置
            {
                // The selected combo index is cast to uint and used as the device id. An index of
                // -1 would wrap to 4294967295.
                NT.NTSmartPublisherSDK.NT_PB_SetAuidoInputDeviceId(publisher_handle_, (uint)AppSetZentatoId.Variables.combox_auido_input_devices_SelectedIndex);

                if (AppSetZentatoId.Variables.btn_check_speex_encoder_)
                {
                    NT.NTSmartPublisherSDK.NT_PB_SetPublisherAudioCodecType(publisher_handle_, (int)NT.NT_PB_AudioCodecType.NT_PB_AUDIO_CODEC_TYPE_SPEEX);
                    NT.NTSmartPublisherSDK.NT_PB_SetPublisherSpeexEncoderQuality(publisher_handle_, AppSetZentatoId.Variables.edit_speex_quality_);
                }
                else
                {
                    NT.NTSmartPublisherSDK.NT_PB_SetPublisherAudioCodecType(publisher_handle_, (int)NT.NT_PB_AudioCodecType.NT_PB_AUDIO_CODEC_TYPE_AAC);
                }

                NT.NTSmartPublisherSDK.NT_PB_SetMute(publisher_handle_, 0);
                //0 关闭，1 开启
                if (AppSetZentatoId.Variables.btn_check_echo_cancel_)
                {
                    NT.NTSmartPublisherSDK.NT_PB_SetEchoCancellation(publisher_handle_, 1, AppSetZentatoId.Variables.edit_echo_delay_);
                }
                else
                {
                    NT.NTSmartPublisherSDK.NT_PB_SetEchoCancellation(publisher_handle_, 0, 100);
                }
                if (AppSetZentatoId.Variables.btn_check_noise_suppression_)
                {
                    NT.NTSmartPublisherSDK.NT_PB_SetNoiseSuppression(publisher_handle_, 1);//降噪
                }
                else
                {
                    NT.NTSmartPublisherSDK.NT_PB_SetNoiseSuppression(publisher_handle_, 0);
                }
                if (AppSetZentatoId.Variables.btn_check_agc_)
                {
                    NT.NTSmartPublisherSDK.NT_PB_SetAGC(publisher_handle_, 1);
                }
                else
                {
                    NT.NTSmartPublisherSDK.NT_PB_SetAGC(publisher_handle_, 0);
                }
                if (AppSetZentatoId.Variables.btn_check_vad_)
                {
                    NT.NTSmartPublisherSDK.NT_PB_SetVAD(publisher_handle_, 1);
                }
                else
                {
                    NT.NTSmartPublisherSDK.NT_PB_SetVAD(publisher_handle_, 0);
                }
            }


            if (publisher_handle_ == System.IntPtr.Zero) { return false; }
            NT.NTSmartPublisherSDK.NT_PB_SetRtspStreamName(publisher_handle_, "stream1");//取名
            NT.NTSmartPublisherSDK.NT_PB_ClearRtspStreamServer(publisher_handle_);
            foreach (KeyValuePair<int, nt_rtsp_server_info> kvp in rtsp_server_info)
            {
                NT.NTSmartPublisherSDK.NT_PB_AddRtspStreamServer(publisher_handle_, kvp.Value.ServerHandle(), 0);
            }
            NT.NTSmartPublisherSDK.NT_PB_SetPostUserDataQueueMaxSize(publisher_handle_, 3, 0);

            uint publisher_result = NT.NTSmartPublisherSDK.NT_PB_StartRtspStream(publisher_handle_, 0);
            if (publisher_result != 0)
            {
                if (publisher_handle_count_ == 0)
                {
                    NT.NTSmartPublisherSDK.NT_PB_Close(publisher_handle_);
                    publisher_handle_ = System.IntPtr.Zero;
                }
                MessageBox.Show("调用发布rtsp流接口失败");
                return false;
            }
            // Registers the publisher as the relay target and counts this start; Rtsp_Stop undoes
            // one count.
            push_handle_ = publisher_handle_;
            publisher_handle_count_++;
            return true;
        }
        /// <summary>
        /// Plain alias for StartPull.
        /// </summary>
        public bool Camera_StartPull(string url, bool is_rtsp_tcp_mode)
        {
            return StartPull(url, is_rtsp_tcp_mode);
        }
        /// <summary>
        /// Opens a separate URL publisher as the relay target. It refuses while any push handle is
        /// set or when the URL is empty, and it overwrites Play_url with the push URL. The handle
        /// stays in a local until NT_PB_StartPublisher succeeds and is closed on a SetURL or start
        /// failure. From then on, OnVideoDataHandle and OnAudioDataHandle post pulled frames into
        /// it.
        /// </summary>
        public bool Camera_StartPush(string url)
        {
            if (GetPushHandle() != System.IntPtr.Zero) { return false; }
            if (String.IsNullOrEmpty(url)) { return false; }
            this.Play_url = url;
            IntPtr publisher_handle = IntPtr.Zero;
            uint video_option = 4;
            uint audio_option = 4;
            if (NT.NTSmartPublisherSDK.NT_PB_Open(out publisher_handle, video_option, audio_option, 0, IntPtr.Zero) != 0)
            {
                return false;
            }
            if (NT.NTSmartPublisherSDK.NT_PB_SetURL(publisher_handle, url, IntPtr.Zero) != 0)
            {
                NT.NTSmartPublisherSDK.NT_PB_Close(publisher_handle);
                return false;
            }
            if (NT.NTSmartPublisherSDK.NT_PB_StartPublisher(publisher_handle, IntPtr.Zero) != 0)
            {
                NT.NTSmartPublisherSDK.NT_PB_Close(publisher_handle);
                return false;
            }
            SetPushHandle(publisher_handle);
            return true;
        }
        /// <summary>
        /// Like Camera_StartPush, but it opens with video option 0 and audio option 1 and is
        /// configured from AppSetZentatoId.Variables before starting. Unlike StartPush, the audio
        /// options are applied whatever IsPush_audio says, and the shared variables are only read.
        /// Play_url is not touched.
        /// </summary>
        public bool AudioPush(string url)
        {
            if (GetPushHandle() != System.IntPtr.Zero) { return false; }
            if (String.IsNullOrEmpty(url)) { return false; }
            IntPtr publisher_handle = IntPtr.Zero;
            uint video_option = 0;
            uint audio_option = 1;
            if (NT.NTSmartPublisherSDK.NT_PB_Open(out publisher_handle, video_option, audio_option, 0, IntPtr.Zero) != 0)
            {
                return false;
            }
            if (NT.NTSmartPublisherSDK.NT_PB_SetURL(publisher_handle, url, IntPtr.Zero) != 0)
            {
                NT.NTSmartPublisherSDK.NT_PB_Close(publisher_handle);
                return false;
            }

            // Going through ToString and uint.Parse throws an OverflowException if the shared
            // frame rate is negative.
            NT.NTSmartPublisherSDK.NT_PB_SetFrameRate(publisher_handle, uint.Parse(AppSetZentatoId.Variables.edit_frame_rate_.ToString()));
            if (AppSetZentatoId.Variables.IsAve_bit_rate_) { NT.NTSmartPublisherSDK.NT_PB_SetVideoBitRate(publisher_handle, AppSetZentatoId.Variables.edit_bit_rate_); }
            else NT.NTSmartPublisherSDK.NT_PB_SetVideoBitRate(publisher_handle, 0);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoQuality(publisher_handle, AppSetZentatoId.Variables.edit_video_quality_);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoMaxBitRate(publisher_handle, AppSetZentatoId.Variables.edit_video_max_bitrate_);
            NT.NTSmartPublisherSDK.NT_PB_SetVideoKeyFrameInterval(publisher_handle, AppSetZentatoId.Variables.edit_key_frame_);
            int profile_sel = AppSetZentatoId.Variables.profile_sel;
            if (profile_sel != -1) { NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderProfile(publisher_handle, profile_sel + 1); }
            NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderSpeed(publisher_handle, AppSetZentatoId.Variables.edit_video_encode_speed_);

            NT.NTSmartPublisherSDK.NT_PB_SetAuidoInputDeviceId(publisher_handle, (uint)AppSetZentatoId.Variables.combox_auido_input_devices_SelectedIndex);
            if (AppSetZentatoId.Variables.btn_check_speex_encoder_)
            {
                NT.NTSmartPublisherSDK.NT_PB_SetPublisherAudioCodecType(publisher_handle, (int)NT.NT_PB_AudioCodecType.NT_PB_AUDIO_CODEC_TYPE_SPEEX);
                NT.NTSmartPublisherSDK.NT_PB_SetPublisherSpeexEncoderQuality(publisher_handle, AppSetZentatoId.Variables.edit_speex_quality_);
            }
            else
            {
                NT.NTSmartPublisherSDK.NT_PB_SetPublisherAudioCodecType(publisher_handle, (int)NT.NT_PB_AudioCodecType.NT_PB_AUDIO_CODEC_TYPE_AAC);
            }
            NT.NTSmartPublisherSDK.NT_PB_SetMute(publisher_handle, 0);
            if (AppSetZentatoId.Variables.btn_check_echo_cancel_)
            {
                NT.NTSmartPublisherSDK.NT_PB_SetEchoCancellation(publisher_handle, 1, AppSetZentatoId.Variables.edit_echo_delay_);
            }
            else
            {
                NT.NTSmartPublisherSDK.NT_PB_SetEchoCancellation(publisher_handle, 0, 100);
            }
            if (AppSetZentatoId.Variables.btn_check_noise_suppression_)
            {
                NT.NTSmartPublisherSDK.NT_PB_SetNoiseSuppression(publisher_handle, 1);//降噪
            }
            else
            {
                NT.NTSmartPublisherSDK.NT_PB_SetNoiseSuppression(publisher_handle, 0);
            }
            if (AppSetZentatoId.Variables.btn_check_agc_)
            {
                NT.NTSmartPublisherSDK.NT_PB_SetAGC(publisher_handle, 1);
            }
            else
            {
                NT.NTSmartPublisherSDK.NT_PB_SetAGC(publisher_handle, 0);
            }
            if (AppSetZentatoId.Variables.btn_check_vad_)
            {
                NT.NTSmartPublisherSDK.NT_PB_SetVAD(publisher_handle, 1);
            }
            else
            {
                NT.NTSmartPublisherSDK.NT_PB_SetVAD(publisher_handle, 0);
            }

            if (NT.NTSmartPublisherSDK.NT_PB_StartPublisher(publisher_handle, IntPtr.Zero) != 0)
            {
                NT.NTSmartPublisherSDK.NT_PB_Close(publisher_handle);
                return false;
            }
            SetPushHandle(publisher_handle);
            return true;
        }
        /// <summary>
        /// Starts RTSP server slot 0 and then the UsbCameraH264Data stream. Both results are
        /// ignored, so true only means nothing threw. OnStart(0) returning false because the server
        /// is already running does no harm here, because the stream start looks for any running
        /// server.
        /// </summary>
        public bool UsbCameraH264Push(IntPtr ss_handle, int s_width, int s_height)
        {
            try
            {
                OnStart(0);

                UsbCameraH264DataToRtsp_Start(ss_handle, s_width, s_height);

                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// Same as UsbCameraH264Push, but it starts the layered USB stream through
        /// UsbCameraToRtsp_Start.
        /// </summary>
        public bool UsbCameraPush(IntPtr ss_handle, int s_width, int s_height)
        {
            try
            {
                OnStart(0);

                UsbCameraToRtsp_Start(ss_handle, s_width, s_height);

                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Publishes the screen and refuses when a push handle is already set or the URL is empty.
        /// In RTSP mode it starts server slot 0 and then Rtsp_Start, and returns true whatever they
        /// return; the URL is not used there. Otherwise it opens a screen-capture publisher to the
        /// URL and configures it. It registers the publisher with SetPushHandle only after
        /// NT_PB_StartPublisher succeeds. Any exception returns false.
        /// </summary>
        public bool StartPush(string url)
        {
            try
            {
                if (GetPushHandle() != (System.IntPtr)0)
                {
                    return false;
                }
                if (String.IsNullOrEmpty(url)) { return false; }
                IntPtr publisher_handle = IntPtr.Zero;
                //判断是什么类型的推流
                if (IsRtspMode == true)
                {
                    OnStart(0);
                    Rtsp_Start();
                    return true;
                }
                ///////执行Rtmp发布流服务器的逻辑
                uint mode = (uint)NT.NT_PB_VideoCaptureSourceType.NT_PB_VIDEO_CAPTURE_SOURCE_TYPE_SCREEN;
                uint audio_option = 0;
                uint result = 0;

                //抓屏
                result = NT.NTSmartPublisherSDK.NT_PB_Open(out publisher_handle, mode, audio_option, 0, IntPtr.Zero);

                if (result != 0)
                {
                    return false;
                }

                // A failed SetURL closes the local handle, so push_handle_ stays zero and a retry
                // is possible.
                if (NT.NTSmartPublisherSDK.NT_PB_SetURL(publisher_handle, url, (IntPtr)0) != 0)
                {
                    NT.NTSmartPublisherSDK.NT_PB_Close(publisher_handle);
                    return false;
                }

                NT.NTSmartPublisherSDK.NT_PB_SetFrameRate(publisher_handle, uint.Parse(AppSetZentatoId.Variables.edit_frame_rate_.ToString()));
                NT.NTSmartPublisherSDK.NT_PB_EnableDXGIScreenCapturer(publisher_handle, 0);//关闭intel集显会花屏
                NT.NTSmartPublisherSDK.NT_PB_DisableAeroScreenCapturer(publisher_handle, 0);//关闭Win7等操作系统才生效

                // As in Rtsp_Start, the shared bit rate values are overwritten before use, here
                // with 4096.
                AppSetZentatoId.Variables.edit_bit_rate_ = 4096;
                AppSetZentatoId.Variables.edit_video_max_bitrate_ = 4096;
                if (AppSetZentatoId.Variables.IsAve_bit_rate_) { NT.NTSmartPublisherSDK.NT_PB_SetVideoBitRate(publisher_handle, AppSetZentatoId.Variables.edit_bit_rate_); }//固定码率
                else NT.NTSmartPublisherSDK.NT_PB_SetVideoBitRate(publisher_handle, 0);
                NT.NTSmartPublisherSDK.NT_PB_SetVideoQuality(publisher_handle, 10);
                NT.NTSmartPublisherSDK.NT_PB_SetVideoMaxBitRate(publisher_handle, AppSetZentatoId.Variables.edit_video_max_bitrate_);
                NT.NTSmartPublisherSDK.NT_PB_SetVideoKeyFrameInterval(publisher_handle, AppSetZentatoId.Variables.edit_key_frame_);
                int profile_sel = AppSetZentatoId.Variables.profile_sel; if (profile_sel != -1) { NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderProfile(publisher_handle, profile_sel + 1); }
                AppSetZentatoId.Variables.edit_video_encode_speed_ = 6;
                NT.NTSmartPublisherSDK.NT_PB_SetVideoEncoderSpeed(publisher_handle, AppSetZentatoId.Variables.edit_video_encode_speed_);

                if (AppSetZentatoId.Variables.IsPush_audio)//声音相关的最后开始设置
                {
                    NT.NTSmartPublisherSDK.NT_PB_SetAuidoInputDeviceId(publisher_handle, (uint)AppSetZentatoId.Variables.combox_auido_input_devices_SelectedIndex);

                    if (AppSetZentatoId.Variables.btn_check_speex_encoder_)
                    {
                        NT.NTSmartPublisherSDK.NT_PB_SetPublisherAudioCodecType(publisher_handle, (int)NT.NT_PB_AudioCodecType.NT_PB_AUDIO_CODEC_TYPE_SPEEX);
                        NT.NTSmartPublisherSDK.NT_PB_SetPublisherSpeexEncoderQuality(publisher_handle, AppSetZentatoId.Variables.edit_speex_quality_);
                    }
                    else
                    {
                        NT.NTSmartPublisherSDK.NT_PB_SetPublisherAudioCodecType(publisher_handle, (int)NT.NT_PB_AudioCodecType.NT_PB_AUDIO_CODEC_TYPE_AAC);
                    }

                    NT.NTSmartPublisherSDK.NT_PB_SetMute(publisher_handle, 0);
                    //0 关闭，1 开启
                    if (AppSetZentatoId.Variables.btn_check_echo_cancel_)
                    {
                        NT.NTSmartPublisherSDK.NT_PB_SetEchoCancellation(publisher_handle, 1, AppSetZentatoId.Variables.edit_echo_delay_);
                    }
                    else
                    {
                        NT.NTSmartPublisherSDK.NT_PB_SetEchoCancellation(publisher_handle, 0, 100);
                    }
                    if (AppSetZentatoId.Variables.btn_check_noise_suppression_)
                    {
                        NT.NTSmartPublisherSDK.NT_PB_SetNoiseSuppression(publisher_handle, 1);//降噪
                    }
                    else
                    {
                        NT.NTSmartPublisherSDK.NT_PB_SetNoiseSuppression(publisher_handle, 0);
                    }
                    if (AppSetZentatoId.Variables.btn_check_agc_)
                    {
                        NT.NTSmartPublisherSDK.NT_PB_SetAGC(publisher_handle, 1);
                    }
                    else
                    {
                        NT.NTSmartPublisherSDK.NT_PB_SetAGC(publisher_handle, 0);
                    }
                    if (AppSetZentatoId.Variables.btn_check_vad_)
                    {
                        NT.NTSmartPublisherSDK.NT_PB_SetVAD(publisher_handle, 1);
                    }
                    else
                    {
                        NT.NTSmartPublisherSDK.NT_PB_SetVAD(publisher_handle, 0);
                    }
                }

                // A failed start closes the handle and returns false without registering it.
                result = NT.NTSmartPublisherSDK.NT_PB_StartPublisher(publisher_handle, IntPtr.Zero);
                if (result != 0)
                {
                    NT.NTSmartPublisherSDK.NT_PB_Close(publisher_handle);
                    return false;
                }
                SetPushHandle(publisher_handle);
                ///////执行Rtmp发布流服务器的逻辑结束
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stops USB RTSP publishing under the push lock. Rtsp_Stop releases one count, OnStop(0)
        /// shuts server slot 0, and both push_handle_ and AppSetZentatoId.Variables.ask_pullhandle
        /// are set to zero. push_handle_ is cleared even when the count stays above 0 and
        /// publisher_handle_ stays open. Nothing happens when push_handle_ is already zero.
        /// </summary>
        public void UsbCameraStopPush()
        {
            lock (push_handle_mutex_)
            {
                if (push_handle_ == System.IntPtr.Zero)
                {
                    return;
                }
                Rtsp_Stop();
                OnStop(0);
                //这里是AppSetZentatoId发布类负责
                AppSetZentatoId.Variables.ask_pullhandle = push_handle_ = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Stops whichever push is active, chosen by IsRtspMode at stop time. RTSP mode does the
        /// same as UsbCameraStopPush; otherwise the URL publisher in push_handle_ is stopped and
        /// closed. Holding the lock for the whole method means a frame callback cannot post to the
        /// handle while it is being stopped.
        /// </summary>
        public void StopPush()
        {
            lock (push_handle_mutex_)
            {
                if (push_handle_ == System.IntPtr.Zero)
                {
                    return;
                }
                //判断是什么类型的推流
                if (IsRtspMode)
                {
                    Rtsp_Stop();
                    OnStop(0);
                    //这里是AppSetZentatoId发布类负责
                    AppSetZentatoId.Variables.ask_pullhandle = push_handle_ = IntPtr.Zero;
                    return;
                }
                // Stop comes before close. Both copies of the handle are then zeroed, so no later
                // call uses the closed handle.
                NT.NTSmartPublisherSDK.NT_PB_StopPublisher(push_handle_);
                NT.NTSmartPublisherSDK.NT_PB_Close(push_handle_);
                //这里是AppSetZentatoId发布类负责
                AppSetZentatoId.Variables.ask_pullhandle = push_handle_ = IntPtr.Zero;
            }
        }
        #endregion
    }
}
