/*
 * Shows a text label filling the alert above a bottom OK button whose caption shows the seconds
 * left. A WinForms timer starts once the form is shown and ticks every second, counting down and
 * updating the caption. When the count reaches zero, the form closes with OK. Clicking OK or
 * pressing Enter closes it earlier with the same result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// The alert of CommonTool.ShowAlert: shows the text, counts down from countDown seconds and
    /// then closes with OK; with cover it spreads over the whole screen.
    /// </summary>
    public class FormInformation : Form
    {
        private readonly Label lbInformation;
        private readonly Button btOK;
        private readonly Timer timer;
        private int remaining;

        public FormInformation(string information, bool cover, int countDown, ContentAlignment textAlign)
        {
            remaining = countDown;
            lbInformation = new Label { Name = "lbInformation", Text = information, TextAlign = textAlign, Dock = DockStyle.Fill };
            // The button's DialogResult closes the form with OK when it is clicked, and
            // AcceptButton lets Enter do the same.
            btOK = new Button { Name = "btOK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(lbInformation);
            Controls.Add(btOK);
            AcceptButton = btOK;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 160);
            // With cover set, the form drops its border and opens maximised, so the 360×160 size
            // only applies without cover.
            if (cover)
            {
                FormBorderStyle = FormBorderStyle.None;
                WindowState = FormWindowState.Maximized;
            }
            timer = new Timer { Interval = 1000 };
            timer.Tick += Timer_Tick;
            UpdateButtonText();
        }

        private void UpdateButtonText()
        {
            btOK.Text = "OK (" + remaining + ")";
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            remaining--;
            UpdateButtonText();
            // Example: countDown 3 shows "OK (3)", then 2, 1 and 0, and closes on the third tick,
            // about three seconds after the form is shown.
            if (remaining <= 0)
            {
                timer.Stop();
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // A countDown of 0 or less never starts the timer, so the form stays open until the
            // user presses OK.
            if (remaining > 0) timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is not registered in a components container, so it has to be disposed here
            // with the form.
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
