using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Veltetec.Motor;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// The network jobs (network cameras, classroom, motor window) from the program's start with
    /// no USB camera attached (Shown runs to its end), each against the stand-in network camera
    /// (stubs/NetCam) on 127.0.0.1 and listeners of the test's own: the camera's MCU on 8806, the
    /// students on other loopback addresses of this machine ([Network] Broadcast 127.0.0.3, the
    /// program's own listeners on LocalIP 127.0.0.2, so the two never share a port).
    /// </summary>
    public class NetworkJobTests
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        const string Students = "127.0.0.3";

        static object Member(object o, string name)
        {
            FieldInfo f = o.GetType().GetField(name, All);
            return f != null ? f.GetValue(o) : o.GetType().GetProperty(name, All).GetValue(o);
        }

        static object Call(object o, string method, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, All | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMethodException(method);
        }

        /// <summary>A click on a tool button (TipButton raises Click from OnClick) that a real mouse click could reach.</summary>
        static void Click(Control button)
        {
            Reach.Able(button);
            Call(button, "OnClick", EventArgs.Empty);
        }

        /// <summary>Pumps messages until the condition holds or the seconds have passed.</summary>
        static bool WaitFor(Func<bool> condition, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>Clicks the button with this text of the next message box shown (from a timer, inside its modal loop).</summary>
        static System.Windows.Forms.Timer Answer(string button)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.OfType<Veltetec.oComponent.FormEx.MsgBoxInternal>().FirstOrDefault(f => f.Visible);
                Button yes = box?.Controls.OfType<Button>().FirstOrDefault(b => b.Text == button);
                if (yes == null) return;
                timer.Stop();
                Reach.Able(yes);
                yes.PerformClick();
            };
            timer.Start();
            return timer;
        }

        /// <summary>Does the action on the next form of this type shown (from a timer, inside its modal loop).</summary>
        static System.Windows.Forms.Timer When<T>(Action<T> action) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T shown = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (shown == null) return;
                timer.Stop();
                // What fails closes the form (else a modal loop never ends) and is thrown when the job has run.
                try { action(shown); }
                catch (Exception ex) { failed = ex; shown.Close(); }
            };
            timer.Start();
            return timer;
        }

        static Exception failed;

        /// <summary>
        /// Starts MainForm over a settings folder of the test's own with no USB camera attached, runs
        /// the job once Shown has run, then closes the window.
        /// </summary>
        static void Run(string name, Action<MainForm> job)
        {
            string ini = Path.Combine(TestSettings.Use("Net" + name), "setting", "app", "Veltetec.ini");
            oLang.WritePrivateProfileString("Network", "LocalIP", "127.0.0.2", ini);
            oLang.WritePrivateProfileString("Network", "Broadcast", Students, ini);
            oLang.WritePrivateProfileString("AdsetForm", "TeacherCameraSSID", "TeacherCam", ini);
            // Shown reads the shutter sound from here: with no sound card Mono's PlaySync never returns.
            oLang.WritePrivateProfileString("AdsetForm", "IsSnapShotAudio", "false", ini);
            string cameras = Environment.GetEnvironmentVariable("ODSHOWEX_CAMERAS");
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", "0");
            bool sound = AppSetZentatoId.Variables.IsSanpShotAudio;
            // The network camera chosen last, as a fresh start of the program has it: none.
            AppSetZentatoId.Variables.WIFImodeFW_SSID = AppSetZentatoId.Variables.WIFImodeFW_SSIP = "";
            Exception error = null;
            MainForm form = new MainForm();
            Application.AddMessageFilter(form);
            form.Shown += (s, e) => form.BeginInvoke(new MethodInvoker(() =>
            {
                try { job(form); }
                catch (Exception ex) { error = ex; }
                error = failed ?? error;
                failed = null;
                form.Close();
            }));
            try
            {
                Application.Run(form);
            }
            finally
            {
                Application.RemoveMessageFilter(form);
                Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", cameras);
                AppSetZentatoId.Variables.IsSanpShotAudio = sound;
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// A TCP server on this machine: each connection is served on its own task; what the
        /// serving code returns (or, for HTTP, each request's first line) is kept in Requests.
        /// </summary>
        sealed class Server : IDisposable
        {
            readonly TcpListener listener;
            public readonly List<string> Requests = new List<string>();

            public Server(string address, int port, Func<NetworkStream, string> serve)
            {
                listener = new TcpListener(IPAddress.Parse(address), port);
                listener.Start();
                Task.Run(() =>
                {
                    try
                    {
                        while (true)
                        {
                            TcpClient client = listener.AcceptTcpClient();
                            Task.Run(() =>
                            {
                                using (client)
                                    try
                                    {
                                        string record = serve(client.GetStream());
                                        if (record != null) lock (Requests) Requests.Add(record);
                                    }
                                    catch (IOException) { }
                            });
                        }
                    }
                    catch (SocketException) { }
                    catch (ObjectDisposedException) { }
                });
            }

            /// <summary>An HTTP server: each request's first line is kept, then the reply is written.</summary>
            public static Server Http(int port, Action<NetworkStream> reply)
            {
                Server server = null;
                server = new Server("127.0.0.1", port, stream =>
                {
                    var head = new StringBuilder();
                    int b;
                    while (!head.ToString().EndsWith("\r\n\r\n") && (b = stream.ReadByte()) >= 0) head.Append((char)b);
                    lock (server.Requests) server.Requests.Add(head.ToString().Split('\r')[0]);
                    reply(stream);
                    return null;
                });
                return server;
            }

            public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

            public void Dispose() => listener.Stop();
        }

        /// <summary>
        /// The stand-in network camera (stubs/NetCam) on 127.0.0.1, named as [AdsetForm] TeacherCameraSSID names the
        /// teacher's camera; the request lines it prints are kept in Requests.
        /// </summary>
        sealed class NetworkCamera : IDisposable
        {
            readonly Process process;
            public readonly List<string> Requests = new List<string>();

            public NetworkCamera()
            {
                string exe = Path.Combine(Path.GetDirectoryName(typeof(NetworkCamera).Assembly.Location), "NetCam.exe");
                process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 127.0.0.1 TeacherCam") { UseShellExecute = false, RedirectStandardOutput = true });
                var started = new ManualResetEvent(false);
                process.OutputDataReceived += (s, e) =>
                {
                    lock (Requests) if (e.Data != null && !e.Data.StartsWith("NetCam ")) Requests.Add(e.Data);
                    started.Set();
                };
                process.BeginOutputReadLine();
                Assert.True(started.WaitOne(10000), "the camera did not start");
            }

            public void Dispose()
            {
                process.Kill();
                process.Dispose();
            }
        }

        /// <summary>
        /// The camera list's search: its Refresh item (which the list offers while no USB camera is open); the menu
        /// it shows again, with the network cameras found.
        /// </summary>
        static ContextMenuStrip SearchNetworkCameras(MainForm form)
        {
            Click(form.btCameraList);
            Call(form, "selectCameraListMenuStrip_btRef_Click", Member(form, "selectCameraListMenuStrip"), EventArgs.Empty);
            return (ContextMenuStrip)Member(form, "selectCameraListMenuStrip");
        }

        /// <summary>The network camera found by the camera list's search, chosen in the menu.</summary>
        static void ChooseNetworkCamera(MainForm form)
        {
            ContextMenuStrip menu = SearchNetworkCameras(form);
            ToolStripItem camera = menu.Items.Cast<ToolStripItem>().First(i => i.Text == "TeacherCam");
            menu.Close();
            camera.PerformClick();
        }

        /// <summary>
        /// The network camera that the camera list's search finds, chosen in its menu: its video parameters are
        /// read (with the cameras' login from the settings) and its MJPEG stream opens in the first video window,
        /// which shows the camera's test picture.
        /// </summary>
        [Fact]
        public void ChoosingNetworkCamera_OpensItsStreamInTheFirstWindow()
        {
            using (var camera = new NetworkCamera())
            {
                Color shown = Color.Empty;
                Run("Camera", form =>
                {
                    AForge.Controls.VideoSourcePlayer player = form.wnds.VideoSourPlayerlist[0];
                    player.NewFrame += (object s, ref Bitmap image) => shown = image.GetPixel(200, 200);
                    oLang.WritePrivateProfileString("Login", "CameraPassword", "pw7", Path.Combine(AppSetZentatoId.Variables.SettingIniFilePath, "setting", "app", "Veltetec.ini"));
                    ChooseNetworkCamera(form);
                    Assert.True(WaitFor(() => shown != Color.Empty), "no frame");
                    Assert.True(player.Visible);
                    player.SignalToStop();
                });
                Assert.Contains(camera.Requests, r => r.StartsWith("GET /cgi-bin/videoparameter_cgi?action=get&channel=0&user=admin&pwd=pw7 "));
                // HTTP/1.1, or 1.0 once an earlier test's stream (which the camera answers as 1.0) taught Mono its version.
                Assert.Contains(camera.Requests, r => r.StartsWith("GET /input.json HTTP/1."));
                // The test picture's third bar: cyan.
                Assert.True(shown.R < 60 && shown.G > 200 && shown.B > 200, shown.ToString());
            }
        }

        /// <summary>
        /// The Wi-Fi camera's snapshot of the network camera's last frame saves the picture and leaves the frame the
        /// first window shows whole (the snapshot's own is a copy, which it disposes).
        /// </summary>
        [Fact]
        public void WifiCameraSnapshot_SavesThePicture_AndLeavesTheWindowsFrame()
        {
            using (new NetworkCamera())
            {
                string saved = null;
                Color shown = Color.Empty;
                Run("Snapshot", form =>
                {
                    AForge.Controls.VideoSourcePlayer player = form.wnds.VideoSourPlayerlist[0];
                    ChooseNetworkCamera(form);
                    Assert.True(WaitFor(() => Member(form, "WifiCamera_Shanshotimage") != null), "no frame");
                    player.SignalToStop();
                    player.WaitForStop();
                    // Only a 5184-wide camera's snapshot button reaches it (SnapShotExth): called as that button's job calls it.
                    saved = (string)Call(form, "WiFiCameraMJPG_SanpShot", "");
                    shown = ((Bitmap)Member(player, "currentFrame")).GetPixel(200, 200);
                });
                Assert.True(File.Exists(saved), saved);
                Assert.True(shown.R < 60 && shown.G > 200 && shown.B > 200, shown.ToString());
            }
        }

        /// <summary>
        /// After the camera list's search finds the network camera, the search's rounds (as its callback counts them) end
        /// and the teacher camera, push and pull buttons show; the teacher camera button plays the camera in the first window.
        /// </summary>
        [Fact]
        public void NetworkCameraSearch_EndsWithTheTeacherCameraButtonThatPlaysIt()
        {
            using (new NetworkCamera())
            {
                Color shown = Color.Empty;
                Run("TeacherCamera", form =>
                {
                    AForge.Controls.VideoSourcePlayer player = form.wnds.VideoSourPlayerlist[0];
                    player.NewFrame += (object s, ref Bitmap image) => shown = image.GetPixel(200, 200);
                    SearchNetworkCameras(form).Close();
                    Assert.True(WaitFor(() => form.btTeacherCamera.Visible && form.btPush.Visible && form.btPull.Visible), "the search did not end");
                    Click(form.btTeacherCamera);
                    Assert.True(WaitFor(() => shown != Color.Empty), "no frame");
                    player.SignalToStop();
                });
                Assert.True(shown.R < 60 && shown.G > 200 && shown.B > 200, shown.ToString());
            }
        }

        /// <summary>A student on this machine: the datagrams reaching the classroom port 8199 of the students' address.</summary>
        static UdpClient Student() => new UdpClient(new IPEndPoint(IPAddress.Parse(Students), 8199)) { Client = { ReceiveTimeout = 10000 } };

        /// <summary>
        /// The black-screen button, confirmed, sends the black-screen notice (0, 148, 1, 0) to the
        /// students' port; pressed again and confirmed, the notice that lifts it (0, 149, 1, 0).
        /// </summary>
        [Fact]
        public void BlackScreenButton_SendsItsNoticesToTheStudentPort()
        {
            using (UdpClient student = Student())
            {
                var received = new List<byte[]>();
                Run("BlackScreen", form =>
                {
                    var remote = new IPEndPoint(IPAddress.Any, 0);
                    // Its page, the interaction page, shown by the left panel's fifth tab button (hidden by the designer).
                    Call(form.btsystemsetting, "OnClick", EventArgs.Empty);
                    using (Answer("Yes")) Click(form.btBlackScreen);
                    received.Add(student.Receive(ref remote));
                    using (Answer("Yes")) Click(form.btBlackScreen);
                    while (received.Last()[1] == 148) received.Add(student.Receive(ref remote));
                });
                Assert.Equal(new byte[] { 0, 148, 1, 0 }, received[0]);
                Assert.Equal(new byte[] { 0, 149, 1, 0 }, received.Last());
            }
        }

        /// <summary>The classroom's two students (no code of the first commit fills PhoneList).</summary>
        static void AddStudents(MainForm form)
        {
            var students = (List<MainForm.Phone>)Member(form, "PhoneList");
            students.Add(new MainForm.Phone { StudentName = "Ann", DisplayUserName = "Cam1", Phone_IP = "127.0.0.4", serverIP = "127.0.0.4" });
            students.Add(new MainForm.Phone { StudentName = "Bob", DisplayUserName = "Cam2", Phone_IP = "127.0.0.5", serverIP = "127.0.0.5" });
        }

        /// <summary>
        /// Broadcast with both students chosen (OK): the push's start packet (0, 130, 1, 0, then the
        /// teacher's stream) reaches the students' port three times, and again from the push's
        /// thread while the push runs.
        /// </summary>
        [Fact]
        public void Push_TellsTheStudentsTheStream_AndAgainWhileItRuns()
        {
            using (UdpClient student = Student())
            {
                var received = new List<byte[]>();
                Run("Push", form =>
                {
                    AddStudents(form);
                    // The classroom's buttons, shown when the network camera search has ended.
                    Call(form, "Open_DispEnabled", true);
                    using (When<toSelcetPullCountForm>(d => { Reach.Able(d.btOk); d.btOk.PerformClick(); })) Click(form.btPush);
                    var remote = new IPEndPoint(IPAddress.Any, 0);
                    for (int i = 0; i < 4; i++) received.Add(student.Receive(ref remote));
                    ((Thread)Member(form, "Push_oThread")).Abort();
                });
                Assert.Equal(new byte[] { 0, 130, 1, 0 }, received[0].Take(4));
                Assert.StartsWith("rtmp://", Encoding.UTF8.GetString(received[0], 4, received[0].Length - 4));
                Assert.All(received, r => Assert.Equal(received[0], r));
            }
        }

        /// <summary>
        /// Broadcast to Ann alone (Bob unticked) while a third student has no address yet: the
        /// start packet names Ann's address as the one chosen.
        /// </summary>
        [Fact]
        public void Push_ToTheTickedStudent_BesideOneWithNoAddress_NamesItsAddress()
        {
            using (UdpClient student = Student())
            {
                byte[] received = null;
                Run("PushSome", form =>
                {
                    AddStudents(form);
                    ((List<MainForm.Phone>)Member(form, "PhoneList")).Add(new MainForm.Phone { StudentName = "Cy", DisplayUserName = "Cam3" });
                    Call(form, "Open_DispEnabled", true);
                    using (When<toSelcetPullCountForm>(d => { d.listBoxCompute.SetItemChecked(1, false); Reach.Able(d.btOk); d.btOk.PerformClick(); })) Click(form.btPush);
                    var remote = new IPEndPoint(IPAddress.Any, 0);
                    received = student.Receive(ref remote);
                    ((Thread)Member(form, "Push_oThread")).Abort();
                });
                string stream = Encoding.UTF8.GetString(received, 4, received.Length - 4);
                Assert.Contains("#127.0.0.4#", stream);
                Assert.DoesNotContain("127.0.0.5", stream);
            }
        }

        /// <summary>
        /// A terminal-control button of the interaction page (restart the terminals) opens the
        /// students' dialog, whose init reads the screen's DPI (SetProcessDPIAware first).
        /// </summary>
        [Fact]
        public void TerminalControl_OpensTheStudentsDialog()
        {
            bool shown = false;
            Run("Terminals", form =>
            {
                // The interaction page, shown by the left panel's fifth tab button, which the designer hides and nothing
                // shows: its OnClick as is.
                Call(form.btsystemsetting, "OnClick", EventArgs.Empty);
                using (When<Sdut_HuDongForm>(d => { shown = true; d.Close(); })) Click(form.btResetYiTeiJi);
            });
            Assert.True(shown);
        }

        /// <summary>
        /// Ten quick clicks on Network test (each click's two-second wait takes the next) close the
        /// settings dialog and open the network test window, which then lists the students it pings:
        /// the window's messages still reach it while it is open.
        /// </summary>
        [Fact]
        public void NetworkTest_TenQuickClicks_OpenTheWindowThatPingsTheStudents()
        {
            string first = null;
            Exception unreachable = null;
            Run("Ping", form =>
            {
                AddStudents(form);
                form.BeginInvoke(new MethodInvoker(() =>
                {
                    Button test = form.AdtSettingform.btNetWorkTest;
                    // The button lies below the dialog's edge until the dialog is scrolled down; what a click can't
                    // reach closes the dialog (else its modal loop never ends) and is thrown once it has ended.
                    form.AdtSettingform.ScrollControlIntoView(test);
                    unreachable = Record.Exception(() => Reach.Able(test));
                    if (unreachable != null) form.AdtSettingform.Close();
                    else for (int i = 0; i < 10; i++) form.BeginInvoke(new MethodInvoker(test.PerformClick));
                }));
                Click(form.btSetting);
                if (unreachable != null) throw unreachable;
                var ping = (PingForm)Member(form, "pingform");
                WaitFor(() => ping.gcPing.Rows.Count > 0);
                first = ping.gcPing.Rows.Count > 0 ? (string)ping.gcPing.Rows[0].Cells["cameraname"].Value : null;
                ping.Close();
            });
            Assert.Equal("Ann", first);
        }

        /// <summary>
        /// Login with the chosen user sends the 176-byte login datagram, with that user's name, to
        /// the classroom port of the broadcast address.
        /// </summary>
        [Fact]
        public void Login_SendsItsDatagramWithTheUsersName()
        {
            using (UdpClient teacher = Student())
            {
                byte[] login = null;
                string user = null;
                Run("Login", form =>
                {
                    // A fresh login form, as the new-user dialog's OK makes one (User2form_btOK_Click).
                    var dialog = new UserForm();
                    typeof(MainForm).GetField("UserLoginForm", All).SetValue(form, dialog);
                    Call(form, "UserLoginFormInit");
                    dialog.Show();
                    dialog.CbUserList.SelectedIndex = 0;
                    user = (string)dialog.CbUserList.SelectedItem;
                    Reach.Able(dialog.btLogin);
                    dialog.btLogin.PerformClick();
                    var remote = new IPEndPoint(IPAddress.Any, 0);
                    login = teacher.Receive(ref remote);
                    ((Thread)Member(form, "LoginoThread")).Abort();
                });
                Assert.Equal(176, login.Length);
                Assert.Equal(user, Encoding.UTF8.GetString(login, 4 + 33, 33).TrimEnd('\0'));
            }
        }

        /// <summary>
        /// A student's file port (5159 on its own address): the sender's name field, then the
        /// file, each behind its length in ten digits, as sendfile_to_app writes them.
        /// </summary>
        static Server FilePort(string address) => new Server(address, 5159, stream =>
        {
            var reader = new BinaryReader(stream);
            string name = Encoding.UTF8.GetString(reader.ReadBytes(int.Parse(Encoding.ASCII.GetString(reader.ReadBytes(10)))));
            byte[] file = reader.ReadBytes(int.Parse(Encoding.ASCII.GetString(reader.ReadBytes(10))));
            return name + "|" + Encoding.UTF8.GetString(file);
        });

        /// <summary>
        /// Homework from the questions window: the file picked, one of the two students unticked,
        /// Send delivers the file (named, from the teacher) to the ticked student only.
        /// </summary>
        [Fact]
        public void HomeworkSend_ReachesOnlyTheTickedStudent()
        {
            using (Server ann = FilePort("127.0.0.4"))
            using (Server bob = FilePort("127.0.0.5"))
            {
                Run("Homework", form =>
                {
                    string homework = Path.Combine(AppSetZentatoId.Variables.SettingIniFilePath, "homework.txt");
                    File.WriteAllText(homework, "page 12");
                    AddStudents(form);
                    Reach.Able(form.btMsg_Ask);
                    Call(form.btMsg_Ask, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    var ask = (Str_StudentAskForm)Member(form, "Str_StudentAskform");
                    // The file dialog opens on the homework's name and its Open button is pressed.
                    var picker = (OpenFileDialog)Member(form, "toWorkHomeOpenFileDialog");
                    picker.FileName = homework;
                    var open = new System.Windows.Forms.Timer { Interval = 100 };
                    open.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms)
                            foreach (Control c in f.Controls)
                                if (c is Button && c.Text == "Open") { open.Stop(); ((Button)c).PerformClick(); return; }
                    };
                    open.Start();
                    Reach.Able(ask.btWorkHome);
                    Call(ask.btWorkHome, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    open.Dispose();
                    var dialog = (ToWorkHomeForm)Member(form, "ToWorkHomeform");
                    CheckBox bob = dialog.flowLayoutPanel1.Controls.OfType<CheckBox>().Single(c => c.Name == "Bob");
                    Reach.Able(bob);
                    bob.Checked = false;
                    Reach.Able(dialog.btSendFile);
                    dialog.btSendFile.PerformClick();
                    var sending = (Thread)Member(form, "SendFile_oThread");
                    Assert.True(WaitFor(() => !sending.IsAlive, 15));
                });
                Assert.Equal(new[] { "homework.txt#老师#|page 12" }, ann.Requests);
                Assert.Empty(bob.Requests);
            }
        }

        /// <summary>
        /// The motor position window, from the settings dialog with the network camera open, asks
        /// the camera's MCU (8806) for the motor's state and shows the position it replies.
        /// </summary>
        [Fact]
        public void MotorWindow_ShowsThePositionTheMcuReplies()
        {
            var camera = new NetworkCamera();
            // The MCU answers a status request ('M', 'R') with position 300 (0x012C).
            var mcu = new Server("127.0.0.1", 8806, stream =>
            {
                var buffer = new byte[256];
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    byte[] data = BypassModel.GetReceivePack(buffer.Take(read).ToArray()).Data;
                    if (data.Length != 2 || data[1] != 0x52) continue;
                    byte[] frame = BypassModel.GetSendPack(new byte[] { 0x4D, 0x52, 0, 0x01, 0x2C }).ToByteArray();
                    stream.Write(frame, 0, frame.Length);
                }
                return "status";
            });
            try
            {
                string shown = null;
                Run("Motor", form =>
                {
                    ChooseNetworkCamera(form);
                    form.wnds.VideoSourPlayerlist[0].SignalToStop();
                    // Runs inside the settings dialog's modal loop.
                    using (When<AdtSettingForm>(d => { d.ScrollControlIntoView(d.btSetMotorPos); Reach.Able(d.btSetMotorPos); d.btSetMotorPos.PerformClick(); }))
                        Click(form.btSetting);
                    var window = (SetMotorPosForm)Member(form, "SetMotorPosForm");
                    WaitFor(() => window.lbPos.Text != "");
                    shown = window.lbPos.Text;
                    window.Close();
                });
                Assert.Equal("300", shown);
            }
            finally
            {
                mcu.Dispose();
                camera.Dispose();
            }
        }

        /// <summary>
        /// Requests to a camera that keeps its connection open after each reply (the HTTP/1.0
        /// body sized by Content-Length) all get their answer: the first two did not leave the
        /// only two connections to the host taken, for the network settings (GetUrlToCamera) nor
        /// for the Wi-Fi router settings (wificfg.cgi on the code's port 8196).
        /// </summary>
        [Fact]
        public void CameraRequests_AllAnswered_WhenTheCameraKeepsItsConnections()
        {
            Action<NetworkStream, string> keepOpen = (s, body) =>
            {
                byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + body.Length + "\r\n\r\n" + body);
                s.Write(reply, 0, reply.Length);
                Thread.Sleep(5000);
            };
            using (Server camera = Server.Http(0, s => keepOpen(s, "Netmask=255.255.255.0\n")))
            using (Server wifi = Server.Http(8196, s => keepOpen(s, "{\"ap\":1},{\"apc\":\"Router\",\"enable\":\"1\",\"key\":\"secret12\"}")))
            {
                TestSettings.Use("NetHttp");
                using (MainForm form = new MainForm())
                {
                    MethodInfo router = typeof(MainForm).GetMethod("HttpGetAPCmode_SSIDandPassword", All);
                    for (int i = 0; i < 3; i++)
                    {
                        Assert.Equal("Netmask=255.255.255.0\n", Call(form, "GetUrlToCamera", "http://127.0.0.1:" + camera.Port + "/cgi-bin/network_cgi?action=get", 2000));
                        object[] ssid = { "", "" };
                        Assert.True((bool)router.Invoke(form, ssid));
                        Assert.Equal(new object[] { "Router", "secret12" }, ssid);
                    }
                }
            }
        }
    }
}
