using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;

namespace Veltetec
{
    /// <summary>
    /// Layout base of MainForm: the top panel with its flag, the tab bar, the language box and the
    /// three split containers that MainForm's designer fills (spEx1 left/right, spEx3 inside
    /// spEx1.Panel2, spEx2 the lower tool area).
    /// </summary>
    public class KoPaLayoutForm : SynchroForm
    {
        protected UserControl pnTop;
        protected Panel pnMainFlag;
        protected TabBar tabBar;
        protected TipButton SkinFormLangSetting;
        protected SplitContainerEx spEx1;
        protected SplitContainerEx spEx2;
        protected SplitContainerEx spEx3;

        public KoPaLayoutForm()
        {
            this.pnTop = new UserControl();
            this.pnMainFlag = new Panel();
            this.tabBar = new TabBar();
            this.SkinFormLangSetting = new TipButton();
            this.spEx1 = new SplitContainerEx();
            this.spEx2 = new SplitContainerEx();
            this.spEx3 = new SplitContainerEx();
            this.SuspendLayout();
            this.pnTop.Location = new Point(1, 1);
            this.pnMainFlag.Location = new Point(0, 0);
            this.pnTop.Controls.Add(this.pnMainFlag);
            this.spEx3.Dock = DockStyle.Fill;
            this.spEx1.Panel2.Controls.Add(this.spEx3);
            this.Controls.Add(this.spEx2);
            this.Controls.Add(this.spEx1);
            this.Controls.Add(this.SkinFormLangSetting);
            this.Controls.Add(this.tabBar);
            this.Controls.Add(this.pnTop);
            this.ResumeLayout(false);
        }

        private bool shownRaised;

        /// <summary>
        /// Shown is raised the first time the window is displayed only, as Windows Forms documents
        /// it; Mono raises it again each time the form is made visible, and MainForm's Shown hides
        /// and shows the window itself.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            if (this.shownRaised) return;
            this.shownRaised = true;
            base.OnShown(e);
        }

        public bool ShowSkinBox
        {
            get { return this.SkinFormLangSetting.Visible; }
            set { this.SkinFormLangSetting.Visible = value; }
        }

        public string TabBarButtonText
        {
            get { return this.tabBar.Text; }
            set { this.tabBar.Text = value; }
        }

        public Point TabBarLocation
        {
            get { return this.tabBar.Location; }
            set { this.tabBar.Location = value; }
        }

        public int TabBarSelectedIndex
        {
            get { return this.tabBar.SelectedIndex; }
            set { this.tabBar.SelectedIndex = value; }
        }

        public event EventHandler TabBarSelectedIndexChanged
        {
            add { this.tabBar.SelectedIndexChanged += value; }
            remove { this.tabBar.SelectedIndexChanged -= value; }
        }
    }
}
