/*
 * Handles camera discovery and preview for the main form through the publisher SDK. FillCameraInfo
 * asks the SDK for capture devices and keeps only those whose id contains the vendor substring and
 * one of two product substrings, storing each one's capability list in cameras_. InitCameraControl
 * fills the camera combo box from cameras_ and then refills the resolution and frame-rate boxes,
 * in that order, because the frame-rate list reads the chosen resolution index. Preview frames
 * arrive through the SDK callback and are copied into unmanaged buffers. They are then passed to
 * VideoPreviewImageCallBack, which keeps the newest frame in cur_image_ and frees the one before
 * it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using System.Management;
using System.Runtime.Serialization.Json;

using AForge.Video;
using System.Linq;
using System.Runtime.InteropServices;
using AForge.Controls;
using NT;
using SmartRelayDemo;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region CallBackMethod
        /// <summary>
        /// SDK的静态类型回调函数，当SDK接收到服务器的视频预览图片时，进行回调
        /// </summary>
        /// NT.NT_PB_Image 대신에 IntPtr을 사용하고 Unmarshal과 ToStructure를 통해 NTPBImage형으로 변환해야 함
        /// user_data 사용하지 않음
        public void SDKVideoPreviewImageCallBack(IntPtr handle, IntPtr user_data, IntPtr image)
        {
            // PtrToStructure copies the native image description into a managed value, but the
            // pixel data stays behind the plane pointers. Only plane 0 and stride 0 are read
            // below, so any other planes are ignored.
            NT.NT_PB_Image imgInfo = (NT.NT_PB_Image)Marshal.PtrToStructure(image, typeof(NT.NT_PB_Image));
            NT.NT_PB_Image image2 = imgInfo;


            NT_VideoFrame frame = new NT_VideoFrame();
            frame.width_ = image2.width_;
            frame.height_ = image2.height_;
            frame.stride_ = image2.stride_[0];
            // The buffer size is one stride per row. For example, stride 2560 and height 480 give
            // 1,228,800 bytes.
            int length = image2.stride_[0] * image2.height_;
            frame.plane_ = Marshal.AllocHGlobal(length);
            // Copying gives the frame its own AllocHGlobal buffer, separate from the SDK's image
            // memory. The frame still owns this buffer when it reaches VideoPreviewImageCallBack,
            // which frees it once a newer frame replaces it.
            CopyMemory(frame.plane_, image2.plane_[0], (uint)length);
            /// this.InvokeRequired는
            /// Invoke 또는 BeginInvoke를 사용하여 컨트롤의 메서드를 호출해야하는가를 알려주는 속성으로,
            /// 컨트롤이 생성된 스레드가 아닌 다른 스레드에서 호출될 경우에는 true값을 반환한다. 
            /// 그러므로 컨트롤이 생성된 스레드에서 Invoke를 호출하는 것은 유효하지 않다.   
            if (this.InvokeRequired)
            {
                //BeginInvoke로 멀티스레드 호출
                this.BeginInvoke(this.set_video_preview_image_callback_, new object[] { frame });
            }
            else
            {
                //혹은 단일 스레드에서 호출
                this.set_video_preview_image_callback_(frame);
            }
        }

        /// <summary>
        /// Runs on the UI thread, either through BeginInvoke or called directly. It takes ownership
        /// of the frame's buffer, and the latest frame's buffer stays allocated in cur_image_ until
        /// another frame arrives.
        /// </summary>
        public void VideoPreviewImageCallBack(NT_VideoFrame frame)
        {
            //미리보기 화면으로 해당 경로가 들어옴
            //정상이라면 메모리에 있는 값이 바로 보이도록 포인터로 연결해야하지만,
            //연결되지 않았으므로 프레임의 값을 복사함.

            if (cur_image_.plane_ != IntPtr.Zero)
            {
                // Freeing the previous buffer before replacing it is what stops one buffer per
                // preview frame from leaking.
                Marshal.FreeHGlobal(cur_image_.plane_);
                cur_image_.plane_ = IntPtr.Zero;
            }

            cur_image_ = frame;
        }

        #endregion

        #region CameraControl
        /// <summary>
        /// 枚举视频设备信息
        /// </summary>
        private void FillCameraInfo()
        {
            // The do/while(false) lets break exit early. If the count query fails or returns zero,
            // cameras_ is not cleared and keeps its earlier contents.
            do
            {
                int cameranum = 0;
                if (NTSmartPublisherSDK.NT_PB_GetVideoCaptureDeviceNumber(ref cameranum) == 0)
                {
                    if (cameranum < 1)
                    {
                        break;
                    }

                    cameras_.Clear();

                    for (int i = 0; i < cameranum; i++)
                    {
                        nt_stream_relay_wrapper.CameraInfo camerainfo = new nt_stream_relay_wrapper.CameraInfo();
                        camerainfo.capabilities_ = new List<NT_PB_VideoCaptureCapability>();

                        StringBuilder name = new StringBuilder(WM_KEYDOWN);
                        StringBuilder id = new StringBuilder(WM_USER);

                        if (NTSmartPublisherSDK.NT_PB_GetVideoCaptureDeviceInfo(i, name, 256, id, 1024) != 0)
                        {
                            continue;
                        }

                        // string.Contains is an ordinal, case-sensitive match, so only ids with
                        // these exact lower-case substrings are kept.
                        if (!((id.ToString().Contains("vid_1bcf") == true && id.ToString().Contains("pid_2cc2") == true) ||
                            (id.ToString().Contains("vid_1bcf") == true && id.ToString().Contains("pid_2cc1") == true)))
                        {
                            continue;
                        }

                        camerainfo.name_ = name.ToString();
                        camerainfo.id_ = id.ToString();

                        int capability_num = 0;
                        if (NTSmartPublisherSDK.NT_PB_GetVideoCaptureDeviceCapabilityNumber(id.ToString(), ref capability_num) != 0)
                        {
                            continue;
                        }

                        // If any capability query fails, the whole camera is dropped, so every
                        // entry in cameras_ has a complete list. The list position equals the SDK
                        // capability index j.
                        bool camera_abnormal = false;
                        for (int j = 0; j < capability_num; ++j)
                        {
                            NT_PB_VideoCaptureCapability capability = new NT_PB_VideoCaptureCapability();
                            if (NTSmartPublisherSDK.NT_PB_GetVideoCaptureDeviceCapability(id.ToString(), j, ref capability) != 0)
                            {
                                camera_abnormal = true;
                                break;
                            }

                            camerainfo.capabilities_.Add(capability);
                        }
                        if (camera_abnormal)
                        {
                            continue;
                        }

                        cameras_.Add(camerainfo);
                    }
                }
            } while (false);
        }

        /// <summary>
        /// 初始化相机控件相关的内容
        /// </summary>
        private void InitCameraControl()
        {
            // When no cameras were found, this returns before touching the combo boxes, so their
            // items and the selection indices stay as they were.
            int camera_num = cameras_.Count;
            if (cameras_.Count < 1)
            {
                return;
            }

            cur_sel_camera_index_ = -1;
            combox_camera_list_.Items.Clear();

            int i = 0;
            for (; i < cameras_.Count; ++i)
            {
                combox_camera_list_.Items.Add(cameras_[i].name_);
            }

            // The first camera is always selected by default.
            combox_camera_list_.SelectedIndex = 0;
            cur_sel_camera_index_ = combox_camera_list_.SelectedIndex;

            // The order matters: the resolution refill sets cur_sel_camera_resolutions_index_,
            // which the frame-rate refill then validates and reads.
            ReFillCameraResolutionsCombox();
            ReFillCameraFrameRateCombox();
            
        }

        /// <summary>
        /// 相机切换，重新刷新视频相关的下拉列表控件相关的内容
        /// </summary>
        private void ReFillCameraResolutionsCombox()
        {
            // Resetting to -1 first means any early return leaves no resolution selected. The
            // frame-rate refill then finds that index invalid and leaves its list empty.
            cur_sel_camera_resolutions_index_ = -1;
            cbPreRes.Items.Clear();

            if (cur_sel_camera_index_ < 0 || cur_sel_camera_index_ >= cameras_.Count())
            {
                return;
            }

            nt_stream_relay_wrapper.CameraInfo camerainfo = cameras_[cur_sel_camera_index_];

            for (int i = 0; i < camerainfo.capabilities_.Count(); ++i)
            {
                NT_PB_VideoCaptureCapability capability = camerainfo.capabilities_[i];
                // Items are added in capability order, so a combo box index is also an index into
                // capabilities_.
                string resolution = capability.width_.ToString() + "×" + capability.height_.ToString();
                cbPreRes.Items.Add(resolution);
            }

            int count = cbPreRes.Items.Count;
            // Items.Count is never negative, so this returns only when the camera reported no
            // capabilities.
            if (count == -1 || count == 0)
            {
                return;
            }

            int resolution_index = 0; ;

            // The method ignores camerainfo and reads cameras_[cur_sel_camera_index_], which is
            // the same camera here.
            GetDefaultCameraCapabilityIndex(camerainfo, ref resolution_index);
            if (resolution_index >= count)
            {
                return;
            }

            cbPreRes.SelectedIndex = resolution_index;
            cur_sel_camera_resolutions_index_ = cbPreRes.SelectedIndex;
        }

        /// <summary>
        /// 相机切换重新用相机帧率填充帧率的下拉列表
        /// </summary>
        private void ReFillCameraFrameRateCombox()
        {
            cur_sel_camera_frame_rate_index_ = -1;
            combox_camera_frame_rate_.Items.Clear();

            if (cur_sel_camera_index_ < 0 || cur_sel_camera_index_ >= cameras_.Count())
            {
                return;
            }
            nt_stream_relay_wrapper.CameraInfo camerainfo = cameras_[cur_sel_camera_index_];


            if (cur_sel_camera_resolutions_index_ < 0 || cur_sel_camera_resolutions_index_ >= camerainfo.capabilities_.Count())
            {
                return;
            }

            NT_PB_VideoCaptureCapability capability = camerainfo.capabilities_[cur_sel_camera_resolutions_index_];

            // The list holds the rates 1 through max_frame_rate_. For example, a maximum of 30
            // gives the items 1 to 30.
            for (int i = 0; i < capability.max_frame_rate_; ++i)
            {
                combox_camera_frame_rate_.Items.Add(i + 1);
            }

            
            int count = combox_camera_frame_rate_.Items.Count;
            if (count == -1 || count == 0)
            {
                return;
            }
            // The default is the item at index count/2 - 1. With 30 items this is index 14, which
            // holds the value 15. With 1 item, count/2 is 0 and index 0 is kept.
            int frame = count / 2; if (frame > 0)
                frame--;
            combox_camera_frame_rate_.SelectedIndex = frame;
            cur_sel_camera_frame_rate_index_ = combox_camera_frame_rate_.SelectedIndex;
            
        }

        /// <summary>
        /// 选择合适的分辨率填充视频预览控件
        /// </summary>
        private void GetDefaultCameraCapabilityIndex(nt_stream_relay_wrapper.CameraInfo camera_info, ref int index)
        {
            // If neither search below matches, the result stays 0, the first capability.
            index = 0;
            int i = 0;

            nt_stream_relay_wrapper.CameraInfo camerainfo = cameras_[cur_sel_camera_index_];
            
            for (i = 0; i < camerainfo.capabilities_.Count(); ++i)
            {
                NT_PB_VideoCaptureCapability capability = camerainfo.capabilities_[i];
                // An exact 640×480 match is preferred over every other capability.
                if (capability.width_ == 640 && capability.height_ == 480)
                {
                    index = i;
                    return;
                }
            }

            // Otherwise the first capability with at most 420,000 pixels wins, taken in list order
            // rather than by closeness. For example, 800×600 (480,000) is skipped, while 320×240
            // (76,800) is taken.
            int diff = 420000;
            for (i = 0; i < camerainfo.capabilities_.Count(); ++i)
            {
                NT_PB_VideoCaptureCapability capability = camerainfo.capabilities_[i];
                if ((capability.width_ * capability.height_) <= diff)
                {
                    index = i;
                    return;
                }
            }
            return;
        }

        /// <summary>
        /// Starts the SDK preview of the selected camera, drawing into the window handle of the
        /// first entry in VideoSourPlayerlist. Any other result code is ignored, and only -1 is
        /// treated as "no camera".
        /// </summary>
        private void camera_preview_void()
        {
            if (-1 != cur_sel_camera_index_)
            {
                if (NTSmartPublisherSDK.NT_PB_StartVideoCaptureDevicePreview(cameras_[cur_sel_camera_index_].id_.ToString(), this.wnds.VideoSourPlayerlist[0].Handle) == 0)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Stops the AForge player rather than the SDK preview. SignalToStop followed by
        /// WaitForStop blocks until capture ends, and only then is the source detached.
        /// </summary>
        public void ShutCamera()
        {
            if (videoSourcePlayer1.VideoSource != null)
            {
                videoSourcePlayer1.SignalToStop();
                videoSourcePlayer1.WaitForStop();
                videoSourcePlayer1.VideoSource = null;
            }
        }
        #endregion;
    }

}
