/*
 * Connects to a motor over TCP at the given address on a fixed port, with NoDelay set so small
 * writes go out at once.
 */
using System.IO;
using System.Net.Sockets;
namespace oEdof.Helper
{
    class MotorTcpClient : IMotorClient
    {
        private readonly TcpClient _client;
        private readonly string _motorIp = "192.168.30.10";
        private readonly int motorPort = 8806;

        public MotorTcpClient(string ip)
        {
            // The constructor always replaces the initializer value above.
            _motorIp = ip;
            _client = new TcpClient()
            {
                NoDelay = true
            };
        }
        public void Close()
        {
            _client.Close();
        }

        public void Connect()
        {
            _client.Connect(_motorIp, motorPort);
        }

        public Stream GetStream()
        {
            return _client.GetStream();
        }

        /// <summary>
        /// Explicit implementation, so this is reachable only through an IMotorClient reference.
        /// </summary>
        bool IMotorClient.IsConnected()
        {
            return _client.Connected;
        }
    }
}
