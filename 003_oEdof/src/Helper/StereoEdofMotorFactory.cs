using System;
using System.Threading;
using Serilog;

namespace oEdof.Helper
{
    public static class StereoEdofMotorFactory
    {
        /// <summary>
        /// A network camera ("WxH|channel") carries its MCU at the camera's own address, over TCP;
        /// a USB camera has its MCU on the serial port that sits beside it on the same USB device.
        /// The motor is kept only when it answers the version request.
        /// </summary>
        public static StereoEdofMotor CreateStereoEdofMotor(string selectedDevice, string selectedResolution)
        {
            StereoEdofMotor motor = null;
            try
            {
                IMotorClient client = selectedResolution.Contains("|")
                    ? (IMotorClient)new MotorTcpClient(selectedDevice)
                    : new MotorSerialPortClient(selectedDevice);
                motor = new StereoEdofMotor(client);
                var answered = new ManualResetEventSlim(false);
                Action<string> onVersion = v => answered.Set();
                motor.ActionVersionvUpdate += onVersion;
                bool ok = motor.IsConnected() && answered.Wait(3000);
                motor.ActionVersionvUpdate -= onVersion;
                if (ok)
                {
                    return motor;
                }
            }
            catch (Exception ex)
            {
                Log.Debug("马达初始化异常：" + ex.Message);
            }
            motor?.Dispose();
            return null;
        }
    }
}
