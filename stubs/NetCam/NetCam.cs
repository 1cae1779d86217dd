// Stand-in for a network (Wi-Fi/IP) camera, as a program run on a loopback address of this machine:
//   mono NetCam.exe [address, default 127.0.0.2] [name, default NetCam]
// It answers the IP-camera SDK's search (stubs/HHSDK OnvifLib: "HHSEARCH" on UDP 18090) with its fields, the
// program's HTTP CGI requests on port 80 (/cgi-bin/<name>_cgi?action=get lists the values it keeps, action=set
// keeps the values given) and serves an MJPEG stream of a generated test picture (colour bars, a frame counter) at
// :18080/input.json. Each request's first line is printed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class NetCam
{
    static readonly Dictionary<string, string> Values = new Dictionary<string, string>
    {
        { "Brightness", "50" }, { "Contrast", "50" }, { "Saturation", "50" }, { "Hue", "50" }, { "Sharpness", "50" }, { "Gamma", "50" },
    };

    static readonly Color[] Bars = { Color.White, Color.Yellow, Color.Cyan, Color.Lime, Color.Magenta, Color.Red, Color.Blue, Color.Black };

    static void Main(string[] args)
    {
        IPAddress address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.2");
        string name = args.Length > 1 ? args[1] : "NetCam";
        var search = new UdpClient(new IPEndPoint(address, 18090));
        Serve(address, 80, Cgi);
        Serve(address, 18080, Stream);
        Console.WriteLine("NetCam " + name + " on " + address);
        while (true)
        {
            var remote = new IPEndPoint(IPAddress.Any, 0);
            if (Encoding.ASCII.GetString(search.Receive(ref remote)) != "HHSEARCH") continue;
            byte[] answer = Encoding.UTF8.GetBytes("Type=0\nName=" + name + "\nWebPort=80\nListenPort=5000\nFirmware=NetCam 1.0\nSerial=NC" +
                address.GetAddressBytes()[3].ToString("D4") + "\nMac=02:00:7f:00:00:" + address.GetAddressBytes()[3].ToString("x2") + "\nChannels=1\nDeviceID=1\n");
            search.Send(answer, answer.Length, remote);
        }
    }

    /// <summary>Serves each connection to address:port on its own thread with the request's first line.</summary>
    static void Serve(IPAddress address, int port, Action<string, Stream> reply)
    {
        var listener = new TcpListener(address, port);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() =>
                {
                    using (client)
                        try
                        {
                            NetworkStream stream = client.GetStream();
                            var head = new StringBuilder();
                            int b;
                            while (!head.ToString().EndsWith("\r\n\r\n") && (b = stream.ReadByte()) >= 0) head.Append((char)b);
                            string line = head.ToString().Split('\r')[0];
                            Console.WriteLine(line);
                            reply(line, stream);
                        }
                        catch (IOException) { }
                }) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
    }

    /// <summary>A CGI request: action=get answers the kept values as key=value lines, action=set keeps the values given.</summary>
    static void Cgi(string line, Stream stream)
    {
        string[] target = line.Split(' ');
        string query = target.Length > 1 && target[1].Contains("?") ? target[1].Substring(target[1].IndexOf('?') + 1) : "";
        var fields = query.Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]));
        string body = "OK\n";
        lock (Values)
        {
            if (fields.TryGetValue("action", out string action) && action == "get")
                body = string.Concat(Values.Select(v => v.Key + "=" + v.Value + "\n"));
            else if (action == "set")
                foreach (var f in fields.Where(f => f.Key != "action" && f.Key != "channel" && f.Key != "user" && f.Key != "pwd")) Values[f.Key] = f.Value;
        }
        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\n\r\n" + body);
        stream.Write(reply, 0, reply.Length);
    }

    /// <summary>The MJPEG stream: the test picture with its frame number, ten frames a second until the viewer leaves.</summary>
    static void Stream(string line, Stream stream)
    {
        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: multipart/x-mixed-replace; boundary=frame\r\n\r\n");
        stream.Write(head, 0, head.Length);
        using (var picture = new Bitmap(640, 480))
        using (var g = Graphics.FromImage(picture))
        using (var font = new Font(FontFamily.GenericSansSerif, 24))
            for (int frame = 0; ; frame++)
            {
                for (int i = 0; i < Bars.Length; i++)
                    using (var brush = new SolidBrush(Bars[i])) g.FillRectangle(brush, i * 80, 0, 80, 400);
                g.FillRectangle(Brushes.Black, 0, 400, 640, 80);
                g.DrawString("NetCam " + frame, font, Brushes.White, 20, 420);
                byte[] jpeg;
                using (var ms = new MemoryStream())
                {
                    picture.Save(ms, ImageFormat.Jpeg);
                    jpeg = ms.ToArray();
                }
                byte[] part = Encoding.ASCII.GetBytes("--frame\r\nContent-Type: image/jpeg\r\nContent-Length: " + jpeg.Length + "\r\n\r\n");
                stream.Write(part, 0, part.Length);
                stream.Write(jpeg, 0, jpeg.Length);
                stream.Write(new byte[] { 13, 10 }, 0, 2);
                Thread.Sleep(100);
            }
    }
}
