/*
 * Implements IMotorClient over a TcpClient with NoDelay on, so small commands are sent without
 * batching. Connect goes to the constructor's IP on fixed port 8806, replacing the field's default
 * address.
 */
using System.IO;
using System.Net.Sockets;

namespace Veltetec.Motor
{
    internal class MotorTcpClient : IMotorClient
    {
        private readonly TcpClient _client;
        private readonly string _motorIp = "192.168.30.10";
        private readonly int motorPort = 8806;

        public MotorTcpClient(string ip)
        {
            _motorIp = ip;
            _client = new TcpClient() { NoDelay = true };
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

        bool IMotorClient.IsConnected()
        {
            return _client.Connected;
        }
    }
}
