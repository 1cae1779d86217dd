using System;
using System.Net.Sockets;
using System.Text;

namespace Veltetec
{
    /// <summary>
    /// A small telnet client for the network test: it logs in to the camera at strhost (port 23)
    /// as strusername, starts the iperf client that was uploaded to the camera's login folder
    /// against this computer's iperf server, and removes it again afterwards. Telnet options the
    /// camera offers are all refused, so the session stays a plain line-mode shell.
    /// </summary>
    public static class CTelnet
    {
        public static string strhost;
        public static string strusername;

        private const int TelnetPort = 23;
        private const byte IAC = 255, DONT = 254, DO = 253, WONT = 252, WILL = 251, SB = 250, SE = 240;
        private static TcpClient client;
        private static NetworkStream stream;
        private static string connectedHost;

        /// <summary>Runs the camera's iperf as a client of serverIp for sec seconds, reporting every second; it returns once the command is sent.</summary>
        public static void exec_sample(int sec, string serverIp)
        {
            Exec("chmod +x ./iperf; ./iperf -c " + serverIp + " -t " + sec + " -i 1 &");
        }

        /// <summary>Stops the program name on the camera and deletes its file.</summary>
        public static void rm_iperf_sample(string name, string serverIp)
        {
            Exec("killall " + name + "; rm -f ./" + name);
        }

        public static void close_telnet()
        {
            if (client != null) client.Close();
            client = null;
            stream = null;
            connectedHost = null;
        }

        private static void Exec(string command)
        {
            if (client == null || !client.Connected || connectedHost != strhost)
                Logon();
            Send(command);
            ReadUntil(1000, "# ", "$ ");
        }

        private static void Logon()
        {
            close_telnet();
            client = new TcpClient();
            if (!client.ConnectAsync(strhost, TelnetPort).Wait(3000))
            {
                close_telnet();
                throw new SocketException((int)SocketError.TimedOut);
            }
            stream = client.GetStream();
            connectedHost = strhost;
            if (ReadUntil(5000, "login:").EndsWith("login:"))
                Send(strusername);
            // A password prompt is answered empty; the shell prompt ends the logon.
            if (ReadUntil(3000, "assword:", "# ", "$ ").EndsWith("assword:"))
            {
                Send("");
                ReadUntil(3000, "# ", "$ ");
            }
        }

        private static void Send(string line)
        {
            byte[] data = Encoding.ASCII.GetBytes(line + "\r\n");
            stream.Write(data, 0, data.Length);
        }

        // Reads the session text until it ends with one of the prompts or no byte arrives within
        // timeoutMs, answering option requests on the way.
        private static string ReadUntil(int timeoutMs, params string[] prompts)
        {
            StringBuilder text = new StringBuilder();
            client.ReceiveTimeout = timeoutMs;
            try
            {
                while (true)
                {
                    int b = stream.ReadByte();
                    if (b < 0) break;
                    if (b != IAC)
                    {
                        text.Append((char)b);
                        foreach (string prompt in prompts)
                            if (text.ToString().EndsWith(prompt))
                                return text.ToString();
                        continue;
                    }
                    int cmd = stream.ReadByte();
                    if (cmd == DO || cmd == DONT || cmd == WILL || cmd == WONT)
                    {
                        int option = stream.ReadByte();
                        if (cmd == DO) stream.Write(new byte[] { IAC, WONT, (byte)option }, 0, 3);
                        else if (cmd == WILL) stream.Write(new byte[] { IAC, DONT, (byte)option }, 0, 3);
                    }
                    else if (cmd == SB)
                    {
                        int prev = 0, cur;
                        while ((cur = stream.ReadByte()) >= 0 && !(prev == IAC && cur == SE)) prev = cur;
                    }
                    else if (cmd == IAC)
                        text.Append((char)IAC);
                }
            }
            catch (System.IO.IOException)
            {
                // No more bytes within the time: the text so far is returned.
            }
            return text.ToString();
        }
    }
}
