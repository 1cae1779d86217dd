// Stand-in for DirectShowLib's device enumeration (DsDevice, FilterCategory); this host has no DirectShow, so no device is listed.
using System;
using System.Runtime.InteropServices.ComTypes;

namespace DirectShowLib
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");
    }

    public class DsDevice
    {
        public DsDevice(IMoniker mon)
        {
            Mon = mon;
        }

        public IMoniker Mon { get; }

        public string Name { get; }

        public string DevicePath { get; }

        public static DsDevice[] GetDevicesOfCat(Guid filterCategory)
        {
            return new DsDevice[0];
        }
    }
}
