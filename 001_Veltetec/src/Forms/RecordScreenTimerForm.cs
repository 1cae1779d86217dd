/*
 * A borderless, topmost notice that closes itself a fixed time after it is first shown. The timer
 * starts in OnShown, and its first tick stops it and closes the form.
 */
using System;
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>A short notice during screen recording that closes itself after CloseFormTimer.Interval.</summary>
    public class RecordScreenTimerForm : Form
    {
        public Label lbtext;
        public Timer CloseFormTimer;

        public RecordScreenTimerForm()
        {
            lbtext = Make<Label>("lbtext");
            lbtext.Dock = DockStyle.Fill;
            lbtext.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(lbtext);
            // Three seconds by default; callers can change Interval before the form is shown.
            CloseFormTimer = new Timer { Interval = 3000 };
            // The timer is stopped before Close, so it cannot tick again while the form goes away.
            CloseFormTimer.Tick += (s, e) => { CloseFormTimer.Stop(); Close(); };
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            CloseFormTimer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is not in a components container, so it is disposed here with the form.
            if (disposing) CloseFormTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
