/*
 * Maps each present serial port, by its friendly name, to the PnP instance IDs of the other device
 * nodes under the same parent node. SetupAPI lists the ports and CfgMgr32 walks the device tree.
 * GetAllSerialPortSiblings opens one device information set, reads each port's name and DevInst,
 * walks its parent's children, and frees the set before it returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Veltetec
{
    /// <summary>
    /// Finds, for every serial port present, the devices that share its USB parent, so a camera
    /// can be matched to the serial port of the same composite device. Windows SetupAPI/CfgMgr32.
    /// </summary>
    internal static class SetupApiHelper
    {
        private static Guid GUID_DEVCLASS_PORTS = new Guid("4d36e978-e325-11ce-bfc1-08002be10318");
        private const int DIGCF_PRESENT = 0x2;
        private const int SPDRP_FRIENDLYNAME = 0xC;

        /// <summary>
        /// Laid out in field order to match the native structure; the pointer-sized Reserved field
        /// makes its size differ between 32- and 64-bit processes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SP_DEVINFO_DATA
        {
            public int cbSize;
            public Guid ClassGuid;
            public uint DevInst;
            public IntPtr Reserved;
        }

        [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr SetupDiGetClassDevs(ref Guid classGuid, string enumerator, IntPtr hwndParent, int flags);
        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiEnumDeviceInfo(IntPtr deviceInfoSet, uint memberIndex, ref SP_DEVINFO_DATA deviceInfoData);
        [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SetupDiGetDeviceRegistryProperty(IntPtr deviceInfoSet, ref SP_DEVINFO_DATA deviceInfoData, int property, out int propertyRegDataType, StringBuilder propertyBuffer, int propertyBufferSize, out int requiredSize);
        [DllImport("setupapi.dll")]
        private static extern bool SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);
        [DllImport("cfgmgr32.dll")]
        private static extern int CM_Get_Parent(out uint pdnDevInst, uint dnDevInst, int ulFlags);
        [DllImport("cfgmgr32.dll")]
        private static extern int CM_Get_Child(out uint pdnDevInst, uint dnDevInst, int ulFlags);
        [DllImport("cfgmgr32.dll")]
        private static extern int CM_Get_Sibling(out uint pdnDevInst, uint dnDevInst, int ulFlags);
        [DllImport("cfgmgr32.dll", CharSet = CharSet.Unicode)]
        private static extern int CM_Get_Device_ID(uint dnDevInst, StringBuilder buffer, int bufferLen, int ulFlags);

        /// <summary>
        /// Key: the port's friendly name, e.g. "USB Serial Device (COM3)"; value: the PnP instance
        /// IDs of the other devices under the same parent.
        /// </summary>
        public static Dictionary<string, string[]> GetAllSerialPortSiblings()
        {
            var result = new Dictionary<string, string[]>();
            // Only devices now present in the GUID_DEVCLASS_PORTS class are listed; a failed call
            // gives the handle value -1, and the method then returns an empty dictionary.
            IntPtr set = SetupDiGetClassDevs(ref GUID_DEVCLASS_PORTS, null, IntPtr.Zero, DIGCF_PRESENT);
            if (set == new IntPtr(-1))
                return result;
            try
            {
                // cbSize must hold the marshalled size before the first enumeration call; the same
                // structure is refilled for each index, and the loop stops at the first index
                // SetupDiEnumDeviceInfo rejects.
                var info = new SP_DEVINFO_DATA { cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_DATA)) };
                for (uint i = 0; SetupDiEnumDeviceInfo(set, i, ref info); i++)
                {
                    var name = new StringBuilder(256);
                    // The buffer size is given in bytes, two per UTF-16 character, so 256
                    // characters give 512. A port without a readable friendly name is left out.
                    if (!SetupDiGetDeviceRegistryProperty(set, ref info, SPDRP_FRIENDLYNAME, out _, name, name.Capacity * 2, out _))
                        continue;
                    var siblings = new List<string>();
                    // CfgMgr32 calls return 0 on success. When the parent or its first child can't
                    // be found, the port still gets an entry, with an empty array.
                    if (CM_Get_Parent(out uint parent, info.DevInst, 0) == 0 && CM_Get_Child(out uint child, parent, 0) == 0)
                    {
                        do
                        {
                            var id = new StringBuilder(512);
                            // The port's own node is skipped, as is any child whose ID can't be
                            // read.
                            if (child != info.DevInst && CM_Get_Device_ID(child, id, id.Capacity, 0) == 0)
                                siblings.Add(id.ToString());
                        } while (CM_Get_Sibling(out child, child, 0) == 0);
                    }
                    // Two ports with the same friendly name keep only the later one's siblings.
                    result[name.ToString()] = siblings.ToArray();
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
