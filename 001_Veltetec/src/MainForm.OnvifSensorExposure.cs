/*
 * Reads a video device's sensor configuration through mOnvifLib, changes its exposure fields, and
 * writes the whole configuration back. SetVideoParamsExposure first fetches the configuration
 * packet as a byte array and copies it into unmanaged memory so it can be rebuilt as a
 * VIDEO_IN_SENSOR_S. It then sets the exposure maximum, either from a 256-entry index table or
 * from the form's wExpTimeMax, and sets the auto-exposure byte. It moves the TeExposure control on
 * videoParam to the requested index while that control's change handler is detached. Finally it
 * marshals the struct back to bytes and passes them to SetServerConfig. The read must come first
 * because every field this method does not touch is sent back exactly as the device reported it.
 */
using System;
using System.IO.Ports;
using System.Management;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Web.UI;
using System.Windows.Forms;

using System.Diagnostics.CodeAnalysis;


using System.Management.Instrumentation;
using System.Web.UI.WebControls.WebParts;
using System.Transactions;
using System.Buffers;
using System.Linq.Expressions;

using static csPublish.HHSDK;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


using OpenCvSharp;
using System.Drawing.Imaging;



#region library import
using log4net;
#endregion




using KoDrawLib;
using System.Net.Http;

using static System.Net.Mime.MediaTypeNames;
using System.ComponentModel.Design;


using System.Net.NetworkInformation;

using System.Net.Mail;

using System.Net.Mime;

using System.IO.Compression;
using System.Diagnostics.Eventing.Reader;
using Microsoft.Win32;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Office.Interop.Excel;
using Veltetec;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

using System.Security.Cryptography;
using static ThoughtWorks.QRCode.Codec.QRCodeEncoder;

using System.Timers;

using Timer = System.Timers.Timer;


