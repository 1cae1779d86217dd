using System;
using System.Threading.Tasks;
using Veltetec.Motor;
using Veltetec.Motor.Enums;

namespace Veltetec
{
    /// <summary>
    /// The focus motor and autofocus of the MCU behind a camera, for AutoFocusForm and
    /// SetMotorPosForm. Motor frames are those part 003's StereoEdofMotor sends to the same MCU
    /// over the same MotorService ('M','W' move/save, 'M','R' read status); AF mode and window go
    /// through the AF client. Commands run one after another off the UI thread.
    /// </summary>
    internal class FocusMotor : IDisposable
    {
        private const byte Write0 = 0x4D, Write1 = 0x57, Read1 = 0x52;
        private const byte FlagReset = 0x01, FlagDownByStep = 0x02, FlagUpByStep = 0x04, FlagSaveOrigin = 0x08;
        /// <summary>Speed byte of a step move (003: 5 + step per speed level, middle level).</summary>
        private const byte StepSpeed = 50;

        private readonly MotorService service;
        private Task queue;

        /// <summary>Raised (off the UI thread) with the current position read from a status reply.</summary>
        public event Action<int> PositionChanged;

        public FocusMotor(IMotorClient motorClient, IAFClient afClient)
        {
            service = new MotorService(motorClient, afClient);
            service.ActionParseCommand += ParseReply;
            queue = Task.Run(() => service.Connect());
        }

        private void Enqueue(Action action)
        {
            lock (service)
                queue = queue.ContinueWith(t => action());
        }

        private void Send(params byte[] frame)
        {
            Enqueue(() => service.SendCommand(frame));
        }

        public void MoveByStep(bool up, int step)
        {
            ushort s = (ushort)Math.Max(0, Math.Min(ushort.MaxValue, step));
            Send(Write0, Write1, 0x00, up ? FlagUpByStep : FlagDownByStep, StepSpeed, (byte)(s >> 8), (byte)s);
        }

        public void ResetToOrigin()
        {
            Send(Write0, Write1, 0x00, FlagReset, 0x00, 0x00, 0x00);
        }

        public void SaveOrigin(int position)
        {
            ushort p = (ushort)Math.Max(0, Math.Min(ushort.MaxValue, position));
            Send(Write0, Write1, 0x00, FlagSaveOrigin, 0x00, (byte)(p >> 8), (byte)p);
        }

        public void ReadStatus()
        {
            Send(Write0, Read1);
        }

        public void SetAFMode(AFMode mode)
        {
            Enqueue(() => service.SendAFCommand(service.PackAFCommand(AFCommandType.AFMode, mode)));
        }

        /// <summary>The AF window, as the picked point in thousandths of the view's width and height.</summary>
        public void SetAFWindow(int xPermille, int yPermille)
        {
            string window = xPermille + "," + yPermille;
            Enqueue(() => service.SendAFCommand(service.PackAFCommand(AFCommandType.AFWindow, window)));
        }

        private void ParseReply(byte[] reply)
        {
            BypassModel pack = BypassModel.GetReceivePack(reply);
            byte[] data = pack != null && pack.IsValidPacked() ? pack.Data : null;
            if (data != null && data.Length >= 5 && data[0] == Write0 && data[1] == Read1)
                PositionChanged?.Invoke((data[3] << 8) + data[4]);
        }

        public void Dispose()
        {
            Enqueue(() => service.CloseClient());
        }
    }
}
