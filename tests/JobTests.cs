using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// Jobs a user does from the main window, through MainForm as the program builds it, over a
    /// settings folder of the test's own (the shipped settings ini as setting/app/Veltetec.ini).
    /// </summary>
    public class JobTests
    {
        private static MainForm NewMainForm(string name, out string root)
        {
            root = TestSettings.Use("Job" + name);
            return new MainForm();
        }

        /// <summary>
        /// The QR code of a text (Caesar-shifted, encoded, the user name drawn in its middle on a
        /// white border) decodes back to the shifted text, which caesar turns back into the text.
        /// </summary>
        [Fact]
        public void QrCode_DecodesToShiftedText_WithUserNameDrawn()
        {
            string root;
            using (MainForm form = NewMainForm("Qr", out root))
            {
                // The user name comes from the camera settings file, as the camera settings dialog reads it.
                File.WriteAllText(Path.Combine(root, "setting", "app", "USBCameraSetting.ini"), "Cam1#ssid#pass#phone#phonepass#127.0.0.1#0\r\n");
                typeof(MainForm).GetMethod("Read_CameraSetting", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, null);
                const string text = "rtmp://127.0.0.1:1935/hls/ip10_1";

                Bitmap code = form.Create_ImgCode(text, 10);
                ZXing.Result decoded = new ZXing.BarcodeReader().Decode(code);

                Assert.Equal(Color.White.ToArgb(), code.GetPixel(0, 0).ToArgb());
                Assert.NotNull(decoded);
                Assert.Equal(form.caesar(text, true), decoded.Text);
                Assert.Equal(text, form.caesar(decoded.Text, false));
            }
        }

        /// <summary>
        /// Choosing Chinese (PRC) in the language menu writes Language=0x0804.ini into the
        /// product's section of the settings ini and reloads the menu captions from that file.
        /// </summary>
        [Fact]
        public void LanguageMenu_WritesLanguageAndReloadsCaptions()
        {
            string langFile = Path.Combine(Application.StartupPath, "setting", "Lang", "0x0804.ini");
            byte[] shipped = File.ReadAllBytes(langFile);
            string root;
            try
            {
                File.WriteAllText(langFile, File.ReadAllText(Path.Combine(Application.StartupPath, "setting", "Lang", "0x0409.ini")).Replace("Text_mnLanguage=Language", "Text_mnLanguage=Language (PRC)"));
                using (MainForm form = NewMainForm("Lang", out root))
                {
                    form.InitVariable();
                    form.tsmnEgnlish.PerformClick();
                    Assert.Equal("Language", form.mnLanguage.Text);

                    form.tsmnChinesePRC.PerformClick();

                    Assert.Equal("0x0804.ini", oLang.oReadStringFromIni("Veltetec", "Language", Path.Combine(root, "setting", "app", "Veltetec.ini")));
                    Assert.Equal("Language (PRC)", form.mnLanguage.Text);
                    Assert.True(form.tsmnChinesePRC.Checked);
                }
            }
            finally
            {
                File.WriteAllBytes(langFile, shipped);
            }
        }

        /// <summary>
        /// The settings dialog from the main window's settings button: a new picture folder and
        /// OK write it to [AdsetForm] as the folder of pictures, videos, PDFs and OCR output,
        /// create it and close the dialog; the settings it showed unchanged stay as they were.
        /// </summary>
        [Fact]
        public void SettingsDialogOk_WritesPictureFolder()
        {
            string root;
            using (MainForm form = NewMainForm("Settings", out root))
            {
                form.InitVariable();
                string folder = Path.Combine(root, "Pictures");
                bool closedByOk = false;
                Exception unreachable = null;
                // Runs inside the dialog's modal loop.
                form.BeginInvoke(new MethodInvoker(() =>
                {
                    form.AdtSettingform.txtAdSnapPicDir.Text = folder;
                    // OK lies at the foot of the dialog, below its edge until the dialog is scrolled down.
                    form.AdtSettingform.ScrollControlIntoView(form.AdtSettingform.btAdSetOK);
                    unreachable = Record.Exception(() => Reach.Able(form.AdtSettingform.btAdSetOK));
                    form.AdtSettingform.btAdSetOK.PerformClick();
                    closedByOk = !form.AdtSettingform.Visible;
                    form.AdtSettingform.Close();
                }));

                typeof(MainForm).GetMethod("FormMenumnFileSaveSetUp_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { form.btSetting, EventArgs.Empty });

                string ini = Path.Combine(root, "setting", "app", "Veltetec.ini");
                if (unreachable != null) throw unreachable;
                Assert.True(closedByOk);
                Assert.Equal(folder, oLang.oReadStringFromIni("AdsetForm", "PictureSavePath", ini));
                Assert.Equal(folder, oLang.oReadStringFromIni("AdsetForm", "OCRSavePath", ini));
                Assert.True(Directory.Exists(folder));
                Assert.Equal("0x0409.ini", oLang.oReadStringFromIni("Veltetec", "Language", ini));
                Assert.Equal(".jpg", oLang.oReadStringFromIni("AdsetForm", "SanpShotFormat", ini));
                Assert.Equal("True", oLang.oReadStringFromIni("AdsetForm", "IsSnapShotAudio", ini));
            }
        }
    }
}
