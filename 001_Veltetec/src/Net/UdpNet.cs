using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UdpTest
{
    /// <summary>
    /// UDP messaging: listens on a local address and port, handing each datagram to a callback,
    /// and sends to a remote address set by ConnectRemote (one host, or a broadcast).
    /// </summary>
    public class UdpNet
    {
        public enum NetComMode
        {
            Unicast,
            Broadcast,
        }

        /// <summary>Text messages received and not yet handled.</summary>
        public struct RecvData
        {
            public List<string> datas;
        }

        public delegate void CallbackDelegateListenCB(int bufSize, byte[] buf, string remoteIp, ushort remotePort);

        private UdpClient listener;
        private UdpClient sender;
        private IPEndPoint remote;
        private Thread listenThread;

        public bool StartListen(NetComMode mode, int port, string localIp, CallbackDelegateListenCB callback)
        {
            try
            {
                listener = new UdpClient(new IPEndPoint(IPAddress.Parse(localIp), port)) { EnableBroadcast = mode == NetComMode.Broadcast };
                UdpClient client = listener;
                listenThread = new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                            byte[] data = client.Receive(ref from);
                            callback?.Invoke(data.Length, data, from.Address.ToString(), (ushort)from.Port);
                        }
                    }
                    catch (SocketException)
                    {
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                }) { IsBackground = true };
                listenThread.Start();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Sets where Send goes; maxSize is the largest datagram sent.</summary>
        public bool ConnectRemote(NetComMode mode, int maxSize, int port, string remoteIp)
        {
            try
            {
                remote = new IPEndPoint(IPAddress.Parse(remoteIp), port);
                sender = new UdpClient { EnableBroadcast = mode == NetComMode.Broadcast };
                sender.Client.SendBufferSize = Math.Max(maxSize, 1024);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Sends one datagram to the remote end; the bytes sent, 0 when none is set.</summary>
        public int Send(byte[] data)
        {
            if (sender == null || remote == null)
                return 0;
            return sender.Send(data, data.Length, remote);
        }

        public void Close()
        {
            listener?.Close();
            sender?.Close();
        }
    }
}
