using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Veltetec.oComponent;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// The view jobs of the main window: split screens, fit modes, zoom, rotation, the
    /// multi-channel merge and the start of the focus-stacking tool, each from the program's start.
    /// </summary>
    public class ViewJobTests
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;

        static FieldInfo Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                if (t.GetField(name, All) != null) return t.GetField(name, All);
            throw new MissingFieldException(name);
        }

        static object Member(object o, string name) => Field(o, name).GetValue(o);

        static void Call(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, All);
                if (m != null) { m.Invoke(target, args); return; }
            }
            throw new MissingMethodException(method);
        }

        // A click on a button that a real mouse click could reach: its OnClick, as a mouse click raises it.
        static void Click(Control button)
        {
            Reach.Able(button);
            Call(button, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Runs the program's start (no camera attached unless <paramref name="camera"/>) and then
        /// the job, inside the message loop once Shown has returned; the window is closed after it.
        /// </summary>
        static void Start(string name, bool camera, Action<MainForm, string> job)
        {
            string root = TestSettings.Use(name);
            bool sound = AppSetZentatoId.Variables.IsSanpShotAudio;
            AppSetZentatoId.Variables.IsSanpShotAudio = false;
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", camera ? null : "0");
            MainForm form = new MainForm();
            Application.AddMessageFilter(form);
            Exception failure = null;
            form.Shown += (s, e) => form.BeginInvoke(new MethodInvoker(() =>
            {
                try { job(form, root); }
                catch (Exception ex) { failure = ex; }
                form.Close();
            }));
            Application.Run(form);
            Application.RemoveMessageFilter(form);
            // The camera left open is closed, as the end of the program's process leaves it.
            (Member(form, "selectedCam") as Veltetec.oDShow.oUvc)?.Dispose();
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", null);
            AppSetZentatoId.Variables.IsSanpShotAudio = sound;
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        static Panel VideoPanel(MainForm form) => ((SplitContainer)Member(form, "tabVideoPage")).Panel2;

        /// <summary>
        /// The split button opens its menu of layouts; four screens show four canvases, each a
        /// quarter of the video panel, two screens two, and one screen brings the single canvas
        /// back over the whole panel.
        /// </summary>
        [Fact]
        public void SplitButtonMenu_SplitsIntoFourAndTwo_AndOneScreenComesBack()
        {
            int[] shown = new int[3];
            bool menu = false;
            Rectangle quarter = Rectangle.Empty, whole = Rectangle.Empty;
            Size panel = Size.Empty;
            Start("ViewSplit", false, (form, root) =>
            {
                Click(form.btSpit9Screen);
                menu = form.mn9split.Visible;
                form.mn4Screen.PerformClick();
                shown[0] = form.wnds.KoWindows.Count(k => k.Visible);
                quarter = form.wnds.KoWindows[3].Bounds;
                Click(form.btSpit9Screen);
                form.mn2Screen.PerformClick();
                shown[1] = form.wnds.KoWindows.Count(k => k.Visible);
                Click(form.btSpit9Screen);
                form.mn1Screen.PerformClick();
                shown[2] = form.wnds.KoWindows.Count(k => k.Visible);
                whole = form.wnds.KoWindows[0].Bounds;
                panel = VideoPanel(form).ClientSize;
            });

            Assert.True(menu);
            Assert.Equal(new[] { 4, 2, 1 }, shown);
            Assert.Equal(new Rectangle(panel.Width / 2, panel.Height / 2, panel.Width / 2, panel.Height / 2), quarter);
            Assert.Equal(new Rectangle(Point.Empty, panel), whole);
        }

        /// <summary>
        /// On a canvas (a new page, then a 640x480 picture from the album): the fit buttons of the
        /// lower toolbar and the right-click menu show the picture at 100 % or fitted into the
        /// canvas; each click of the rotate button turns it 90° further, from 180° on to -90°.
        /// </summary>
        [Fact]
        public void FitAndRotateOnACanvas()
        {
            int actual = 0, fit = 0, menuActual = 0, menuFit = 0, expectedFit = 0;
            bool menu = false;
            var angles = new System.Collections.Generic.List<int>();
            int slider = 0, stored = 0;
            Start("ViewFit", false, (form, root) =>
            {
                using (var bmp = new Bitmap(640, 480))
                    bmp.Save(Path.Combine(form.frame.PictureSavePath, "sample.jpg"), ImageFormat.Jpeg);
                form.lvDoc.Items.Add("sample.jpg");
                form.DoctoolEdit.SelectedIndex = 0;
                form.lvDoc.Items[0].Selected = true;
                Reach.Able(form.lvDoc);
                Call(form, "lvDoc_MouseDoubleClick", form.lvDoc, null);
                var canvas = form.pnDoc1;
                expectedFit = (int)(100 * Math.Min(canvas.ClientSize.Width / 640f, canvas.ClientSize.Height / 480f));

                // The lower toolbar's buttons: the first commit never puts the toolbar on the window (README), so
                // their OnClick as is.
                Call(form.DoctheLowerToolbar.ChangeScreen.Bt0, "OnClick", EventArgs.Empty);
                actual = canvas.KoCanvasZoom(0);
                Call(form.DoctheLowerToolbar.ChangeScreen.Bt2, "OnClick", EventArgs.Empty);
                fit = canvas.KoCanvasZoom(0);

                Panel panel = VideoPanel(form);
                Cursor.Position = panel.PointToScreen(new Point(panel.Width / 2, panel.Height / 2));
                Reach.Able(canvas);
                Message down = Message.Create(canvas.Handle, 0x0204, IntPtr.Zero, IntPtr.Zero);
                form.PreFilterMessage(ref down);
                menu = form.mn1ScreenRight.Visible;
                form.mnRight1ScreenScreenActual.PerformClick();
                menuActual = canvas.KoCanvasZoom(0);
                form.mnRight1ScreenFitSizeScale.PerformClick();
                menuFit = canvas.KoCanvasZoom(0);

                canvas.OnCanvasBeginRotate += (s, e) => angles.Add(e.nToAngle);
                Control clockwise = form.DoctheLowerToolbar.Flip.Controls[1];
                for (int i = 0; i < 3; i++)
                    Call(clockwise, "OnClick", EventArgs.Empty);
                slider = form.DoctheLowerToolbar.TeRotate.Value;
                stored = form.frame.rotateDegree[1];
            });

            Assert.Equal(100, actual);
            Assert.Equal(expectedFit, fit);
            Assert.True(menu);
            Assert.Equal(100, menuActual);
            Assert.Equal(expectedFit, menuFit);
            Assert.Equal(new[] { 90, 180, -90 }, angles);
            Assert.Equal(-90, slider);
            Assert.Equal(-90, stored);
        }

        /// <summary>
        /// The live window, from behind the closed serial check (the test does what Shown's next
        /// lines do: preview into the first window, the picture size from the preview resolution,
        /// the zoom slider joined): the zoom slider at 150 % and 50 % sizes the player to 1.5 and
        /// 0.5 times the 1920x1080 picture; the rotate button turns the player on its side and
        /// takes the black cover away again.
        /// </summary>
        [Fact]
        public void LiveWindow_ZoomSizesThePlayer_AndRotateTurnsIt()
        {
            Size at150 = Size.Empty, at50 = Size.Empty, turned = Size.Empty;
            bool cover = true;
            Start("ViewZoom", true, (form, root) =>
            {
                var cam = (Veltetec.oDShow.oUvc)Member(form, "selectedCam");
                var player = form.wnds.VideoSourPlayerlist[0];
                cam.MultiThreadPreview = true;
                cam.VideoStatus = VideoStatus.Previewing;
                cam.HwndParent = player.Handle;
                player.BringToFront();
                string[] size = cam.PreviewRes.Split('×');
                Field(form, "ddMainWidth").SetValue(form, int.Parse(size[0]));
                Field(form, "ddMainHeight").SetValue(form, int.Parse(size[1]));
                var zoom = form.DoctheLowerToolbar.Tezoom;
                var handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, typeof(MainForm).GetMethod("DocTezoom_ValueChaned", All));
                zoom.TrackValueChaned -= handler;
                zoom.TrackValueChaned += handler;

                // The lower toolbar's slider and rotate button: the first commit never puts the toolbar on the
                // window (README), so they are used as is.
                zoom.Value = 150;
                Call(zoom.track, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                at150 = player.Size;
                zoom.Value = 50;
                Call(zoom.track, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                at50 = player.Size;

                Call(form.DoctheLowerToolbar.Flip.Controls[1], "OnClick", EventArgs.Empty);
                turned = player.Size;
                cover = ((Control)Member(form, "isBlack_peanl")).Visible;
            });

            Assert.Equal(new Size(2880, 1620), at150);
            Assert.Equal(new Size(960, 540), at50);
            Assert.True(turned.Height > turned.Width, turned.ToString());
            Assert.False(cover);
        }

        /// <summary>
        /// The live window's right-click menu, from behind the closed serial check (the picture size
        /// as Shown's next lines keep it): a right press over the video opens the menu and leaves the
        /// mouse free for it (the press, passed on after the menu's one-second wait had let its
        /// release through, kept the mouse in the player, so real clicks on the items went there);
        /// Actual size shows the 1920x1080 picture at its size, Fit to window fits it to the panel.
        /// </summary>
        [Fact]
        public void LiveWindow_RightClickMenu_LeavesTheMouseToItsItems_AndFitsThePlayer()
        {
            bool menu = false, held = true;
            Size actual = Size.Empty, fit = Size.Empty, panel = Size.Empty;
            Start("ViewFitLive", true, (form, root) =>
            {
                var cam = (Veltetec.oDShow.oUvc)Member(form, "selectedCam");
                var player = form.wnds.VideoSourPlayerlist[0];
                cam.MultiThreadPreview = true;
                cam.VideoStatus = VideoStatus.Previewing;
                cam.HwndParent = player.Handle;
                player.BringToFront();
                var info = (Array)Member(form, "videoInfo");
                object first = info.GetValue(0);
                first.GetType().GetField("avInfo", All).SetValue(first, new csPublish.HHSDK.HHAV_INFO { nVideoWidth = 1920, nVideoHeight = 1080 });
                info.SetValue(first, 0);

                panel = VideoPanel(form).ClientSize;
                Reach.Able(player);
                Cursor.Position = player.PointToScreen(new Point(player.Width / 2, player.Height / 2));
                // The press and its release as the message loop hands them on: the release waits behind the press.
                form.BeginInvoke(new MethodInvoker(() => Call(player, "WndProc", Message.Create(player.Handle, 0x0205, IntPtr.Zero, IntPtr.Zero))));
                Message down = Message.Create(player.Handle, 0x0204, (IntPtr)2, IntPtr.Zero);
                if (!form.PreFilterMessage(ref down))
                    Call(player, "WndProc", down);
                menu = form.mn1ScreenRight.Visible;
                held = player.Capture;
                form.mnRight1ScreenScreenActual.PerformClick();
                actual = player.Size;
                form.mnRight1ScreenFitSizeScale.PerformClick();
                fit = player.Size;
            });

            Assert.True(menu);
            Assert.False(held);
            Assert.Equal(new Size(1920, 1080), actual);
            Assert.Equal(new Size(panel.Height * 1920 / 1080, panel.Height), fit);
        }

        /// <summary>
        /// The multi-channel button: two grey pictures (200 and 100) opened through the dialog's
        /// open button, put on the first two channels (tinted red and green), merge half and half;
        /// OK saves the merge into the picture folder: red 100, green 50, blue 0.
        /// </summary>
        [Fact]
        public void MultiChannel_MergesTwoTintedChannels_AndOkSavesTheMerge()
        {
            string saved = null;
            Start("ViewMulti", false, (form, root) =>
            {
                string folder = form.frame.PictureSavePath;
                Directory.CreateDirectory(folder);
                string[] pictures = { Path.Combine(root, "a.png"), Path.Combine(root, "b.png") };
                int[] grey = { 200, 100 };
                for (int i = 0; i < 2; i++)
                    using (var bmp = new Bitmap(64, 48))
                    {
                        using (var g = Graphics.FromImage(bmp)) g.Clear(Color.FromArgb(grey[i], grey[i], grey[i]));
                        bmp.Save(pictures[i], ImageFormat.Png);
                    }
                string[] before = Directory.GetFiles(folder);
                int step = 0, ticks = 0;
                // What a real click could not reach, noted inside the dialog's loop and thrown once it has ended.
                Exception unreachable = null;
                Action<Control> check = c => unreachable = unreachable ?? Record.Exception(() => Reach.Able(c));
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    MultiChannelForm dialog = form.MultiChannelform;
                    if (dialog == null || !dialog.Visible) return;
                    // The open dialog: the form with an Open button.
                    Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && Descendants(f).OfType<Button>().Any(b => b.Text == "Open"));
                    if (++ticks > 200) { timer.Stop(); if (open != null) open.Close(); dialog.Close(); }
                    else if (step == 0 || step == 2)
                    {
                        step++;
                        check(dialog.btOpenImage);
                        dialog.BeginInvoke(new MethodInvoker(() => Call(dialog.btOpenImage, "OnClick", EventArgs.Empty)));
                    }
                    else if ((step == 1 || step == 3) && open != null)
                    {
                        Descendants(open).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = pictures[step / 2];
                        step++;
                        Descendants(open).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                    }
                    else if (step == 4 && open == null && dialog.lvDoc.Items.Count == 2)
                    {
                        step++;
                        timer.Stop();
                        for (int row = 0; row < 2; row++)
                        {
                            var combo = (ComboBoxEx)((test.EXControlListViewSubItem)dialog.exListView1.Items[row].SubItems[2]).MyControl;
                            check(combo);
                            Call(combo, "OnDropDown", EventArgs.Empty);
                            combo.SelectedIndex = row;
                        }
                        check(dialog.btOK);
                        dialog.btOK.PerformClick();
                    }
                };
                timer.Start();
                Click(form.btMuliChannel);
                timer.Dispose();
                if (unreachable != null) throw unreachable;
                saved = Directory.GetFiles(folder).Except(before).SingleOrDefault();
            });

            Assert.NotNull(saved);
            using (var merged = new Bitmap(saved))
            {
                Color c = merged.GetPixel(merged.Width / 2, merged.Height / 2);
                Assert.True(Math.Abs(c.R - 100) <= 8 && Math.Abs(c.G - 50) <= 8 && c.B <= 8, c.ToString());
            }
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Descendants(c)) yield return d;
            }
        }

        /// <summary>
        /// The focus-stacking button, from behind the closed serial check: it hands the camera over
        /// in device.txt (name) and deviceNane.txt (resolution), writes the tool's settings into
        /// pinje_Configefile.ini, locks the window's camera controls and starts edof\oEdof.exe
        /// beside the program, here a probe of the test's own that notes the path it was started as;
        /// when it ends, the window opens the camera again and unlocks its controls.
        /// </summary>
        [Fact]
        public void EdofButton_WritesTheHandOverFiles_AndStartsTheToolBesideTheProgram()
        {
            string edof = Path.Combine(Application.StartupPath, "edof");
            string probe = Path.Combine(edof, "oEdof.exe");
            string started = null, device = null, resolution = null, product = null, mode = null, name = null;
            bool locked = false, reopened = false;
            bool hadEdof = Directory.Exists(edof);
            Directory.CreateDirectory(edof);
            try
            {
                WithSettingsFolder(app => Start("ViewEdof", true, (form, root) =>
                {
                    string note = Path.Combine(root, "started.txt");
                    File.WriteAllText(probe, "#!/bin/sh\necho \"$0\" > " + note + "\n");
                    System.Diagnostics.Process.Start("chmod", "+x " + probe).WaitForExit();
                    var cam = (Veltetec.oDShow.oUvc)Member(form, "selectedCam");
                    name = cam.DisplayName;
                    cam.MultiThreadPreview = true;
                    cam.VideoStatus = VideoStatus.Previewing;
                    cam.HwndParent = form.wnds.VideoSourPlayerlist[0].Handle;
                    string res = cam.PreviewRes;

                    Click(form.btautoqiaozhinsheng);
                    locked = !form.btDrag.Enabled && !form.btSpit9Screen.Enabled && form.btautoqiaozhinsheng.Selected;
                    // The tool's end posts the camera's reopen to the window (WM_OpenCamera: device.txt holds the
                    // camera's display name, its device path).
                    for (int i = 0; i < 200 && !reopened; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                        var again = Member(form, "selectedCam") as Veltetec.oDShow.oUvc;
                        reopened = again != null && again.OpenStatus == OpenStatus.Open && again.VideoStatus == VideoStatus.Previewing && form.btDrag.Enabled && form.btSpit9Screen.Enabled;
                    }
                    started = File.Exists(note) ? File.ReadAllText(note) : null;
                    device = File.ReadAllText(app + "device.txt");
                    resolution = File.ReadAllText(app + "deviceNane.txt") == res ? res : null;
                    string ini = Path.Combine(root, "setting", "app", "pinje_Configefile.ini");
                    product = oLang.oReadStringFromIni("pinje", "AppProductName", ini);
                    mode = oLang.oReadStringFromIni("pinje", "EDFOMode", ini);
                }));
            }
            finally
            {
                File.Delete(probe);
                if (!hadEdof) Directory.Delete(edof);
            }

            Assert.NotNull(started);
            Assert.Equal(Path.Combine(Application.StartupPath, "edof", "oEdof.exe"), Path.GetFullPath(started.Trim()));
            Assert.Equal(name, device);
            Assert.NotNull(resolution);
            Assert.Equal("Veltetec", product);
            Assert.Equal("1", mode);
            Assert.True(locked);
            Assert.True(reopened);
        }

        /// <summary>
        /// With no edof\oEdof.exe beside the program, the focus-stacking button takes the tool's exit
        /// path: the window opens the camera again and unlocks its controls.
        /// </summary>
        [Fact]
        public void EdofButton_WithTheToolMissing_OpensTheCameraAgainAndUnlocksTheWindow()
        {
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "edof", "oEdof.exe")));
            bool reopened = false;
            WithSettingsFolder(app => Start("ViewEdofMissing", true, (form, root) =>
            {
                Click(form.btautoqiaozhinsheng);
                for (int i = 0; i < 200 && !reopened; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                    var again = Member(form, "selectedCam") as Veltetec.oDShow.oUvc;
                    reopened = again != null && again.OpenStatus == OpenStatus.Open && form.btDrag.Enabled && form.btSpit9Screen.Enabled;
                }
            }));

            Assert.True(reopened);
        }

        /// <summary>
        /// Runs the job with the machine's settings folder, C:\Users\Public\Documents\setting\app (under
        /// stubs/winpath: WINDRIVE_ROOT, else the working folder), where the EDOF button writes its hand-over
        /// files; what the test makes of it goes again.
        /// </summary>
        static void WithSettingsFolder(Action<string> job)
        {
            string app = @"C:\Users\Public\Documents\setting\app\";
            string made = new[] { @"C:\", @"C:\Users", @"C:\Users\Public", @"C:\Users\Public\Documents", @"C:\Users\Public\Documents\setting", app }.FirstOrDefault(d => !Directory.Exists(d));
            Directory.CreateDirectory(app);
            try
            {
                job(app);
            }
            finally
            {
                if (made != null) Directory.Delete(made, true);
                else foreach (string f in new[] { "device.txt", "deviceNane.txt" }) File.Delete(app + f);
            }
        }
    }
}
