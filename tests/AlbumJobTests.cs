using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Veltetec.oDShow;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// The album and document jobs from the program's start: pictures in the picture folder, the
    /// album's refresh, then a click on the control of each job.
    /// </summary>
    public class AlbumJobTests
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        static readonly Color[] colors = { Color.Red, Color.Lime, Color.Blue };

        static object Member(object o, string name)
        {
            FieldInfo f = o.GetType().GetField(name, All);
            return f != null ? f.GetValue(o) : o.GetType().GetProperty(name, All).GetValue(o);
        }

        static void Call(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, All | BindingFlags.DeclaredOnly);
                if (m != null) { m.Invoke(target, args); return; }
            }
            throw new MissingMethodException(method);
        }

        /// <summary>A click (or the mouse event named) on a control that a real mouse click could reach.</summary>
        static void Click(Control control, string method = "OnClick", EventArgs e = null)
        {
            Reach.Able(control);
            Call(control, method, e ?? EventArgs.Empty);
        }

        /// <summary>
        /// Starts the program (no camera attached unless asked), lets Shown run and then runs the
        /// job on the window's thread; what the job throws is thrown here.
        /// </summary>
        static void Run(string name, bool camera, Action<MainForm> job)
        {
            TestSettings.Use("Album" + name);
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", camera ? null : "0");
            bool sound = AppSetZentatoId.Variables.IsSanpShotAudio;
            AppSetZentatoId.Variables.IsSanpShotAudio = false;
            Exception failure = null;
            MainForm form = new MainForm();
            Application.AddMessageFilter(form);
            form.Shown += (s, e) => form.BeginInvoke(new MethodInvoker(() =>
            {
                try { job(form); }
                catch (Exception ex) { failure = ex; }
                form.Close();
            }));
            Application.Run(form);
            Application.RemoveMessageFilter(form);
            AppSetZentatoId.Variables.IsSanpShotAudio = sound;
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", null);
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        /// <summary>
        /// Three 64x48 pictures (red, green, blue) in the picture folder, listed by the album's
        /// refresh once the start's loader is done; answers the list's names.
        /// </summary>
        static string[] Pictures(MainForm form)
        {
            Directory.CreateDirectory(form.frame.PictureSavePath);
            for (int i = 0; i < colors.Length; i++)
                using (var bmp = new Bitmap(64, 48))
                {
                    using (var g = Graphics.FromImage(bmp)) g.Clear(colors[i]);
                    bmp.Save(form.frame.PictureSavePath + "\\" + colors[i].Name + ".jpg", ImageFormat.Jpeg);
                }
            var loader = (Thread)Member(form, "oThread");
            while (loader != null && loader.IsAlive) { Application.DoEvents(); Thread.Sleep(10); }
            ListMenu(form, form.mnRightrefresh);
            return form.lvDoc.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>The list's right-click menu, and a click on one of its items.</summary>
        static void ListMenu(MainForm form, ToolStripItem item)
        {
            form.mnListViewRight.Show(form.lvDoc, 5, 5);
            item.PerformClick();
            form.mnListViewRight.Close();
        }

        /// <summary>A double click on the list's item of that name.</summary>
        static void Open(MainForm form, string name)
        {
            form.lvDoc.SelectedItems.Clear();
            form.lvDoc.FindItemWithText(name).Selected = true;
            Click(form.lvDoc, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
        }

        /// <summary>The colour of the picture the first canvas shows, as drawn on screen.</summary>
        static Color Shown(MainForm form)
        {
            using (var bmp = new Bitmap(form.pnDoc1.Width, form.pnDoc1.Height))
            {
                form.pnDoc1.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                return bmp.GetPixel(2, 2);
            }
        }

        static bool Like(Color c, string name)
        {
            Color want = Color.FromName(name);
            return Math.Abs(c.R - want.R) < 60 && Math.Abs(c.G - want.G) < 60 && Math.Abs(c.B - want.B) < 60;
        }

        /// <summary>The first button of the program's next message box, pressed once it is up; its text goes to said.</summary>
        static System.Windows.Forms.Timer AnswerMessage(Action<string> said)
        {
            var answer = new System.Windows.Forms.Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.OfType<Veltetec.oComponent.FormEx.MsgBoxInternal>().FirstOrDefault();
                if (box == null) return;
                answer.Stop();
                said(string.Join("", box.Controls.OfType<Label>().Select(l => l.Text)));
                box.bt1.PerformClick();
            };
            answer.Start();
            return answer;
        }

        /// <summary>The Save button of the save dialog that opens next, pressed once it is up.</summary>
        static System.Windows.Forms.Timer AnswerSave()
        {
            var answer = new System.Windows.Forms.Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    foreach (Control c in f.Controls)
                        if (c is Button && c.Text == "Save") { answer.Stop(); ((Button)c).PerformClick(); return; }
            };
            answer.Start();
            return answer;
        }

        /// <summary>
        /// The next and previous picture buttons open the list's next and previous picture in the
        /// canvas, as a double click on them does.
        /// </summary>
        [Fact]
        public void NextAndPreviousButtons_OpenTheNeighbouringPictures()
        {
            Run("PrevNext", false, form =>
            {
                string[] names = Pictures(form);
                Open(form, names[0]);
                Assert.True(form.btNextPicture.Visible);

                Click(form.btNextPicture);
                Assert.EndsWith(names[1], form.frame.CurFilePath[1]);
                Assert.True(Like(Shown(form), Path.GetFileNameWithoutExtension(names[1])), Shown(form).ToString());

                Click(form.btPrePictrue);
                Assert.EndsWith(names[0], form.frame.CurFilePath[1]);
                Assert.True(Like(Shown(form), Path.GetFileNameWithoutExtension(names[0])), Shown(form).ToString());
            });
        }

        /// <summary>
        /// The album's view buttons: the large icons (Bt1) fill the centre with the list, the details (Bt0) then show it as
        /// details there.
        /// </summary>
        [Fact]
        public void ViewButtons_LetTheListFillTheCentre()
        {
            Run("Views", false, form =>
            {
                Pictures(form);
                Click(form.DoclistThumbnail.Controls["Bt1"]);
                Assert.Equal(new[] { "Fill", "LargeIcon", "False" }, new[] { form.lvDoc.Dock.ToString(), form.lvDoc.View.ToString(), form.panelEx1.Visible.ToString() });
                Click(form.DoclistThumbnail.Controls["Bt0"]);
                Assert.Equal(View.Details, form.lvDoc.View);
            });
        }

        /// <summary>
        /// The slideshow button shows the list's pictures one after the other, three seconds
        /// each; Stop from the picture's right-click menu ends it.
        /// </summary>
        [Fact]
        public void SlideshowButton_StepsThroughThePictures()
        {
            Run("Slideshow", false, form =>
            {
                string[] names = Pictures(form);
                Click(form.DoclistThumbnail.Controls[2]);
                var seen = new System.Collections.Generic.List<string>();
                DateTime end = DateTime.Now.AddSeconds(7.5);
                while (DateTime.Now < end)
                {
                    Application.DoEvents();
                    Color c = Shown(form);
                    string name = names.Select(Path.GetFileNameWithoutExtension).FirstOrDefault(n => Like(c, n));
                    if (name != null && (seen.Count == 0 || seen[seen.Count - 1] != name)) seen.Add(name);
                    Thread.Sleep(100);
                }
                form.mnRightStop.PerformClick();

                Assert.Equal(names.Take(2).Select(Path.GetFileNameWithoutExtension), seen);
            });
        }

        /// <summary>
        /// With a drawing on a page that has no file, the slideshow button asks for the file to be
        /// saved first and starts no show, so the drawing stays on the page.
        /// </summary>
        [Fact]
        public void SlideshowButton_OnAnUnsavedDrawing_AsksToSaveItFirst()
        {
            string said = null;
            Run("SlideshowUnsaved", false, form =>
            {
                Pictures(form);
                var canvas = form.wnds.KoWindows[form.wnds.SelectedWindowIndex];
                canvas.KoAddText("note", 10, 10, 255);
                using (AnswerMessage(text => said = text)) { Click(form.DoclistThumbnail.Controls[2]); }
                Assert.False(((System.Timers.Timer)Member(form, "timerSlideshow")).Enabled);
                Assert.Equal(1, canvas.KoCheckModify());
            });
            Assert.Equal("Save the file first.", said);
        }

        /// <summary>
        /// Rename from the list's menu: the name typed without its extension (also one with dots in it)
        /// renames the file and the list shows the file's new name with it.
        /// </summary>
        [Theory]
        [InlineData("scan")]
        [InlineData("2023.12.17")]
        public void Rename_ListShowsTheNewFileName(string typed)
        {
            Run("Rename", false, form =>
            {
                string[] names = Pictures(form);
                form.lvDoc.Items[1].Selected = true;
                ListMenu(form, form.mnRightRename);
                // The list's label editor (Mono's ListView): the name typed, then Enter.
                object items = typeof(ListView).GetField("item_control", All).GetValue(form.lvDoc);
                var editor = (TextBox)items.GetType().GetField("edit_text_box", All).GetValue(items);
                editor.Text = typed;
                Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Enter));

                var shown = form.lvDoc.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                Assert.Contains(typed + ".jpg", shown);
                Assert.DoesNotContain(names[1], shown);
                Assert.True(File.Exists(form.frame.PictureSavePath + "\\" + typed + ".jpg"));
            });
        }

        /// <summary>
        /// A press on the list's selected picture (the first click of a double click on it) opens no label editor:
        /// Mono's list opened one there, and the next click (here on the canvas) ended it pumping messages, so that
        /// click's release, waiting behind its press, ran first and the press kept the mouse.
        /// </summary>
        [Fact]
        public void PressOnTheSelectedPicture_LeavesTheNextClickInOrder()
        {
            Run("Press", false, form =>
            {
                Pictures(form);
                ListViewItem item = form.lvDoc.Items[0];
                item.Selected = true;
                Reach.Able(form.lvDoc);
                var items = (Control)typeof(ListView).GetField("item_control", All).GetValue(form.lvDoc);
                var at = (IntPtr)((item.Bounds.Y + item.Bounds.Height / 2) << 16 | (item.Bounds.X + item.Bounds.Width / 2));
                Call(items, "WndProc", Message.Create(items.Handle, 0x0201, (IntPtr)1, at));
                Call(items, "WndProc", Message.Create(items.Handle, 0x0202, IntPtr.Zero, at));
                Control canvas = form.pnDoc1;
                Reach.Able(canvas);
                // The canvas's press and its release as the message loop hands them on: the release waits behind the press.
                form.BeginInvoke(new MethodInvoker(() => Call(canvas, "WndProc", Message.Create(canvas.Handle, 0x0202, IntPtr.Zero, IntPtr.Zero))));
                Call(canvas, "WndProc", Message.Create(canvas.Handle, 0x0201, (IntPtr)1, IntPtr.Zero));
                Application.DoEvents();
                Assert.False(canvas.Capture);
            });
        }

        /// <summary>
        /// A double click on the opened picture brings up the image size dialog; 32 pixels wide
        /// with the aspect ratio kept writes the picture 32x24.
        /// </summary>
        [Fact]
        public void ImageSizeDialog_WritesTheNewSize()
        {
            Run("Resize", false, form =>
            {
                string[] names = Pictures(form);
                Open(form, names[0]);
                bool ok = false;
                Exception unreachable = null;
                form.BeginInvoke(new MethodInvoker(() =>
                {
                    var dialog = Application.OpenForms.OfType<ImageSizeSetForm>().Single();
                    dialog.TxHH.Text = "32";
                    ok = dialog.TxVV.Text == "24";
                    unreachable = Record.Exception(() => Reach.Able(dialog.BtOk));
                    dialog.BtOk.PerformClick();
                }));
                Click(form.pnDoc1, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));

                if (unreachable != null) throw unreachable;
                Assert.True(ok);
                using (var picture = new Bitmap(form.frame.PictureSavePath + "\\" + names[0]))
                    Assert.Equal(new Size(32, 24), picture.Size);
            });
        }

        /// <summary>
        /// Export to PDF from the output menu: the file is a PDF whose one image is the opened
        /// 64x48 picture.
        /// </summary>
        [Fact]
        public void PdfExport_WritesAPdfHoldingThePicture()
        {
            Run("Pdf", false, form =>
            {
                string[] names = Pictures(form);
                Open(form, names[2]);
                string pdf = Path.Combine(Path.GetTempPath(), "VeltetecAlbumPdf", "page.pdf");
                form.saveFileDialog.FileName = pdf;
                using (AnswerSave()) form.PDF_save.PerformClick();

                string text = Encoding.ASCII.GetString(File.ReadAllBytes(pdf));
                Assert.StartsWith("%PDF", text);
                Assert.Contains("/Subtype/Image", text);
                Assert.Contains("/Width 64/Height 48", text);
            });
        }

        /// <summary>
        /// OCR (the edit panel's Bt9) with a PDF from the album open, the album in a folder on a drive
        /// (the program's own, C:\...): the canvas is saved over the PDF, the message that OCR takes
        /// no PDF is answered, and the PDF, opened again, still shows its picture.
        /// </summary>
        [Fact]
        public void OcrWithAPdfOpen_SavesThePdfAndSaysSo()
        {
            string folder = @"C:\VeltetecOcrPdf", made = new[] { @"C:\", folder }.FirstOrDefault(d => !Directory.Exists(d)), said = null;
            Directory.CreateDirectory(folder);
            try
            {
                Run("OcrPdf", false, form =>
                {
                    form.frame.PictureSavePath = form.frame.PDFSavePath = folder;
                    Open(form, Pictures(form)[0]);
                    form.saveFileDialog.FileName = "doc.pdf";
                    using (AnswerSave()) form.PDF_save.PerformClick();
                    ListMenu(form, form.mnRightrefresh);
                    Open(form, "doc.pdf");
                    using (AnswerMessage(text => said = text)) { Click(form.DoctoolEdit.Controls[9]); }
                    Open(form, "doc.pdf");
                    Assert.True(Like(Shown(form), "Red"), Shown(form).ToString());
                });
                Assert.Equal("OCR is not available.", said);
            }
            finally
            {
                Directory.Delete(made ?? folder, true);
            }
        }

        /// <summary>
        /// With the camera previewing (from behind the closed serial check, as Shown's next lines
        /// would go on), a picture opened from the album takes the place of the live video in the
        /// window, and the PDF export then holds the picture, not the camera's frame.
        /// </summary>
        [Fact]
        public void PictureOpenedWhileCameraPreviews_ReplacesTheVideo_AndIsWhatPdfExportSaves()
        {
            Run("CameraPdf", true, form =>
            {
                oUvc cam = (oUvc)Member(form, "selectedCam");
                Assert.Equal(OpenStatus.Open, cam.OpenStatus);
                cam.MultiThreadPreview = true;
                cam.VideoStatus = VideoStatus.Previewing;
                cam.HwndParent = form.wnds.VideoSourPlayerlist[0].Handle;
                form.wnds.VideoSourPlayerlist[0].BringToFront();
                Call(form, "FormMenubtBooth_Click", null, null);
                Call(form, "InitloadDoc");

                string[] names = Pictures(form);
                Open(form, names[1]);
                Assert.False(form.wnds.VideoSourPlayerlist[0].Visible);
                Assert.True(form.pnDoc1.Visible);

                string pdf = Path.Combine(Path.GetTempPath(), "VeltetecAlbumCameraPdf", "page.pdf");
                form.saveFileDialog.FileName = pdf;
                using (AnswerSave()) form.PDF_save.PerformClick();
                Assert.Contains("/Width 64/Height 48", Encoding.ASCII.GetString(File.ReadAllBytes(pdf)));
            });
        }
    }
}
