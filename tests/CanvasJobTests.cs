using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Veltetec.Tests
{
    public class CanvasJobTests
    {
        /// <summary>
        /// The measuring job through MainForm's handlers: a picture from the album opens in the
        /// canvas (double click), the calibration tool measures a drag of 200 picture pixels into
        /// the calibration form, which is saved as 50 μm and chosen; the line tool then measures
        /// 300 pixels, and the result list shows 75.00 μm for it.
        /// </summary>
        [Fact]
        public void CalibratedLineShowsItsLengthInResultList()
        {
            string root = Path.Combine(Path.GetTempPath(), "VeltetecCanvasJobTest");
            string appDir = Path.Combine(root, "setting", "app");
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            Directory.CreateDirectory(appDir);
            string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "C", "Users", "Public", "Documents", "setting", "app", "Veltetec.ini"));
            File.WriteAllText(Path.Combine(appDir, "Veltetec.ini"), shipped.Replace(@"C:\Users\Public\Documents", root));
            AppSetZentatoId.Variables.SettingIniFilePath = root;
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
            form.Dispose();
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
