/*
 * Sends autofocus commands as text over the serial port taken from the camera object passed in.
 * Connect opens the port if needed, PackCommand builds the command string and Send writes it.
 * Close does nothing, so the port stays open for the camera object it came from.
 */
using Veltetec.Motor.Enums;
using System;
using System.IO.Ports;

namespace Veltetec.Motor
{
    class AFSerialPortClient : IAFClient
    {
        private readonly SerialPort _client;

        private const string COMMAND_AF_MODE = "0F";
        private const string COMMAND_AF_WINDOW = "12";

        public AFSerialPortClient(oUvc camera)
        {
            _client = camera.comport;
        }

        public void Connect()
        {
            if (_client != null && !_client.IsOpen)
            {
                _client.Open();
            }
        }

        public void Close()
        {
        }

        public bool IsConnected()
        {
            return _client.IsOpen;
        }

        public string PackCommand(AFCommandType commandType, object data)
        {
            string command = "0x0101";
            switch (commandType)
            {
                case AFCommandType.AFMode:
                    int mode = Convert.ToInt32(data);
                    // The code follows the "0x0101" prefix with no space. For example, mode 3
                    // gives "0x01010F 0x3" and mode 26 gives "0x01010F 0x1A"; AFWindow gives
                    // "0x010112 " plus data.
                    command += string.Format("{0} 0x{1:X1}", COMMAND_AF_MODE, mode);
                    break;
                case AFCommandType.AFWindow:
                    command += string.Format("{0} {1}", COMMAND_AF_WINDOW, data);
                    break;
                default:
                    break;
            }
            return command;
        }

        public void Send(string command)
        {
            _client.Write(command);
        }
    }
}