using Microsoft.VisualBasic;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {

        
        /// <summary>
        /// Runs a read-modify-write on the sensor configuration of the server identified by
        /// mServerHandle, which both library calls receive. When isToexpValue is true, expValue is
        /// an index from 0 to 255 into a fixed table of wExpTimeMax targets. When it is false, the
        /// target comes from the form's wExpTimeMax member. In both cases expValue also becomes the
        /// TeExposure slider position, and isAEC is written to byAutoExposureEx. Every return
        /// statement returns true. That includes the early exits in the table, so a true result
        /// does not show whether anything was sent.
        /// </summary>
        private bool SetVideoParamsExposure(int mServerHandle, int isAEC, UInt32 expValue, bool isToexpValue)
        {
            // 원래 구조체에서 읽음
            VIDEO_IN_SENSOR_S stVideoInputSensor = new VIDEO_IN_SENSOR_S();
            // uPktSize starts at the managed size of VIDEO_IN_SENSOR_S. It is passed by ref, so
            // after GetServerConfig it holds the length the library reports for the packet. That
            // reported length, not the struct size, drives the allocation and copy that follow.
            uint uPktSize = (uint)Marshal.SizeOf(stVideoInputSensor);
            // uLastResult is filled in by reference during the read. Its resulting value is then
            // passed, unchanged, into SetServerConfig later in this method.
            uint uLastResult = 0;
            // Holds a placeholder only. The out parameter replaces it, and the same variable is
            // reused later to carry the outgoing byte array.
            object objPkt = new object();

            // The read uses code 1000u and the matching write further down uses 1001u, and both
            // exchange the same VIDEO_IN_SENSOR_S layout. The returned object and the updated
            // uPktSize must agree, because the copy below trusts uPktSize as the byte count.
            mOnvifLib.GetServerConfig(mServerHandle, 1000u, ref uPktSize, ref uLastResult, out objPkt);
            // The cast assumes the library returns a byte[]. Any other object type throws
            // InvalidCastException here. A null passes this cast, but then Marshal.Copy throws
            // ArgumentNullException.
            byte[] btPkt = (byte[])objPkt;
            // Allocates an unmanaged buffer of exactly the reported packet length. The packet
            // bytes are staged there so PtrToStructure can lay them out according to the struct's
            // marshalling definition.
            IntPtr p = Marshal.AllocHGlobal((int)uPktSize);
            // Copies uPktSize bytes from the managed packet into the unmanaged buffer. If btPkt
            // holds fewer bytes than uPktSize says, Marshal.Copy throws
            // ArgumentOutOfRangeException, and the buffer allocated just above is not released.
            Marshal.Copy(btPkt, 0, p, (int)uPktSize);
            // Builds a managed VIDEO_IN_SENSOR_S from the staged bytes. From here on every field,
            // including the ones this method never changes, carries the device's current value and
            // is echoed back unchanged in the write.
            stVideoInputSensor = (VIDEO_IN_SENSOR_S)Marshal.PtrToStructure(p, typeof(VIDEO_IN_SENSOR_S));
            // After PtrToStructure the struct holds its own copy of the data, so the unmanaged
            // buffer can be freed right away. Nothing later reads through p.
            Marshal.FreeHGlobal(p);
            // Clears the pointer after freeing it, so no later line in this method can use a
            // released address by accident.
            p = IntPtr.Zero;
            // Drops the reference to the incoming packet. objPkt is assigned again with the
            // outgoing bytes before the write.
            objPkt = null;

            // Overwrites whatever flags the device returned with just the auto-exposure and
            // exposure masks OR-ed together. The packet sent back therefore marks only those two
            // settings in eValidSetting, even though every other field is still filled in.
            stVideoInputSensor.eValidSetting = VIDEO_IN_SENSOR_E.VIDEO_IN_SENSOR_AUTO_EXPOSURE_MASK
                                        | VIDEO_IN_SENSOR_E.VIDEO_IN_SENSOR_EXPOSURE_MASK;
            //변경값 설정
            if (isToexpValue)
            {
                // Maps an index to a wExpTimeMax target. The table rises in three bands. Indices 0
                // to 163 go from 30 to 445 in alternating steps of 2 and 3, about 2.55 per index.
                // Indices 164 to 226 go from 450 to 3000 in steps of about 41. Indices 227 to 255
                // go from 3000 to 8000 in steps of about 172. An expValue above 255 matches no
                // case, so wExpTimeMax keeps the device's value while the rest of the method still
                // runs.
                switch (expValue)
                {
                    // Each case follows one pattern. If the device already holds the target, the
                    // method returns true at once: no packet is sent, byAutoExposureEx is not
                    // changed, and the TeExposure slider is not moved. Example: expValue 0 with
                    // wExpTimeMax already 30 returns immediately. With wExpTimeMax 45 instead, the
                    // field becomes 30 and the method goes on to write.
                    case 0: if (stVideoInputSensor.wExpTimeMax == 30) return true; else stVideoInputSensor.wExpTimeMax = 30; break;
                    // Index 1 gives 33, three more than index 0. Over the first band, indices
                    // advance by 2 or 3 in turn (30, 33, 35, 38, 40 and so on), so two indices
                    // span about five units.
                    case 1: if (stVideoInputSensor.wExpTimeMax == 33) return true; else stVideoInputSensor.wExpTimeMax = 33; break;
                    case 2: if (stVideoInputSensor.wExpTimeMax == 35) return true; else stVideoInputSensor.wExpTimeMax = 35; break;
                    case 3: if (stVideoInputSensor.wExpTimeMax == 38) return true; else stVideoInputSensor.wExpTimeMax = 38; break;
                    case 4: if (stVideoInputSensor.wExpTimeMax == 40) return true; else stVideoInputSensor.wExpTimeMax = 40; break;
                    case 5: if (stVideoInputSensor.wExpTimeMax == 43) return true; else stVideoInputSensor.wExpTimeMax = 43; break;
                    case 6: if (stVideoInputSensor.wExpTimeMax == 45) return true; else stVideoInputSensor.wExpTimeMax = 45; break;
                    case 7: if (stVideoInputSensor.wExpTimeMax == 48) return true; else stVideoInputSensor.wExpTimeMax = 48; break;
                    case 8: if (stVideoInputSensor.wExpTimeMax == 50) return true; else stVideoInputSensor.wExpTimeMax = 50; break;
                    case 9: if (stVideoInputSensor.wExpTimeMax == 53) return true; else stVideoInputSensor.wExpTimeMax = 53; break;
                    // Worked example: expValue 10 targets 55. A device currently at 53, which is
                    // index 9's value, is changed to 55 and written. A device already at 55 makes
                    // the method return true without sending anything.
                    case 10: if (stVideoInputSensor.wExpTimeMax == 55) return true; else stVideoInputSensor.wExpTimeMax = 55; break;
                    case 11: if (stVideoInputSensor.wExpTimeMax == 58) return true; else stVideoInputSensor.wExpTimeMax = 58; break;
                    case 12: if (stVideoInputSensor.wExpTimeMax == 61) return true; else stVideoInputSensor.wExpTimeMax = 61; break;
                    case 13: if (stVideoInputSensor.wExpTimeMax == 63) return true; else stVideoInputSensor.wExpTimeMax = 63; break;
                    case 14: if (stVideoInputSensor.wExpTimeMax == 66) return true; else stVideoInputSensor.wExpTimeMax = 66; break;
                    case 15: if (stVideoInputSensor.wExpTimeMax == 68) return true; else stVideoInputSensor.wExpTimeMax = 68; break;
                    case 16: if (stVideoInputSensor.wExpTimeMax == 71) return true; else stVideoInputSensor.wExpTimeMax = 71; break;
                    case 17: if (stVideoInputSensor.wExpTimeMax == 73) return true; else stVideoInputSensor.wExpTimeMax = 73; break;
                    case 18: if (stVideoInputSensor.wExpTimeMax == 76) return true; else stVideoInputSensor.wExpTimeMax = 76; break;
                    case 19: if (stVideoInputSensor.wExpTimeMax == 78) return true; else stVideoInputSensor.wExpTimeMax = 78; break;
                    case 20: if (stVideoInputSensor.wExpTimeMax == 81) return true; else stVideoInputSensor.wExpTimeMax = 81; break;
                    case 21: if (stVideoInputSensor.wExpTimeMax == 83) return true; else stVideoInputSensor.wExpTimeMax = 83; break;
                    case 22: if (stVideoInputSensor.wExpTimeMax == 86) return true; else stVideoInputSensor.wExpTimeMax = 86; break;
                    case 23: if (stVideoInputSensor.wExpTimeMax == 89) return true; else stVideoInputSensor.wExpTimeMax = 89; break;
                    case 24: if (stVideoInputSensor.wExpTimeMax == 91) return true; else stVideoInputSensor.wExpTimeMax = 91; break;
                    case 25: if (stVideoInputSensor.wExpTimeMax == 94) return true; else stVideoInputSensor.wExpTimeMax = 94; break;
                    case 26: if (stVideoInputSensor.wExpTimeMax == 96) return true; else stVideoInputSensor.wExpTimeMax = 96; break;
                    case 27: if (stVideoInputSensor.wExpTimeMax == 99) return true; else stVideoInputSensor.wExpTimeMax = 99; break;
                    case 28: if (stVideoInputSensor.wExpTimeMax == 101) return true; else stVideoInputSensor.wExpTimeMax = 101; break;
                    case 29: if (stVideoInputSensor.wExpTimeMax == 104) return true; else stVideoInputSensor.wExpTimeMax = 104; break;
                    case 30: if (stVideoInputSensor.wExpTimeMax == 106) return true; else stVideoInputSensor.wExpTimeMax = 106; break;
                    case 31: if (stVideoInputSensor.wExpTimeMax == 109) return true; else stVideoInputSensor.wExpTimeMax = 109; break;
                    case 32: if (stVideoInputSensor.wExpTimeMax == 111) return true; else stVideoInputSensor.wExpTimeMax = 111; break;
                    case 33: if (stVideoInputSensor.wExpTimeMax == 114) return true; else stVideoInputSensor.wExpTimeMax = 114; break;
                    case 34: if (stVideoInputSensor.wExpTimeMax == 117) return true; else stVideoInputSensor.wExpTimeMax = 117; break;
                    case 35: if (stVideoInputSensor.wExpTimeMax == 119) return true; else stVideoInputSensor.wExpTimeMax = 119; break;
                    case 36: if (stVideoInputSensor.wExpTimeMax == 122) return true; else stVideoInputSensor.wExpTimeMax = 122; break;
                    case 37: if (stVideoInputSensor.wExpTimeMax == 124) return true; else stVideoInputSensor.wExpTimeMax = 124; break;
                    case 38: if (stVideoInputSensor.wExpTimeMax == 127) return true; else stVideoInputSensor.wExpTimeMax = 127; break;
                    case 39: if (stVideoInputSensor.wExpTimeMax == 129) return true; else stVideoInputSensor.wExpTimeMax = 129; break;
                    case 40: if (stVideoInputSensor.wExpTimeMax == 132) return true; else stVideoInputSensor.wExpTimeMax = 132; break;
                    case 41: if (stVideoInputSensor.wExpTimeMax == 134) return true; else stVideoInputSensor.wExpTimeMax = 134; break;
                    case 42: if (stVideoInputSensor.wExpTimeMax == 137) return true; else stVideoInputSensor.wExpTimeMax = 137; break;
                    case 43: if (stVideoInputSensor.wExpTimeMax == 139) return true; else stVideoInputSensor.wExpTimeMax = 139; break;
                    case 44: if (stVideoInputSensor.wExpTimeMax == 142) return true; else stVideoInputSensor.wExpTimeMax = 142; break;
                    case 45: if (stVideoInputSensor.wExpTimeMax == 145) return true; else stVideoInputSensor.wExpTimeMax = 145; break;
                    case 46: if (stVideoInputSensor.wExpTimeMax == 147) return true; else stVideoInputSensor.wExpTimeMax = 147; break;
                    case 47: if (stVideoInputSensor.wExpTimeMax == 150) return true; else stVideoInputSensor.wExpTimeMax = 150; break;
                    case 48: if (stVideoInputSensor.wExpTimeMax == 152) return true; else stVideoInputSensor.wExpTimeMax = 152; break;
                    case 49: if (stVideoInputSensor.wExpTimeMax == 155) return true; else stVideoInputSensor.wExpTimeMax = 155; break;
                    // At index 50 the first band has reached 157. That fits the average step: 30
                    // plus 50 times about 2.54 is close to 157.
                    case 50: if (stVideoInputSensor.wExpTimeMax == 157) return true; else stVideoInputSensor.wExpTimeMax = 157; break;
                    case 51: if (stVideoInputSensor.wExpTimeMax == 160) return true; else stVideoInputSensor.wExpTimeMax = 160; break;
                    case 52: if (stVideoInputSensor.wExpTimeMax == 162) return true; else stVideoInputSensor.wExpTimeMax = 162; break;
                    case 53: if (stVideoInputSensor.wExpTimeMax == 165) return true; else stVideoInputSensor.wExpTimeMax = 165; break;
                    case 54: if (stVideoInputSensor.wExpTimeMax == 167) return true; else stVideoInputSensor.wExpTimeMax = 167; break;
                    case 55: if (stVideoInputSensor.wExpTimeMax == 170) return true; else stVideoInputSensor.wExpTimeMax = 170; break;
                    case 56: if (stVideoInputSensor.wExpTimeMax == 173) return true; else stVideoInputSensor.wExpTimeMax = 173; break;
                    case 57: if (stVideoInputSensor.wExpTimeMax == 175) return true; else stVideoInputSensor.wExpTimeMax = 175; break;
                    case 58: if (stVideoInputSensor.wExpTimeMax == 178) return true; else stVideoInputSensor.wExpTimeMax = 178; break;
                    case 59: if (stVideoInputSensor.wExpTimeMax == 180) return true; else stVideoInputSensor.wExpTimeMax = 180; break;
                    case 60: if (stVideoInputSensor.wExpTimeMax == 183) return true; else stVideoInputSensor.wExpTimeMax = 183; break;
                    case 61: if (stVideoInputSensor.wExpTimeMax == 185) return true; else stVideoInputSensor.wExpTimeMax = 185; break;
                    case 62: if (stVideoInputSensor.wExpTimeMax == 188) return true; else stVideoInputSensor.wExpTimeMax = 188; break;
                    case 63: if (stVideoInputSensor.wExpTimeMax == 190) return true; else stVideoInputSensor.wExpTimeMax = 190; break;
                    case 64: if (stVideoInputSensor.wExpTimeMax == 193) return true; else stVideoInputSensor.wExpTimeMax = 193; break;
                    case 65: if (stVideoInputSensor.wExpTimeMax == 195) return true; else stVideoInputSensor.wExpTimeMax = 195; break;
                    case 66: if (stVideoInputSensor.wExpTimeMax == 198) return true; else stVideoInputSensor.wExpTimeMax = 198; break;
                    case 67: if (stVideoInputSensor.wExpTimeMax == 201) return true; else stVideoInputSensor.wExpTimeMax = 201; break;
                    case 68: if (stVideoInputSensor.wExpTimeMax == 203) return true; else stVideoInputSensor.wExpTimeMax = 203; break;
                    case 69: if (stVideoInputSensor.wExpTimeMax == 206) return true; else stVideoInputSensor.wExpTimeMax = 206; break;
                    case 70: if (stVideoInputSensor.wExpTimeMax == 208) return true; else stVideoInputSensor.wExpTimeMax = 208; break;
                    case 71: if (stVideoInputSensor.wExpTimeMax == 211) return true; else stVideoInputSensor.wExpTimeMax = 211; break;
                    case 72: if (stVideoInputSensor.wExpTimeMax == 213) return true; else stVideoInputSensor.wExpTimeMax = 213; break;
                    case 73: if (stVideoInputSensor.wExpTimeMax == 216) return true; else stVideoInputSensor.wExpTimeMax = 216; break;
                    case 74: if (stVideoInputSensor.wExpTimeMax == 218) return true; else stVideoInputSensor.wExpTimeMax = 218; break;
                    case 75: if (stVideoInputSensor.wExpTimeMax == 221) return true; else stVideoInputSensor.wExpTimeMax = 221; break;
                    case 76: if (stVideoInputSensor.wExpTimeMax == 223) return true; else stVideoInputSensor.wExpTimeMax = 223; break;
                    case 77: if (stVideoInputSensor.wExpTimeMax == 226) return true; else stVideoInputSensor.wExpTimeMax = 226; break;
                    case 78: if (stVideoInputSensor.wExpTimeMax == 229) return true; else stVideoInputSensor.wExpTimeMax = 229; break;
                    case 79: if (stVideoInputSensor.wExpTimeMax == 231) return true; else stVideoInputSensor.wExpTimeMax = 231; break;
                    case 80: if (stVideoInputSensor.wExpTimeMax == 234) return true; else stVideoInputSensor.wExpTimeMax = 234; break;
                    case 81: if (stVideoInputSensor.wExpTimeMax == 236) return true; else stVideoInputSensor.wExpTimeMax = 236; break;
                    case 82: if (stVideoInputSensor.wExpTimeMax == 239) return true; else stVideoInputSensor.wExpTimeMax = 239; break;
                    case 83: if (stVideoInputSensor.wExpTimeMax == 241) return true; else stVideoInputSensor.wExpTimeMax = 241; break;
                    case 84: if (stVideoInputSensor.wExpTimeMax == 244) return true; else stVideoInputSensor.wExpTimeMax = 244; break;
                    case 85: if (stVideoInputSensor.wExpTimeMax == 246) return true; else stVideoInputSensor.wExpTimeMax = 246; break;
                    case 86: if (stVideoInputSensor.wExpTimeMax == 249) return true; else stVideoInputSensor.wExpTimeMax = 249; break;
                    case 87: if (stVideoInputSensor.wExpTimeMax == 251) return true; else stVideoInputSensor.wExpTimeMax = 251; break;
                    case 88: if (stVideoInputSensor.wExpTimeMax == 254) return true; else stVideoInputSensor.wExpTimeMax = 254; break;
                    case 89: if (stVideoInputSensor.wExpTimeMax == 257) return true; else stVideoInputSensor.wExpTimeMax = 257; break;
                    case 90: if (stVideoInputSensor.wExpTimeMax == 259) return true; else stVideoInputSensor.wExpTimeMax = 259; break;
                    case 91: if (stVideoInputSensor.wExpTimeMax == 262) return true; else stVideoInputSensor.wExpTimeMax = 262; break;
                    case 92: if (stVideoInputSensor.wExpTimeMax == 264) return true; else stVideoInputSensor.wExpTimeMax = 264; break;
                    case 93: if (stVideoInputSensor.wExpTimeMax == 267) return true; else stVideoInputSensor.wExpTimeMax = 267; break;
                    case 94: if (stVideoInputSensor.wExpTimeMax == 269) return true; else stVideoInputSensor.wExpTimeMax = 269; break;
                    case 95: if (stVideoInputSensor.wExpTimeMax == 272) return true; else stVideoInputSensor.wExpTimeMax = 272; break;
                    case 96: if (stVideoInputSensor.wExpTimeMax == 274) return true; else stVideoInputSensor.wExpTimeMax = 274; break;
                    case 97: if (stVideoInputSensor.wExpTimeMax == 277) return true; else stVideoInputSensor.wExpTimeMax = 277; break;
                    case 98: if (stVideoInputSensor.wExpTimeMax == 279) return true; else stVideoInputSensor.wExpTimeMax = 279; break;
                    case 99: if (stVideoInputSensor.wExpTimeMax == 282) return true; else stVideoInputSensor.wExpTimeMax = 282; break;
                    // Index 100 maps to 285, roughly 30 plus 100 times 2.55. This shows the band
                    // stays close to linear well into its range.
                    case 100: if (stVideoInputSensor.wExpTimeMax == 285) return true; else stVideoInputSensor.wExpTimeMax = 285; break;
                    case 101: if (stVideoInputSensor.wExpTimeMax == 287) return true; else stVideoInputSensor.wExpTimeMax = 287; break;
                    case 102: if (stVideoInputSensor.wExpTimeMax == 290) return true; else stVideoInputSensor.wExpTimeMax = 290; break;
                    case 103: if (stVideoInputSensor.wExpTimeMax == 292) return true; else stVideoInputSensor.wExpTimeMax = 292; break;
                    case 104: if (stVideoInputSensor.wExpTimeMax == 295) return true; else stVideoInputSensor.wExpTimeMax = 295; break;
                    case 105: if (stVideoInputSensor.wExpTimeMax == 297) return true; else stVideoInputSensor.wExpTimeMax = 297; break;
                    case 106: if (stVideoInputSensor.wExpTimeMax == 300) return true; else stVideoInputSensor.wExpTimeMax = 300; break;
                    case 107: if (stVideoInputSensor.wExpTimeMax == 302) return true; else stVideoInputSensor.wExpTimeMax = 302; break;
                    case 108: if (stVideoInputSensor.wExpTimeMax == 305) return true; else stVideoInputSensor.wExpTimeMax = 305; break;
                    case 109: if (stVideoInputSensor.wExpTimeMax == 307) return true; else stVideoInputSensor.wExpTimeMax = 307; break;
                    case 110: if (stVideoInputSensor.wExpTimeMax == 310) return true; else stVideoInputSensor.wExpTimeMax = 310; break;
                    case 111: if (stVideoInputSensor.wExpTimeMax == 313) return true; else stVideoInputSensor.wExpTimeMax = 313; break;
                    case 112: if (stVideoInputSensor.wExpTimeMax == 315) return true; else stVideoInputSensor.wExpTimeMax = 315; break;
                    case 113: if (stVideoInputSensor.wExpTimeMax == 318) return true; else stVideoInputSensor.wExpTimeMax = 318; break;
                    case 114: if (stVideoInputSensor.wExpTimeMax == 320) return true; else stVideoInputSensor.wExpTimeMax = 320; break;
                    case 115: if (stVideoInputSensor.wExpTimeMax == 323) return true; else stVideoInputSensor.wExpTimeMax = 323; break;
                    case 116: if (stVideoInputSensor.wExpTimeMax == 325) return true; else stVideoInputSensor.wExpTimeMax = 325; break;
                    case 117: if (stVideoInputSensor.wExpTimeMax == 328) return true; else stVideoInputSensor.wExpTimeMax = 328; break;
                    case 118: if (stVideoInputSensor.wExpTimeMax == 330) return true; else stVideoInputSensor.wExpTimeMax = 330; break;
                    case 119: if (stVideoInputSensor.wExpTimeMax == 333) return true; else stVideoInputSensor.wExpTimeMax = 333; break;
                    case 120: if (stVideoInputSensor.wExpTimeMax == 335) return true; else stVideoInputSensor.wExpTimeMax = 335; break;
                    case 121: if (stVideoInputSensor.wExpTimeMax == 338) return true; else stVideoInputSensor.wExpTimeMax = 338; break;
                    case 122: if (stVideoInputSensor.wExpTimeMax == 341) return true; else stVideoInputSensor.wExpTimeMax = 341; break;
                    case 123: if (stVideoInputSensor.wExpTimeMax == 343) return true; else stVideoInputSensor.wExpTimeMax = 343; break;
                    case 124: if (stVideoInputSensor.wExpTimeMax == 346) return true; else stVideoInputSensor.wExpTimeMax = 346; break;
                    case 125: if (stVideoInputSensor.wExpTimeMax == 348) return true; else stVideoInputSensor.wExpTimeMax = 348; break;
                    case 126: if (stVideoInputSensor.wExpTimeMax == 351) return true; else stVideoInputSensor.wExpTimeMax = 351; break;
                    case 127: if (stVideoInputSensor.wExpTimeMax == 353) return true; else stVideoInputSensor.wExpTimeMax = 353; break;
                    case 128: if (stVideoInputSensor.wExpTimeMax == 356) return true; else stVideoInputSensor.wExpTimeMax = 356; break;
                    case 129: if (stVideoInputSensor.wExpTimeMax == 358) return true; else stVideoInputSensor.wExpTimeMax = 358; break;
                    case 130: if (stVideoInputSensor.wExpTimeMax == 361) return true; else stVideoInputSensor.wExpTimeMax = 361; break;
                    case 131: if (stVideoInputSensor.wExpTimeMax == 361) return true; else stVideoInputSensor.wExpTimeMax = 361; break;
                    case 132: if (stVideoInputSensor.wExpTimeMax == 366) return true; else stVideoInputSensor.wExpTimeMax = 366; break;
                    case 133: if (stVideoInputSensor.wExpTimeMax == 369) return true; else stVideoInputSensor.wExpTimeMax = 369; break;
                    case 134: if (stVideoInputSensor.wExpTimeMax == 371) return true; else stVideoInputSensor.wExpTimeMax = 371; break;
                    case 135: if (stVideoInputSensor.wExpTimeMax == 374) return true; else stVideoInputSensor.wExpTimeMax = 374; break;
                    case 136: if (stVideoInputSensor.wExpTimeMax == 376) return true; else stVideoInputSensor.wExpTimeMax = 376; break;
                    case 137: if (stVideoInputSensor.wExpTimeMax == 379) return true; else stVideoInputSensor.wExpTimeMax = 379; break;
                    case 138: if (stVideoInputSensor.wExpTimeMax == 381) return true; else stVideoInputSensor.wExpTimeMax = 381; break;
                    case 139: if (stVideoInputSensor.wExpTimeMax == 384) return true; else stVideoInputSensor.wExpTimeMax = 384; break;
                    case 140: if (stVideoInputSensor.wExpTimeMax == 386) return true; else stVideoInputSensor.wExpTimeMax = 386; break;
                    case 141: if (stVideoInputSensor.wExpTimeMax == 389) return true; else stVideoInputSensor.wExpTimeMax = 389; break;
                    case 142: if (stVideoInputSensor.wExpTimeMax == 391) return true; else stVideoInputSensor.wExpTimeMax = 391; break;
                    case 143: if (stVideoInputSensor.wExpTimeMax == 394) return true; else stVideoInputSensor.wExpTimeMax = 394; break;
                    case 144: if (stVideoInputSensor.wExpTimeMax == 397) return true; else stVideoInputSensor.wExpTimeMax = 397; break;
                    case 145: if (stVideoInputSensor.wExpTimeMax == 399) return true; else stVideoInputSensor.wExpTimeMax = 399; break;
                    case 146: if (stVideoInputSensor.wExpTimeMax == 402) return true; else stVideoInputSensor.wExpTimeMax = 402; break;
                    case 147: if (stVideoInputSensor.wExpTimeMax == 404) return true; else stVideoInputSensor.wExpTimeMax = 404; break;
                    case 148: if (stVideoInputSensor.wExpTimeMax == 407) return true; else stVideoInputSensor.wExpTimeMax = 407; break;
                    case 149: if (stVideoInputSensor.wExpTimeMax == 409) return true; else stVideoInputSensor.wExpTimeMax = 409; break;
                    case 150: if (stVideoInputSensor.wExpTimeMax == 412) return true; else stVideoInputSensor.wExpTimeMax = 412; break;
                    case 151: if (stVideoInputSensor.wExpTimeMax == 414) return true; else stVideoInputSensor.wExpTimeMax = 414; break;
                    case 152: if (stVideoInputSensor.wExpTimeMax == 417) return true; else stVideoInputSensor.wExpTimeMax = 417; break;
                    case 153: if (stVideoInputSensor.wExpTimeMax == 419) return true; else stVideoInputSensor.wExpTimeMax = 419; break;
                    case 154: if (stVideoInputSensor.wExpTimeMax == 422) return true; else stVideoInputSensor.wExpTimeMax = 422; break;
                    case 155: if (stVideoInputSensor.wExpTimeMax == 425) return true; else stVideoInputSensor.wExpTimeMax = 425; break;
                    case 156: if (stVideoInputSensor.wExpTimeMax == 427) return true; else stVideoInputSensor.wExpTimeMax = 427; break;
                    case 157: if (stVideoInputSensor.wExpTimeMax == 430) return true; else stVideoInputSensor.wExpTimeMax = 430; break;
                    case 158: if (stVideoInputSensor.wExpTimeMax == 432) return true; else stVideoInputSensor.wExpTimeMax = 432; break;
                    case 159: if (stVideoInputSensor.wExpTimeMax == 435) return true; else stVideoInputSensor.wExpTimeMax = 435; break;
                    case 160: if (stVideoInputSensor.wExpTimeMax == 437) return true; else stVideoInputSensor.wExpTimeMax = 437; break;
                    case 161: if (stVideoInputSensor.wExpTimeMax == 440) return true; else stVideoInputSensor.wExpTimeMax = 440; break;
                    case 162: if (stVideoInputSensor.wExpTimeMax == 442) return true; else stVideoInputSensor.wExpTimeMax = 442; break;
                    // Index 163, at 445, is the last entry of the first band. After it, the
                    // spacing between neighbouring indices grows sharply.
                    case 163: if (stVideoInputSensor.wExpTimeMax == 445) return true; else stVideoInputSensor.wExpTimeMax = 445; break;
                    // Index 164 maps to 450. This starts the second band, which reaches 3000 at
                    // index 226: (3000 − 450) / 62 gives about 41.1 per index.
                    case 164: if (stVideoInputSensor.wExpTimeMax == 450) return true; else stVideoInputSensor.wExpTimeMax = 450; break;
                    // Index 165 jumps from 450 to 491, a step of 41. From here to index 226 each
                    // step is 41 or 42, so one slider tick changes the target far more than in the
                    // first band.
                    case 165: if (stVideoInputSensor.wExpTimeMax == 491) return true; else stVideoInputSensor.wExpTimeMax = 491; break;
                    case 166: if (stVideoInputSensor.wExpTimeMax == 532) return true; else stVideoInputSensor.wExpTimeMax = 532; break;
                    case 167: if (stVideoInputSensor.wExpTimeMax == 573) return true; else stVideoInputSensor.wExpTimeMax = 573; break;
                    case 168: if (stVideoInputSensor.wExpTimeMax == 615) return true; else stVideoInputSensor.wExpTimeMax = 615; break;
                    case 169: if (stVideoInputSensor.wExpTimeMax == 656) return true; else stVideoInputSensor.wExpTimeMax = 656; break;
                    case 170: if (stVideoInputSensor.wExpTimeMax == 697) return true; else stVideoInputSensor.wExpTimeMax = 697; break;
                    case 171: if (stVideoInputSensor.wExpTimeMax == 738) return true; else stVideoInputSensor.wExpTimeMax = 738; break;
                    case 172: if (stVideoInputSensor.wExpTimeMax == 779) return true; else stVideoInputSensor.wExpTimeMax = 779; break;
                    case 173: if (stVideoInputSensor.wExpTimeMax == 820) return true; else stVideoInputSensor.wExpTimeMax = 820; break;
                    case 174: if (stVideoInputSensor.wExpTimeMax == 861) return true; else stVideoInputSensor.wExpTimeMax = 861; break;
                    case 175: if (stVideoInputSensor.wExpTimeMax == 902) return true; else stVideoInputSensor.wExpTimeMax = 902; break;
                    case 176: if (stVideoInputSensor.wExpTimeMax == 944) return true; else stVideoInputSensor.wExpTimeMax = 944; break;
                    case 177: if (stVideoInputSensor.wExpTimeMax == 985) return true; else stVideoInputSensor.wExpTimeMax = 985; break;
                    case 178: if (stVideoInputSensor.wExpTimeMax == 1026) return true; else stVideoInputSensor.wExpTimeMax = 1026; break;
                    case 179: if (stVideoInputSensor.wExpTimeMax == 1067) return true; else stVideoInputSensor.wExpTimeMax = 1067; break;
                    case 180: if (stVideoInputSensor.wExpTimeMax == 1108) return true; else stVideoInputSensor.wExpTimeMax = 1108; break;
                    case 181: if (stVideoInputSensor.wExpTimeMax == 1149) return true; else stVideoInputSensor.wExpTimeMax = 1149; break;
                    case 182: if (stVideoInputSensor.wExpTimeMax == 1190) return true; else stVideoInputSensor.wExpTimeMax = 1190; break;
                    case 183: if (stVideoInputSensor.wExpTimeMax == 1231) return true; else stVideoInputSensor.wExpTimeMax = 1231; break;
                    case 184: if (stVideoInputSensor.wExpTimeMax == 1273) return true; else stVideoInputSensor.wExpTimeMax = 1273; break;
                    case 185: if (stVideoInputSensor.wExpTimeMax == 1314) return true; else stVideoInputSensor.wExpTimeMax = 1314; break;
                    case 186: if (stVideoInputSensor.wExpTimeMax == 1355) return true; else stVideoInputSensor.wExpTimeMax = 1355; break;
                    case 187: if (stVideoInputSensor.wExpTimeMax == 1396) return true; else stVideoInputSensor.wExpTimeMax = 1396; break;
                    case 188: if (stVideoInputSensor.wExpTimeMax == 1437) return true; else stVideoInputSensor.wExpTimeMax = 1437; break;
                    case 189: if (stVideoInputSensor.wExpTimeMax == 1478) return true; else stVideoInputSensor.wExpTimeMax = 1478; break;
                    case 190: if (stVideoInputSensor.wExpTimeMax == 1519) return true; else stVideoInputSensor.wExpTimeMax = 1519; break;
                    case 191: if (stVideoInputSensor.wExpTimeMax == 1560) return true; else stVideoInputSensor.wExpTimeMax = 1560; break;
                    case 192: if (stVideoInputSensor.wExpTimeMax == 1602) return true; else stVideoInputSensor.wExpTimeMax = 1602; break;
                    case 193: if (stVideoInputSensor.wExpTimeMax == 1643) return true; else stVideoInputSensor.wExpTimeMax = 1643; break;
                    case 194: if (stVideoInputSensor.wExpTimeMax == 1684) return true; else stVideoInputSensor.wExpTimeMax = 1684; break;
                    case 195: if (stVideoInputSensor.wExpTimeMax == 1725) return true; else stVideoInputSensor.wExpTimeMax = 1725; break;
                    case 196: if (stVideoInputSensor.wExpTimeMax == 1766) return true; else stVideoInputSensor.wExpTimeMax = 1766; break;
                    case 197: if (stVideoInputSensor.wExpTimeMax == 1807) return true; else stVideoInputSensor.wExpTimeMax = 1807; break;
                    case 198: if (stVideoInputSensor.wExpTimeMax == 1848) return true; else stVideoInputSensor.wExpTimeMax = 1848; break;
                    case 199: if (stVideoInputSensor.wExpTimeMax == 1890) return true; else stVideoInputSensor.wExpTimeMax = 1890; break;
                    // Index 200 maps to 1931. This matches the second band's pace: 450 plus 36
                    // steps of about 41.1 gives about 1930.
                    case 200: if (stVideoInputSensor.wExpTimeMax == 1931) return true; else stVideoInputSensor.wExpTimeMax = 1931; break;
                    case 201: if (stVideoInputSensor.wExpTimeMax == 1972) return true; else stVideoInputSensor.wExpTimeMax = 1972; break;
                    case 202: if (stVideoInputSensor.wExpTimeMax == 2013) return true; else stVideoInputSensor.wExpTimeMax = 2013; break;
                    case 203: if (stVideoInputSensor.wExpTimeMax == 2054) return true; else stVideoInputSensor.wExpTimeMax = 2054; break;
                    case 204: if (stVideoInputSensor.wExpTimeMax == 2095) return true; else stVideoInputSensor.wExpTimeMax = 2095; break;
                    case 205: if (stVideoInputSensor.wExpTimeMax == 2136) return true; else stVideoInputSensor.wExpTimeMax = 2136; break;
                    case 206: if (stVideoInputSensor.wExpTimeMax == 2177) return true; else stVideoInputSensor.wExpTimeMax = 2177; break;
                    case 207: if (stVideoInputSensor.wExpTimeMax == 2219) return true; else stVideoInputSensor.wExpTimeMax = 2219; break;
                    case 208: if (stVideoInputSensor.wExpTimeMax == 2260) return true; else stVideoInputSensor.wExpTimeMax = 2260; break;
                    case 209: if (stVideoInputSensor.wExpTimeMax == 2301) return true; else stVideoInputSensor.wExpTimeMax = 2301; break;
                    case 210: if (stVideoInputSensor.wExpTimeMax == 2342) return true; else stVideoInputSensor.wExpTimeMax = 2342; break;
                    case 211: if (stVideoInputSensor.wExpTimeMax == 2383) return true; else stVideoInputSensor.wExpTimeMax = 2383; break;
                    case 212: if (stVideoInputSensor.wExpTimeMax == 2424) return true; else stVideoInputSensor.wExpTimeMax = 2424; break;
                    case 213: if (stVideoInputSensor.wExpTimeMax == 2465) return true; else stVideoInputSensor.wExpTimeMax = 2465; break;
                    case 214: if (stVideoInputSensor.wExpTimeMax == 2506) return true; else stVideoInputSensor.wExpTimeMax = 2506; break;
                    case 215: if (stVideoInputSensor.wExpTimeMax == 2548) return true; else stVideoInputSensor.wExpTimeMax = 2548; break;
                    case 216: if (stVideoInputSensor.wExpTimeMax == 2589) return true; else stVideoInputSensor.wExpTimeMax = 2589; break;
                    case 217: if (stVideoInputSensor.wExpTimeMax == 2630) return true; else stVideoInputSensor.wExpTimeMax = 2630; break;
                    case 218: if (stVideoInputSensor.wExpTimeMax == 2671) return true; else stVideoInputSensor.wExpTimeMax = 2671; break;
                    case 219: if (stVideoInputSensor.wExpTimeMax == 2712) return true; else stVideoInputSensor.wExpTimeMax = 2712; break;
                    case 220: if (stVideoInputSensor.wExpTimeMax == 2753) return true; else stVideoInputSensor.wExpTimeMax = 2753; break;
                    case 221: if (stVideoInputSensor.wExpTimeMax == 2794) return true; else stVideoInputSensor.wExpTimeMax = 2794; break;
                    case 222: if (stVideoInputSensor.wExpTimeMax == 2835) return true; else stVideoInputSensor.wExpTimeMax = 2835; break;
                    case 223: if (stVideoInputSensor.wExpTimeMax == 2877) return true; else stVideoInputSensor.wExpTimeMax = 2877; break;
                    case 224: if (stVideoInputSensor.wExpTimeMax == 2918) return true; else stVideoInputSensor.wExpTimeMax = 2918; break;
                    case 225: if (stVideoInputSensor.wExpTimeMax == 2959) return true; else stVideoInputSensor.wExpTimeMax = 2959; break;
                    // Index 226 gives 3000. This ends the second band and is also where the third
                    // band starts.
                    case 226: if (stVideoInputSensor.wExpTimeMax == 3000) return true; else stVideoInputSensor.wExpTimeMax = 3000; break;
                    // Index 227 steps from 3000 to 3172, a rise of 172. The third band climbs to
                    // 8000 in 29 steps, about 172.4 per index, alternating 172 and 173.
                    case 227: if (stVideoInputSensor.wExpTimeMax == 3172) return true; else stVideoInputSensor.wExpTimeMax = 3172; break;
                    case 228: if (stVideoInputSensor.wExpTimeMax == 3345) return true; else stVideoInputSensor.wExpTimeMax = 3345; break;
                    case 229: if (stVideoInputSensor.wExpTimeMax == 3517) return true; else stVideoInputSensor.wExpTimeMax = 3517; break;
                    case 230: if (stVideoInputSensor.wExpTimeMax == 3690) return true; else stVideoInputSensor.wExpTimeMax = 3690; break;
                    case 231: if (stVideoInputSensor.wExpTimeMax == 3862) return true; else stVideoInputSensor.wExpTimeMax = 3862; break;
                    case 232: if (stVideoInputSensor.wExpTimeMax == 4034) return true; else stVideoInputSensor.wExpTimeMax = 4034; break;
                    case 233: if (stVideoInputSensor.wExpTimeMax == 4207) return true; else stVideoInputSensor.wExpTimeMax = 4207; break;
                    case 234: if (stVideoInputSensor.wExpTimeMax == 4379) return true; else stVideoInputSensor.wExpTimeMax = 4379; break;
                    case 235: if (stVideoInputSensor.wExpTimeMax == 4552) return true; else stVideoInputSensor.wExpTimeMax = 4552; break;
                    case 236: if (stVideoInputSensor.wExpTimeMax == 4724) return true; else stVideoInputSensor.wExpTimeMax = 4724; break;
                    case 237: if (stVideoInputSensor.wExpTimeMax == 4897) return true; else stVideoInputSensor.wExpTimeMax = 4897; break;
                    case 238: if (stVideoInputSensor.wExpTimeMax == 5069) return true; else stVideoInputSensor.wExpTimeMax = 5069; break;
                    case 239: if (stVideoInputSensor.wExpTimeMax == 5241) return true; else stVideoInputSensor.wExpTimeMax = 5241; break;
                    // Index 240 targets 5414, which is 3000 plus 14 steps of about 172.4.
                    case 240: if (stVideoInputSensor.wExpTimeMax == 5414) return true; else stVideoInputSensor.wExpTimeMax = 5414; break;
                    case 241: if (stVideoInputSensor.wExpTimeMax == 5586) return true; else stVideoInputSensor.wExpTimeMax = 5586; break;
                    case 242: if (stVideoInputSensor.wExpTimeMax == 5759) return true; else stVideoInputSensor.wExpTimeMax = 5759; break;
                    case 243: if (stVideoInputSensor.wExpTimeMax == 5931) return true; else stVideoInputSensor.wExpTimeMax = 5931; break;
                    case 244: if (stVideoInputSensor.wExpTimeMax == 6103) return true; else stVideoInputSensor.wExpTimeMax = 6103; break;
                    case 245: if (stVideoInputSensor.wExpTimeMax == 6276) return true; else stVideoInputSensor.wExpTimeMax = 6276; break;
                    case 246: if (stVideoInputSensor.wExpTimeMax == 6448) return true; else stVideoInputSensor.wExpTimeMax = 6448; break;
                    case 247: if (stVideoInputSensor.wExpTimeMax == 6621) return true; else stVideoInputSensor.wExpTimeMax = 6621; break;
                    case 248: if (stVideoInputSensor.wExpTimeMax == 6793) return true; else stVideoInputSensor.wExpTimeMax = 6793; break;
                    case 249: if (stVideoInputSensor.wExpTimeMax == 6966) return true; else stVideoInputSensor.wExpTimeMax = 6966; break;
                    case 250: if (stVideoInputSensor.wExpTimeMax == 7138) return true; else stVideoInputSensor.wExpTimeMax = 7138; break;
                    case 251: if (stVideoInputSensor.wExpTimeMax == 7310) return true; else stVideoInputSensor.wExpTimeMax = 7310; break;
                    case 252: if (stVideoInputSensor.wExpTimeMax == 7483) return true; else stVideoInputSensor.wExpTimeMax = 7483; break;
                    case 253: if (stVideoInputSensor.wExpTimeMax == 7655) return true; else stVideoInputSensor.wExpTimeMax = 7655; break;
                    case 254: if (stVideoInputSensor.wExpTimeMax == 7828) return true; else stVideoInputSensor.wExpTimeMax = 7828; break;
                    // Index 255 is the top of the table at 8000. It is the largest index that sets
                    // a value from the table; any higher expValue leaves wExpTimeMax as the device
                    // reported it.
                    case 255: if (stVideoInputSensor.wExpTimeMax == 8000) return true; else stVideoInputSensor.wExpTimeMax = 8000; break;
                }
            }
            else 
            {
                // With table mapping off, the target comes straight from the form's wExpTimeMax
                // member, with no check against the current device value. This branch therefore
                // always goes on to the write, even when the value is unchanged.
                stVideoInputSensor.wExpTimeMax = wExpTimeMax;
            }
            // Only reached when the value changed or the table was bypassed. isAEC is narrowed to
            // a byte, so only its low 8 bits are stored. For example, 1 stays 1, while 256 would
            // become 0.
            stVideoInputSensor.byAutoExposureEx = (byte)isAEC;


            // Detaches the TrackValueChaned handler before the slider is moved in code. Setting
            // Value below then does not run videoParam_TeExposure_TrackValueChaned for this
            // programmatic change.
            videoParam.TeExposure.TrackValueChaned -= new EventHandler(videoParam_TeExposure_TrackValueChaned);
            // The slider is set to expValue in both branches, even when wExpTimeMax came from the
            // member rather than the table. The uint is cast to int, and values above int.MaxValue
            // wrap to negative numbers in the default unchecked context.
            videoParam.TeExposure.Value = (int)expValue;
            // Reattaches the same handler right after the assignment, so later user moves of the
            // slider are handled again. The unsubscribe and subscribe must stay paired, or the
            // handler could end up missing or attached twice.
            videoParam.TeExposure.TrackValueChaned += new EventHandler(videoParam_TeExposure_TrackValueChaned);
            //패키징
            uPktSize = (uint)Marshal.SizeOf(stVideoInputSensor);
            //마샬링
            IntPtr pVideoInputSensorPacketData = Marshal.AllocHGlobal((int)uPktSize);
            // uPktSize has just been reset to the struct's marshalled size, so the outgoing packet
            // has that length rather than the length reported by the read. fDeleteOld is false
            // because the buffer is newly allocated and holds no earlier structure to clean up.
            Marshal.StructureToPtr(stVideoInputSensor, pVideoInputSensorPacketData, false);
            // A managed array of the same length receives the marshalled bytes, because the
            // library call takes the packet as an object rather than a pointer.
            byte[] rSetVideoInputSensorPacket = new byte[uPktSize];
            // Copies the whole marshalled struct out of unmanaged memory into the array. After
            // this the array is the only copy the write needs.
            Marshal.Copy(pVideoInputSensorPacketData, rSetVideoInputSensorPacket, 0, (int)uPktSize);
            // Boxes the array as an object to match the parameter type of SetServerConfig.
            objPkt = (object)rSetVideoInputSensorPacket;
            //설정
            mOnvifLib.SetServerConfig(mServerHandle, 1001u, objPkt, uPktSize, uLastResult);
            // Clears the packet references once the call has returned. The arrays are not used
            // again in this method.
            objPkt = null;
            // Drops the local reference to the outgoing array, matching how objPkt was cleared on
            // the line above.
            rSetVideoInputSensorPacket = null;
            // Frees the unmanaged buffer used for marshalling. It must stay allocated until the
            // Marshal.Copy above has run, which is why the free comes after the write.
            Marshal.FreeHGlobal(pVideoInputSensorPacketData);
            
            // Reached after every full write. It returns the same true as the early exits in the
            // table, so callers cannot tell a sent update from a skipped one.
            return true;
        }
    }
}
