using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Reflection;
using System.Windows.Forms;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Veltetec.Tests
{
    public class CanvasJobTests
    {
        /// <summary>
        /// The measuring job from the start with no camera: a picture from the album opens in the
        /// canvas (double click), the calibration tool's drag of 200 picture pixels fills the
        /// calibration form, saved as 50 μm and chosen; the line tool's 300 pixels then show as
        /// 75.00 μm in the result list, and the Excel report holds that result and the picture
        /// with the line drawn on it; saving through the edit panel writes the line into the picture.
        /// </summary>
        [Fact]
        public void CalibratedLineShowsItsLength_AndTheReportHoldsResultAndDrawing()
        {
            string report = null;
            int zoom = 0;
            // A black picture, on which the red line shows.
            string picture = FromAlbum("CanvasJobTest", (form, canvas) =>
            {
                Assert.NotEqual(IntPtr.Zero, form.lvDoc.Handle);
                zoom = ((AxKoDrawLib.AxKoDraw)canvas).KoCanvasZoom(0);

                Calibrate(form, canvas);

                form.Docmeasure.SelectedIndex = 1;
                Drag(canvas, 300 * zoom / 100);
                Assert.Contains("1Line\r\nLength=75.00μm", form.tbResult.Text);

                report = Path.Combine(AppSetZentatoId.Variables.SettingIniFilePath, "report.xlsx");
                form.saveFileDialog.FileName = report;
                Call(form, "btSaveAsExcel_Click", form.ReportExecl, EventArgs.Empty);
                form.DoctoolEdit.SelectedIndex = 2;
            }, Color.Black);
            using (var saved = new Bitmap(picture))
                Assert.True(saved.GetPixel(10 * 100 / zoom + 150, 10 * 100 / zoom).R > 200);

            using (var fs = File.OpenRead(report))
            {
                var sheet = (XSSFSheet)new XSSFWorkbook(fs).GetSheetAt(0);
                Assert.Equal("1Line", sheet.GetRow(0).GetCell(1).StringCellValue);
                Assert.Equal("Length=75.00μm", sheet.GetRow(0).GetCell(2).StringCellValue);
                var shot = (XSSFPicture)((XSSFDrawing)sheet.GetDrawingPatriarch()).GetShapes()[0];
                Assert.Equal(2, shot.ClientAnchor.Row1);
                // The picture is the canvas as drawn: the measured line crosses it in red.
                using (var drawn = new Bitmap(new MemoryStream(shot.PictureData.Data)))
                {
                    Color c = drawn.GetPixel(10 * 100 / zoom + 150, 10 * 100 / zoom);
                    Assert.True(c.R > 200 && c.G < 60, c.ToString());
                }
            }
        }

        /// <summary>
        /// The draw panel from the start with no camera: the album's picture opens with a double click,
        /// a click on the rectangle button (Bt4) and a drag draw a rectangle, and saving through the
        /// edit panel writes it into the picture.
        /// </summary>
        [Fact]
        public void DrawPanelRectangle_IsSavedWithThePicture()
        {
            RectangleF drawn = RectangleF.Empty;
            string picture = FromAlbum("DrawPanelTest", (form, canvas) =>
            {
                // The draw panel is hidden by the designer (and lies off its panel) and nothing shows it: its OnClick as is.
                Call(form.DocdrawTool.Bt4, "OnClick", EventArgs.Empty);
                Assert.True(form.DocdrawTool.Bt4.Selected);
                drawn = DragOn(canvas, new Point(100, 100), new Point(300, 200));
                Click(form.DoctoolEdit.Controls[2]);
            });
            using (var saved = new Bitmap(picture))
            {
                Color edge = saved.GetPixel((int)(drawn.X + drawn.Width / 2), (int)drawn.Y), inside = saved.GetPixel((int)(drawn.X + drawn.Width / 2), (int)(drawn.Y + drawn.Height / 2));
                Assert.True(edge.R > 120 && edge.G < 80, edge.ToString());
                Assert.True(inside.G > 200, inside.ToString());
            }
        }

        /// <summary>
        /// The draw tab shows the draw tools page; its line (a press on btzhixian) and a drag draw a line,
        /// and saving through the edit panel writes it into the picture.
        /// </summary>
        [Fact]
        public void DrawTabLine_IsSavedWithThePicture()
        {
            RectangleF drawn = RectangleF.Empty;
            string picture = FromAlbum("DrawTabTest", (form, canvas) =>
            {
                Click(form.btDianPingDraw);
                Reach.Able(form.btzhixian);
                Call(form.btzhixian, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                drawn = DragOn(canvas, new Point(100, 150), new Point(300, 150));
                Click(form.DoctoolEdit.Controls[2]);
            });
            using (var saved = new Bitmap(picture))
            {
                Color c = saved.GetPixel((int)(drawn.X + drawn.Width / 2), (int)drawn.Y);
                Assert.True(c.R > 120 && c.G < 80, c.ToString());
            }
        }

        /// <summary>
        /// The top toolbar's Open opens the picture chosen in its dialog; on the draw tools page a rectangle, an ellipse and a
        /// text are drawn, and the toolbar's Save writes them into the picture (asking only whether to overwrite it). Opening
        /// the picture again then asks nothing, as nothing was edited since; after a drawn line it asks whether to save.
        /// </summary>
        [Fact]
        public void TopBarOpenAndSave_KeepTheDrawToolsPageShapes()
        {
            string picture = null;
            Run("TopBarTest", form =>
            {
                Control canvas = form.pnDoc1;
                while (form.picLoading.Visible) Application.DoEvents();
                opening = picture = Path.Combine(form.frame.PictureSavePath, "sample.jpg");
                Click(form.btOpenFile);
                Assert.Equal(picture, form.frame.CurFilePath[1]);
                Click(form.btDianPingDraw);
                foreach (var shape in new[] { form.btetRectangle, form.btetEllipse })
                {
                    Reach.Able(shape);
                    Call(shape, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    DragOn(canvas, shape == form.btetRectangle ? new Point(100, 100) : new Point(400, 100), shape == form.btetRectangle ? new Point(300, 200) : new Point(600, 300));
                }
                Control text = form.Controls.Find("btinsterFont", true)[0];
                Reach.Able(text);
                Call(text, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                DragOn(canvas, new Point(100, 400), new Point(100, 400));
                var box = canvas.Controls.OfType<TextBox>().Single();
                box.Text = "WWWW";
                Call(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Click(form.Controls.Find("btsave", true)[0]);
                Assert.Equal(1, asked);

                Click(form.btOpenFile);
                Assert.Equal(1, asked);
                Reach.Able(form.btzhixian);
                Call(form.btzhixian, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                DragOn(canvas, new Point(100, 300), new Point(300, 300));
                Click(form.btOpenFile);
                Assert.True(asked > 1);
            });
            // The rectangle's and the ellipse's top edges, the ellipse's left side, and the text's letters are red.
            using (var saved = new Bitmap(picture))
            {
                foreach (var p in new[] { new Point(200, 100), new Point(500, 100), new Point(400, 200) })
                    Assert.True(saved.GetPixel(p.X, p.Y).G < 120, p + " " + saved.GetPixel(p.X, p.Y));
                Assert.Contains(Enumerable.Range(0, 600).Select(i => saved.GetPixel(100 + i % 40, 400 + i / 40)), c => c.G < 120);
            }
        }

        /// <summary>
        /// A saved picture renews its own thumbnail in the album: after the PDF export has put doc.pdf at the top of the
        /// list, the edit panel's Save of the (black) picture leaves doc.pdf's icon as it was.
        /// </summary>
        [Fact]
        public void SavedPicture_RenewsItsOwnThumbnail()
        {
            FromAlbum("ThumbnailTest", (form, canvas) =>
            {
                form.saveFileDialog.FileName = "doc.pdf";
                form.PDF_save.PerformClick();
                ListViewItem pdf = form.lvDoc.FindItemWithText("doc.pdf");
                Func<Color> icon = () => ((Bitmap)form.lvDoc.LargeImageList.Images[pdf.ImageIndex]).GetPixel(20, 20);
                Color before = icon();
                Click(form.DoctoolEdit.Controls[2]);
                Assert.Equal(before, icon());
            }, Color.Black);
        }

        /// <summary>
        /// The object panel's delete: of two rectangles drawn, the one picked with the cursor button
        /// (Bt0) and a click on it goes with a click on delete (Bt1); the saved picture keeps the other.
        /// </summary>
        [Fact]
        public void ObjectPanelDelete_RemovesThePickedShape()
        {
            RectangleF kept = RectangleF.Empty, deleted = RectangleF.Empty;
            string picture = FromAlbum("ObjectDeleteTest", (form, canvas) =>
            {
                // The draw panel is hidden by the designer (and lies off its panel) and nothing shows it: its OnClick as is.
                Call(form.DocdrawTool.Bt4, "OnClick", EventArgs.Empty);
                kept = DragOn(canvas, new Point(100, 100), new Point(300, 200));
                deleted = DragOn(canvas, new Point(100, 300), new Point(300, 400));
                Click(form.DocobjectTool.Bt0);
                DragOn(canvas, deleted.Location, deleted.Location);
                Click(form.DocobjectTool.Bt1);
                Click(form.DoctoolEdit.Controls[2]);
            });
            using (var saved = new Bitmap(picture))
            {
                Color edge = saved.GetPixel((int)(kept.X + kept.Width / 2), (int)kept.Y), gone = saved.GetPixel((int)(deleted.X + deleted.Width / 2), (int)deleted.Y);
                Assert.True(edge.R > 120 && edge.G < 80, edge.ToString());
                Assert.True(gone.G > 200, gone.ToString());
            }
        }

        /// <summary>
        /// The measuring rectangle (measure panel Bt5, on the page the measuring tab shows): a drag shows
        /// its width, height and area in the result list, in picture pixels with no calibration chosen.
        /// </summary>
        [Fact]
        public void MeasuringRectangle_ShowsItsSidesAndArea()
        {
            FromAlbum("RectangleMeasureTest", (form, canvas) =>
            {
                Click(form.btMeause_t);
                Click(form.Docmeasure.Bt5);
                RectangleF r = DragOn(canvas, new Point(100, 100), new Point(300, 250));
                Assert.Contains("1Rectangle\r\nWidth=" + r.Width.ToString("F0") + "px\r\nHeight=" + r.Height.ToString("F0") + "px\r\nArea="
                    + ((double)r.Width * r.Height).ToString("F0") + "px²", form.tbResult.Text);
            });
        }

        /// <summary>
        /// The tag count report: the measure panel's tag button (Bt22) opens the tag form, three clicks
        /// on the picture tag three points, and the form's Export writes an .xlsx that holds their
        /// count and each point's number, place and brightness (the picture is white there).
        /// </summary>
        [Fact]
        public void TagReport_HoldsTheClickedTags()
        {
            var clicked = new[] { new Point(100, 100), new Point(300, 200), new Point(500, 400) };
            var tagged = new PointF[3];
            string picture = FromAlbum("TagReportTest", (form, canvas) =>
            {
                Click(form.btMeause_t);
                Click(form.Docmeasure.Bt22);
                for (int i = 0; i < 3; i++) tagged[i] = DragOn(canvas, clicked[i], clicked[i]).Location;
                var tagForm = Application.OpenForms.OfType<etTagForm>().Single();
                Reach.Able(tagForm.btOutput);
                tagForm.btOutput.PerformClick();
                // Closed here: Mono doesn't close an owned window with its owner as Windows does, and its closing stops the
                // form's poll thread, which otherwise reads the language file every second through the later tests.
                tagForm.Close();
            });
            string report = Directory.GetFiles(Path.GetDirectoryName(picture.Replace('\\', '/')), "*.xlsx").Single();
            using (var fs = File.OpenRead(report))
            {
                var rows = Enumerable.Range(0, 80).Select(new XSSFWorkbook(fs).GetSheetAt(0).GetRow).Where(r => r != null).ToList();
                int count = rows.FindIndex(r => r.GetCell(0)?.ToString() == "Number of points");
                Assert.Equal(3, rows[count + 1].GetCell(0).NumericCellValue);
                int header = rows.FindIndex(r => r.GetCell(0)?.ToString() == "No.");
                for (int i = 0; i < 3; i++)
                {
                    var row = rows[header + 1 + i];
                    Assert.Equal(new double[] { i + 1, (int)tagged[i].X, (int)tagged[i].Y }, Enumerable.Range(0, 3).Select(c => row.GetCell(c).NumericCellValue));
                    Assert.True(row.GetCell(3).NumericCellValue > 240);
                }
            }
        }

        /// <summary>
        /// The scale bar on a calibrated picture: the measure panel's scale button (Bt25) opens the scale
        /// dialog, whose width box takes digits only and whose OK (the list's first length) switches the
        /// bar on at a finite length, measured against the picture's zoom; saving through the edit panel
        /// draws it at the picture's lower right.
        /// </summary>
        [Fact]
        public void ScaleBar_IsSavedWithThePicture()
        {
            Exception unreachable = null;
            bool typed = false;
            string picture = FromAlbum("ScaleBarTest", (form, canvas) =>
            {
                Calibrate(form, canvas);
                form.cf.Close();
                var ok = new Timer { Interval = 100 };
                ok.Tick += (s, e) =>
                {
                    SetScaleForm dialog = Application.OpenForms.OfType<SetScaleForm>().SingleOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    ok.Stop();
                    try { Reach.Able(dialog.btOK); } catch (Exception ex) { unreachable = ex; }
                    // The width box takes a typed digit and refuses a letter.
                    var digit = new KeyPressEventArgs('5');
                    var letter = new KeyPressEventArgs('a');
                    Call(dialog.txtWidth, "OnKeyPress", digit);
                    Call(dialog.txtWidth, "OnKeyPress", letter);
                    typed = !digit.Handled && letter.Handled;
                    dialog.btOK.PerformClick();
                };
                ok.Start();
                Click(form.btMeause_t);
                Click(form.Docmeasure.Controls["Bt25"]);
                ok.Dispose();
                Click(form.DoctoolEdit.Controls[2]);
            });
            if (unreachable != null) throw unreachable;
            Assert.True(typed, "the width box refuses a digit or takes a letter");
            using (var saved = new Bitmap(picture))
            {
                Color bar = saved.GetPixel(saved.Width - 25, saved.Height - 20);
                Assert.True(bar.R > 120 && bar.G < 80, bar.ToString());
            }
        }

        /// <summary>
        /// Drawing over the desktop: the desktop button hides the main window and shows the tool box;
        /// after a click on its pencil a drag on the drawing layer draws a red line that is on the
        /// screen, over the desktop; the tool box's exit brings the main window back and the layer goes.
        /// </summary>
        [Fact]
        public void DesktopPencil_DrawsOverTheScreen()
        {
            Run("DesktopDrawTest", form =>
            {
                Reach.Able(form.btDianPingNew);
                Call(form.btDianPingNew, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.False(form.Visible);
                ToolBoxForm box = Application.OpenForms.OfType<ToolBoxForm>().Single();
                Click(box.fulldrawTool1.BtPencil);
                Form layer = Application.OpenForms.Cast<Form>().Single(f => f.Name == "AnyScreenDraw" && f.Visible);
                DragOn(layer, new Point(100, 100), new Point(300, 100));
                layer.Refresh();
                using (var shot = new Bitmap(1, 1))
                {
                    using (var g = Graphics.FromImage(shot)) g.CopyFromScreen(layer.PointToScreen(new Point(200, 100)), Point.Empty, shot.Size);
                    Color c = shot.GetPixel(0, 0);
                    Assert.True(c.R > 200 && c.G < 60, c.ToString());
                }
                Click(box.btExit);
                Assert.True(form.Visible);
                Assert.False(layer.Visible);
            });
        }

        /// <summary>
        /// Starts the program with no camera attached over a settings folder of the test's own whose
        /// picture folder holds one picture (white, or of the paper colour given), lets Shown run, opens the picture from the album
        /// with a double click and hands the form and the canvas showing it to the job; returns the
        /// picture's path once the window is closed.
        /// </summary>
        static string FromAlbum(string name, Action<MainForm, Control> job, Color? paper = null)
        {
            string picture = null;
            Run(name, form =>
            {
                // The first double click turns to the Doc page (the album reloads), the second opens the picture there.
                for (int i = 0; i < 2; i++)
                {
                    form.lvDoc.Items.Cast<ListViewItem>().Single(item => item.Text == "sample.jpg").Selected = true;
                    Reach.Able(form.lvDoc);
                    Call(form.lvDoc, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                }
                picture = form.frame.CurFilePath[1];
                Assert.EndsWith("sample.jpg", picture);
                Assert.False(form.wnds.VideoSourPlayerlist[0].Visible);
                job(form, form.pnDoc1);
            }, paper);
            return picture;
        }

        /// <summary>
        /// Starts the program with no camera attached over a settings folder of the test's own whose
        /// picture folder holds one picture (white, or of the paper colour given), and runs the job once Shown has run to its end.
        /// </summary>
        static void Run(string name, Action<MainForm> job, Color? paper = null)
        {
            string root = TestSettings.Use(name);
            Directory.CreateDirectory(Path.Combine(root, "Veltetec"));
            using (var bmp = new Bitmap(640, 480))
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(paper ?? Color.White);
                bmp.Save(Path.Combine(root, "Veltetec", "sample.jpg"), ImageFormat.Jpeg);
            }
            string cameras = Environment.GetEnvironmentVariable("ODSHOWEX_CAMERAS");
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", "0");
            bool sound = AppSetZentatoId.Variables.IsSanpShotAudio;
            AppSetZentatoId.Variables.IsSanpShotAudio = false;
            ExceptionDispatchInfo failure = null;
            MainForm form = new MainForm();
            Application.AddMessageFilter(form);
            Timer answer = Answer();
            form.Shown += (s, e) => form.BeginInvoke(new MethodInvoker(() =>
            {
                try { job(form); }
                catch (Exception ex) { failure = ExceptionDispatchInfo.Capture(ex); }
                form.Close();
            }));
            Application.Run(form);
            answer.Dispose();
            Application.RemoveMessageFilter(form);
            AppSetZentatoId.Variables.IsSanpShotAudio = sound;
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", cameras);
            failure?.Throw();
        }

        /// <summary>
        /// Answers what the program asks while it runs: a save dialog opens on the name given and its
        /// Save button is pressed, an open dialog opens the file named in opening; a question (counted in asked), such as
        /// whether to overwrite the picture, is answered with its first button, Overwrite.
        /// </summary>
        static Timer Answer()
        {
            asked = 0;
            var answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    var question = f as Veltetec.oComponent.FormEx.MsgBoxInternal;
                    if (question != null) { asked++; Reach.Able(question.bt1); question.bt1.PerformClick(); return; }
                    foreach (Control c in f.Controls)
                        if (c is Button && c.Text == "Save") { ((Button)c).PerformClick(); return; }
                        // Pressed a second after the dialog came up: Mono's dialog deadlocks when it closes while it still makes the list's thumbnails.
                        else if (c is Button && c.Text == "Open" && ++waited % 10 == 0)
                        {
                            f.Controls.OfType<ComboBox>().Single(name => name.DropDownStyle == ComboBoxStyle.DropDown).Text = opening;
                            ((Button)c).PerformClick();
                            return;
                        }
                }
            };
            answer.Start();
            return answer;
        }

        static int asked, waited;
        static string opening;

        // A click on a button that a real mouse click could reach: its OnClick, as a mouse click raises it.
        static void Click(Control button)
        {
            Reach.Able(button);
            Call(button, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// A drag over the canvas between two points of its picture (over the drawing layer, between two of its points);
        /// answers where they land on it, as the canvas's zoom rounds them.
        /// </summary>
        static RectangleF DragOn(Control canvas, PointF from, PointF to)
        {
            int zoom = (canvas as AxKoDrawLib.AxKoDraw)?.KoCanvasZoom(0) ?? 100;
            Point a = new Point((int)from.X * zoom / 100, (int)from.Y * zoom / 100), b = new Point((int)to.X * zoom / 100, (int)to.Y * zoom / 100);
            Reach.Able(canvas);
            Call(canvas, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, a.X, a.Y, 0));
            Call(canvas, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, b.X, b.Y, 0));
            Call(canvas, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, b.X, b.Y, 0));
            return RectangleF.FromLTRB(a.X * 100f / zoom, a.Y * 100f / zoom, b.X * 100f / zoom, b.Y * 100f / zoom);
        }

        /// <summary>
        /// The calibration tool's drag of 200 picture pixels fills the calibration form, saved as a 50 μm ruler and chosen.
        /// </summary>
        static void Calibrate(MainForm form, Control canvas)
        {
            form.Docmeasure.SelectedIndex = 0;
            Drag(canvas, 200 * ((AxKoDrawLib.AxKoDraw)canvas).KoCanvasZoom(0) / 100);
            Assert.Equal("200", form.cf.cfPix.Text);
            form.cf.cfname.Text = "Ruler";
            form.cf.cfleangth.Text = "50";
            form.cf.cfunit.SelectedIndex = 0;
            Reach.Able(form.cf.BtDoccfAdd);
            form.cf.BtDoccfAdd.PerformClick();
            form.cf.dataGV.Items[0].Selected = true;
            Reach.Able(form.cf.btDocOK);
            form.cf.btDocOK.PerformClick();
        }

        static void Drag(Control canvas, int length)
        {
            Reach.Able(canvas);
            Call(canvas, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Call(canvas, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 10 + length, 10, 0));
        }

        static void Call(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (m != null) { m.Invoke(target, args); return; }
            }
            throw new MissingMethodException(method);
        }
    }
}
