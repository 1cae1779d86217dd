using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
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

        /// <summary>
        /// The USB camera job from the start: Shown finds the stand-in camera (RefreshCamInfoList),
        /// opens it (OpenCam) and stops at the closed serial check; from behind it the test does
        /// what Shown's next lines do (preview into the first video window), then the snapshot
        /// button writes a JPEG of the stand-in's picture (white bar, then yellow) into the
        /// picture folder, and the album lists it.
        /// </summary>
        [Fact]
        public void StartOpensTheCamera_AndTheSnapshotButtonSavesItsPictureIntoTheAlbum()
        {
            string root = TestSettings.Use("CameraJobTest");
            // The shutter sound off, as Shown reads [AdsetForm] IsSnapShotAudio behind the check:
            // with no sound card Mono's SoundPlayer.PlaySync never returns.
            bool sound = AppSetZentatoId.Variables.IsSanpShotAudio;
            AppSetZentatoId.Variables.IsSanpShotAudio = false;

            bool opened = false;
            string[] pictures = null;
            Color left = Color.Empty, second = Color.Empty;
            bool listed = false;
            MainForm form = new MainForm();
            Application.AddMessageFilter(form);
            form.Shown += (s, e) => form.BeginInvoke(new MethodInvoker(() =>
            {
                oUvc cam = (oUvc)Member(form, "selectedCam");
                opened = cam != null && cam.OpenStatus == OpenStatus.Open;
                if (opened)
                {
                    cam.MultiThreadPreview = true;
                    cam.VideoStatus = VideoStatus.Previewing;
                    cam.HwndParent = form.wnds.VideoSourPlayerlist[0].Handle;
                    form.wnds.VideoSourPlayerlist[0].BringToFront();
                    form.GetType().GetMethod("btSnapShot_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { Member(form, "btSnapshot"), EventArgs.Empty });
                    FrameClass frame = (FrameClass)Member(form, "frame");
                    pictures = Directory.GetFiles(frame.PictureSavePath, "*.jpg");
                    if (pictures.Length == 1)
                        using (Bitmap bmp = new Bitmap(pictures[0]))
                        {
                            left = bmp.GetPixel(bmp.Width / 16, bmp.Height / 4);
                            second = bmp.GetPixel(bmp.Width * 3 / 16, bmp.Height / 4);
                        }
                    listed = form.lvDoc.Items.Cast<ListViewItem>().Any(i => pictures.Length == 1 && (i.Text + i.ToolTipText + i.Name).Contains(Path.GetFileNameWithoutExtension(pictures[0].Replace('\\', '/'))));
                }
                form.Close();
            }));
            Application.Run(form);
            Application.RemoveMessageFilter(form);
            AppSetZentatoId.Variables.IsSanpShotAudio = sound;

            Assert.True(opened);
            Assert.Single(pictures);
            Assert.True(left.R > 200 && left.G > 200 && left.B > 200, left.ToString());
            Assert.True(second.R > 200 && second.G > 200 && second.B < 60, second.ToString());
            Assert.True(listed);
        }
    }
}
