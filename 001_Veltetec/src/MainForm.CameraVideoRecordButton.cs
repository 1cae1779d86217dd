/*
 * Handles the record button as a single toggle: one click starts a recording for the selected
 * video window and the next click stops it, with is_recordVideoing_ deciding which half runs.
 * Starting tries the sources in order: a selected local camera driven through oDshowEx, then a
 * hardware-decoded network player through the Decode_ functions, and outside camera mode a pull
 * player recorded by the player SDK into a temp folder. The two halves share fields so the stop
 * half can undo the start: the saved preview resolution, the saved decoder context, the
 * Recordfilepath builder, the showTime timer with the runTime stopwatch, and the before_* enabled
 * flags. In camera mode the stop half loads the finished file into the list and, when AutoTimeSet
 * is non-empty, extracts an image from it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SmartRelayDemo;
using Veltetec.oComponent;
using Veltetec.oTool;
using NT;

#pragma warning disable CS0618
namespace Veltetec {
  public partial class MainForm : KoPaLayoutForm, IMessageFilter,IMyParentForm {
    /// <summary>
    /// Runs on the UI thread. btRecord is disabled first and re-enabled before most of the returns
    /// below, which blocks repeated clicks while the long start or stop sequence and its waits run.
    /// Exceptions are caught and written to the log as a fixed tag followed by the exception text.
    /// </summary>
    private void BtRecord_Click(object sender,EventArgs e) {
      try {
        btRecord.Enabled=false;
        // A click on a hidden video window only re-enables the button.
        if(!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
        {
          btRecord.Enabled=true;
          return;
        }
        // is_recording_ is a separate flag from is_recordVideoing_. While it is set, the click
        // only shows a message through MsgFromIni2 and repaints the toolbar button, and the
        // recording state is left as it was.
        if(is_recording_==true)
        {
          MsgFromIni2(71);
          btRecord.Enabled=true;
          DoctheLowerToolbar.btRecord.Invalidate();
          return;
        }
              
        // Any earlier recording thread is aborted before the toggle, so only the thread started by
        // this click remains.
        if(RecordoThread!=null)RecordoThread.Abort();
        // The toggle picks the half to run: false becomes true and starts a recording, and true
        // becomes false and stops it. The start paths set the flag to true again once they commit
        // to a source.
        is_recordVideoing_=!is_recordVideoing_;
        if(is_recordVideoing_) {
          //录像前大小
          mnRight1ScreenFitSizeScale_Click(null,null);
          //录像前必须关闭各种技术，以此防止同时读取usb摄像头引起的异常
          IsCheckUSBCamera1200_ImageOK=false;
          // The current enabled states are read before everything is disabled. The stop half later
          // reads back the before_* fields and calls Record_SetAllEnabledTobefore, so the read has
          // to come before the disable.
          Record_GetbeforeAllEnabled();
          Record_SetAllEnabled(false);
          // Camera mode covers the local camera (selectedCam) and the network players in
          // bidu_hw_Players and hw_Players. Every other mode skips to the pull-player recorder
          // further down.
          if(mTeacherStatus==TeacherStatus.Cammera) {
            // A selected local camera takes priority over the network players, and this branch
            // ends with its own return.
            if(selectedCam!=null) {
              //录像按钮
              IsSotpRecord=false;
              is_recordVideoing_=true;
              // With a single screen, the MultipleScreen entity state, status, tags and result
              // text are cleared before recording.
              if(wnds.ScreenNumber==1)
              {
                MultipleScreen.KoEntityOperate(20,0);
                MultipleScreen.KoResetStatus();
                MultipleScreen.KoDeleteAllTag();
                tbResult.Text="";
                MultipleScreen_output1.Clear();//不让它保存结果集
                MultipleScreen_delSave1.Clear();
              }
              // The cross rule of window 0 is hidden and its snapshot-save flag cleared. The Count
              // checks keep empty lists from being indexed.
              if(VideoShowRusIsShow.Count>0)
              {
                if(VideoShowRusIsShow[0])
                {
                  if(VideoRusIsSnapSave.Count>0)  VideoRusIsSnapSave[0]=false;
                  VideoShowRusIsShow[0]=false;
                  MultipleScreen.KoShowCrossRule(0);
                }
              }
              DocfulldrawTool2BtDrag_Click(btDrag,null);//结束任何批注状态

              if(wnds.ScreenNumber==1)
              {
                btVideoSetting_Click(btVideoSetting,null);
                btVideoSetting.Selected=true;
              }
              //主动退出拉摄像头推流
              if(hudong_mode==0)
              {
                // In hudong_mode 0 the ddd_FromFile thread is stopped here. It is started again
                // further down, after the pusher has been restarted at the new size.
                if(oThrea_ddd_FromFile!=null)oThrea_ddd_FromFile.Abort();
              }
              int iiWidth=0,iiheight=0;
              // ReadResToInt fills iiWidth and iiheight from the preview resolution text. Only the
              // width is tested.
              ReadResToInt(selectedCam.PreviewRes,ref iiWidth,ref iiheight);
              // Above 1920 pixels wide, the preview is stopped and lowered before recording. The
              // old resolution is kept in Is_1200USBCameraRecorPrs_old so the stop half can
              // restore it.
              if(iiWidth>1920)//摄像头分辨率是否大于1080p
              {
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible=false;
                spEx3.Panel1.Refresh();
                Is_1200USBCameraRecorPrs_old=selectedCam.PreviewRes;
                selectedCam.VideoStatus=VideoStatus.Stoping;
                string previewRes="1920×1080";
                // recordRes is the first supported size among 1280×960, 1600×1200 and 2592×1944,
                // and 1920×1080 when none is supported. Example: a camera that supports 1600×1200
                // and 2592×1944 but not 1280×960 gets 1600×1200.
                string recordRes=selectedCam.IsSupportRes("1280×960")==true?"1280×960":selectedCam.IsSupportRes("1600×1200")==true?"1600×1200":selectedCam.IsSupportRes("2592×1944")==true?"2592×1944":previewRes;
                
                // When Is16Ratio9 reports the current preview as 16:9, the preview drops to
                // 1920×1080. Otherwise it takes recordRes, except that 2592×1944 is reached by way
                // of 1920×1080; the stop half repeats the same two steps. Example: a 3264×2448
                // preview on the camera above becomes 1600×1200.
                if(Is16Ratio9(selectedCam.PreviewRes)==true)
                {
                  selectedCam.PreviewRes=previewRes;
                }
                else if(recordRes=="2592×1944")
                {
                  selectedCam.PreviewRes=previewRes;
                  selectedCam.PreviewRes=recordRes;
                }
                else
                {
                  selectedCam.PreviewRes=recordRes;
                }

                int indx_=-1;
                // GetCameraScreenIndx gives -1 when the camera has no screen slot, and slot 0 is
                // used instead. The window-mode calls receive the slot number plus one.
                indx_=GetCameraScreenIndx(selectedCam);
                if(indx_==-1)indx_=0;
                SuspendLayout();
                // For MJPG, the window mode is recalculated only with a single screen, the preview
                // region is taken from the selected window, and two waits pass before the switch
                // to FitSizeScale. Other formats get FitSizeFill and are set back to Previewing at
                // once.
                if(selectedCam.PreviewFormat=="MJPG")
                {
                  selectedCam.MultiThreadPreview=true;
                  ReadResToInt(selectedCam.PreviewRes.ToString(),ref ddMainWidth,ref ddMainHeight);
                  Point pt=new Point(0,0);
                  Size pt2=new Size(0,0);
                  HHSDK.HHAV_INFO hhavInfo=new HHSDK.HHAV_INFO();
                  hhavInfo.nVideoWidth=ddMainWidth;
                  hhavInfo.nVideoHeight=ddMainHeight;
                  if(wnds.ScreenNumber==1)videoInfo[indx_].ZoomValue=mn1ScreenSetWindowMode(videoInfo[indx_].ZoomMode,hhavInfo.nVideoWidth,hhavInfo.nVideoHeight,indx_+1,ref pt,ref pt2);//设置窗口模式
                  selectedCam.PreRegion=wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].ClientRectangle;
                  DelaySeconds(1);
                  Delay(500);
                  selectedCam.WndMode=ZoomMode.FitSizeScale;
                }
                else
                {
                  selectedCam.MultiThreadPreview=true;
                  selectedCam.PreRegion=wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].ClientRectangle;
                  selectedCam.WndMode=ZoomMode.FitSizeFill;
                  selectedCam.VideoStatus=VideoStatus.Previewing;
                }
                //再重新将之前的分辨率拿出给UI操作
                ReadResToInt(selectedCam.PreviewRes.ToString(),ref ddMainWidth,ref ddMainHeight);
                HHSDK.HH_CHANNEL_INFO_SIMPLE chlInfo=new HHSDK.HH_CHANNEL_INFO_SIMPLE();
                HHSDK.HHAV_INFO avInfo=new HHSDK.HHAV_INFO();
                avInfo.nVideoWidth=ddMainWidth;
                avInfo.nVideoHeight=ddMainHeight;
                        // IsOpenImage is raised only around SetWindowMode and cleared straight
                        // after it.
                        IsOpenImage=true;
                        Point pt11=new Point(0,0);
                        Size pt22=new Size(0,0);
                        videoInfo[indx_].ZoomValue= SetWindowMode(videoInfo[indx_].ZoomMode,avInfo.nVideoWidth,avInfo.nVideoHeight,indx_+1,ref pt11,ref pt22);//设置窗口模式
                        IsOpenImage=false;
                // The slot's video info is reset to the new size, an empty channel structure, no
                // channel handle and window index 0.
                this.videoInfo[indx_].avInfo=avInfo;//当前设备编号对应的通道信息
                this.videoInfo[indx_].chInfo=chlInfo;//选中的通道
                this.videoInfo[indx_].handleChannel=IntPtr.Zero;
                this.videoInfo[indx_].wndIndex=0;
              }
              else//1080用usb摄像头sdk录像  OK
              {
                // At 1920 pixels wide or less the resolution is kept, but it is still saved as the
                // old value, so the stop half's restore also runs in this case.
                Is_1200USBCameraRecorPrs_old=selectedCam.PreviewRes;
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible=false;
                spEx3.Panel1.Refresh();
                int indx_=-1;
                indx_=GetCameraScreenIndx(selectedCam);
                if(indx_==-1)indx_=0;
                //开始画面适配
                if(selectedCam.PreviewFormat=="MJPG")
                {
                  selectedCam.MultiThreadPreview=true;
                  ReadResToInt(selectedCam.PreviewRes.ToString(),ref ddMainWidth,ref ddMainHeight);
                  Point pt=new Point(0,0);
                  Size pt2=new Size(0,0);
                  HHSDK.HHAV_INFO hhavInfo=new HHSDK.HHAV_INFO();
                  hhavInfo.nVideoWidth=ddMainWidth;
                  hhavInfo.nVideoHeight=ddMainHeight;
                  if(wnds.ScreenNumber==1)videoInfo[indx_].ZoomValue=mn1ScreenSetWindowMode(videoInfo[indx_].ZoomMode,hhavInfo.nVideoWidth,hhavInfo.nVideoHeight,indx_+1,ref pt,ref pt2);//设置窗口模式
                  selectedCam.PreRegion=wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].ClientRectangle;
                  DelaySeconds(1);
                  Delay(500);
                  selectedCam.WndMode=ZoomMode.FitSizeScale;
                }
                //结束画面适配
              }
              //usb相机判断H264格式
              if(is_1200USBCamera == true && selectedCam.PreviewFormat=="H264") {
                // H264 with is_1200USBCamera set records to an .mp4 file whose path is stored on
                // the camera object, and the stop half reads that property back. recordDir999 and
                // recordName stay in fields for the image extraction at stop.
                recordDir999 = frame.VideoSavePath+"\\";
                // The name is DisplayUserName_StudentName_ followed by a yyyyMMddHHmmss timestamp
                // in hudong_mode 0, and the timestamp alone in other modes.
                if(hudong_mode==0)recordName = Camera_User_Info.DisplayUserName.ToString()+"_"+Camera_User_Info.StudentName+"_"+ DateTime.Now.ToString("yyyyMMddHHmmss");
                else recordName = DateTime.Now.ToString("yyyyMMddHHmmss");
                recordExt=".mp4";
                selectedCam.RecordFilePath = recordDir999+recordName+recordExt;
                //录像
                DelaySeconds(2);
                oDshowEx.StartRecord(selectedCam.DevPtr,IntPtr.Zero,"");//开始录像
              }
              else//其余设置格式使用dshow录像工作正常的格式是MJPG,其他可能有问题
              {
                // Other formats record to .avi with the same naming rule. The path is handed to
                // oDshowEx before StartRecord, which in this case also receives the camera's
                // parent window.
                StringBuilder strPath=new StringBuilder(MAX_PATH);//录像路径最大长度
                strPath.Append(frame.VideoSavePath);
                strPath.Append("\\");
                if(hudong_mode==0)strPath.Append(Camera_User_Info.DisplayUserName.ToString() + "_" + Camera_User_Info.StudentName.ToString()+"_");
                strPath.Append(DateTime.Now.ToString("yyyyMMddHHmmss"));
                strPath.Append(".avi");
                oDshowEx.SetRecordFilePath(selectedCam.DevPtr,strPath.ToString(0,strPath.Length));
                oDshowEx.StartRecord(selectedCam.DevPtr,selectedCam.HwndParent,"");//开始录像
              }
              if(RecordoThread!=null)RecordoThread.Abort();
              RecordoThread= new Thread(Tread_RecordoThread);
              // As a background thread, the recording thread does not keep the process alive.
              RecordoThread.IsBackground=true;
              RecordoThread.Start();
              Delay(500);
              lbRecordTime.Visible=true;
              lbRecordTime.Text="● 00:00";
              showTime.Interval=1000;
              // Elapsed is detached before it is attached, so repeated starts leave one
              // subscription. runTime is a new stopwatch for each recording.
              showTime.Elapsed-=showTime_Elapsed;
              showTime.Elapsed+=showTime_Elapsed;
              showTime.Start();
              runTime=new Stopwatch(); //定义秒计时
              runTime.Start();
              // The window hidden during the resolution change is shown again. H264 gets an extra
              // wait before the pusher below is restarted.
              wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible=true;
              spEx3.Panel1.Refresh();
              if(selectedCam.PreviewFormat=="H264")DelaySeconds(2);
              //设置1080
              if(hudong_mode==0 && selectedCam!=null)
              {                
                ReadResToInt(selectedCam.PreviewRes,ref ddMainWidth,ref ddMainHeight);
                bool pit16_10_=Is16Ratio9(selectedCam.PreviewRes.ToString());
                if(pit16_10_==true)
                {
                  destWidth=1920;
                  destHeight=1080;
                }
                else
                {
                  destWidth=1280;
                  destHeight=960;
                }
                // Only the first pusher is used, and it pushes from window 0's handle whichever
                // window is selected.
                SmartRelayDemo.nt_stream_relay_wrapper sss=UsbCamera_Pusher_[0];
                sss.UsbCameraStopPush();//推流先stop
                Delay(VERTRES);
                sss.UsbCameraPush(wnds.VideoSourPlayerlist[0].Handle,destWidth,destHeight);
                if(oThrea_ddd_FromFile!=null)oThrea_ddd_FromFile.Abort();
                oThrea_ddd_FromFile= new Thread(ddd_FromFile_void);
                oThrea_ddd_FromFile.IsBackground=true;
                oThrea_ddd_FromFile.Start();
              }
              btRecord.Enabled=true;
              return;
            }
            //录像按钮
            if(bidu_hw_Players[wnds.SelectedWindowIndex]!=null) {
              // A hardware-decoded player records here only when it has a decoder, is playing, and
              // the layout is not a single screen. The expression parses as
              // (ScreenNumber==1)==false.
              if(bidu_hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl!=IntPtr.Zero && bidu_hw_Players[wnds.SelectedWindowIndex].IsPlaying==true && wnds.ScreenNumber==1==false) {
                IsSotpRecord=false;
                is_recordVideoing_=true;
                RecordoThread= new Thread(Tread_RecordoThread);
                RecordoThread.IsBackground=true;
                RecordoThread.Start();
                string Username=wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].Text;
                var time=DateTime.Now.ToString("yyyyMMddHHmmss");
                string filepath="";
                if(hudong_mode==0)filepath=frame.VideoSavePath+"\\"+Camera_User_Info.DisplayUserName+"_"+Camera_User_Info.StudentName+"_"+time+".mp4";
                else
                {
                  filepath=frame.VideoSavePath+"\\"+time+".mp4";
                }
                // Recordfilepath is a shared builder that is cleared with Length=0 and refilled.
                // It keeps the path for the stop half's file check and image extraction.
                Recordfilepath.Length=0;
                Recordfilepath.Append(filepath);
                Decode_StartRecorder(bidu_hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl,Recordfilepath.ToString());
                // The decoder context is saved so the stop half calls the recorder stop on the
                // same context. It is reset to IntPtr.Zero after stopping.
                save_recordVideoing_m_pH264DecCtxl=bidu_hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl;
                lbRecordTime.Visible=true;
                lbRecordTime.Text="● 00:00";
                showTime.Interval=1000;
                showTime.Elapsed -= showTime_Elapsed;
                showTime.Elapsed += showTime_Elapsed;
                showTime.Start();
                runTime = new Stopwatch(); //定义秒计时
                runTime.Start();
                btRecord.Enabled=true;
                return;
              }
            }
            // This branch runs for a USBCamer1200Network player when both the configured maximum
            // width and the player width are 5184. The live source is stopped, any decoder is
            // destroyed, and a new decoder is started on the device's stream.
            // is_2000Camera_MJPG_Record marks this so the stop half rebuilds the MJPEG source.
            if(hw_Players[wnds.SelectedWindowIndex].nDeviceType==DVS_MACHINE_TYPE.USBCamer1200Network && AppSetZentatoId.Variables.UsbMax_PreviewRes_Width==5184 && hw_Players[wnds.SelectedWindowIndex].nwidth==5184) {
              //这个是wifi摄像头2000S看回放的时候先停止直观的restream,然后用h264格式  OK
              wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].SignalToStop();
              // WaitForStop follows SignalToStop, so the source has stopped before a decoder is
              // started on the same window handle.
              wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].WaitForStop();
              wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Refresh();
              if(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl!=IntPtr.Zero) {
                Decode_DestroyCtrl(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl);
                hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl=IntPtr.Zero;
                hw_Players[wnds.SelectedWindowIndex].IsPlaying=false;
              }
              hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl=IntPtr.Zero;
              hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl=Decode_CreateCtrl();
              // The size callback is registered before Decode_StartVideo, and the context itself
              // is passed as the callback's user value.
              Decode_SetVideoSizeCallBack(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl,mVideoSizeCallback,hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl);//视频格式支持h264，不能使用ffmpeg
              int nflag=Decode_StartVideo(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl,zheima_mode,wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Handle,"rtsp://"+hw_Players[wnds.SelectedWindowIndex].IP+"/av0_1");
              hw_Players[wnds.SelectedWindowIndex].is_2000Camera_MJPG_Record=true;
            }
            // Any player with a live decoder, including one just created above, starts recording
            // here.
            if(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl!=IntPtr.Zero) {
              IsSotpRecord=false;
              is_recordVideoing_=true;
              RecordoThread= new Thread(Tread_RecordoThread);
              RecordoThread.IsBackground=true;
              RecordoThread.Start();
              string Username=wnds.lbDisplayUserNameList[wnds.SelectedWindowIndex].Text;
              var time=DateTime.Now.ToString("yyyyMMddHHmmss");
              string filepath="";
              if(hudong_mode==0)filepath=frame.VideoSavePath+"\\"+Camera_User_Info.DisplayUserName+"_"+Camera_User_Info.StudentName+"_"+time+".mp4";
              else
              {
                filepath=frame.VideoSavePath+"\\"+time+".mp4";
              }
              Recordfilepath.Length=0;
              Recordfilepath.Append(filepath);
              // The record frame rate comes from a fixed constant when the maximum width is 5184,
              // is 60 for the IMX482_1 type, and otherwise is the rate returned by
              // HttpGetFrameRate.
              if(AppSetZentatoId.Variables.UsbMax_PreviewRes_Width==5184) Decode_SetRecordFps(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl,WM_CLOSE);
              else
              {
                if(hw_Players[wnds.SelectedWindowIndex].ExpType==DVS_MACHINE_TYPE.IMX482_1) {//SM260新型号
                    Decode_SetRecordFps(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl,60);
                }
                else {
                    int frameRate=HttpGetFrameRate();
                    Decode_SetRecordFps(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl,frameRate);
                }
              }
              Decode_StartRecorder(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl,Recordfilepath.ToString());
              save_recordVideoing_m_pH264DecCtxl=hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl;
              lbRecordTime.Visible=true;
              lbRecordTime.Text="● 00:00";
              showTime.Interval=1000;
              showTime.Elapsed -= showTime_Elapsed;
              showTime.Elapsed += showTime_Elapsed;
              showTime.Start();
              runTime = new Stopwatch(); //定义秒计时
              runTime.Start();
            }
            btRecord.Enabled=true;
            return;
          }
          IsSotpRecord=false;

          RecordoThread= new Thread(Tread_RecordoThread);
          RecordoThread.IsBackground=true;
          RecordoThread.Start();
          // bidu_Player at the selected index is used when it exists and is playing. Otherwise
          // PlayerRelays at the same index is used. If neither exists and plays, the click ends
          // without recording.
          var pull = bidu_Player[wnds.SelectedWindowIndex];
          if(pull==null) {
            pull=PlayerRelays[wnds.SelectedWindowIndex];
            if(pull==null) {
              btRecord.Enabled=true;
              return;
            }
            if(pull.IsPlaying()==false) {
              btRecord.Enabled=true;
              return;
            }
          }
          else if(pull.IsPlaying()==false) {
            pull=PlayerRelays[wnds.SelectedWindowIndex];
            if(pull==null) {
              btRecord.Enabled=true;
              return;
            }
            if(pull.IsPlaying()==false) {
              btRecord.Enabled=true;
              return;
            }
          }
          // The chosen player's pull_handle_ is the recorder handle, and a zero handle ends the
          // click.
          publisher_handle_ = pull.pull_handle_; //录像源
          if(publisher_handle_==IntPtr.Zero) {
            btRecord.Enabled=true;
            return;
          }
          // Files go to Rec_temp under the settings path. The folder is created if missing and
          // passed to DeleteFolder before the recorder is pointed at it. A nonzero SDK result
          // counts as failure.
          string dir = AppSetZentatoId.Variables.SettingIniFilePath+"\\Rec_temp";
          if(!Directory.Exists(dir))
            Directory.CreateDirectory(dir); //创建目录
          DeleteFolder(dir);
          uint res = NT.NTSmartPlayerSDK.NT_SP_SetRecorderDirectory(publisher_handle_,dir); //设置录像存放目录
          if(res!=0) {
            System.Windows.Forms.MessageBox.Show("设置录像目录失败，请确保目录存在且是英文目录"); btRecord.Enabled=true; return; }
          //录像文件大小
          uint size = 300;
          // 300 × 1024 = 307200 is the value passed as the maximum file size.
          size=size * 1024;
          NTSmartPublisherSDK.NT_PB_SetRecorderFileMaxSize(publisher_handle_,size);
          //录像文件名
          NT.NT_SP_RecorderFileNameRuler ruler = new NT.NT_SP_RecorderFileNameRuler();
          // File names come from the ruler: type 0 with the yyyyMMddHHmmss prefix, and the date
          // and time append fields set to 0, since the prefix already carries both.
          this.rec_file_name_prefix_=DateTime.Now.ToString("yyyyMMddHHmmss");
          ruler.type_=0;
          ruler.file_name_prefix_=rec_file_name_prefix_;
          ruler.append_date_=0;
          ruler.append_time_=0;
          // The callback delegate is kept in a field so it stays reachable while native code holds
          // it. A temporary delegate could be reclaimed by the garbage collector.
          this.record_call_back_=this.SDKRecorderCallBack;
          NTSmartPlayerSDK.NT_SP_SetRecorderCallBack(publisher_handle_,wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Handle,this.record_call_back_);
          NTSmartPlayerSDK.NT_SP_SetRecorderFileNameRuler(publisher_handle_,ref ruler);
          // is_recordVideoing_ is set only after NT_SP_StartRecorder returns 0.
          res=NTSmartPlayerSDK.NT_SP_StartRecorder(publisher_handle_); //开始录像
          if(res!=0) {
            System.Windows.Forms.MessageBox.Show("录像失败!"); btRecord.Enabled=true; return;
          }
          is_recordVideoing_=true;
          btRecord.Enabled=true;
        }
        else {
          if(mTeacherStatus==TeacherStatus.Cammera) {
            // In camera mode the flags are cleared first, the recording thread is aborted, and the
            // timer, label and stopwatch are stopped before the source-specific stop.
            IsSotpRecord=true;
            is_recordVideoing_=false;
            if(RecordoThread!=null)RecordoThread.Abort();
            lbRecordTime.Visible=false;
            showTime.Elapsed-=showTime_Elapsed;
            showTime.Stop();
            runTime.Stop();
            if(selectedCam!=null) {
              // The local camera stop mirrors its start: the window is hidden, recording stopped,
              // the file listed, the resolution restored, and then the window, pusher and controls
              // are put back. This branch ends with its own return.
              wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible=false;
              spEx3.Panel1.Refresh();
              //录像按钮
              if(hudong_mode==0)
              {
                if(oThrea_ddd_FromFile!=null)oThrea_ddd_FromFile.Abort();
              }
              if(is_1200USBCamera == true && selectedCam.PreviewFormat=="H264") {
                // The H264 .mp4 path comes back from selectedCam.RecordFilePath. Watcher events
                // stay off through this step and are turned on again further down.
                oDshowEx.StopRecord(selectedCam.DevPtr,"");
                watcher.EnableRaisingEvents = false;
                lbToAvi.Text=oLang.oReadLangFromIni("MainForm","Text_lbToAvi");
                lbToAvi.Font = new Font(frame.CurFont.Name, 40);
                lbToAvi.Location = new System.Drawing.Point(tabVideoPage.Location.X + tabVideoPage.Panel2.Width / 2 - lbToAvi.Width / 2, tabVideoPage.Location.Y + tabVideoPage.Panel2.Height - lbToAvi.Height - MAX_PULL_ADDR_NUM);
                lbToAvi.Visible=true;
                lbToAvi.BringToFront();
                  // s_USBCamera_fps falls back to 15 when it is not above zero.
                  if(!(s_USBCamera_fps > 0))this.s_USBCamera_fps=15;
                  lbToAvi.Visible=false;
                  try {
                    watcher.EnableRaisingEvents = false;
                      // An existing file is added to the list. With AutoTimeSet non-empty, an
                      // image is extracted to recordDir999+recordName, which is the same path
                      // without its extension. Errors here are swallowed, so the restore below
                      // still runs.
                      if(File.Exists(selectedCam.RecordFilePath.ToString())){
                        olv.LoadDoc2ListView(selectedCam.RecordFilePath.ToString(),System.IntPtr.Zero);
                        if(frame.AutoTimeSet!="")
                        {
                            ExtractImageFromVideoByStartTime(selectedCam.RecordFilePath,recordDir999+recordName,frame.AutoTimeSet);
                        }
                      }
                  }
                  catch(Exception) {
                  }
              }
              else
              {
                // Other formats stop the recorder, pause the preview and read the path back from
                // oDshowEx. Here the extraction target is the full path, .avi included.
                oDshowEx.StopRecord(selectedCam.DevPtr,"");//停止录像
                selectedCam.VideoStatus=VideoStatus.Stoping;
                StringBuilder strPath=new StringBuilder(MAX_PATH);//录像路径最大长度
                oDshowEx.GetRecordFilePath(selectedCam.DevPtr,strPath,"");
                if(File.Exists(strPath.ToString())) {
                  olv.LoadDoc2ListView(strPath.ToString(),System.IntPtr.Zero);
                  if(frame.AutoTimeSet!="")
                        {
                            ExtractImageFromVideoByStartTime(strPath.ToString(),strPath.ToString(),frame.AutoTimeSet);
                        }
                }
                selectedCam.VideoStatus=VideoStatus.Previewing;
              }
              // The resolution saved at start is restored, with 2592×1944 reached by way of
              // 1920×1080 as at start. Example: a saved 2592×1944 is set as 1920×1080 and then
              // 2592×1944, while a saved 1280×720 is set directly.
              if(Is_1200USBCameraRecorPrs_old!="")
              {
                selectedCam.VideoStatus=VideoStatus.Stoping;
                Delay(300);
                if(Is_1200USBCameraRecorPrs_old=="2592×1944") {
                  selectedCam.PreviewRes="1920×1080";
                }
                selectedCam.PreviewRes=Is_1200USBCameraRecorPrs_old;
                Delay(300);
                selectedCam.MultiThreadPreview=true;
                selectedCam.PreRegion=wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].ClientRectangle;//大小位置
                selectedCam.WndMode=ZoomMode.FitSizeFill;
                selectedCam.VideoStatus=VideoStatus.Previewing;
              }
              //再重新将之前的分辨率拿出给UI操作
              ReadResToInt(selectedCam.PreviewRes.ToString(),ref ddMainWidth,ref ddMainHeight);
              HHSDK.HH_CHANNEL_INFO_SIMPLE chlInfo=new HHSDK.HH_CHANNEL_INFO_SIMPLE();
                HHSDK.HHAV_INFO avInfo=new HHSDK.HHAV_INFO();
                avInfo.nVideoWidth=ddMainWidth;
                avInfo.nVideoHeight=ddMainHeight;                
                //指向非全屏
                int indx_=-1;
                // The same slot fallback to 0 as at start is applied before the window mode is
                // recalculated for the restored size.
                indx_=GetCameraScreenIndx(selectedCam);
                if(indx_==-1)indx_=0;
                IsOpenImage=true;
                Point pt=new Point(0,0);
                Size pt2=new Size(0,0);
                videoInfo[indx_].ZoomValue= SetWindowMode(videoInfo[indx_].ZoomMode,avInfo.nVideoWidth,avInfo.nVideoHeight,indx_+1,ref pt,ref pt2);//设置窗口模式
                IsOpenImage=false;
              //指向全屏
              if(wnds.ScreenNumber==1)
                {
                  // With a single screen, the zoom sliders get the range 5 to 200 and slot 0's
                  // zoom value. The change handlers are detached while Value is set, so the
                  // assignment does not run them, and are then reattached.
                  DoctheLowerToolbar.Tezoom.Max=200;
                  DoctheLowerToolbar.Tezoom.Min=5;
                  DoctheLowerToolbar.Tezoom.TrackValueChaned -= DocTezoom_ValueChaned;
                  DoctheLowerToolbar.Tezoom.Value=videoInfo[0].ZoomValue;
                  DoctheLowerToolbar.Tezoom.TrackValueChaned += DocTezoom_ValueChaned;
                  if(UI_mode==1)
                  {
                    trackZoom.TrackValueChaned -= trackZoom_TrackValueChaned;
                    trackZoom.Min=DoctheLowerToolbar.Tezoom.Min;
                    trackZoom.Max=DoctheLowerToolbar.Tezoom.Max;
                    trackZoom.Value=DoctheLowerToolbar.Tezoom.Value;
                    trackZoom.TrackValueChaned += trackZoom_TrackValueChaned;
                  }
                  videoInfo[0].avInfo=avInfo;
                  IPCam_MultipleScreen_OneScreen_Size();//一页屏才设置大小
                }
              // Watcher events resume only after the recording has stopped and its file has been
              // handled.
              watcher.EnableRaisingEvents = true;
              this.videoInfo[indx_].avInfo=avInfo;
              this.videoInfo[indx_].chInfo=chlInfo;
              this.videoInfo[indx_].handleChannel=IntPtr.Zero;
              this.videoInfo[indx_].wndIndex=0;
              if(ddMainWidth >= 5184) {
                cbPreFormat.Enabled=false;//2000s固定MJPG格式
              }
              // The controls read at start get their enabled states back, and the record icon
              // returns to its idle image.
              btMeause_t.Enabled=before_btMeause_t_Enabled;
              btDianPingDraw.Enabled=before_btDianPingDraw_Enabled;
              plPage13.Enabled=before_plPage13_Enabled;
              plPage11.Enabled=before_plPage11_Enabled;
              cbPreRes.Enabled=before_cbPreRes_Enabled;
              cbPreFormat.Enabled=before_cbPreFormat_Enabled;
              string icoPath=SetIcoPath(icoType.dark);
              btRecord.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath+"录像.png");
              save_recordVideoing_m_pH264DecCtxl=IntPtr.Zero;
              IsCheckUSBCamera1200_ImageOK=true;
              //usb相机设置1080
              if(hudong_mode==0 && selectedCam!=null)
              {                
                ReadResToInt(selectedCam.PreviewRes,ref ddMainWidth,ref ddMainHeight);
                bool pit16_10_=Is16Ratio9(selectedCam.PreviewRes.ToString());
                if(pit16_10_==true)
                {
                  destWidth=1920;
                  destHeight=1080;
                }
                else
                {
                  destWidth=1280;
                  destHeight=960;
                }
                SmartRelayDemo.nt_stream_relay_wrapper sss=UsbCamera_Pusher_[0];
                sss.UsbCameraStopPush();//推流先stop
                Delay(VERTRES);
                sss.UsbCameraPush(wnds.VideoSourPlayerlist[0].Handle,destWidth,destHeight);
                if(oThrea_ddd_FromFile!=null)oThrea_ddd_FromFile.Abort();
                oThrea_ddd_FromFile= new Thread(ddd_FromFile_void);
                oThrea_ddd_FromFile.IsBackground=true;
                oThrea_ddd_FromFile.Start();
              }
              DelaySeconds(2);
              wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible=true;
              Record_SetAllEnabledTobefore();
                btRecord.Enabled=true;
                return;
              }
            //录像按钮
            if(bidu_hw_Players[wnds.SelectedWindowIndex]!=null) {
              // A hardware-decoded player is stopped through the saved context, not the player's
              // current one, under the same layout condition as at start.
              if(save_recordVideoing_m_pH264DecCtxl!=IntPtr.Zero && bidu_hw_Players[wnds.SelectedWindowIndex].IsPlaying==true && wnds.ScreenNumber==1==false) {
                Decode_StopRecorder(save_recordVideoing_m_pH264DecCtxl);
                if(File.Exists(Recordfilepath.ToString())) {
                  olv.LoadDoc2ListView(Recordfilepath.ToString(),System.IntPtr.Zero);
                  if(frame.AutoTimeSet!="")
                        {
                            // Substring drops the last four characters, the .mp4 extension, to
                            // form the extraction target. Example: a path ending in clip.mp4 gives
                            // a target ending in clip.
                            ExtractImageFromVideoByStartTime(Recordfilepath.ToString(),Recordfilepath.ToString().Substring(0,Recordfilepath.ToString().Length-4),frame.AutoTimeSet);
                        }
                }
                  string icoPath=SetIcoPath(icoType.dark);
                 btRecord.ImageDefault = Rs.GetEmbeddedResourceImage(icoPath+"录像.png");
                save_recordVideoing_m_pH264DecCtxl=IntPtr.Zero;
                Record_SetAllEnabledTobefore();
                btRecord.Enabled=true;
                return;
              }
            }
            // Any other saved decoder context, hw_Players recordings included, is stopped here.
            if(save_recordVideoing_m_pH264DecCtxl!=IntPtr.Zero) {
              Decode_StopRecorder(save_recordVideoing_m_pH264DecCtxl);
              if(File.Exists(Recordfilepath.ToString())) {
                olv.LoadDoc2ListView(Recordfilepath.ToString(),System.IntPtr.Zero);
                if(frame.AutoTimeSet!="")
                        {
                            ExtractImageFromVideoByStartTime(Recordfilepath.ToString(),Recordfilepath.ToString().Substring(0,Recordfilepath.ToString().Length-4),frame.AutoTimeSet);
                        }
              }
            }
            // After a recording that moved the 5184 camera onto a decoder, the decoder is
            // destroyed and the device's MJPEGStream is opened again. Its size is parsed from
            // 5184×3888, and the player's width and height are updated to match.
            if(hw_Players[wnds.SelectedWindowIndex].nDeviceType==DVS_MACHINE_TYPE.USBCamer1200Network && AppSetZentatoId.Variables.UsbMax_PreviewRes_Width==5184 && hw_Players[wnds.SelectedWindowIndex].is_2000Camera_MJPG_Record==true) {
              //停止mjpg格式    OK
              hw_Players[wnds.SelectedWindowIndex].is_2000Camera_MJPG_Record=false;
              if(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl!=IntPtr.Zero) {
                Decode_DestroyCtrl(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl);
                hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl=IntPtr.Zero;
                hw_Players[wnds.SelectedWindowIndex].IsPlaying=false;
              }
              //开启  MJPEGStream
              AForge.Video.MJPEGStream stream = new AForge.Video.MJPEGStream("http://" + hw_Players[wnds.SelectedWindowIndex].IP.ToString() + ":18080/input.json");
              int _iWidth=-1;
              int _iHeight=-1;
              SSSSReadResToInt("5184×3888",ref _iWidth,ref _iHeight);
              OpenWiFiCameraVideoSource(stream,_iWidth,_iHeight);
              hw_Players[wnds.SelectedWindowIndex].nwidth=_iWidth;
              hw_Players[wnds.SelectedWindowIndex].nheight=_iHeight;
            }

            // This is the common tail for network players: the icon is reset, the saved context
            // cleared and the enabled states restored.
            string recordIcoPath=SetIcoPath(icoType.dark);
            btRecord.ImageDefault = Rs.GetEmbeddedResourceImage(recordIcoPath+"录像.png");
            save_recordVideoing_m_pH264DecCtxl=IntPtr.Zero;
            Record_SetAllEnabledTobefore();
            btRecord.Enabled=true;
            return;
          }
        }
      }
      catch(Exception eee) {           
        // The fixed tag comes first in the log so the exception text that follows can be found.
        writeLog("Error23346");
        writeLog(eee.ToString());
      }
    }
  }
}
