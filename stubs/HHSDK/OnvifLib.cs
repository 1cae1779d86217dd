// Stand-in for the IP-camera SDK's managed wrapper (csPublish.OnvifLib). Its search is real: a UDP probe ("HHSEARCH")
// from the local address given to Startup to port 18090 of every address of that address's /24, each answer (lines
// key=value, sent by a camera such as stubs/NetCam) being a device found; EnumDevices2 searches round after round on
// a thread of its own, as the program's callback counts the rounds. A logon returns no server handle and a config read
// gives a zeroed block of the size asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace csPublish
{
    public class OnvifLib
    {
        public const int SearchPort = 18090;

        string localIp = "0.0.0.0";
        List<Dictionary<string, string>> found = new List<Dictionary<string, string>>();
        // The number of the last Startup or EnumDevices2: an EnumDevices2's rounds end when it changes.
        volatile int enumeration;

        // The window and message would get the SDK's notices; the search keeps to the subnet of localIp.
        public int Startup(uint hwnd, uint message, int reserved1, int reserved2, int reserved3, string localIp)
        {
            this.localIp = localIp;
            enumeration++;
            return 0;
        }

        /// <summary>Probes the subnet and waits timeoutMs for answers: the devices found, each with its address as "IP".</summary>
        List<Dictionary<string, string>> Search(int timeoutMs)
        {
            var devices = new List<Dictionary<string, string>>();
            IPAddress local;
            if (!IPAddress.TryParse(localIp, out local) || local.Equals(IPAddress.Any)) return devices;
            byte[] subnet = local.GetAddressBytes();
            byte[] probe = Encoding.ASCII.GetBytes("HHSEARCH");
            using (var udp = new UdpClient(new IPEndPoint(local, 0)))
            {
                for (byte host = 1; host < 255; host++)
                    try { udp.Send(probe, probe.Length, new IPEndPoint(new IPAddress(new[] { subnet[0], subnet[1], subnet[2], host }), SearchPort)); }
                    catch (SocketException) { }
                DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
                // Answers are read once they are there: a blocking receive with a timeout is started again with its whole
                // time by Mono after each interruption (the collector's signals), so it may never end.
                while (DateTime.Now < end)
                {
                    if (udp.Available == 0) { Thread.Sleep(10); continue; }
                    var remote = new IPEndPoint(IPAddress.Any, 0);
                    try
                    {
                        Dictionary<string, string> device = Encoding.UTF8.GetString(udp.Receive(ref remote)).Split('\n')
                            .Select(l => l.Split(new[] { '=' }, 2)).Where(kv => kv.Length == 2).ToDictionary(kv => kv[0], kv => kv[1].Trim());
                        device["IP"] = remote.Address.ToString();
                        if (!devices.Any(d => d["IP"] == device["IP"])) devices.Add(device);
                    }
                    catch (SocketException) { }
                }
            }
            return devices;
        }

        static string Text(Dictionary<string, string> d, string key) => d.TryGetValue(key, out string v) ? v : "";

        static int Number(Dictionary<string, string> d, string key) => int.TryParse(Text(d, key), out int v) ? v : 0;

        public int EnumDevices(int timeoutMs)
        {
            found = Search(timeoutMs);
            return found.Count;
        }

        // Index-th device of the last EnumDevices: 1 while there is one, its fields in the order GetIPCam hands them to the
        // search callback (the number found next to last), else 0.
        public uint GetDeviceHardwareProperty(uint index, out uint machineType, out string text1, out string text2, out string text3, out uint value1, out uint value2,
            out string text4, out string text5, out string text6, out string text7, out uint value3, out uint value4, out uint value5, out uint value6)
        {
            machineType = value1 = value2 = value3 = value4 = value5 = value6 = 0;
            text1 = text2 = text3 = text4 = text5 = text6 = text7 = "";
            if (index >= found.Count) return 0;
            Dictionary<string, string> d = found[(int)index];
            machineType = (uint)Number(d, "Type");
            text1 = Text(d, "Name"); text2 = d["IP"]; text3 = Text(d, "Mac");
            value1 = (uint)Number(d, "WebPort"); value2 = (uint)Number(d, "ListenPort");
            text4 = Text(d, "Firmware"); text5 = Text(d, "Serial"); text6 = ""; text7 = "";
            value3 = 0; value4 = (uint)Number(d, "Channels"); value5 = (uint)found.Count; value6 = (uint)Number(d, "DeviceID");
            return 1;
        }

        // Returns at once and searches on a thread of its own, round after round, until the next Startup or EnumDevices2
        // (or until the callback throws: its window is gone). Each round searches for timeoutMs, then calls the callback
        // (EnumDevicesCallBack) once for each device found: type, name, IP, MAC, web and listen ports, firmware version
        // (as pSubMask), serial number (as pGateway), multicast and DNS addresses, multicast port, channels, the number
        // found in the round, device ID.
        public int EnumDevices2(int timeoutMs, Delegate callback)
        {
            int own = ++enumeration;
            Type type = callback.Method.GetParameters()[0].ParameterType;
            new Thread(() =>
            {
                try
                {
                    while (own == enumeration)
                    {
                        List<Dictionary<string, string>> devices = Search(timeoutMs);
                        foreach (Dictionary<string, string> d in devices.Where(d => own == enumeration))
                            callback.DynamicInvoke(Enum.ToObject(type, Number(d, "Type")), Text(d, "Name"), d["IP"], Marshal.StringToHGlobalAnsi(Text(d, "Mac")),
                                Number(d, "WebPort"), Number(d, "ListenPort"), Text(d, "Firmware"), Text(d, "Serial"), "", "", 0, Number(d, "Channels"), devices.Count, Number(d, "DeviceID"));
                    }
                }
                catch (TargetInvocationException) { }
            }) { IsBackground = true }.Start();
            return 0;
        }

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
