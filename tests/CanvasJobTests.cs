using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Veltetec.Tests
{
    public class CanvasJobTests
    {
        /// <summary>
        /// The measuring job through MainForm's handlers: a picture from the album opens in the
        /// canvas (double click), the calibration tool's drag of 200 picture pixels fills the
        /// calibration form, saved as 50 μm and chosen; the line tool's 300 pixels then show as
        /// 75.00 μm in the result list, and the Excel report holds that result and the picture
        /// with the line drawn on it; saving through the edit panel writes the line into the picture.
        /// </summary>
        [Fact]
        public void CalibratedLineShowsItsLength_AndTheReportHoldsResultAndDrawing()
        {
            string root = TestSettings.Use("CanvasJobTest");
            using (var bmp = new Bitmap(640, 480))
                bmp.Save(Path.Combine(root, "sample.jpg"), ImageFormat.Jpeg);

            MainForm form = new MainForm();
            form.frame.PictureSavePath = root;
            Assert.NotEqual(IntPtr.Zero, form.lvDoc.Handle);
            form.lvDoc.Items.Add("sample.jpg").Selected = true;
            Call(form, "lvDoc_MouseDoubleClick", form.lvDoc, null);
            var canvas = form.pnDoc1;
            Assert.EndsWith("sample.jpg", form.frame.CurFilePath[0]);
            int zoom = canvas.KoCanvasZoom(0);

            form.Docmeasure.SelectedIndex = 0;
            Drag(canvas, 200 * zoom / 100);
            Assert.Equal("200", form.cf.cfPix.Text);
            form.cf.cfname.Text = "Ruler";
            form.cf.cfleangth.Text = "50";
            form.cf.cfunit.SelectedIndex = 0;
            form.cf.BtDoccfAdd.PerformClick();
            form.cf.dataGV.Items[0].Selected = true;
            form.cf.btDocOK.PerformClick();

            form.Docmeasure.SelectedIndex = 1;
            Drag(canvas, 300 * zoom / 100);
            Assert.Contains("1Line\r\nLength=75.00μm", form.tbResult.Text);

            string report = Path.Combine(root, "report.xlsx");
            form.saveFileDialog.FileName = report;
            // The save dialog opens on the name given and its Save button is pressed; the question
            // whether to overwrite the picture is answered with its first button, Overwrite.
            var answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    var question = f as Veltetec.oComponent.FormEx.MsgBoxInternal;
                    if (question != null) { question.bt1.PerformClick(); return; }
                    foreach (Control c in f.Controls)
                        if (c is Button && c.Text == "Save") { ((Button)c).PerformClick(); return; }
                }
            };
            answer.Start();
            Call(form, "btSaveAsExcel_Click", form.ReportExecl, EventArgs.Empty);
            form.DoctoolEdit.SelectedIndex = 2;
            answer.Dispose();
            form.Dispose();
            using (var saved = new Bitmap(Path.Combine(root, "sample.jpg")))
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

        static void Drag(Control canvas, int length)
        {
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
