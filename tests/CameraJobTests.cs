using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Veltetec.Motor;
using Veltetec.oDShow;
using Xunit;

namespace Veltetec.Tests
{
    public class CameraJobTests
    {
        static object Member(object o, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            FieldInfo f = o.GetType().GetField(name, all);
            return f != null ? f.GetValue(o) : o.GetType().GetProperty(name, all).GetValue(o);
        }

        static object Call(object o, string method, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMethodException(method);
        }

        // A click on a toolbar button (a control that is no Button) that a real mouse click could reach: its OnClick,
        // as a mouse click raises it.
        static void Click(object button)
        {
            Reach.Able((Control)button);
            Call(button, "OnClick", EventArgs.Empty);
        }

        // A click on a toolbar button as Button.PerformClick gives one: only on a button that is shown
        // and enabled (it can be selected).
        static void PerformClick(object button)
        {
            Assert.True(((Control)button).CanSelect, ((Control)button).Name + " is not shown and enabled");
            Click(button);
        }

        // A click on a toolbar button that a real mouse click could reach (as Click).
        static void ClickReached(object button) => Click(button);

        static void Wait(int milliseconds)
        {
            for (var end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
        }

        /// <summary>
        /// The start as Program.Main joins it, with the given number of stand-in cameras attached
        /// (ODSHOWEX_CAMERAS); once Shown has run, the job runs and the window is closed, and what
        /// the job throws fails the test.
        /// </summary>
        static void Start(string name, string cameras, Action<MainForm> job)
        {
            TestSettings.Use(name);
            string attached = Environment.GetEnvironmentVariable("ODSHOWEX_CAMERAS");
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", cameras);
            // The shutter sound off, as Shown reads [AdsetForm] IsSnapShotAudio behind the check:
            // with no sound card Mono's SoundPlayer.PlaySync never returns.
            bool sound = AppSetZentatoId.Variables.IsSanpShotAudio;
            AppSetZentatoId.Variables.IsSanpShotAudio = false;
            Exception failed = null;
            MainForm form = new MainForm();
            Application.AddMessageFilter(form);
            form.Shown += (s, e) => form.BeginInvoke(new MethodInvoker(() =>
            {
                try
                {
                    job(form);
                }
                catch (Exception ex)
                {
                    failed = ex is TargetInvocationException ? ex.InnerException : ex;
                }
                form.Close();
            }));
            Application.Run(form);
            Application.RemoveMessageFilter(form);
            // The camera left open is closed, as the end of the program's process leaves it.
            (Member(form, "selectedCam") as oUvc)?.Dispose();
            AppSetZentatoId.Variables.IsSanpShotAudio = sound;
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", attached);
            if (failed != null)
                ExceptionDispatchInfo.Capture(failed).Throw();
        }

        /// <summary>
        /// The start with the stand-in camera (two with cameras "2"): Shown finds it
        /// (RefreshCamInfoList), opens it (OpenCam) and returns at the closed serial check. Behind
        /// it the test does what the code's next lines do: the camera's mode that Shown ends in (as
        /// a click on the camera button sets it), the preview into the first video window as the
        /// camera list's choice starts it behind its check (MainForm.CameraSelectMenu.cs: the window hidden
        /// while the preview starts and shown again, which enables the camera's toolbar), the
        /// camera's settings and picture page, the image tools enabled as its next lines enable them;
        /// then it runs the job.
        /// </summary>
        static void BehindTheCheck(string name, Action<MainForm, oUvc> job, string cameras = "1") => Start(name, cameras, form =>
        {
            oUvc cam = (oUvc)Member(form, "selectedCam");
            Assert.Equal(OpenStatus.Open, cam.OpenStatus);
            // The camera button is hidden by the designer and nothing shows it: its OnClick as is.
            Call(Member(form, "btCamera"), "OnClick", EventArgs.Empty);
            Control player = form.wnds.VideoSourPlayerlist[0];
            player.Visible = false;
            cam.MultiThreadPreview = true;
            cam.VideoStatus = VideoStatus.Previewing;
            cam.HwndParent = player.Handle;
            player.BringToFront();
            player.Visible = true;
            Call(form, "GetINIDaat_WriteUsbCamera");
            Call(form, "Ge_VideoParm_Val_and_QDCodeToUI");
            foreach (string tool in "btAutoFocus btLighting btCorross btqiaozhinsheng btautoqiaozhinsheng btpinjin btpinjinAuto".Split())
                ((Control)Member(form, tool)).Enabled = true;
            job(form, cam);
        });

        /// <summary>
        /// The MCU that a USB camera carries on its serial port, standing in on a pseudo-terminal: the
        /// camera's port is pointed at the terminal's slave side, and the stand-in reads the program's
        /// HLBYPASS frames at the master side and answers from the state it keeps. The focus motor: a
        /// step ('M' 'W' 0 flag speed step) moves it, and each motor frame is answered with its status
        /// ('M' 'R' 0 position); the lights: a read ('R') is answered with 'S' and the state of the
        /// lighting setup ('D'), the diffuse light ('w': four zones, brightness) or the near-coaxial light
        /// (0x84: switch, brightness), a write ('W') sets it.
        /// </summary>
        sealed class Mcu : IDisposable
        {
            [DllImport("libc")] static extern int posix_openpt(int flags);
            [DllImport("libc")] static extern int grantpt(int fd);
            [DllImport("libc")] static extern int unlockpt(int fd);
            [DllImport("libc")] static extern IntPtr ptsname(int fd);
            [DllImport("libc")] static extern int read(int fd, byte[] buffer, int count);
            [DllImport("libc")] static extern int write(int fd, byte[] buffer, int count);
            [DllImport("libc")] static extern int close(int fd);

            const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
            readonly int master = posix_openpt(0x102);   // O_RDWR | O_NOCTTY
            readonly SerialPort port;
            public readonly List<byte[]> Frames = new List<byte[]>();
            public int Position, Setup = 2, Diffuse = 120, Near = 60;
            public byte[] Zones = { 1, 0, 1, 0 };
            public byte NearOn = 1;

            public Mcu(SerialPort port)
            {
                this.port = port;
                grantpt(master);
                unlockpt(master);
                port.PortName = Marshal.PtrToStringAnsi(ptsname(master));
                // Mono's SerialPort.Open ends by setting the DTR and RTS lines, which a pseudo-terminal
                // has not (IOException): the port's stream is made by the constructor Open calls, whose
                // other steps (the open, raw mode, timeouts) have run when it throws there.
                Type type = typeof(SerialPort).Assembly.GetType("System.IO.Ports.SerialPortStream");
                object stream = FormatterServices.GetUninitializedObject(type);
                try
                {
                    type.GetConstructors()[0].Invoke(stream, new object[] { port.PortName, port.BaudRate, port.DataBits, port.Parity, port.StopBits,
                        port.DtrEnable, port.RtsEnable, port.Handshake, port.ReadTimeout, port.WriteTimeout, port.ReadBufferSize, port.WriteBufferSize });
                }
                catch (TargetInvocationException e) when (e.InnerException is IOException) { }
                typeof(SerialPort).GetField("stream", Private).SetValue(port, stream);
                typeof(SerialPort).GetField("is_open", Private).SetValue(port, true);
                new Thread(Serve) { IsBackground = true }.Start();
            }

            void Serve()
            {
                var buffer = new byte[1024];
                // Mono's SerialPort never raises DataReceived: raised here as Windows raises it, when an answer has come in.
                MethodInfo received = typeof(SerialPort).GetMethod("OnDataReceived", Private, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
                object chars = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), Private, null, new object[] { SerialData.Chars }, null);
                try
                {
                    for (int n; (n = read(master, buffer, buffer.Length)) > 0; )
                        for (int i = 0; i + 12 <= n; )
                        {
                            BypassModel frame = BypassModel.GetReceivePack(buffer.Skip(i).Take(n - i).ToArray());
                            if (!frame.IsValidPacked()) { i++; continue; }
                            lock (Frames) Frames.Add(buffer.Skip(i).Take(12 + frame.DataLen).ToArray());
                            i += 12 + frame.DataLen;
                            byte[] answer = Answer(frame.Data);
                            if (answer == null) continue;
                            byte[] bytes = BypassModel.GetSendPack(answer).ToByteArray();
                            write(master, bytes, bytes.Length);
                            for (int wait = 0; wait < 50 && port.BytesToRead == 0; wait++) Thread.Sleep(2);
                            received.Invoke(port, new[] { chars });
                        }
                }
                catch (InvalidOperationException) { }   // the port closed
                close(master);
            }

            byte[] Answer(byte[] d)
            {
                switch (d[0] << 8 | d[1])
                {
                    case 0x4D57:
                        int step = d[5] << 8 | d[6];
                        Position += d[3] == 0x04 ? step : d[3] == 0x02 ? -step : d[3] == 0x01 ? -Position : 0;
                        goto case 0x4D52;
                    case 0x4D52: return new byte[] { 0x4D, 0x52, 0, (byte)(Position >> 8), (byte)Position };
                    case 0x4452: return new byte[] { 0x44, 0x53, 1, 3, (byte)Setup, 10, 200, 100, 1, 0 };
                    case 0x4457: Setup = d[2]; break;
                    case 0x7752: return new byte[] { 0x77, 0x53, 0, Zones[0], Zones[1], Zones[2], Zones[3], (byte)Diffuse };
                    case 0x7757: if (d[2] == 0x41) Zones = d.Skip(4).ToArray(); else Diffuse = d[4]; break;
                    case 0x8452: return new byte[] { 0x84, 0x53, 0, NearOn, 0, 0, 0, (byte)Near };
                    case 0x8457: if (d[2] == 0x41) NearOn = d[4]; else Near = d[4]; break;
                }
                return null;
            }

            public void Dispose() => port.Close();
        }

