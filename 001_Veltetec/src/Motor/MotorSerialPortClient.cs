/*
 * Implements IMotorClient over the SerialPort taken from the camera's comport, so the port object
 * is shared with the camera. Connect opens it only when present and closed, so repeat calls do
 * nothing. Close does nothing, so the port stays open afterwards.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using Veltetec.tools;
namespace Veltetec.Motor
{
    internal class MotorSerialPortClient: IMotorClient
    {
        private const int BaudRate = 115000;
        private const int DataBits = 8;
        private readonly SerialPort _client;

        public MotorSerialPortClient(oUvc camera)
        {
            _client = camera.comport;
        }

        public void Close()
        {
        }

        public void Connect()
        {
            if (_client != null && !_client.IsOpen) _client.Open();
        }

        public Stream GetStream()
        {
            return this._client.BaseStream;
        }

        public bool IsConnected()
        {
            return this._client.IsOpen;
        }

        /// <summary>
        /// Finds the device key whose sibling IDs, with '\' turned to '#' and lowercased, occur in
        /// devicePath. It then picks the COM name that occurs in that key and builds a new port at
        /// 115000 baud, 8N1.
        /// </summary>
        private SerialPort GetSerialPortBySiblings(string devicePath)
        {
            var allPortInfo = SetupApiHelper.GetAllSerialPortSiblings();
            // Only the sibling ID is lowercased, so a match needs devicePath to be lowercase
            // already.
            var device = allPortInfo.FirstOrDefault(x => x.Value?.Any(s => devicePath.Contains(s.Replace('\\', '#').ToLower())) == true).Key;
            if (string.IsNullOrEmpty(device))
            {
                throw new InvalidOperationException("No matching serial port found for device path: " + devicePath);
            }
            var portNames = System.IO.Ports.SerialPort.GetPortNames();
            // The lookahead stops a prefix match: "COM1(?!\d)" matches "(COM1)" but not "(COM12)".
            var comPort = portNames.FirstOrDefault(x => Regex.IsMatch(device, x + "(?!\\d)"));
            if (string.IsNullOrEmpty(comPort))
            {
                throw new InvalidOperationException("No physical COM port found for device: " + device);
            }
            return new SerialPort(comPort, BaudRate, Parity.None, DataBits, StopBits.One);
        }
    }
}
