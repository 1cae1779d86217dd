// Stand-in for the IP-camera SDK's managed wrapper (csPublish.OnvifLib): no camera answers here, so a search finds no
// devices, a logon returns no server handle and a config read gives a zeroed block of the size asked for.
using System;

namespace csPublish
{
    public class OnvifLib
    {
        // Search results would be posted to the window given here; none are, as no device is found.
        public int Startup(uint hwnd, uint message, int reserved1, int reserved2, int reserved3, string localIp) => 0;

        public int EnumDevices(int timeoutMs) => 0;

        // Index-th device of the last search; 1 means one is there, and none ever is.
        public uint GetDeviceHardwareProperty(uint index, out uint machineType, out string text1, out string text2, out string text3, out uint value1, out uint value2,
            out string text4, out string text5, out string text6, out string text7, out uint value3, out uint value4, out uint value5, out uint value6)
        {
            machineType = value1 = value2 = value3 = value4 = value5 = value6 = 0;
            text1 = text2 = text3 = text4 = text5 = text6 = text7 = "";
            return 0;
        }

        // The callback would be called once for each device found; none is.
        public int EnumDevices2(int timeoutMs, Delegate callback) => 0;

        // 0 is the handle of a failed logon.
        public int LogonServer(string ip, uint port, string deviceName, string userName, string password, int reserved1, int reserved2) => 0;

        public int LogoffServer(int serverHandle) => 0;

        public int GetServerConfig(int serverHandle, uint command, ref uint size, ref uint channel, out object config)
        {
            config = new byte[size];
            return -1;
        }

        public int SetServerConfig(int serverHandle, uint command, object config, uint size, uint channel) => -1;
    }
}
