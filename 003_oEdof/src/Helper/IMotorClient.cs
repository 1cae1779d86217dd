using System.IO;

namespace oEdof.Helper
{
    /// <summary>
    /// The link to the motor MCU (TCP or serial port) that MotorService sends its frames over.
    /// </summary>
    public interface IMotorClient
    {
        void Connect();
        Stream GetStream();
        bool IsConnected();
        void Close();
    }
}
