using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Veltetec.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// The start as Program.Main joins it with no camera attached, over the settings the build
        /// ships (moved to a folder of the test's own): the window is built, Shown runs to its end
        /// (booth layout, video-parameter page, album), the toolbars show, a caption comes from
        /// setting/Lang/0x0409.ini, the album lists the picture folder's pictures beside a picture
        /// area that keeps most of the width, and closing the window ends the message loop.
        /// </summary>
        [Fact]
        public void StartWithNoCamera_ShowsMainWindowAndAlbum_AndClosingEndsTheLoop()
        {
            string root = TestSettings.Use("MainFormTest");
            string pictures = Path.Combine(root, "Veltetec");
            Directory.CreateDirectory(pictures);
            foreach (string name in new[] { "a.jpg", "b.jpg" })
                using (var bmp = new Bitmap(320, 240))
                    bmp.Save(Path.Combine(pictures, name), ImageFormat.Jpeg);
            string cameras = Environment.GetEnvironmentVariable("ODSHOWEX_CAMERAS");
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", "0");

            bool shown = false, toolbars = false, page = false;
            string cameraCaption = null;
            string[] listed = null;
            int pictureWidth = 0, albumWidth = 0;
            MainForm form = new MainForm();
            Application.AddMessageFilter(form);
            // Added after the designer's handler, so it runs once MainForm_Shown has returned.
            form.Shown += (s, e) => form.BeginInvoke(new MethodInvoker(() =>
            {
                for (int i = 0; i < 100 && form.lvDoc.Items.Count < 2; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                shown = form.Visible;
                toolbars = form.tabUpperToolbar.Visible && form.tabUpperToolbar.TopLevelControl == form;
                page = form.videoParam.Visible && form.videoParam.Dock == DockStyle.Fill;
                cameraCaption = form.btCamera.Text;
                listed = form.lvDoc.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t).ToArray();
                pictureWidth = form.pnDoc1.Width;
                albumWidth = form.lvDoc.Visible ? form.lvDoc.Width : 0;
                form.Close();
            }));
            Application.Run(form);
            Application.RemoveMessageFilter(form);
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", cameras);

            Assert.True(shown);
            Assert.True(toolbars);
            Assert.True(page);
            Assert.Equal("Camera", cameraCaption);
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, listed);
            Assert.True(pictureWidth > 2 * albumWidth && albumWidth > 200, pictureWidth + " / " + albumWidth);
            Assert.True(form.IsDisposed);
        }

        /// <summary>
        /// A click on the student name (the logged-in user, top left) opens the user list, where a
        /// user is chosen, added or edited.
        /// </summary>
        [Fact]
        public void StudentNameClick_OpensTheUserList()
        {
            TestSettings.Use("MainFormLoginTest");
            string cameras = Environment.GetEnvironmentVariable("ODSHOWEX_CAMERAS");
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", "0");
            Exception failed = null;
            bool listShown = false;
            MainForm form = new MainForm();
            Application.AddMessageFilter(form);
            form.Shown += (s, e) => form.BeginInvoke(new MethodInvoker(() =>
            {
                // Runs inside the list's modal loop.
                form.BeginInvoke(new MethodInvoker(() =>
                {
                    Form list = Application.OpenForms.OfType<UserChangeForm>().SingleOrDefault();
                    listShown = list != null && list.Visible;
                    list?.Close();
                }));
                failed = Record.Exception(() =>
                {
                    Reach.Able(form.lbStudentName);
                    typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form.lbStudentName, new object[] { EventArgs.Empty });
                });
                form.Close();
            }));
            Application.Run(form);
            Application.RemoveMessageFilter(form);
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", cameras);

            Assert.True(failed == null, failed?.Message);
            Assert.True(listShown);
        }

        /// <summary>
        /// The tray icon's menu is the start bar's (Settings, ..., Help, Exit): Help hands the
        /// shipped help\help.pdf beside the exe to the shell (Mono here throws "Access denied", which
        /// the handler drops) and leaves the window open; Exit closes the window and
        /// ends the message loop.
        /// </summary>
        [Fact]
        public void TrayMenu_HelpLeavesTheWindowOpen_AndExitEndsTheProgram()
        {
            TestSettings.Use("MainFormTrayTest");
            string cameras = Environment.GetEnvironmentVariable("ODSHOWEX_CAMERAS");
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", "0");
            string[] items = null;
            bool openAfterHelp = false, closedByExit = false;
            MainForm form = new MainForm();
            Application.AddMessageFilter(form);
            form.Shown += (s, e) => form.BeginInvoke(new MethodInvoker(() =>
            {
                ContextMenuStrip menu = form.notifyIconMainForm.ContextMenuStrip;
                items = menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                menu.Items["mnHelp"].PerformClick();
                openAfterHelp = form.Visible && !form.IsDisposed;
                menu.Items["mnRightExit"].PerformClick();
                closedByExit = form.IsDisposed;
                if (!closedByExit) form.Close();
            }));
            Application.Run(form);
            Application.RemoveMessageFilter(form);
            Environment.SetEnvironmentVariable("ODSHOWEX_CAMERAS", cameras);

            Assert.Equal(new[] { "Settings", "Screen recording settings", "Wi-Fi name", "Help", "Exit" }, items);
            Assert.True(openAfterHelp);
            Assert.StartsWith("%PDF-", File.ReadAllText(Path.Combine(Application.StartupPath, "help", "help.pdf")));
            Assert.True(closedByExit);
        }
    }
}
