using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace oEdof.Helper
{
    /// <summary>
    /// Lists the present serial ports (Ports device class) through SetupAPI and, for each, the
    /// instance IDs of the other devices under the same parent, e.g. the camera interface of the
    /// USB device whose MCU is that port. Windows only.
    /// </summary>
    public static class SetupApiHelper
    {
        private static readonly Guid GUID_DEVCLASS_PORTS = new Guid("4D36E978-E325-11CE-BFC1-08002BE10318");
        private const int DIGCF_PRESENT = 0x2;
        private const int SPDRP_FRIENDLYNAME = 0xC;

        [StructLayout(LayoutKind.Sequential)]
        private struct SP_DEVINFO_DATA
        {
            public int cbSize;
            public Guid ClassGuid;
            public int DevInst;
            public IntPtr Reserved;
        }

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern IntPtr SetupDiGetClassDevs(ref Guid classGuid, IntPtr enumerator, IntPtr hwndParent, int flags);

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiEnumDeviceInfo(IntPtr deviceInfoSet, int memberIndex, ref SP_DEVINFO_DATA deviceInfoData);

        [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SetupDiGetDeviceRegistryProperty(IntPtr deviceInfoSet, ref SP_DEVINFO_DATA deviceInfoData,
            int property, out int propertyRegDataType, byte[] propertyBuffer, int propertyBufferSize, out int requiredSize);

        [DllImport("setupapi.dll")]
        private static extern bool SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);

        [DllImport("cfgmgr32.dll")]
        private static extern int CM_Get_Parent(out int pdnDevInst, int dnDevInst, int ulFlags);

        [DllImport("cfgmgr32.dll")]
        private static extern int CM_Get_Child(out int pdnDevInst, int dnDevInst, int ulFlags);

        [DllImport("cfgmgr32.dll")]
        private static extern int CM_Get_Sibling(out int pdnDevInst, int dnDevInst, int ulFlags);

        [DllImport("cfgmgr32.dll", CharSet = CharSet.Unicode)]
        private static extern int CM_Get_Device_ID(int dnDevInst, StringBuilder buffer, int bufferLen, int ulFlags);

        /// <summary>
        /// Key: the port's friendly name, e.g. "USB Serial Device (COM3)"; value: the sibling
        /// instance IDs, e.g. USB\VID_04B4&amp;PID_6600&amp;MI_00\6&amp;1B52EB29&amp;0&amp;0000.
        /// </summary>
        public static Dictionary<string, string[]> GetAllSerialPortSiblings()
        {
            var result = new Dictionary<string, string[]>();
            Guid ports = GUID_DEVCLASS_PORTS;
            IntPtr set = SetupDiGetClassDevs(ref ports, IntPtr.Zero, IntPtr.Zero, DIGCF_PRESENT);
            if (set == IntPtr.Zero || set == new IntPtr(-1))
            {
                return result;
            }
            try
            {
                var info = new SP_DEVINFO_DATA { cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_DATA)) };
                var buffer = new byte[1024];
                for (int i = 0; SetupDiEnumDeviceInfo(set, i, ref info); i++)
                {
                    if (!SetupDiGetDeviceRegistryProperty(set, ref info, SPDRP_FRIENDLYNAME, out _, buffer, buffer.Length, out int size))
                    {
                        continue;
                    }
                    string name = Encoding.Unicode.GetString(buffer, 0, size).TrimEnd('\0');
                    var siblings = new List<string>();
                    if (CM_Get_Parent(out int parent, info.DevInst, 0) == 0 && CM_Get_Child(out int child, parent, 0) == 0)
                    {
                        do
                        {
                            if (child != info.DevInst)
                            {
                                var id = new StringBuilder(512);
                                if (CM_Get_Device_ID(child, id, id.Capacity, 0) == 0)
                                {
                                    siblings.Add(id.ToString());
                                }
                            }
                        } while (CM_Get_Sibling(out child, child, 0) == 0);
                    }
                    result[name] = siblings.ToArray();
                }
            }
            finally
            {
                SetupDiDestroyDeviceInfoList(set);
            }
            return result;
        }
    }
}
