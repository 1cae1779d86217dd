/*
 * Holds an IP address string together with its NetworkType value.
 */
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Veltetec.Connect
{
    public class NetworkCard
    {
        public string IP { get; set; }
        public NetworkType NetworkType { get; set; }
    }
}
