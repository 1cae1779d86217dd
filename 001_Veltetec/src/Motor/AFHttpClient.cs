/*
 * Sends autofocus settings to a camera over HTTP. The constructor fixes a base URL to the afparam
 * CGI with credentials from MainForm.Login, PackCommand turns a command type and value into a
 * query fragment, and Send requests the base URL with that fragment appended. Connect does
 * nothing; each Send makes its own request.
 */
using Veltetec.Motor.Enums;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;

namespace Veltetec.Motor
{
    class AFHttpClient : IAFClient
    {
        private readonly HttpClient _client;
        private readonly string _baseAddress;

        private const string COMMAND_AF_MODE = "AFMode";
        private const string COMMAND_AF_WINDOW = "Weights";

        public AFHttpClient(string ip)
        {
            _client = new HttpClient();
            _baseAddress = "http://" + ip + "/cgi-bin/afparam_cgi?action=set&user=" + MainForm.Login("CameraUser") + "&pwd=" + MainForm.Login("CameraPassword");
        }

        public void Close()
        {
            _client?.Dispose();
        }

        public void Connect()
        {
        }

        public bool IsConnected()
        {
            return _client != null;
        }

        /// <summary>
        /// For example, AFMode with data whose ToString is "Continuous" gives
        /// "&amp;AFMode=continuous". Any type not handled gives just "&amp;".
        /// </summary>
        public string PackCommand(AFCommandType commandType, object data)
        {
            string command = "&";
            switch (commandType)
            {
                case AFCommandType.AFMode:
                    command += COMMAND_AF_MODE + "=" + data.ToString().ToLower();
                    break;
                case AFCommandType.AFWindow:
                    command += string.Format("{0}={1}", COMMAND_AF_WINDOW, data);
                    break;
                default:
                    break;
            }
            return command;
        }

        public void Send(string command)
        {
            try
            {
                // Blocks on Result for both the response and the body. An error status throws from
                // EnsureSuccessStatusCode, and every exception is written to the console rather
                // than passed on.
                Task<HttpResponseMessage> response = _client.GetAsync(_baseAddress + command);
                response.Result.EnsureSuccessStatusCode();
                string result = response.Result.Content.ReadAsStringAsync().Result;
                Debug.WriteLine(result);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }
}
