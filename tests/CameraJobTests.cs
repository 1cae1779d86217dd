using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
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
        /// camera list's choice starts it behind its check (MainFormevente0.cs: the window hidden
        /// while the preview starts and shown again, which enables the camera's toolbar), the
        /// camera's settings and picture page; then it runs the job.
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
            job(form, cam);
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
                    // (MainForm.92.cs, message 24576): its OnClick as is.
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
                // (MainForm.92.cs, message 24576): its OnClick as is.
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
        /// The clip button (with no camera attached, so Shown runs to its end) over a picture of the
        /// album opened in the canvas: the picker lies over the picture shown, and OK after a drag
        /// saves the dragged part (of the picture's red half) as a new picture of the dragged size.
        /// </summary>
        [Fact]
        public void ClipButton_SavesTheDraggedPartOfTheOpenedPicture()
        {
            Start("CameraClipTest", "0", form =>
            {
                string picture = form.frame.PictureSavePath + "\\sample.jpg";
                using (var bmp = new Bitmap(320, 240))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.Blue);
                        g.FillRectangle(Brushes.Red, 0, 0, 160, 240);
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
                Call(picker, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                Call(picker, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 12, 10, 0));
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