        /// <summary>
        /// Behind the check with the camera's MCU standing in on its serial port: the auto-focus and
        /// lighting buttons joined and shown as Shown's lines past the check join and show them for an
        /// MCU that gives its version and its lighting (MainForm_Shown.cs: under Mono those lines' first
        /// read of the port, ReadExisting, waits for input that is not there, where Windows' returns at once).
        /// </summary>
        static void BehindTheCheckWithMcu(string name, Action<MainForm, Mcu> job) => BehindTheCheck(name, (form, cam) =>
        {
            using (var mcu = new Mcu(cam.comport))
            {
                foreach (string button in new[] { "btAutoFocus", "btLighting" })
                {
                    var b = (Control)Member(form, button);
                    b.Click += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, button + "_Click");
                    b.Visible = true;
                }
                job(form, mcu);
            }
        });

        // The album names an item by its file's name (with the part of the folder Mono's Path does not
        // split off, where the settings name the folder with backslashes).
        static bool Listed(MainForm form, string file) =>
            form.lvDoc.Items.Cast<ListViewItem>().Any(i => i.Text.Replace('\\', '/').EndsWith(Path.GetFileName(file.Replace('\\', '/'))));

        // A window of one colour at a place of the screen, above the program's.
        static Form Marker(Color color)
        {
            var marker = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(40, 40, 80, 60), BackColor = color, TopMost = true, ShowInTaskbar = false };
            marker.Show();
            Wait(300);
            return marker;
        }

        // The pictures of a video file whose frames are JPEG pictures, in order (each from its start
        // marker FF D8 FF to its end marker FF D9).
        static List<Bitmap> JpegFrames(byte[] video)
        {
            var frames = new List<Bitmap>();
            for (int i = 0; i + 3 < video.Length; i++)
            {
                if (video[i] != 0xFF || video[i + 1] != 0xD8 || video[i + 2] != 0xFF) continue;
                int end = i + 2;
                while (end + 1 < video.Length && !(video[end] == 0xFF && video[end + 1] == 0xD9)) end++;
                frames.Add(new Bitmap(new MemoryStream(video, i, end + 2 - i)));
                i = end + 1;
            }
            return frames;
        }

        // The one video file of the extension in the video folder, which the album lists: its bytes
        // (the container's mark at offset at) and its JPEG frames.
        static List<Bitmap> RecordedVideo(MainForm form, string extension, int at, string mark, out byte[] video)
        {
            string file = Directory.GetFiles(form.frame.VideoSavePath, "*" + extension).Single();
            Assert.True(Listed(form, file));
            video = File.ReadAllBytes(file);
            Assert.Equal(mark, System.Text.Encoding.ASCII.GetString(video, at, 4));
            return JpegFrames(video);
        }

        // Answers the next file dialog with file: the name typed in and its Open or Save button pressed;
        // or the next message box with its button of that text.
        static IDisposable Answer(string file)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    ComboBox name = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                    Button button = f.Controls.OfType<Button>().FirstOrDefault(b => name != null ? b.Text == "Open" || b.Text == "Save" : b.Text == file);
                    if (button == null) continue;
                    if (name != null) name.Text = file;
                    else Reach.Able(button);
                    button.PerformClick();
                    return;
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// The snapshot button writes a JPEG of the stand-in's picture (white bar, then yellow) into
        /// the picture folder, and the album lists it.
        /// </summary>
        [Fact]
        public void StartOpensTheCamera_AndTheSnapshotButtonSavesItsPictureIntoTheAlbum()
        {
            BehindTheCheck("CameraJobTest", (form, cam) =>
            {
                ClickReached(Member(form, "btSnapshot"));
                string[] pictures = Directory.GetFiles(form.frame.PictureSavePath, "*.jpg");
                Assert.Single(pictures);
                using (Bitmap bmp = new Bitmap(pictures[0]))
                {
                    Color left = bmp.GetPixel(bmp.Width / 16, bmp.Height / 4), second = bmp.GetPixel(bmp.Width * 3 / 16, bmp.Height / 4);
                    Assert.True(left.R > 200 && left.G > 200 && left.B > 200, left.ToString());
                    Assert.True(second.R > 200 && second.G > 200 && second.B < 60, second.ToString());
                }
                Assert.True(Listed(form, pictures[0]));
            });
        }

        /// <summary>
        /// The settings' picture format, its TIFF choice (the list's last), confirmed: the snapshot
        /// button writes a TIFF.
        /// </summary>
        [Fact]
        public void PictureFormatTiff_MakesTheSnapshotATiff()
        {
            try
            {
                BehindTheCheck("CameraJobTiff", (form, cam) =>
                {
                    // In the settings dialog (modal), from a timer inside its loop.
                    var pick = new System.Windows.Forms.Timer { Interval = 100 };
                    pick.Tick += (s, e) =>
                    {
                        AdtSettingForm settings = Application.OpenForms.OfType<AdtSettingForm>().FirstOrDefault(f => f.Visible);
                        if (settings == null) return;
                        pick.Stop();
                        settings.cbSanpShotFromat.SelectedIndex = settings.cbSanpShotFromat.Items.Count - 1;
                        settings.ScrollControlIntoView(settings.btAdSetOK);
                        settings.btAdSetOK.PerformClick();
                        settings.Close();
                    };
                    pick.Start();
                    ClickReached(form.btSetting);
                    ClickReached(Member(form, "btSnapshot"));
                    string picture = Directory.GetFiles(form.frame.PictureSavePath).Single();
                    Assert.Equal(new byte[] { 0x49, 0x49, 0x2A, 0 }, File.ReadAllBytes(picture).Take(4));
                });
            }
            finally
            {
                AppSetZentatoId.Variables.SanpShotFormat = ".jpg";
            }
        }

        /// <summary>
        /// The continuous-snapshot button opens its dialog; its Start (period 1 s typed in) saves a
        /// picture of the stand-in's picture each period until Quit.
        /// </summary>
        [Fact]
        public void ContinueSnapStart_SavesAPictureEachPeriod()
        {
            BehindTheCheck("CameraContinueSnapTest", (form, cam) =>
            {
                Exception failed = null;
                // Runs inside the dialog's modal loop.
                form.BeginInvoke(new MethodInvoker(() =>
                {
                    var csf = (ContinueSnapForm)Member(form, "csf");
                    failed = Record.Exception(() =>
                    {
                        csf.txtPeriod.Text = "1";
                        // The button shows its whole icon (a button of no size can't be hit).
                        Assert.Equal(csf.btContinueSnapStart.ImageDefault.Size, csf.btContinueSnapStart.Size);
                        Click(csf.btContinueSnapStart);
                        for (int i = 0; i < 100 && Directory.GetFiles(form.frame.PictureSavePath, "*.jpg").Length < 2; i++)
                            Wait(50);
                        Click(csf.btContinueSnapQuit);
                    });
                    csf.Close();
                }));
                PerformClick(Member(form, "btContinueSnap"));
                if (failed != null)
                    ExceptionDispatchInfo.Capture(failed).Throw();
                string[] pictures = Directory.GetFiles(form.frame.PictureSavePath, "*.jpg");
                Assert.Equal(2, pictures.Length);
                using (Bitmap bmp = new Bitmap(pictures[1]))
                {
                    Color second = bmp.GetPixel(bmp.Width * 3 / 16, bmp.Height / 4);
                    Assert.True(second.R > 200 && second.G > 200 && second.B < 60, second.ToString());
                }
            });
        }

        /// <summary>
        /// The record button starts the camera's recording and, clicked again, stops it: an MJPEG
        /// AVI of the stand-in's frames lands in the video folder and the album lists it.
        /// </summary>
        [Fact]
        public void RecordButton_RecordsTheCameraIntoAnAviTheAlbumLists()
        {
            BehindTheCheck("CameraRecordTest", (form, cam) =>
            {
                ClickReached(Member(form, "btRecord"));
                Wait(1500);
                ClickReached(Member(form, "btRecord"));
                List<Bitmap> frames = RecordedVideo(form, ".avi", 8, "AVI ", out byte[] avi);
                Assert.True(frames.Count >= 10, frames.Count + " frames");
                Assert.Equal(frames.Count, BitConverter.ToInt32(avi, 48));
                Color left = frames[0].GetPixel(frames[0].Width / 16, frames[0].Height / 4);
                Assert.True(left.R > 200 && left.G > 200 && left.B > 200, left.ToString());
            });
        }

        /// <summary>
        /// The record-screen button records the screen into an MP4 of JPEG frames, moved into the
        /// video folder and listed: a window that is red when the recording starts and blue before
        /// it stops is red in the first frame and blue in the last.
        /// </summary>
        [Fact]
        public void RecordScreenButton_RecordsTheScreenIntoAnMp4TheAlbumLists()
        {
            BehindTheCheck("CameraRecordScreenTest", (form, cam) =>
            {
                using (Form marker = Marker(Color.Red))
                {
                    // Disabled by the designer; only the album's loading past the closed serial check enables it
                    // (MainForm.WndProc.cs, message 24576): its OnClick as is.
                    Call(Member(form, "btRecordScreen"), "OnClick", EventArgs.Empty);
                    Wait(1000);
                    marker.BackColor = Color.Blue;
                    Wait(1000);
                    Call(Member(form, "btRecordScreen"), "OnClick", EventArgs.Empty);
                }
                List<Bitmap> frames = RecordedVideo(form, ".mp4", 4, "ftyp", out _);
                Assert.True(frames.Count >= 3, frames.Count + " frames");
                Assert.Equal(Screen.PrimaryScreen.Bounds.Size, frames[0].Size);
                Color first = frames[0].GetPixel(80, 70), last = frames.Last().GetPixel(80, 70);
                Assert.True(first.R > 200 && first.G < 60 && first.B < 60, first.ToString());
                Assert.True(last.B > 200 && last.R < 60 && last.G < 60, last.ToString());
            });
        }

        /// <summary>
        /// The screenshot button saves the whole screen into the picture folder (a green window
        /// shows green in it) and the album lists the picture.
        /// </summary>
        [Fact]
        public void PrintScreenButton_SavesTheScreenIntoThePictureFolder()
        {
            BehindTheCheck("CameraPrintScreenTest", (form, cam) =>
            {
                // Disabled by the designer; only the album's loading past the closed serial check enables it
                // (MainForm.WndProc.cs, message 24576): its OnClick as is.
                using (Marker(Color.Lime))
                    Call(Member(form, "btPrintScreen"), "OnClick", EventArgs.Empty);
                string[] pictures = Directory.GetFiles(form.frame.PictureSavePath, "*" + AppSetZentatoId.Variables.ScreenShotFormat);
                Assert.Single(pictures);
                using (Bitmap shot = new Bitmap(pictures[0]))
                {
                    Assert.Equal(Screen.PrimaryScreen.Bounds.Size, shot.Size);
                    Color c = shot.GetPixel(80, 70);
                    Assert.True(c.G > 200 && c.R < 60 && c.B < 60, c.ToString());
                }
                Assert.True(Listed(form, pictures[0]));
            });
        }

        /// <summary>
        /// Choosing another preview resolution restarts the camera at it: the next snapshot has the
        /// size chosen; meanwhile the video window is covered by its own pixels copied from the screen.
        /// </summary>
        [Fact]
        public void ResolutionChoice_RestartsTheCameraAtTheChosenSize()
        {
            BehindTheCheck("CameraResolutionTest", (form, cam) =>
            {
                Assert.Equal("1920×1080", form.cbPreRes.SelectedItem);
                Size shown = form.wnds.VideoSourPlayerlist[0].ClientSize;
                form.cbPreRes.SelectedItem = "1280×720";
                Assert.Equal("1280×720", cam.PreviewRes);
                Assert.Equal(shown, ((PictureBox)Member(form, "H264Picbox")).Image.Size);
                ClickReached(Member(form, "btSnapshot"));
                string[] pictures = Directory.GetFiles(form.frame.PictureSavePath, "*.jpg");
                using (Bitmap bmp = new Bitmap(pictures.Single()))
                    Assert.Equal(new Size(1280, 720), bmp.Size);
            });
        }

        /// <summary>
        /// Drawing on the live video, with the drawing layer that Shown lays over the video windows at its end
        /// (IPCam_MultipleScreen_KoInit): the draw tab shows the draw tools, whose pencil (its MouseDown handler,
        /// which Shown joins past the check) draws on that layer; a drag over the picture's white bar leaves a
        /// red line there, which the snapshot holds.
        /// </summary>
        [Fact]
        public void DrawTabPencil_DrawsOnTheLiveVideo_AndTheSnapshotHoldsIt()
        {
            BehindTheCheck("CameraDrawTest", (form, cam) =>
            {
                Call(form, "IPCam_MultipleScreen_KoInit");
                Click(form.btDianPingDraw);
                Reach.Able(form.btPencil);
                Call(form, "DocfulldrawTool2BtPencil_Click", form.btPencil, null);
                // The white bar: the first eighth of the picture, fitted into the window and centred.
                Control player = form.wnds.VideoSourPlayerlist[0];
                float scale = Math.Min(player.Width / 1920f, player.Height / 1080f);
                int left = (int)(player.Width - 1920 * scale) / 2, y = player.Height / 3;
                Reach.Able(player);
                Call(player, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, left + 5, y, 0));
                Call(player, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, left + 45, y, 0));
                Call(player, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, left + 45, y, 0));
                PerformClick(Member(form, "btSnapshot"));
                using (Bitmap shot = new Bitmap(Directory.GetFiles(form.frame.PictureSavePath, "*.jpg").Single()))
                    Assert.Contains(Enumerable.Range(0, shot.Height * shot.Width / 8).Select(i => shot.GetPixel(i % (shot.Width / 8), i / (shot.Width / 8))),
                        c => c.R > 200 && c.G < 80 && c.B < 80);
            });
        }

        /// <summary>
        /// The picture page's export saves the camera's parameters to a file and its import writes
        /// them back onto the camera: a contrast changed after the export is the exported one again
        /// (the slider spans the camera's range of it).
        /// </summary>
        [Fact]
        public void VideoParameterPage_ImportRestoresWhatTheExportSaved()
        {
            BehindTheCheck("CameraParameterTest", (form, cam) =>
            {
                string file = Path.Combine(AppSetZentatoId.Variables.SettingIniFilePath, "camera.dat");
                PerformClick(Member(form, "btVideoSetting"));
                var contrast = form.videoParam.TeContrast;
                Assert.Equal(new[] { 0, 95 }, new[] { contrast.Min, contrast.Max });
                int exported = contrast.Value;
                // The export and import buttons lie below the window's edge until the page is scrolled down.
                form.videoParam.fpnVideoParam.ScrollControlIntoView(form.videoParam.btOutPutPam);
                using (Answer(file))
                    PerformClick(form.videoParam.btOutPutPam);
                Assert.Contains("TeContrast=" + exported, File.ReadAllText(file));
                cam.Contrast.Val = exported + 40;
                using (Answer(file))
                    PerformClick(form.videoParam.btInputParm);
                Assert.Equal(exported, cam.Contrast.Val);
                Assert.Equal(exported, contrast.Value);
            });
        }

        /// <summary>
        /// The picture page spans the camera's gain and exposure steps, and its defaults button,
        /// confirmed, puts the camera's defaults back on the camera and the sliders (the stand-in's
        /// contrast 32, saturation 56 and gamma 100, read through its register channel).
        /// </summary>
        [Fact]
        public void VideoParameterPage_DefaultsButtonRestoresTheCamerasDefaults()
        {
            BehindTheCheck("CameraDefaultsTest", (form, cam) =>
            {
                PerformClick(Member(form, "btVideoSetting"));
                var page = form.videoParam;
                Assert.Equal(new[] { 0, 14, 1, 255 }, new[] { page.TeUVCGain.Min, page.TeUVCGain.Max, page.TeExposure.Min, page.TeExposure.Max });
                cam.Contrast.Val = 80;
                cam.Saturation.Val = 90;
                cam.Gamma.Val = 250;
                page.fpnVideoParam.ScrollControlIntoView(page.btDefaultVideoParma);
                using (Answer("Yes"))
                    PerformClick(page.btDefaultVideoParma);
                Assert.Equal(new[] { 32, 56, 100 }, new[] { cam.Contrast.Val, cam.Saturation.Val, cam.Gamma.Val });
                Assert.Equal(new[] { 32, 56, 100 }, new[] { page.TeContrast.Value, page.TeSaturation.Value, page.TeGamma.Value });
            });
        }

        /// <summary>
        /// With two cameras attached, the camera list button's list offers both; choosing the second one
        /// closes the first and opens the second (which then stops at the serial check too).
        /// </summary>
        [Fact]
        public void CameraList_ChoosingTheSecondCameraOpensIt()
        {
            BehindTheCheck("CameraListTest", (form, first) =>
            {
                // The camera list button shows the list (btSelectIPcam, which builds the same, shows only with the
                // twin cameras or a network camera).
                Click(form.btCameraList);
                var list = (ContextMenuStrip)Member(form, "selectCameraListMenuStrip");
                ToolStripItem second = list.Items["cam1"];
                Assert.Equal("USB Camera 2", second.Text);
                second.PerformClick();
                oUvc chosen = (oUvc)Member(form, "selectedCam");
                Assert.Equal(new IntPtr(2), chosen.DevPtr);
                Assert.Equal(OpenStatus.Open, chosen.OpenStatus);
                Assert.Equal(OpenStatus.Close, first.OpenStatus);
            }, "2");
        }

        /// <summary>
        /// The auto-focus button opens the auto-focus panel; its "+" steps the focus motor up by the
        /// panel's step (90) in one frame to the camera's MCU, whose motor moves there.
        /// </summary>
        [Fact]
        public void AutoFocusPlus_StepsTheMcusFocusMotor()
        {
            BehindTheCheckWithMcu("CameraAutoFocusTest", (form, mcu) =>
            {
                ClickReached(Member(form, "btAutoFocus"));
                var panel = (AutoFocusForm)Member(form, "AutoFocusForm");
                Reach.Able(panel.btFocusUp);
                panel.btFocusUp.PerformClick();
                for (int i = 0; i < 100 && mcu.Position != 90; i++)
                    Wait(50);
                Assert.Equal(90, mcu.Position);
                // "HLBYPASS", length 7, CRC-16/ARC 0x27B0, then 'M' 'W' 0, up by step, speed 50, step 90
                Assert.Equal(new byte[] { 0x48, 0x4C, 0x42, 0x59, 0x50, 0x41, 0x53, 0x53, 0x07, 0x00, 0xB0, 0x27, 0x4D, 0x57, 0x00, 0x04, 0x32, 0x00, 0x5A }, mcu.Frames.Last());
            });
        }

        /// <summary>
        /// The lighting button opens the lighting panel, which shows what the camera's MCU reads out (its
        /// setups and brightness range, the zones and brightness of the diffuse light); a click on the
        /// diffuse brightness beside its thumb raises it by a step, and a click on the bottom zone (the
        /// fourth in the zones' row) turns it on, which the MCU's light takes.
        /// </summary>
        [Fact]
        public void LightingPanel_ShowsTheMcusLights_AndSetsTheBrightnessClicked()
        {
            BehindTheCheckWithMcu("CameraLightingTest", (form, mcu) =>
            {
                ClickReached(Member(form, "btLighting"));
                var panel = (LightingForm)Member(form, "LightingForm");
                for (int i = 0; i < 100 && panel.tbDiffuse.Value != 120; i++)
                    Wait(50);
                Assert.Equal(new[] { 10, 200, 120 }, new[] { panel.tbDiffuse.Minimum, panel.tbDiffuse.Maximum, panel.tbDiffuse.Value });
                Assert.Equal(new[] { "1", "2", "3" }, panel.cbConfig.Items.Cast<string>());
                Assert.Equal(1, panel.cbConfig.SelectedIndex);
                Assert.Equal(new[] { true, false, true, false }, new[] { panel.ckLeft.Checked, panel.ckTop.Checked, panel.ckRight.Checked, panel.ckBottom.Checked });
                Reach.Able(panel.tbDiffuse);
                // Mono's track bar takes a click within its track (ThumbArea), right of the thumb.
                Rectangle track = (Rectangle)Member(panel.tbDiffuse, "ThumbArea");
                var right = new MouseEventArgs(MouseButtons.Left, 1, track.Right - 4, track.Y + track.Height / 2, 0);
                Call(panel.tbDiffuse, "OnMouseDown", right);
                Call(panel.tbDiffuse, "OnMouseUp", right);
                Reach.Able(panel.ckBottom);
                Click(panel.ckBottom);
                for (int i = 0; i < 100 && mcu.Zones[3] == 0; i++)
                    Wait(50);
                Assert.Equal(120 + panel.tbDiffuse.LargeChange, mcu.Diffuse);
                Assert.Equal(new byte[] { 1, 0, 1, 1 }, mcu.Zones);
            });
        }

        /// <summary>
        /// A read of the MCU's diffuse light is answered with its zones and brightness even when a brightness
        /// write goes out while the read waits (a write expects no answer), and the write is taken.
        /// </summary>
        [Fact]
        public void McuLightRead_IsAnsweredWhileABrightnessWriteGoesOut()
        {
            BehindTheCheckWithMcu("CameraMcuReadTest", (form, mcu) =>
            {
                var controller = new MCUController((oUvc)Member(form, "selectedCam"));
                Task<DiffuseLight> read;
                // The MCU answers the read once the write has gone out too (it logs a frame before it answers it).
                lock (mcu.Frames)
                {
                    read = controller.GetDiffuseLightStatus();
                    controller.SetDiffuseLightBrightness(130);
                }
                // The read's await goes on on this thread: waited for with its messages run.
                for (int i = 0; i < 60 && !read.IsCompleted; i++)
                    Wait(50);
                Assert.True(read.IsCompleted, "the read is not answered");
                DiffuseLight light = Assert.IsType<DiffuseLight>(read.Result);
                Assert.Equal(new[] { true, false, true, false }, new[] { light.LeftSwitch, light.TopSwitch, light.RightSwitch, light.BottomSwitch });
                Assert.Equal(130, mcu.Diffuse);
            });
        }

        /// <summary>
        /// The clip button (with no camera attached, so Shown runs to its end) over a picture of the
        /// album opened in the canvas: the picker lies over the picture shown, and OK after a drag
        /// (down and right, or up and left) saves the dragged part (of the picture's red left strip)
        /// as a new picture of the dragged size.
        /// </summary>
        [Theory]
        [InlineData(2, 2, 12, 10)]
        [InlineData(12, 10, 2, 2)]
        public void ClipButton_SavesTheDraggedPartOfTheOpenedPicture(int fromX, int fromY, int toX, int toY)
        {
            Start("CameraClipTest", "0", form =>
            {
                string picture = form.frame.PictureSavePath + "\\sample.jpg";
                using (var bmp = new Bitmap(320, 240))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.Blue);
                        g.FillRectangle(Brushes.Red, 0, 0, 16, 240);
                    }
                    bmp.Save(picture, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                // The album lists the new picture of its folder; it opens in the document tab.
                for (int i = 0; i < 50 && !form.lvDoc.Items.Cast<ListViewItem>().Any(item => item.Text == "sample.jpg"); i++)
                    Wait(100);
                form.TabBarSelectedIndex = (int)AppMode.Doc;
                form.lvDoc.Items.Cast<ListViewItem>().Single(i => i.Text == "sample.jpg").Selected = true;
                Reach.Able(form.lvDoc);
                Call(form, "lvDoc_MouseDoubleClick", form.lvDoc, null);
                int zoom = form.wnds.KoWindows[0].KoCanvasZoom(0);
                ClickReached(Member(form, "btqeiqi"));
                Clip picker = Application.OpenForms.OfType<Clip>().Single();
                Assert.Equal(new Size(320 * zoom / 100, 240 * zoom / 100), picker.Size);
                Reach.Able(picker);
                Call(picker, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, fromX, fromY, 0));
                Call(picker, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, toX, toY, 0));
                picker.tbtnOK.PerformClick();
                string clip = Directory.GetFiles(form.frame.PictureSavePath, "*.jpg").Single(f => !f.EndsWith("sample.jpg"));
                using (Bitmap bmp = new Bitmap(clip))
                {
                    Assert.Equal(new Size(10, 8), bmp.Size);
                    Color c = bmp.GetPixel(5, 4);
                    Assert.True(c.R > 200 && c.G < 60 && c.B < 60, c.ToString());
                }
            });
        }
    }
}
