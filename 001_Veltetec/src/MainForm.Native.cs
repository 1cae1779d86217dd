/*
 * Declares, as members of MainForm, the native entry points it calls: user32, gdi32, kernel32,
 * shell32, advapi32, netapi32, cfgmgr32 and setupapi functions, the entry points of two libraries
 * loaded from beside the program, and the flag and result values passed to or compared with them.
 * Also defines the cameras' iris commands and an extension that turns each into its network or USB
 * register value.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Veltetec
{
    // The Windows API and decoder entry points MainForm calls and no partial declared, with the
    // flags they are passed. Signatures follow ChangeScreen.cs, DWhelper.cs, EdofHelper.cs and the
    // calls in the partials.
    public partial class MainForm
    {
        /// <summary>
        /// The two overloads differ only in whether the window handle is an IntPtr or an int, so
        /// either form of handle can be passed.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, int msg, int wParam, int lParam);
        /// <summary>
        /// CharSet.Auto marshals the string as Unicode on Windows NT-based systems.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool PostMessage(IntPtr hWnd, int msg, int wParam, string lParam);
        [DllImport("User32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int wndproc);
        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out Rect lpRect);
        /// <summary>
        /// Win32 fills left, top, right and bottom, so in a Rectangle passed here Width holds the
        /// right edge and Height the bottom edge, not sizes.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, ref System.Drawing.Rectangle lpRect);
        [DllImport("user32.dll")]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int nWidth, int nHeight, bool bRepaint);
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll")]
        private static extern bool IsWindowVisible(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        private static extern IntPtr SetFocus(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool ScreenToClient(int hWnd, ref POINTAPI lpPoint);
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        /// <summary>
        /// Likewise the clip box lands in the Rectangle as left, top, right, bottom.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int GetClipBox(IntPtr hdc, ref System.Drawing.Rectangle lpRect);
        /// <summary>
        /// RtlMoveMemory copies length bytes and handles overlapping source and destination ranges.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        public static extern void CopyMemory(IntPtr destination, IntPtr source, uint length);
        /// <summary>
        /// Passing -1 for both sizes asks Windows to trim the process's working set as far as it
        /// can.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool SetProcessWorkingSetSize(IntPtr process, int minimumWorkingSetSize, int maximumWorkingSetSize);
        /// <summary>
        /// With a null name it returns the handle of the program's own executable.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr GetModuleHandle(string lpModuleName);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetModuleFileName(IntPtr hModule, StringBuilder lpFilename, int nSize);
        [DllImport("shell32.dll")]
        private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, StringBuilder lpszPath, int nFolder, int fCreate);
        /// <summary>
        /// The sub key is declared as an int, so only 0, a null pointer, fits, which queries the
        /// key's own default value; the result is a Win32 error code where 0 means success.
        /// </summary>
        [DllImport("advapi32.dll")]
        private static extern uint RegQueryValueA(IntPtr hKey, int lpSubKey, StringBuilder lpValue, ref uint lpcbValue);
        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetUserAdd(string servername, int level, ref USER_INFO_1 buf, int parm_err);
        /// <summary>
        /// The buffer it returns is allocated by the system and is released with NetApiBufferFree.
        /// </summary>
        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetUserEnum(string servername, int level, int filter, out IntPtr bufptr, int prefmaxlen, out int entriesread, out int totalentries, out int resume_handle);
        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);
        /// <summary>
        /// Returns CR_SUCCESS (0) for each existing class index, so classes are listed by counting
        /// the index up from 0 until another result comes back.
        /// </summary>
        [DllImport("cfgmgr32.dll")]
        private static extern uint CM_Enumerate_Classes(uint ulClassIndex, ref Guid classGuid, int ulFlags);
        [DllImport("setupapi.dll")]
        private static extern bool SetupDiClassNameFromGuidA(ref Guid classGuid, StringBuilder className, uint classNameSize, ref uint requiredSize);
        /// <summary>
        /// The flags are DIGCF values combined by OR, e.g. DIGCF_PRESENT alone lists only devices
        /// now attached; the returned list is released with SetupDiDestroyDeviceInfoList.
        /// </summary>
        [DllImport("setupapi.dll")]
        private static extern IntPtr SetupDiGetClassDevsA(ref Guid classGuid, int enumerator, IntPtr hwndParent, DIGCF flags);
        [DllImport("setupapi.dll")]
        private static extern bool SetupDiEnumDeviceInfo(IntPtr deviceInfoSet, uint memberIndex, SP_DEVINFO_DATA deviceInfoData);
        [DllImport("setupapi.dll")]
        private static extern bool SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);
        [DllImport("setupapi.dll")]
        private static extern IntPtr SetupDiOpenClassRegKeyExA(ref Guid classGuid, int samDesired, int flags, IntPtr machineName, int reserved);

        // The H.264 network-camera decoder (a native library beside the exe).
        private const string DecoderDll = "H264Decoder.dll";
        /// <summary>
        /// These use the Cdecl convention, so the caller clears the stack; the handle returned here
        /// is the first argument of every other Decode_ function declared below.
        /// </summary>
        [DllImport(DecoderDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Decode_CreateCtrl();
        [DllImport(DecoderDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Decode_DestroyCtrl(IntPtr ctrl);
        [DllImport(DecoderDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Decode_StartVideo(IntPtr ctrl, string mode, IntPtr hwnd, string url);
        [DllImport(DecoderDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Decode_GetSnapshot(IntPtr ctrl, string fileName);
        [DllImport(DecoderDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Decode_SetRecordFps(IntPtr ctrl, int fps);
        /// <summary>
        /// The callback delegate must stay referenced from managed code for as long as the decoder
        /// may call it, or the garbage collector can free it and the native call will fail.
        /// </summary>
        [DllImport(DecoderDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Decode_SetVideoSizeCallBack(IntPtr ctrl, CallbackDelegateVideoSizeCB callback, IntPtr context);
        [DllImport(DecoderDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Decode_StartRecorder(IntPtr ctrl, string fileName);
        [DllImport(DecoderDll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Decode_StopRecorder(IntPtr ctrl);

        // The screen recorder (a native library beside the exe).
        private const string RecorderDll = "KoRecorder.dll";
        /// <summary>
        /// No calling convention is given, so these use the platform default, StdCall on Windows;
        /// the window handle is passed as an int.
        /// </summary>
        [DllImport(RecorderDll)]
        private static extern int KoInitRecorder(int hWnd);
        [DllImport(RecorderDll)]
        private static extern int KoSetFileName(string fileName);
        [DllImport(RecorderDll)]
        private static extern int KoSetAudioFrom(int from);
        [DllImport(RecorderDll)]
        private static extern int KoStartRecord(int mode);
        [DllImport(RecorderDll)]
        private static extern int KoStopRecord();

        // The window messages MainForm sends to itself to move and size its borderless window.
        private static class Win32
        {
            [DllImport("user32.dll")]
            public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
        }

        /// <summary>
        /// Values as in setupapi.h; the enum has no Flags attribute, but the values are single bits
        /// and can be combined with OR.
        /// </summary>
        private enum DIGCF
        {
            DIGCF_DEFAULT = 0x01,
            DIGCF_PRESENT = 0x02,
            DIGCF_ALLCLASSES = 0x04,
            DIGCF_PROFILE = 0x08,
            DIGCF_DEVICEINTERFACE = 0x10,
        }

        private enum DIOR
        {
            DIOR_OPEN_EXISTING = 0,
            DIOR_CREATE = 1,
        }

        /// <summary>
        /// CR_SUCCESS is the only result named; any other value means the cfgmgr32 call failed.
        /// </summary>
        private enum CR : uint
        {
            CR_SUCCESS = 0,
        }

        private enum Winerror : uint
        {
            ERROR_SUCCESS = 0,
        }
    }

    /// <summary>
    /// Iris register commands of the 1200 cameras: sent as Iris= over the network, and ten times
    /// that through the USB camera's Aperture (453140 selects the work mode, as MainForm.UsbCameraParamPersistence.cs writes it).
    /// </summary>
    public enum CAMERA_IRIS_CMD
    {
        GET_PRESAVE_DATA = 1,
        GET_WORK_MODE = 45314,
    }

    public static class IrisCMDExtensions
    {
        /// <summary>
        /// The network value is the command number itself, e.g. GET_PRESAVE_DATA gives 1.
        /// </summary>
        public static int RtspValue(this CAMERA_IRIS_CMD cmd)
        {
            return (int)cmd;
        }

        public static int UsbValue(this CAMERA_IRIS_CMD cmd)
        {
            // The USB value is ten times the command, so GET_PRESAVE_DATA gives 10.
            return (int)cmd * 10;
        }
    }
}
