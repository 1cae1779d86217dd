using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using oEdof.Helper;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// 003 oEdof's focus motor, through the factory the program uses, against an MCU stand-in on
    /// 127.0.0.1 (the camera's address in device.txt; the MCU port is the code's 8806).
    /// </summary>
    public class EdofTests
    {
        /// <summary>
        /// Answers each framed command: the version request (0x43) with its revision text, any
        /// other with a 13-byte status frame; a move to a target (0x4D 0x57 sel 0x06/0x07 speed hi lo)
        /// sets the position that status reports.
        /// </summary>
        private static void ServeMcu(TcpListener listener)
        {
            using (var client = listener.AcceptTcpClient())
            {
                var stream = client.GetStream();
                var buffer = new byte[1024];
                int position = 0, read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    var request = new byte[read];
                    Array.Copy(buffer, request, read);
                    byte[] data = BypassModel.GetReceivePack(request).Data;
                    byte[] reply;
                    if (data.Length == 1 && data[0] == 0x43)
                    {
                        reply = Encoding.UTF8.GetBytes("Revision:31.0.2.2.0");
                    }
                    else
                    {
                        if (data.Length == 7 && data[1] == 0x57 && (data[3] == 0x06 || data[3] == 0x07))
                        {
                            position = (data[5] << 8) + data[6];
                        }
                        reply = new byte[] { 0x4D, 0x53, 0, (byte)(position >> 8), (byte)position, 0, 0, 0, 0, 0, 0, 0, 0 };
                    }
                    byte[] frame = BypassModel.GetSendPack(reply).ToByteArray();
                    stream.Write(frame, 0, frame.Length);
                }
            }
        }

        [Fact]
        public void MotorMovesToTargetAndReportsThePositionTheMcuReplies()
        {
            var listener = new TcpListener(IPAddress.Loopback, 8806);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            var mcu = Task.Run(() => ServeMcu(listener));
            try
            {
                var motor = StereoEdofMotorFactory.CreateStereoEdofMotor("127.0.0.1", "1280x720|1");
                Assert.NotNull(motor);
                var reached = new ManualResetEventSlim(false);
                motor.ActionMotorCurrentPosUpdate += pos => { if (pos == 12345) reached.Set(); };
                motor.MoveToTargetPos(false, 12345);
                Assert.True(reached.Wait(5000));
                Assert.Equal(12345, motor.GetCurMtorStatusInfos().motorCurrentPos);
                motor.Dispose();
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ReplyFrameWithBadCrcIsRefused()
        {
            byte[] frame = BypassModel.GetSendPack(new byte[] { 0x4D, 0x53, 0, 0x30, 0x39 }).ToByteArray();
            Assert.True(BypassModel.GetReceivePack(frame).IsValidPacked());
            frame[10] ^= 0x01;
            var refused = BypassModel.GetReceivePack(frame);
            Assert.False(refused.IsValidPacked());
            Assert.Null(refused.Data);
        }
    }
}
