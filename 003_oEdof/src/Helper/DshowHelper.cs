/*
 * Returns the DirectShow video input devices, queried afresh on every read of DsDevices.
 */
using DirectShowLib;

namespace oEdof.Helper
{
    public class DshowHelper
    {
        public static DsDevice[] DsDevices
        {
            get { return DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice); }
        }
    }
}
