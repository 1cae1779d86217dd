/*
 * Drives a motor link through IMotorClient, with TCP and serial versions, and an optional AF
 * client. Connect must run first: it opens the motor link, caches its stream with a 10-second read
 * timeout, and records the connection state once. SendCommand logs the bytes, wraps them with
 * BypassModel.GetSendPack, writes them and waits for one read. Any reply bytes go to
 * ActionParseCommand subscribers. A lock on the stream keeps each write/read pair together across
 * threads. AF commands pass to the AF client as strings. Motor errors are logged to the console
 * and not rethrown.
 */
using Veltetec.tools;
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Veltetec.Motor
{
    internal class MotorService
    {
        public event Action<byte[]> ActionParseCommand;

        /// <summary>
        /// A snapshot taken in Connect from the client's state at that moment, not a live check.
        /// </summary>
        private bool isConnected = false;
        private IMotorClient _motorClient = null;
        private Stream motorStream = null;
        public static bool isErrToExit = false;
        private readonly int stream_timeout = 10000;
        private IAFClient _aFClient = null;
        /// <summary>
        /// Each command does a single Read into this buffer, so it takes at most 1024 reply bytes
        /// per call; further bytes stay in the stream for the next read.
        /// </summary>
        private byte[] receiveBuffer = new byte[1024];
        public MotorService(IMotorClient motorClient, IAFClient aFClient)
        {
            this._motorClient = motorClient;
            this._aFClient = aFClient;
        }

        public void Connect()
        {
            try
            {
              if(this._motorClient!=null)
              {
                    this._motorClient.Connect();
                    this.motorStream = this._motorClient.GetStream();
                    // A missing reply makes SendCommand's Read throw after 10 seconds, and the
                    // catch there logs it.
                    motorStream.ReadTimeout = stream_timeout;
                    this.isConnected = this._motorClient.IsConnected();
              }
              // Inside the same try, so if the motor connection throws, the AF client is never
              // connected.
              this._aFClient?.Connect();
            }
            catch (Exception ex)
            {
                string msg = "创建到MCU的tcp连接异常：" + ex.Message + ex.StackTrace;
                Console.WriteLine("{0} {1}", DateTime.Now.ToString("HH:mm:ss.fff"), msg);
            }
        }

        public void CloseClient()
        {
            try
            {
                if(this._motorClient!=null)
                {
                    this._motorClient.Close();
                    this._motorClient = null;
                }
                if (this.motorStream != null)
                {
                    // Clearing the reference makes SendCommand skip writing after close, though it
                    // still sleeps.
                    this.motorStream = null;
                }
                if(this._aFClient!=null)
                {
                    this._aFClient.Close();
                    this._aFClient = null;
                }
            }
            catch (Exception ex)
            {
                string msg = "关闭MCU的tcp连接异常：" + ex.Message + ex.StackTrace;
                Console.WriteLine("{0} {1}", DateTime.Now.ToString("HH:mm:ss.fff"), msg);
            }
        }

        public bool IsConnected()
        {
            return isConnected;
        }

        /// <summary>
        ///  发送MCU的串口指令
        /// </summary>
        public void SendCommand(byte[] datas)
        {
            if (datas == null)
                return;
            string sendstr = "Send to MCU Data: ";
            // Logs each byte as two lowercase hex digits, e.g. {0x01, 0xAB} gives "01 ab ".
            for (int i = 0; i < datas.Length; i++)
            {
                sendstr += datas[i].ToString("x2") + " ";
            }
            Console.WriteLine("{0} {1}", DateTime.Now.ToString("HH:mm:ss.fff"), sendstr);
            // The log above shows the payload before packing; the stream gets the packed bytes.
            datas = BypassModel.GetSendPack(datas).ToByteArray();
            try
            {
                if (motorStream != null)
                {
                    // Holding the lock across Write and Read makes each reply go to the command
                    // that caused it when threads send at once.
                    lock (motorStream)
                    {
                        motorStream.Write(datas, 0, datas.Length);
                        // Blocks until bytes arrive or the timeout; a result of 0 means the stream
                        // ended, and no event is raised.
                        int result = motorStream.Read(receiveBuffer, 0, receiveBuffer.Length);
                        if (result > 0)
                        {
                            var response = new byte[result];
                            Buffer.BlockCopy(receiveBuffer, 0, response, 0, result);
                            ActionParseCommand?.Invoke(response);
                        }

                    }
                }
                // Sleeps 60 ms after each command, outside the lock, spacing out a caller's
                // commands.
                Thread.Sleep(60);
            }
            catch (Exception ex)
            {
                sendstr = "发送MCU指令异常：" + ex.Message + ex.StackTrace;
                Console.WriteLine("{0} {1}", DateTime.Now.ToString("HH:mm:ss.fff"), sendstr);
            }
        }

        /// <summary>
        /// 发送AF的指令
        /// </summary>
        public void SendAFCommand(string command)
        {
            if (string.IsNullOrEmpty(command))
                return;
            Console.WriteLine("{0} Send to AF Data: {1}", DateTime.Now.ToString("HH:mm:ss.fff"), command);
            _aFClient.Send(command);
        }

        /// <summary>
        /// Runs CloseClient when the object is finalized, so links not closed by hand are closed at
        /// garbage collection.
        /// </summary>
        ~MotorService()
        {
            this.CloseClient();
        }

        /// <summary>
        /// Packing rules live in the AF client; this only forwards the type and data.
        /// </summary>
        public string PackAFCommand(Enums.AFCommandType commandType, object data)
        {
            return _aFClient.PackCommand(commandType, data);
        }
    }
}
