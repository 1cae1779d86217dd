/*
 * Builds a borderless splash form that stays out of the taskbar, choosing its background image and
 * size from Application.ProductName. ShowSplashScreen creates and shows one non-modally and keeps
 * it in a static field, and Dispose releases the bitmap.
 */
using System.Drawing;
using System.Windows.Forms;
using Veltetec.Properties;

namespace Veltetec
{
    public class SplashScreen : Form
    {
        /// <summary>
        /// Returns the form created by the latest ShowSplashScreen call, or whatever was last
        /// assigned through the setter.
        /// </summary>
        public static SplashScreen Instance
        {
            get { return instance; }
            set { instance = value; }
        }
        private static SplashScreen instance = null;
        private System.Drawing.Bitmap bitmap;

        private System.ComponentModel.IContainer components = null;



        public SplashScreen()
    
        {
            this.InitializeComponent();
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            if (Application.ProductName == "JCAM Pro")
            {
                this.bitmap = global::Veltetec.Properties.Resources.JCAMSplashscreen;
                this.ClientSize = this.bitmap.Size;
                // This fixed 462 by 268 size replaces the bitmap size set just above.
                this.ClientSize = new Size(462, 268);
            }
            else if (Application.ProductName == "Micro WIFI EDU LOGY")
            {
                this.bitmap = global::Veltetec.Properties.Resources.南京奥力初始界面new;
                this.ClientSize = this.bitmap.Size;
                Rectangle r = new Rectangle();
                r = Screen.GetWorkingArea(this);
                // If the working area is smaller than the bitmap in either dimension, the form
                // falls back to 1024 by 768, stretches the image and is centered by hand. For
                // example, a 1366 by 728 area puts it at (171, -20).
                if ((r.Width < bitmap.Size.Width) || (r.Height < bitmap.Size.Height))
                {

                    this.ClientSize = new Size(1024, 768);
                    BackgroundImageLayout = ImageLayout.Stretch; this.Width = 1024; this.Height = 768;
                    this.StartPosition = FormStartPosition.Manual;
                    this.Location = new System.Drawing.Point((r.Width - this.Width) / 2, (r.Height - this.Height) / 2);
                }
            }

            using (Font font = new Font("Consoles", 10))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.DrawString(@"", font, Brushes.White, 130, 100);
                }
            }
            this.BackgroundImage = this.bitmap;
            
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                // Setting the field to null after disposal keeps a later Dispose call from
                // disposing the bitmap twice.
                if (this.bitmap != null)
                {
                    this.bitmap.Dispose();
                    this.bitmap = null;
                }
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public static void ShowSplashScreen()
        {
            // Each call makes a new form and overwrites the field, so it holds only the latest
            // splash screen.
            instance = new SplashScreen();
            instance.Show();
        }
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // SplashScreen
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(214, 178);
            this.Name = "SplashScreen";
            this.Text = "SplashScreen";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
