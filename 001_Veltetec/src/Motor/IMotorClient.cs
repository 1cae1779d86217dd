using System.IO;
using Veltetec.Motor.Enums;

namespace Veltetec.Motor
{
    /// <summary>
    /// The link MotorService sends MCU frames over (TCP or the camera's serial port).
    /// </summary>
    internal interface IMotorClient
    {
        void Connect();
        void Close();
        Stream GetStream();
        bool IsConnected();
    }

    /// <summary>
    /// The link MotorService sends autofocus commands over (HTTP or the camera's serial port).
    /// </summary>
    internal interface IAFClient
    {
        void Connect();
        void Close();
        string PackCommand(AFCommandType commandType, object data);
        void Send(string command);
    }
}
