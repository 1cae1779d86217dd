using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Veltetec.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// The start as Program.Main joins it, over the settings the build ships (moved to a
        /// folder of the test's own): the window is built, Shown runs to its end with no camera
        /// attached, the toolbars and the album show, a caption comes from
        /// setting/Lang/0x0409.ini, and closing the window ends the message loop.
        /// </summary>
        [Fact]
        public void Start_ShowsMainWindowFromLanguageFile_AndClosingEndsTheLoop()
        {
            string root = TestSettings.Use("MainFormTest");

            bool shown = false, toolbars = false, album = false;
            string cameraCaption = null;
            MainForm form = new MainForm();
            Application.AddMessageFilter(form);
            // Added after the designer's handler, so it runs once MainForm_Shown has returned.
            form.Shown += (s, e) => form.BeginInvoke(new MethodInvoker(() =>
            {
                shown = form.Visible;
                toolbars = form.tabUpperToolbar.Visible && form.tabUpperToolbar.TopLevelControl == form;
                album = form.lvDoc != null && form.tabMacpic.Visible;
                cameraCaption = form.btCamera.Text;
                form.Close();
            }));
            Application.Run(form);
            Application.RemoveMessageFilter(form);

            Assert.True(shown);
            Assert.True(toolbars);
            Assert.True(album);
            Assert.Equal("Camera", cameraCaption);
            Assert.True(form.IsDisposed);
        }
    }
}
