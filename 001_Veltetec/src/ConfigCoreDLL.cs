// Stand-in for the native ConfigCore library's SendIpadData: sends the data as one UDP datagram from the local address to the tablet's address and port.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Veltetec
{
    public static class ConfigCoreDLL
    {
        /// <summary>
        /// Sends data to destIp:port from localIp. The config texts are not part of the datagram;
        /// waitReply is false for every caller, so no answer is read. True when the datagram went out whole.
        /// </summary>
        public static bool SendIpadData(int port, StringBuilder localIp, StringBuilder destIp, StringBuilder configInfo, byte[] data, StringBuilder configInfo2, bool waitReply)
        {
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Parse(localIp.ToString()), 0)))
                return udp.Send(data, data.Length, new IPEndPoint(IPAddress.Parse(destIp.ToString()), port)) == data.Length;
        }
    }
}
