/*
 * Reads length-prefixed pictures from one connected socket on a background thread and raises
 * ReceivedBitmap with each decoded Bitmap and the sender's IP address. Pictures that arrive while
 * no handler is attached are read and dropped. The loop ends quietly when the peer closes the
 * connection or a read fails.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace NAL
{
    public delegate void ReceivedBitmapHandler(Bitmap bitmap, string Receive_IP);

    /// <summary>
    /// Receives pictures on a connected socket: each one as a 4-byte little-endian length followed
    /// by the image file's bytes, until the sender closes the connection.
    /// </summary>
    public class TransferHandler
    {
        private readonly Socket socket;

        public event ReceivedBitmapHandler ReceivedBitmap;

        public TransferHandler(Socket socket)
        {
            this.socket = socket;
        }

        public void BeginReceive()
        {
            new System.Threading.Thread(Receive) { IsBackground = true }.Start();
        }

        private void Receive()
        {
            string ip = ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
            // The stream owns the socket, so leaving this block closes the connection.
            using (var stream = new NetworkStream(socket, true))
            using (var reader = new BinaryReader(stream))
            {
                try
                {
                    while (true)
                    {
                        int length = reader.ReadInt32();
                        byte[] data = reader.ReadBytes(length);
                        // ReadBytes returns fewer bytes when the stream ends mid-picture; such a
                        // partial picture is dropped.
                        if (data.Length < length)
                            return;
                        // Handlers run on this receiving thread, not on the UI thread.
                        using (var ms = new MemoryStream(data))
                            ReceivedBitmap?.Invoke(new Bitmap(ms), ip);
                    }
                }
                catch (EndOfStreamException)
                {
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
