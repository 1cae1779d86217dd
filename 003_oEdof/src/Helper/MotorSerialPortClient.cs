/*
 * Opens a motor connection over a serial port, picked by matching a device path against the
 * sibling identifiers that SetupApiHelper returns for each port. The constructor finds and builds
 * the port but does not open it, so Connect must run before GetStream or IsConnected mean
 * anything.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.Ports;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace oEdof.Helper
{
    class MotorSerialPortClient : IMotorClient
    {
        const int BaudRate = 115000;
        const int DataBits = 8;
        private readonly SerialPort _client;

        public MotorSerialPortClient(string devicePath)
        {
            _client = this.GetSerialPortBySiblings(devicePath);
        }

        public void Close()
        {
            if (_client.IsOpen)
            {
                _client.Close();
            }
            // Dispose runs even when the port was never opened.
            _client.Dispose();
        }

        public void Connect()
        {
            _client.Open();
        }

        public Stream GetStream()
        {
            return _client.BaseStream;
        }

        public bool IsConnected()
        {
            return _client.IsOpen;
        }

        public SerialPort GetSerialPort()
        {
            return _client;
        }
        SerialPort GetSerialPortBySiblings(string devicePath)
        {
            Dictionary<string, string[]> allSerialPortSiblings = SetupApiHelper.GetAllSerialPortSiblings();
            // When nothing matches, FirstOrDefault yields a default pair whose Key is null, which
            // the check below catches.
            string device = allSerialPortSiblings.FirstOrDefault(x =>
            {
                string[] siblings = x.Value;
                // Each sibling becomes lowercase with '#' for '\', e.g. "USB\VID_1" becomes
                // "usb#vid_1", and Contains is case-sensitive, so devicePath must hold that
                // lowercase form.
                return siblings != null && siblings.Any(s => devicePath.Contains(s.Replace('\\', '#').ToLower()));
            }).Key;
            if (string.IsNullOrEmpty(device))
            {
                throw new InvalidOperationException(
                    "No matching serial port found for device path: " + devicePath);
            }
            var portName = SerialPort.GetPortNames()
                              .FirstOrDefault(x => Regex.IsMatch(device, x + @"(?!\d)"));
            if (string.IsNullOrEmpty(portName))
            {
                throw new InvalidOperationException(
                    "No physical COM port found for device: " + device);
            }

            return new SerialPort(
                portName,
                MotorSerialPortClient.BaudRate,
                Parity.None,
                MotorSerialPortClient.DataBits,
                StopBits.One);
        }
    }
}
