// Stand-in for AForge.Video's MJPEGStream: reads an HTTP MJPEG stream (multipart JPEG frames) from its URL on a
// background thread and raises NewFrame with each decoded frame.
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;

namespace AForge.Video
{
    public class MJPEGStream : IVideoSource
    {
        readonly string source;
        Thread thread;
        ManualResetEvent stopEvent;

        public MJPEGStream(string source) { this.source = source; }

        public event NewFrameEventHandler NewFrame;
        public event VideoSourceErrorEventHandler VideoSourceError;

        /// <summary>
        /// AForge's Start throws ArgumentException for a null or empty source. This stub has no
        /// such check and starts the thread anyway, so the failure only shows later, through
        /// VideoSourceError.
        /// </summary>
        public void Start()
        {
            if (thread != null && thread.IsAlive) return;
            stopEvent = new ManualResetEvent(false);
            thread = new Thread(Work) { IsBackground = true, Name = source };
            thread.Start();
        }

        public void SignalToStop() => stopEvent?.Set();

        public void WaitForStop()
        {
            if (thread == null) return;
            thread.Join();
            thread = null;
            stopEvent.Close();
            stopEvent = null;
        }

        // Each frame is the bytes from a JPEG start marker (FF D8) to its end marker (FF D9); the multipart
        // boundaries and part headers between frames are skipped.
        void Work()
        {
            var buffer = new byte[1 << 20];
            while (!stopEvent.WaitOne(0))
            {
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(source);
                    request.Timeout = 10000;
                    using (var response = request.GetResponse())
                    using (var stream = response.GetResponseStream())
                    {
                        // AForge reads the multipart boundary from the Content-Type header and
                        // rejects a response that is not multipart. This stub takes any response
                        // and only looks for JPEG markers.
                        int length = 0, start = -1;
                        while (!stopEvent.WaitOne(0))
                        {
                            if (length == buffer.Length) Array.Resize(ref buffer, buffer.Length * 2);
                            int read = stream.Read(buffer, length, buffer.Length - length);
                            if (read == 0) throw new EndOfStreamException("The stream ended");
                            int from = Math.Max(0, length - 1);
                            length += read;
                            for (int i = from; i + 1 < length; i++)
                            {
                                if (buffer[i] != 0xFF) continue;
                                if (start < 0 && buffer[i + 1] == 0xD8) start = i;
                                else if (start >= 0 && buffer[i + 1] == 0xD9)
                                {
                                    Raise(buffer, start, i + 2 - start);
                                    Buffer.BlockCopy(buffer, i + 2, buffer, 0, length - i - 2);
                                    length -= i + 2;
                                    start = -1;
                                    i = -1;
                                }
                            }
                            if (start < 0 && length > 1) { buffer[0] = buffer[length - 1]; length = 1; }
                        }
                    }
                }
                catch (Exception e) when (!(e is ThreadAbortException))
                {
                    VideoSourceError?.Invoke(this, new VideoSourceErrorEventArgs(e.Message));
                    stopEvent.WaitOne(250);
                }
            }
        }

        void Raise(byte[] data, int offset, int count)
        {
            using (var ms = new MemoryStream(data, offset, count))
            using (var bmp = (Bitmap)Image.FromStream(ms))
            using (var frame = new Bitmap(bmp))
                NewFrame?.Invoke(this, new NewFrameEventArgs(frame));
        }
    }
}
