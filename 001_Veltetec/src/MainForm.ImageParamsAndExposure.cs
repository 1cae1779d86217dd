/*
 * Slider event handlers send image settings (saturation, hue, contrast, brightness, backlight
 * level, exposure) to the active camera. A selected local camera gets them through its property
 * objects; when no camera is selected, a networked camera at Pttp_IP_select gets them through HTTP
 * helpers. The SetVideoParams* helpers use mOnvifLib instead: each reads the whole
 * VIDEO_IN_SENSOR_S block, changes one field and its eValidSetting flag, and writes the block
 * back, skipping the write when the value already matches. The before_Te*_Value fields hold the
 * last value sent on the network path, so repeated events are dropped. For two Exptype values,
 * exposure changes also derive a gp value from the exposure time, and Exptimer1_Tick runs a
 * progress bar until Expcount reaches time_m.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using log4net;
using Microsoft.Win32;
using Newtonsoft.Json;
using OpenCvSharp;
using Veltetec.oComponent;
using Veltetec.oTool;
using Size = System.Drawing.Size;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region 曝光
        #region 对焦、光圈参数

        /// <summary>
        /// Read-modify-write of the sharpness byte. The whole sensor block is fetched and sent back
        /// so the other fields keep the values the device reported. Callers get true both when the
        /// value already matched and after the write.
        /// </summary>
        private bool SetVideoParamsSHARPNESS(int mServerHandle, byte SHARPNESS)
        {
            HHSDK.VIDEO_IN_SENSOR_S sVIDEO_IN_SENSOR_S = new HHSDK.VIDEO_IN_SENSOR_S();
            uint size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
            uint ServerHandle = 0;
            object objConfig = new object();
            // size goes in as the struct size and comes back by ref from the library, as does
            // ServerHandle. The same ServerHandle is passed to SetServerConfig later. If the
            // returned buffer is shorter than size, the Marshal.Copy below throws.
            int tmpRew = mOnvifLib.GetServerConfig(mServerHandle, 1000u, ref size, ref ServerHandle, out objConfig);
            byte[] bufConfig = (byte[])objConfig;
            // The byte buffer is staged in unmanaged memory so PtrToStructure can lay it out as
            // VIDEO_IN_SENSOR_S. The block is freed right after the struct has been copied out.
            IntPtr unmanagedPointer = Marshal.AllocHGlobal((int)size);
            Marshal.Copy(bufConfig, 0, unmanagedPointer, (int)size);
            sVIDEO_IN_SENSOR_S = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(unmanagedPointer, typeof(HHSDK.VIDEO_IN_SENSOR_S));
            Marshal.FreeHGlobal(unmanagedPointer);
            unmanagedPointer = IntPtr.Zero;
            bufConfig = null;
            objConfig = null;
            // eValidSetting is set before the equality check, so it only takes effect if the
            // struct is written back below.
            sVIDEO_IN_SENSOR_S.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_SHARPNESS;
            // Returning here when the field already equals the request means moving a slider back
            // and forth to the same value causes no device write.
            if (sVIDEO_IN_SENSOR_S.bySharpness == SHARPNESS)
            {
                return true;
            }
            sVIDEO_IN_SENSOR_S.bySharpness = SHARPNESS;
            // The reverse trip: the struct is marshalled into fresh unmanaged memory and copied
            // into a managed byte array of the same size, because SetServerConfig takes the
            // configuration as an object-wrapped byte buffer.
            size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
            IntPtr unmanagedPointer1 = Marshal.AllocHGlobal((int)size);
            Marshal.StructureToPtr(sVIDEO_IN_SENSOR_S, unmanagedPointer1, false);
            byte[] bufNew = new byte[(int)size];
            Marshal.Copy(unmanagedPointer1, bufNew, 0, (int)size);
            object objNew = (object)bufNew;

            // The write uses 1001u where the read used 1000u, and passes the ServerHandle value
            // obtained from that read.
            tmpRew = mOnvifLib.SetServerConfig(mServerHandle, 1001u, objNew, size, ServerHandle);
            objNew = null;
            bufNew = null;
            Marshal.FreeHGlobal(unmanagedPointer1);
            return true;
        }

        /// <summary>
        /// Saturation slider handler. With a selected camera, it assigns Saturation.Val unless
        /// syncing is stopped or the value is unchanged. Otherwise it sends the value over HTTP to
        /// the network camera.
        /// </summary>
        private void videoParam_TeSaturation_TrackValueChaned(object sender, EventArgs e)
        {
            // The 100 ms Delay runs before the slider value is read, so the value used is the one
            // current after the wait.
            Delay(100);
            TrackEditBarEx teSaturation = (sender as TrackEditBarEx);
            if (this.selectedCam != null)
            {
                if (this.selectedCam.StopSyncDevice) return;
                // Comparing against the camera's current value skips redundant writes when the
                // slider is set to what the device already holds.
                if (this.selectedCam.Saturation.Val == (sender as TrackEditBarEx).Value)
                {
                    return;
                }
                this.selectedCam.Saturation.Val = teSaturation.Value;
            }
            else
            {
                // On the network path, before_TeSaturation_Value stands in for device state. An
                // event carrying the last sent value is ignored.
                if (before_TeSaturation_Value == teSaturation.Value)
                    return;
                // A false result triggers exactly one more identical request. The cache on the
                // next line is updated whatever that second call returns.
                bool result = HttpSetVideoParameter(Pttp_IP_select, MainForm.Adjvideoparameter.Saturation, (byte)teSaturation.Value);
                if (!result)
                    HttpSetVideoParameter(Pttp_IP_select, MainForm.Adjvideoparameter.Saturation, (byte)teSaturation.Value);
                before_TeSaturation_Value = teSaturation.Value;
            }

        }

        /// <summary>
        /// Same read, compare and write sequence as SetVideoParamsSHARPNESS, applied to
        /// bySaturation with the VCT_SATURATION flag.
        /// </summary>
        private bool SetVideoParamsSaturation(int mServerHandle, byte Saturation)
        {
            HHSDK.VIDEO_IN_SENSOR_S sVIDEO_IN_SENSOR_S = new HHSDK.VIDEO_IN_SENSOR_S();
            uint size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
            uint ServerHandle = 0;
            object objConfig = new object();
            int tmpRew = mOnvifLib.GetServerConfig(mServerHandle, 1000u, ref size, ref ServerHandle, out objConfig);
            byte[] bufConfig = (byte[])objConfig;
            IntPtr unmanagedPointer = Marshal.AllocHGlobal((int)size);
            Marshal.Copy(bufConfig, 0, unmanagedPointer, (int)size);
            sVIDEO_IN_SENSOR_S = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(unmanagedPointer, typeof(HHSDK.VIDEO_IN_SENSOR_S));
            Marshal.FreeHGlobal(unmanagedPointer);
            unmanagedPointer = IntPtr.Zero;
            bufConfig = null;
            objConfig = null;
            sVIDEO_IN_SENSOR_S.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_SATURATION;
            if (sVIDEO_IN_SENSOR_S.bySaturation == Saturation)
            {
                return true;
            }
            sVIDEO_IN_SENSOR_S.bySaturation = Saturation;
            size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
            IntPtr unmanagedPointer1 = Marshal.AllocHGlobal((int)size);
            Marshal.StructureToPtr(sVIDEO_IN_SENSOR_S, unmanagedPointer1, false);
            byte[] bufNew = new byte[(int)size];
            Marshal.Copy(unmanagedPointer1, bufNew, 0, (int)size);
            object objNew = (object)bufNew;
            tmpRew = mOnvifLib.SetServerConfig(mServerHandle, 1001u, objNew, size, ServerHandle);
            objNew = null;
            bufNew = null;
            Marshal.FreeHGlobal(unmanagedPointer1);
            return true;
        }

        /// <summary>
        /// Hue slider handler. Value starts as the slider value and may be lowered by one for
        /// IMX678 cameras before it is stored or sent.
        /// </summary>
        private void videoParam_TeHUE_TrackValueChaned(object sender, EventArgs e)
        {
            Delay(100);
            TrackEditBarEx teHue = (sender as TrackEditBarEx);
            int Value = teHue.Value;
            if (this.selectedCam != null)
            {
                if (this.selectedCam.StopSyncDevice) return;
                if (this.selectedCam.Hue.Val == (sender as TrackEditBarEx).Value)
                {
                    return;
                }
                // For IMX678, a slider sitting on the last key of ValueTextDic sends one less.
                // Example: if the last key is 100 and the slider reads 100, Hue.Val is set to 99.
                // Last() follows the dictionary's enumeration order.
                if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678 &&
                    teHue.ValueTextDic != null &&
                    Value == teHue.ValueTextDic.Last().Key
                    )
                {
                    Value--;
                }
                this.selectedCam.Hue.Val = Value;
            }
            else
            {
                // The comparison uses the raw slider value, but the cache below stores the
                // possibly decremented Value. At the top key, the cache holds one less than the
                // slider, so a repeat event there is not skipped.
                if (before_TeHUE_Value == teHue.Value)
                    return;
                // Same top-key adjustment as the local branch, keyed on
                // Pttp_DVS_MACHINE_TYPE_select instead of the selected camera's ExpType.
                if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678 &&
                    teHue.ValueTextDic != null &&
                    teHue.Value == teHue.ValueTextDic.Last().Key
                    )
                {
                    Value--;
                }
                // Hue travels as the Chroma parameter on the HTTP path, with one retry when the
                // first call returns false.
                bool result = HttpSetVideoParameter(Pttp_IP_select, MainForm.Adjvideoparameter.Chroma, Value);
                if (!result)
                    HttpSetVideoParameter(Pttp_IP_select, MainForm.Adjvideoparameter.Chroma, Value);
                before_TeHUE_Value = Value;
            }
        }

        /// <summary>
        /// Hue variant of the read-modify-write helper. Unlike most of its siblings, any exception
        /// is logged through writeLog and turned into a false return.
        /// </summary>
        private bool SetVideoParamsHUE(int mServerHandle, byte HUE)
        {
            try
            {
                HHSDK.VIDEO_IN_SENSOR_S sVIDEO_IN_SENSOR_S = new HHSDK.VIDEO_IN_SENSOR_S();
                uint size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
                uint ServerHandle = 0;
                object objConfig = new object();
                int tmpRew = mOnvifLib.GetServerConfig(mServerHandle, 1000u, ref size, ref ServerHandle, out objConfig);
                byte[] bufConfig = (byte[])objConfig;
                IntPtr unmanagedPointer = Marshal.AllocHGlobal((int)size);
                Marshal.Copy(bufConfig, 0, unmanagedPointer, (int)size);
                sVIDEO_IN_SENSOR_S = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(unmanagedPointer, typeof(HHSDK.VIDEO_IN_SENSOR_S));
                Marshal.FreeHGlobal(unmanagedPointer);
                unmanagedPointer = IntPtr.Zero;
                bufConfig = null;
                objConfig = null;
                sVIDEO_IN_SENSOR_S.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_HUE;
                if (sVIDEO_IN_SENSOR_S.byHue == HUE)
                {
                    return true;
                }
                sVIDEO_IN_SENSOR_S.byHue = HUE;
                size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
                IntPtr unmanagedPointer1 = Marshal.AllocHGlobal((int)size);
                Marshal.StructureToPtr(sVIDEO_IN_SENSOR_S, unmanagedPointer1, false);
                byte[] bufNew = new byte[(int)size];
                Marshal.Copy(unmanagedPointer1, bufNew, 0, (int)size);
                object objNew = (object)bufNew;
                tmpRew = mOnvifLib.SetServerConfig(mServerHandle, 1001u, objNew, size, ServerHandle);
                objNew = null;
                bufNew = null;
                Marshal.FreeHGlobal(unmanagedPointer1);
                return true;
            }
            catch (Exception ex)
            {
                // Two entries are written: a fixed marker line and then the full exception text
                // with stack trace.
                writeLog("Error95");
                writeLog(ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Appends a timestamped entry to a daily error file. Every exception is swallowed, so
        /// logging failures never reach the caller.
        /// </summary>
        private void writeLog(String str)//写：异常log日志
        {
            try
            {
                // The folder path is relative, so it resolves against the process's current
                // working directory rather than the executable's folder.
                if (!Directory.Exists("ErrLog"))
                {
                    Directory.CreateDirectory("ErrLog");
                }
                // The file name comes from the yyyyMMdd format, giving one file per calendar day.
                // The true argument opens it for appending, so entries from the same day collect
                // in one file.
                using (StreamWriter sw = new StreamWriter("ErrLog\\ErrLog" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt", true))
                {
                    sw.WriteLine(System.DateTime.Now);
                    sw.WriteLine(str);
                    sw.WriteLine("---------------------------------------------------------");
                    sw.Close();
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// AGC level variant. Both the auto-AGC and level flags are marked valid, and byAutoAgc is
        /// forced to 1 whenever a new level is written.
        /// </summary>
        private bool SetVideoParamsAGCLEVEL(int mServerHandle, byte AGCLEVEL)
        {
            HHSDK.VIDEO_IN_SENSOR_S sVIDEO_IN_SENSOR_S = new HHSDK.VIDEO_IN_SENSOR_S();
            uint size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
            uint ServerHandle = 0;
            object objConfig = new object();
            int tmpRew = mOnvifLib.GetServerConfig(mServerHandle, 1000u, ref size, ref ServerHandle, out objConfig);
            byte[] bufConfig = (byte[])objConfig;
            IntPtr unmanagedPointer = Marshal.AllocHGlobal((int)size);
            Marshal.Copy(bufConfig, 0, unmanagedPointer, (int)size);
            sVIDEO_IN_SENSOR_S = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(unmanagedPointer, typeof(HHSDK.VIDEO_IN_SENSOR_S));
            Marshal.FreeHGlobal(unmanagedPointer);
            unmanagedPointer = IntPtr.Zero;
            bufConfig = null;
            objConfig = null;
            sVIDEO_IN_SENSOR_S.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_AUTOAGC | HHSDK.VIDEO_IN_SENSOR_E.VCT_AGCLEVEL;
            // The early return compares only the level. A device with the requested level but
            // auto-AGC off keeps auto-AGC off, because byAutoAgc is set only on the write path.
            if (sVIDEO_IN_SENSOR_S.byAgcLevel == AGCLEVEL)
            {
                return true;
            }
            sVIDEO_IN_SENSOR_S.byAutoAgc = 1;
            sVIDEO_IN_SENSOR_S.byAgcLevel = AGCLEVEL;
            size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
            IntPtr unmanagedPointer1 = Marshal.AllocHGlobal((int)size);
            Marshal.StructureToPtr(sVIDEO_IN_SENSOR_S, unmanagedPointer1, false);
            byte[] bufNew = new byte[(int)size];
            Marshal.Copy(unmanagedPointer1, bufNew, 0, (int)size);
            object objNew = (object)bufNew;
            tmpRew = mOnvifLib.SetServerConfig(mServerHandle, 1001u, objNew, size, ServerHandle);
            objNew = null;
            bufNew = null;
            Marshal.FreeHGlobal(unmanagedPointer1);
            return true;
        }
        /// <summary>
        /// Backlight compensation level variant of the read-modify-write helper, using byBlcLevel
        /// and the VCT_BLCLEVEL flag.
        /// </summary>
        private bool SetVideoParamsBLCLEVEL(int mServerHandle, byte BLCLEVEL)
        {
            HHSDK.VIDEO_IN_SENSOR_S sVIDEO_IN_SENSOR_S = new HHSDK.VIDEO_IN_SENSOR_S();
            uint size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
            uint ServerHandle = 0;
            object objConfig = new object();
            int tmpRew = mOnvifLib.GetServerConfig(mServerHandle, 1000u, ref size, ref ServerHandle, out objConfig);
            byte[] bufConfig = (byte[])objConfig;
            IntPtr unmanagedPointer = Marshal.AllocHGlobal((int)size);
            Marshal.Copy(bufConfig, 0, unmanagedPointer, (int)size);
            sVIDEO_IN_SENSOR_S = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(unmanagedPointer, typeof(HHSDK.VIDEO_IN_SENSOR_S));
            Marshal.FreeHGlobal(unmanagedPointer);
            unmanagedPointer = IntPtr.Zero;
            bufConfig = null;
            objConfig = null;
            sVIDEO_IN_SENSOR_S.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_BLCLEVEL;
            if (sVIDEO_IN_SENSOR_S.byBlcLevel == BLCLEVEL)
            {
                return true;
            }
            sVIDEO_IN_SENSOR_S.byBlcLevel = BLCLEVEL;
            size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
            IntPtr unmanagedPointer1 = Marshal.AllocHGlobal((int)size);
            Marshal.StructureToPtr(sVIDEO_IN_SENSOR_S, unmanagedPointer1, false);
            byte[] bufNew = new byte[(int)size];
            Marshal.Copy(unmanagedPointer1, bufNew, 0, (int)size);
            object objNew = (object)bufNew;
            tmpRew = mOnvifLib.SetServerConfig(mServerHandle, 1001u, objNew, size, ServerHandle);
            objNew = null;
            bufNew = null;
            Marshal.FreeHGlobal(unmanagedPointer1);
            return true;
        }



        /// <summary>
        /// Sends the slider value straight through the SDK helper with the form's mServerHandle.
        /// There is no selected-camera or cached-value check on this path.
        /// </summary>
        private void videoParam_TeBLCLEVEL_TrackValueChaned(object sender, EventArgs e)
        {
            Delay(100);
            TrackEditBarEx teBLCLEVEL = (sender as TrackEditBarEx);
            SetVideoParamsBLCLEVEL(mServerHandle, (byte)teBLCLEVEL.Value);
        }
        #endregion
        /// <summary>
        /// Contrast slider handler. It has the same structure as the saturation handler, except the
        /// sender is cast before the 100 ms Delay.
        /// </summary>
        private void videoParam_TeContrast_TrackValueChaned(object sender, EventArgs e)
        {
            TrackEditBarEx teContrast = (sender as TrackEditBarEx);
            Delay(100);
            if (this.selectedCam != null)
            {
                if (this.selectedCam.StopSyncDevice) return;
                if (this.selectedCam.Contrast.Val == (sender as TrackEditBarEx).Value)
                {
                    return;
                }
                this.selectedCam.Contrast.Val = teContrast.Value;
            }
            else
            {
                // Network-path deduplication against the last contrast value sent, mirroring
                // before_TeSaturation_Value.
                if (before_TeContrast_Value == teContrast.Value)
                    return;
                bool result = HttpSetVideoParameter(Pttp_IP_select, MainForm.Adjvideoparameter.Contrast, (byte)teContrast.Value);
                if (!result)
                    HttpSetVideoParameter(Pttp_IP_select, MainForm.Adjvideoparameter.Contrast, (byte)teContrast.Value);
                before_TeContrast_Value = teContrast.Value;
            }
        }

        private bool SetVideoParamsContrast(int mServerHandle, byte Contrast)
        {
            HHSDK.VIDEO_IN_SENSOR_S sVIDEO_IN_SENSOR_S = new HHSDK.VIDEO_IN_SENSOR_S();
            uint size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
            uint ServerHandle = 0;
            object objConfig = new object();
            int tmpRew = mOnvifLib.GetServerConfig(mServerHandle, 1000u, ref size, ref ServerHandle, out objConfig);
            byte[] bufConfig = (byte[])objConfig;
            IntPtr unmanagedPointer = Marshal.AllocHGlobal((int)size);
            Marshal.Copy(bufConfig, 0, unmanagedPointer, (int)size);
            sVIDEO_IN_SENSOR_S = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(unmanagedPointer, typeof(HHSDK.VIDEO_IN_SENSOR_S));
            Marshal.FreeHGlobal(unmanagedPointer);
            unmanagedPointer = IntPtr.Zero;
            bufConfig = null;
            objConfig = null;
            sVIDEO_IN_SENSOR_S.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_CONTRAST;
            if (sVIDEO_IN_SENSOR_S.byContrast == Contrast)
            {
                return true;
            }
            sVIDEO_IN_SENSOR_S.byContrast = Contrast;
            size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
            IntPtr unmanagedPointer1 = Marshal.AllocHGlobal((int)size);
            Marshal.StructureToPtr(sVIDEO_IN_SENSOR_S, unmanagedPointer1, false);
            byte[] bufNew = new byte[(int)size];
            Marshal.Copy(unmanagedPointer1, bufNew, 0, (int)size);
            object objNew = (object)bufNew;
            tmpRew = mOnvifLib.SetServerConfig(mServerHandle, 1001u, objNew, size, ServerHandle);
            objNew = null;
            bufNew = null;
            Marshal.FreeHGlobal(unmanagedPointer1);
            return true;
        }

        /// <summary>
        /// Brightness slider handler. On the local path it writes Gain.Val, after camera-specific
        /// mapping of the slider value.
        /// </summary>
        private void videoParam_TeBrightness_TrackValueChaned(object sender, EventArgs e)
        {
            TrackEditBarEx teBrightness = (sender as TrackEditBarEx);
            Delay(100);
            int nValue = teBrightness.Value;
            if (this.selectedCam != null)
            {
                if (this.selectedCam.StopSyncDevice) return;
                // The early return compares Gain.Val with the raw slider value. Gain.Val may hold
                // a mapped value, so the check only matches when the mapping leaves the value
                // unchanged.
                if (this.selectedCam.Gain.Val == (sender as TrackEditBarEx).Value)
                {
                    return;
                }
                // For IMX482_1, Aperture.Val is assigned before the gain, and nValue stays equal
                // to the slider value whatever Pan.Val holds.
                if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX482_1)
                {
                    this.selectedCam.Aperture.Val = 453140;

                    var pan = selectedCam.Pan.Val;
                    if (pan == 1 || pan == 2)
                    {
                        nValue = teBrightness.Value;
                    }

                }
                else
                {
                    // Other local cameras translate the slider position with
                    // Glabal.GetBrightnessValueForUsb, which receives the camera as well as the
                    // value.
                    nValue = Glabal.GetBrightnessValueForUsb(selectedCam, teBrightness.Value);
                }
                // A slider value of 0 always writes a gain of 1 instead of the mapped value.
                if (teBrightness.Value == 0)
                {
                    this.selectedCam.Gain.Val = 1;
                }
                else
                {
                    this.selectedCam.Gain.Val = nValue;
                }
            }
            else
            {
                if (before_TeBrightness_Value == teBrightness.Value)
                    return;
                int brightness = teBrightness.Value;
                // Only a slider whose Max is 63 goes through the WiFi mapping, which uses the
                // player of the selected window. Any other range sends the slider value unchanged.
                if (teBrightness.Max == 63)
                {
                    brightness = Glabal.GetBrightnessValueForWifi(hw_Players[wnds.SelectedWindowIndex], teBrightness.Value, 0);
                }
                // USBCamer1200Network and IMX678 take the value as SubjectBrightness. Every other
                // machine type takes it as Brightness. Both get one retry on a false result.
                if (Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.USBCamer1200Network || Pttp_DVS_MACHINE_TYPE_select == DVS_MACHINE_TYPE.IMX678)
                {
                    bool result = HttpSetVideoParameter(Pttp_IP_select, MainForm.Adjvideoparameter.SubjectBrightness, brightness);
                    if (!result)
                        result = HttpSetVideoParameter(Pttp_IP_select, MainForm.Adjvideoparameter.SubjectBrightness, brightness);
                }
                else
                {
                    bool result = HttpSetVideoParameter(Pttp_IP_select, MainForm.Adjvideoparameter.Brightness, brightness);
                    if (!result)
                        HttpSetVideoParameter(Pttp_IP_select, MainForm.Adjvideoparameter.Brightness, brightness);
                }
                // The cache stores the unmapped slider value, matching what the deduplication
                // check at the top compares against.
                before_TeBrightness_Value = teBrightness.Value;
            }
        }



        /// <summary>
        /// 亮度
        /// </summary>
        /// <param name="mServerHandle"></param>
        /// <param name="Brightness"></param>
        /// <returns></returns>
        private bool SetVideoParamsBrightness(int mServerHandle, byte Brightness)
        {
            // Brightness read-modify-write helper. Any exception is swallowed and the method still
            // returns true.
            try
            {
                HHSDK.VIDEO_IN_SENSOR_S sVIDEO_IN_SENSOR_S = new HHSDK.VIDEO_IN_SENSOR_S();
                uint size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
                uint ServerHandle = 0;
                object objConfig = new object();
                int tmpRew = mOnvifLib.GetServerConfig(mServerHandle, 1000u, ref size, ref ServerHandle, out objConfig);
                byte[] bufConfig = (byte[])objConfig;
                IntPtr unmanagedPointer = Marshal.AllocHGlobal((int)size);
                Marshal.Copy(bufConfig, 0, unmanagedPointer, (int)size);
                sVIDEO_IN_SENSOR_S = (HHSDK.VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(unmanagedPointer, typeof(HHSDK.VIDEO_IN_SENSOR_S));
                Marshal.FreeHGlobal(unmanagedPointer);
                unmanagedPointer = IntPtr.Zero;
                bufConfig = null;
                objConfig = null;
                sVIDEO_IN_SENSOR_S.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_BRIGHTNESS;
                if (sVIDEO_IN_SENSOR_S.byBrightness == Brightness)
                {
                    return true;
                }
                sVIDEO_IN_SENSOR_S.byBrightness = Brightness;
                size = (uint)Marshal.SizeOf(sVIDEO_IN_SENSOR_S);
                IntPtr unmanagedPointer1 = Marshal.AllocHGlobal((int)size);
                Marshal.StructureToPtr(sVIDEO_IN_SENSOR_S, unmanagedPointer1, false);
                byte[] bufNew = new byte[(int)size];
                Marshal.Copy(unmanagedPointer1, bufNew, 0, (int)size);
                object objNew = (object)bufNew;
                tmpRew = mOnvifLib.SetServerConfig(mServerHandle, 1001u, objNew, size, ServerHandle);
                objNew = null;
                bufNew = null;
                Marshal.FreeHGlobal(unmanagedPointer1);
            }
            catch (Exception)
            {
            }
            // Reached after the early return path is skipped, after a completed write, and after a
            // caught exception alike.
            return true;
        }

        #region USB相机设置曝光

        /// <summary>
        /// Converts an exposure-time string into gp and applies it to a DirectShow device through
        /// oDshowEx. An empty string, or any parse failure caught below, leaves the device
        /// unchanged.
        /// </summary>
        private void SetUSBGOP(string exptime_us, oUvc cam)
        {
            try
            {
                if (exptime_us == "") return;
                // Fractions are truncated by the int cast. Example: "400.7" becomes 400, which is
                // at least 333, so gp is 5.
                int t_t = (int)double.Parse(exptime_us);//时间string换时间int
                int gp = 30;

                // Times of 333 or more give 5. Times up to MAX_PULL_ADDR_NUM give 30. Times
                // between them give VERTRES. The first branch is tested first, so it wins if
                // MAX_PULL_ADDR_NUM is 333 or larger.
                if (t_t >= 333)//设置预奥奥配
                    gp = 5;
                else if (t_t <= MAX_PULL_ADDR_NUM)
                    gp = 30;
                else if (t_t > MAX_PULL_ADDR_NUM && t_t < 333)
                {
                    gp = VERTRES;
                }

                // Two property writes in order: the first carries fixed arguments, and the second
                // carries the computed gp.
                oDshowEx.SetDeviceProperty(cam.DevPtr, 1, 5, 419890, 2, "");
                oDshowEx.SetDeviceProperty(cam.DevPtr, 1, 0, gp, 2, "");
            }
            catch { }
        }


        /// <summary>
        /// Applies the exposure slider to selectedCam. It runs directly from the backlight loop in
        /// the exposure handler, or on TeExposure_oThread otherwise.
        /// </summary>
        private void setTeExposure_oThread_void()
        {
            if (selectedCam.IsBacklightCompensation)
            {
                // With an open serial port, the value goes through the Aperture and Pan
                // properties, with Aperture assigned first as on the other Pan-writing paths.
                // Without one, it goes straight to the device as a DirectShow property.
                if (this.selectedCam.comport != null && this.selectedCam.comport.IsOpen)
                {
                    selectedCam.Aperture.Val = 80;
                    selectedCam.Pan.Val = this.videoParam.TeExposure.Value;
                }
                else
                {
                    oDshowEx.SetDeviceProperty(selectedCam.DevPtr, 0, 8, this.videoParam.TeExposure.Value, 2, "");
                }
                // Only Exptype 8192 or 85 also updates gp from the slider's ExpTimeStr.
                if (this.videoParam.TeExposure.Exptype == 8192 || this.videoParam.TeExposure.Exptype == 85)
                    SetUSBGOP(this.videoParam.TeExposure.ExpTimeStr, selectedCam);
            }
            else
            {
                // Non-backlight path: Aperture is set, a 20 ms pause follows, then Pan receives
                // the slider value. Both branches of the UI_mode test assign the same value.
                int nMillisecondsTimeout = 0;
                selectedCam.Aperture.Val = 80;
                Delay(20);
                if (UI_mode == 1 && VideoParmform != null)
                {
                    selectedCam.Pan.Val = this.videoParam.TeExposure.Value;
                }
                else
                {
                    selectedCam.Pan.Val = this.videoParam.TeExposure.Value;
                }
                // The settle time after writing depends on the value. Example: a value of 150
                // waits 100 ms, and a value of 40 waits 1 ms.
                if (this.videoParam.TeExposure.Value > 100)
                    nMillisecondsTimeout = 100;
                else
                    nMillisecondsTimeout = 1;
                Delay(nMillisecondsTimeout);
                // Clearing the field lets the exposure handler see that no worker is pending. The
                // backlight path never clears it.
                TeExposure_oThread = null;
            }
        }



        #endregion

        #region 网络相机设置曝光

        /// <summary>
        /// Network counterpart of SetUSBGOP. It sends gp to the camera as KeyInterval1 through the
        /// videocoding CGI.
        /// </summary>
        private void SetNetGOP(string exptime_us, string S_ip)
        {
            try
            {
                if (exptime_us == "") return;
                int t_t = (int)double.Parse(exptime_us);//时间string换时间int 
                int gp = 30;

                // A time of 500 gives 5 and 50 gives 30. A time between 100 and 333 gets 10 only
                // if it also exceeds MAX_PULL_ADDR_NUM; otherwise gp keeps its default of 30.
                if (t_t >= 333)//设置预奥奥配
                    gp = 5;
                else if (t_t <= 100)
                    gp = 30;
                else if (t_t > MAX_PULL_ADDR_NUM && t_t < 333)
                {
                    gp = 10;
                }

                //发送设值消息 
                string str_url;
                // The user name and password come from Login and are placed in the query string
                // along with the channel and interval.
                str_url = "http://" + S_ip + "/cgi-bin/videocoding_cgi?action=set&channel=0" +    //channel=0
                    "&user=" + Login("CameraUser") +   //用户名
                    "&pwd=" + Login("CameraPassword") +   //密码
                    "&KeyInterval1=" + gp.ToString(); //输入预整

                // The request uses a 2000 timeout. Any exception from parsing or the request is
                // swallowed by the catch below.
                string ret = GetUrlToCamera(str_url, 2000);


            }
            catch { }
        }
        #endregion

        #endregion

        #region 曝光Timer
        /// <summary>
        /// Each tick adds the timer interval to Expcount and shows the progress bar, clamping its
        /// Value into the bar's range. Example: a 100 ms interval and a time_m of 1000 finish after
        /// ten ticks.
        /// </summary>
        private void Exptimer1_Tick(Object sender, EventArgs e)
        {
            Expcount += Exptimer1.Interval;
            int t = time_m - Expcount;
            if (t < 0) t = 0;
            progressBar1.Visible = true;
            // Clamping avoids the ArgumentOutOfRangeException that ProgressBar.Value throws
            // outside Minimum..Maximum.
            if (Expcount > progressBar1.Maximum)
                progressBar1.Value = progressBar1.Maximum;
            else if (Expcount < progressBar1.Minimum) progressBar1.Value = progressBar1.Minimum;
            else progressBar1.Value = Expcount;
            // The bar is re-centred horizontally on every tick and placed 100 pixels above the
            // bottom of tabVideoPage's Panel2, so it follows layout changes.
            progressBar1.Location = new System.Drawing.Point(tabVideoPage.Location.X + tabVideoPage.Panel2.Width / 2 - progressBar1.Width / 2, tabVideoPage.Location.Y + tabVideoPage.Panel2.Height - progressBar1.Height - 100);
            progressBar1.BringToFront();
            // When the count reaches time_m, the bar is hidden, the timer stops, and Expcount is
            // reset so the next exposure starts from zero.
            if (Expcount >= time_m)
            {
                progressBar1.Visible = false;
                Exptimer1.Stop();
                Expcount = 0;
            }
        }
        #endregion

        #region 曝光

        /// <summary>
        /// Exposure slider handler with three paths. A 1200 USB camera uses a worker thread or a
        /// coalescing loop, other selected cameras write Pan directly, and with no selection a
        /// single HTTP task is used.
        /// </summary>
        private void videoParam_TeExposure_TrackValueChaned(object sender, EventArgs e)
        {
            if (this.selectedCam != null)
            {
                if (this.selectedCam.StopSyncDevice) return;
                if (is_1200USBCamera)
                {
                    if (!this.selectedCam.IsBacklightCompensation)
                    {
                        // Any previous worker is aborted before a new one starts, so only the
                        // latest slider value keeps being applied.
                        if (TeExposure_oThread != null) TeExposure_oThread.Abort();
                        TeExposure_oThread = new Thread(setTeExposure_oThread_void); TeExposure_oThread.IsBackground = true; TeExposure_oThread.Start();
                    }
                    else
                    {


                        // IsTeExposure_Running makes this a coalescing loop. Events that arrive
                        // while it runs only record their value in TeExposure_NewValue instead of
                        // starting another pass.
                        if (!IsTeExposure_Running)
                        {
                            IsTeExposure_Running = true;
                            TeExposure_NewValue = this.videoParam.TeExposure.Value;
                            // Each pass reads the slider again and applies it, and stops once the
                            // applied value equals the newest recorded one. Example: start at 50;
                            // if an event records 70 during the pass, 50 differs from 70, so a
                            // second pass applies 70 and exits.
                            while (true)
                            {
                                TeExposure_RunValue = this.videoParam.TeExposure.Value;
                                Console.WriteLine("设置曝光时长为：" + TeExposure_RunValue.ToString());
                                setTeExposure_oThread_void();

                                if (TeExposure_RunValue == TeExposure_NewValue)
                                {
                                    break;
                                }
                                else { Console.WriteLine("设置曝光重试"); }
                            }
                            IsTeExposure_Running = false;
                        }
                        else
                        {
                            //正在设置曝光。将值赋给最新值
                            TeExposure_NewValue = this.videoParam.TeExposure.Value;
                            Console.WriteLine("test111-1=新的点击值" + TeExposure_NewValue.ToString());
                        }

                    }

                }
                else
                {
                    // For non-1200 cameras, Aperture.Val is set to 0x50050 before Pan is compared.
                    // Aperture is then set to 80 before Pan receives the new value.
                    this.selectedCam.Aperture.Val = 0x50050;
                    if (this.selectedCam.Pan.Val == (sender as TrackEditBarEx).Value)
                    {
                        return;
                    }
                    this.selectedCam.Aperture.Val = 80;
                    this.selectedCam.Pan.Val = (sender as TrackEditBarEx).Value;
                    // The new value is persisted to the INI under the slider control's Name, so
                    // the key matches that control.
                    WriteUSBCameraParmToINI(((Control)(sender as TrackEditBarEx)).Name.ToString(), (sender as TrackEditBarEx).Value.ToString());
                }
            }
            else
            {
                // Only one HTTP exposure task runs at a time. An event arriving while a task is in
                // flight is not queued.
                if (mTaskHttpExp == null || mTaskHttpExp.IsCompleted)
                {
                    videoParam.CkExposure.Enabled = false;
                    videoParam.TeExposure.Enabled = false;
                    // expGrade is captured on the UI thread before the task starts, so the request
                    // sends the slider value from the moment of the event.
                    var expGrade = this.videoParam.TeExposure.Value;
                    var newExpGrade = Veltetec.videoParam.CamParams.TeExposureToExposureValue(Veltetec.videoParam.VideoDataType.campType, 1, expGrade);
                    mTaskHttpExp = Task.Factory.StartNew(() =>
                    {
                        HttpSetExp(Pttp_IP_select, 1, (uint)expGrade);
                    })
                     .ContinueWith(m =>
                     {
                         // The continuation runs on the UI synchronization context, so the
                         // controls are re-enabled safely. This happens even if HttpSetExp throws,
                         // because ContinueWith runs on any completion.
                         videoParam.CkExposure.Enabled = true;
                         videoParam.TeExposure.Enabled = true;
                     }, TaskScheduler.FromCurrentSynchronizationContext());
                }


                // The gp update runs on every network event with Exptype 8192 or 85, including
                // events whose exposure request was skipped because a task was still running.
                if (this.videoParam.TeExposure.Exptype == 8192 || this.videoParam.TeExposure.Exptype == 85)
                    SetNetGOP(this.videoParam.TeExposure.ExpTimeStr, Pttp_IP_select);
            }
        }
        #endregion
    }
}
