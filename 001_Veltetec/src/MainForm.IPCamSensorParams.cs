/*
 * Connects the main form to the IP camera and publisher SDKs. On start-up it fills the audio-input
 * combo box from the publisher SDK. It reads a stream resolution from a camera's plain-text HTTP
 * reply. It moves white-balance and shutter settings between the sliders and the camera, copying
 * the SDK's byte buffers into a sensor struct and back through unmanaged memory. The sensor
 * methods share the mOnvifLib connection and the mServerHandle from login, always reading config
 * 1000 before any change is written with config 1001.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using ThoughtWorks.QRCode.Codec;
using System.Timers;
using Veltetec.oTool;
using System.Net.Sockets;
using System.Management;
using System.Threading;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Net;
using System.Runtime.InteropServices;
using log4net;
using NT;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Initialises the publisher SDK and lists every audio input device as
        /// "&lt;name&gt;-&lt;n&gt;", where n is the 1-based index. For example, a device at index 0
        /// whose name is empty appears as the generic label followed by "-1".
        /// </summary>
        private void IPCamOnInit()
        {
            // Any exception from SDK initialisation is swallowed, so device listing is still
            // attempted.
            try
            {
                NT.NTSmartPublisherSDK.NT_PB_Init(0, IntPtr.Zero);
            }
            catch (Exception)
            {
            }

            // Devices are listed only when the count call returns 0 and reports at least one
            // device; otherwise the combo box stays empty.
            int deviceCount = 0;
            //音频输入设备个数
            if (NT.NTSmartPublisherSDK.NT_PB_GetAuidoInputDeviceNumber(ref deviceCount) == 0)
            {
                if (deviceCount > 0) //此处本例只列出音频输入设备
                {
                    //获取音频输入设备名称
                    for (int i = 0; i < deviceCount; ++i)
                    {
                        // The capacity of 512 matches the buffer length passed to the SDK, so the
                        // returned name cannot be longer than the builder.
                        StringBuilder name = new StringBuilder(512);
                        string nameString = "";
                        if (NT.NTSmartPublisherSDK.NT_PB_GetAuidoInputDeviceName((uint)i, name, 512) == 0)
                        {
                            nameString = name.ToString();
                        }
                        string tag;
                        // An empty name, whether from a failed call or a blank device name, falls
                        // back to the generic label.
                        if (name.Length == 0)
                        {
                            tag = "音频采集设备-";
                        }
                        else
                        {
                            tag = nameString + "-";
                        }
                        tag += (i + 1).ToString();

                        Byte[] inByteArray = Encoding.Default.GetBytes(tag);
                        //转换编码方式
                        Byte[] outByteArray = Encoding.Convert(Encoding.UTF8, Encoding.Default, inByteArray, 0, inByteArray.Length);
                        // The SDK's name comes as UTF-8 bytes read in the system code page, so it is
                        // decoded again; the generic label is already a proper string.
                        string str = name.Length == 0 ? tag : Encoding.Default.GetString(outByteArray, 0, outByteArray.Length);
                        combox_auido_input_devices_.Items.Add(str);
                    }

                    // Reached only after at least one item was added, so index 0 always exists.
                    combox_auido_input_devices_.SelectedIndex = 0;
                }
            }
        }

        //获得高清IPCamraVideo的分辨率
        public bool GetVideSizeNew(int mode, string picUrl, int timeOut, ref int w, ref int h)
        {
            // Returns true once the reply has been read without an exception, even if no line
            // matches; w and h are handed on only for a matching line. Mode 0 looks for
            // "Resolution1=", and any other mode looks for "Resolution2=".
            bool InitOK = false;
            try
            {
                String url = picUrl;  //设置要访问的网址
                bool result = Glabal.SetAllowUnsafeHeaderParsing(true); //允许不安全的标头解析

                #region 创建HttpWebRequest
                HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create(url);
                myReq.Method = "GET";
                myReq.ContentType = "text/html;charset=UTF-8";
                // HTTP/1.0 without keep-alive makes each call open and close its own connection.
                myReq.KeepAlive = false;
                myReq.ProtocolVersion = HttpVersion.Version10;
                // The timeout is in milliseconds and bounds GetResponse, which is where a slow
                // camera throws.
                myReq.Timeout = timeOut; //设置超时时间
                bool isComma = true;
                #endregion

                #region 通过GetResponse()方法取得远程响应对象
                HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
                #endregion
                #region 创建一个StreamReader对象读取流
                // The boolean argument turns on encoding detection from a byte order mark; without
                // one, the reader decodes as UTF-8.
                StreamReader myStreamReader = new StreamReader(HttpWResp.GetResponseStream(), isComma);
                #endregion
                #region 获得应答信息
                string backstr = myStreamReader.ReadToEnd();
                #endregion

                // Only '\n' splits the lines, so with CRLF replies each value still ends in '\r'
                // when it is passed on.
                string[] rows = backstr.Split('\n');
                string szCmd = mode == 0 ? "Resolution1=" : "Resolution2=";
                for (int i = 0; i < rows.Length; i++)
                {
                    if (rows[i].StartsWith(szCmd))
                    {
                        // Only the text between the first and second '=' is passed on. Every
                        // matching line is processed in turn, so a later match is handled after an
                        // earlier one.
                        string[] disReadString = rows[i].Split('=');
                        IPCam_ReadResToInt(disReadString[1], ref w, ref h);
                    }
                }
                InitOK = true;
            }
            catch (Exception)
            {
                return InitOK;
            }
            return InitOK;
        }


        #region SameFiles
        //获取图像参数
        private bool GetVideoParams(int function, ref byte isAWB, ref ushort wbR, ref ushort wbG, ref ushort wbB, ref byte isAEC, ref uint expValue)
        {
            // A handle of 0 means no camera is logged in: the method returns false and leaves
            // every out parameter unchanged.
            if (mServerHandle == 0)
            {
                return false;
            }
            else
            {
                HHSDK.VIDEO_IN_SENSOR_S videoInSensor = new HHSDK.VIDEO_IN_SENSOR_S();
                // sizeofconfig is passed by ref, and Marshal.Copy then reads that many bytes from
                // the returned array, so the array must be at least that long or Copy throws.
                uint sizeofconfig = (uint)Marshal.SizeOf(videoInSensor);
                uint size = 0;
                object nullObj = new object();
                mOnvifLib.GetServerConfig(mServerHandle, 1000, ref sizeofconfig, ref size, out nullObj);
                byte[] nullbyte = (byte[])nullObj;
                // The unmanaged buffer only serves to turn the bytes into the struct.
                // PtrToStructure makes a managed copy, so the buffer can be freed right away.
                IntPtr JsonIntPtr = Marshal.AllocHGlobal((int)sizeofconfig);//创建内存
                Marshal.Copy(nullbyte, 0, JsonIntPtr, (int)sizeofconfig); //结构体指针拷到指定内存中
                videoInSensor = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(JsonIntPtr, typeof(HHSDK.VIDEO_IN_SENSOR_S));
                Marshal.FreeHGlobal(JsonIntPtr); //释放内存
                JsonIntPtr = IntPtr.Zero;	//清空内存
                nullObj = null;//清空对象
                videoInSensor.eValidSetting = (HHSDK.VIDEO_IN_SENSOR_E)(HHSDK.VIDEO_IN_SENSOR_E.SENSOR_ENABLE_BYTE_AWB |
HHSDK.VIDEO_IN_SENSOR_E.SENSOR_ENABLE_BYTE_RED |
HHSDK.VIDEO_IN_SENSOR_E.SENSOR_ENABLE_BYTE_GREEN |
HHSDK.VIDEO_IN_SENSOR_E.SENSOR_ENABLE_BYTE_BLUE |
HHSDK.VIDEO_IN_SENSOR_E.SENSOR_ENABLE_BYTE_AUTO_SHUTTER |
HHSDK.VIDEO_IN_SENSOR_E.SENSOR_ENABLE_WORD_SHUTTER_SPEED);
                // The raw struct values are returned without the mAWBUshortToInt conversion that
                // SetVideoParamsAWB applies before updating the sliders.
                isAWB = videoInSensor.byAutoAwb;
                wbR = videoInSensor.byAwbRed;
                wbG = videoInSensor.byAwbGreen;
                wbB = videoInSensor.byAwBblue;
                isAEC = videoInSensor.byAutoShutter;
                expValue = videoInSensor.wShutterSpeed;
                return true;
            }

        }
        //设置AWB部分图像参数
        private bool SetVideoParamsAWB(int function, int SetUpisAwb, int SetUpwbR, int SetUpwbG, int SetUpwbB)
        {
            // Slider-scale values are converted to device values unless they equal 7777. The
            // method then reads config 1000, edits it, refreshes all three sliders and writes
            // config 1001, returning true in every case.
            if (!(SetUpwbR == 7777))
                SetUpwbR = mAWBIntToUshort(SetUpwbR);
            if (!(SetUpwbG == 7777))
                SetUpwbG = mAWBIntToUshort(SetUpwbG);
            if (!(SetUpwbB == 7777))
                SetUpwbB = mAWBIntToUshort(SetUpwbB);

            HHSDK.VIDEO_IN_SENSOR_S videoInSensor = new HHSDK.VIDEO_IN_SENSOR_S();
            uint sizeofconfig = (uint)Marshal.SizeOf(videoInSensor);
            uint size = 0;
            object nullObj = new object();
            mOnvifLib.GetServerConfig(mServerHandle, 1000, ref sizeofconfig, ref size, out nullObj);
            byte[] nullbyte = (byte[])nullObj;
            IntPtr JsonIntPtr = Marshal.AllocHGlobal((int)sizeofconfig);//创建内存
            Marshal.Copy(nullbyte, 0, JsonIntPtr, (int)sizeofconfig); //结构体指针拷到指定内存中
            videoInSensor = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(JsonIntPtr, typeof(HHSDK.VIDEO_IN_SENSOR_S));
            Marshal.FreeHGlobal(JsonIntPtr); //释放内存
            JsonIntPtr = IntPtr.Zero;	//清空内存
            nullObj = null;//清空对象
            // Only the AWB flag and the three colour flags are marked here, while the read path
            // also includes the two shutter flags.
            videoInSensor.eValidSetting = (HHSDK.VIDEO_IN_SENSOR_E)(HHSDK.VIDEO_IN_SENSOR_E.SENSOR_ENABLE_BYTE_AWB |
HHSDK.VIDEO_IN_SENSOR_E.SENSOR_ENABLE_BYTE_RED |
HHSDK.VIDEO_IN_SENSOR_E.SENSOR_ENABLE_BYTE_GREEN |
HHSDK.VIDEO_IN_SENSOR_E.SENSOR_ENABLE_BYTE_BLUE);
            // The AWB flag is always written. In an unchecked context the cast keeps only the low
            // byte, so 257 becomes 1.
            videoInSensor.byAutoAwb = (Byte)SetUpisAwb;
            // Each channel other than 7777 is assigned; the slider refresh and the write to the
            // camera always run.
            if (!(SetUpwbR == 7777))
            {
                videoInSensor.byAwbRed = (ushort)SetUpwbR;
            }
            if (!(SetUpwbG == 7777))
            {
                videoInSensor.byAwbGreen = (ushort)SetUpwbG;
            }
            if (!(SetUpwbB == 7777))
            {
                videoInSensor.byAwBblue = (ushort)SetUpwbB;
            }
            //设置WB控件的值
            this.videoParam.TeWBR.TrackValueChaned -= videoParam_TeWBR_IPCam_TrackValueChaned;
            int realWBR = mAWBUshortToInt(videoInSensor.byAwbRed);
            this.videoParam.TeWBR.Value = realWBR;
            this.videoParam.TeWBR.TrackValueChaned += videoParam_TeWBR_IPCam_TrackValueChaned;

            this.videoParam.TeWBG.TrackValueChaned -= videoParam_TeWBG_IPCam_TrackValueChaned;
            int realWBG = mAWBUshortToInt(videoInSensor.byAwbGreen);
            this.videoParam.TeWBG.Value = realWBG;
            this.videoParam.TeWBG.TrackValueChaned += videoParam_TeWBG_IPCam_TrackValueChaned;

            this.videoParam.TeWBB.TrackValueChaned -= videoParam_TeWBB_IPCam_TrackValueChaned;
            int realWBB = mAWBUshortToInt(videoInSensor.byAwBblue);
            this.videoParam.TeWBB.Value = realWBB;
            this.videoParam.TeWBB.TrackValueChaned += videoParam_TeWBB_IPCam_TrackValueChaned;

            // The edited struct goes back to bytes through a fresh unmanaged buffer, which is
            // freed after the copy into config_buf.
            sizeofconfig = (uint)Marshal.SizeOf(videoInSensor);
            IntPtr JsonIntPtrnew = Marshal.AllocHGlobal((int)sizeofconfig);//创建内存
            Marshal.StructureToPtr(videoInSensor, JsonIntPtrnew, false);//结构体指针拷到指定内存中

            Byte[] config_buf = new Byte[sizeofconfig];
            Marshal.Copy(JsonIntPtrnew, config_buf, 0, (int)sizeofconfig);//指定内存拷到指定buf中
            object config_byte = config_buf;
            // The byte array is wrapped as an object for the SDK call, and the size read earlier
            // is passed back with it.
            mOnvifLib.SetServerConfig(mServerHandle, 1001, config_byte, sizeofconfig, size);
            config_byte = null;
            config_buf = null;
            Marshal.FreeHGlobal(JsonIntPtrnew);

            return true;
        }
        #endregion
       
        /// <summary>
        /// Loops forever with a 50 ms Delay between passes and never returns, so it must run on its
        /// own thread.
        /// </summary>
        public void Tread_odshow()
        {
            while (true)
            {
                if(ddy1.ToString()== (wnds.SelectedWindowIndex+1).ToString())
                {
                }
                Delay(50);
            }
        }

        /**
          * 刷新视频视窗列表
          */
        private void wndsVideoSourPlayerlist_Refresh()
        {
            // The cast requires every player in the list to be a Control; Invalidate only queues a
            // repaint of each window.
            for (int i = 0; i < wnds.VideoSourPlayerlist.Count; i++)
            {
                ((Control)wnds.VideoSourPlayerlist[i]).Invalidate();
            }
        }
        private void btLoginOut_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The parameter hides the field of the same name, so the form's mServerHandle is neither
        /// read nor cleared here.
        /// </summary>
        private void OnLoginOut(int mServerHandle)
        {
            mOnvifLib.LogoffServer(mServerHandle);
        }
    }
}
