/*
 * Builds the continuous-snapshot panel: a one-second timer, text fields for the period, total
 * count and total time with starting values, count-down and shot labels, and start, pause and quit
 * buttons. All of these are public so other code can wire and drive them. Nothing here starts the
 * timer or reads the fields.
 */
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// Continuous snapshots: period and total (count or time); MainForm_LiveMaPro.cs wires the
    /// buttons and runs the snapshots on Timestart's one-second ticks.
    /// </summary>
    public class ContinueSnapForm : BaseForm
    {
        public System.Timers.Timer Timestart;
        public Label lbPeriod, lbCountDown, lbCountDownTime, lb8, lbShotNumber;
        public TextBox txtPeriod, txtTotalNumber, txtTotalTime;
        public RadioButton rdTotalNumber, rdTotalTime;
        public TipButton btContinueSnapStart, btContinueSnapPause, btContinueSnapQuit;

        public ContinueSnapForm()
        {
            // SynchronizingObject set to this form makes the System.Timers.Timer raise Elapsed on
            // the form's UI thread, so handlers can touch the controls directly; without it
            // Elapsed would arrive on a thread-pool thread. The timer is created stopped.
            Timestart = new System.Timers.Timer(1000) { SynchronizingObject = this };
            lbPeriod = Make<Label>("lbPeriod");
            // The starting values 5, 10 and 60 are plain text, so whatever reads these boxes has
            // to parse them.
            txtPeriod = Make<TextBox>("txtPeriod", "5");
            rdTotalNumber = Make<RadioButton>("rdTotalNumber");
            // Count mode starts selected and rdTotalTime starts unchecked.
            rdTotalNumber.Checked = true;
            txtTotalNumber = Make<TextBox>("txtTotalNumber", "10");
            rdTotalTime = Make<RadioButton>("rdTotalTime");
            txtTotalTime = Make<TextBox>("txtTotalTime", "60");
            lbCountDown = Make<Label>("lbCountDown");
            lbCountDownTime = Make<Label>("lbCountDownTime");
            lb8 = Make<Label>("lb8");
            lbShotNumber = Make<Label>("lbShotNumber");
            btContinueSnapStart = Make<TipButton>("btContinueSnapStart");
            btContinueSnapPause = Make<TipButton>("btContinueSnapPause");
            btContinueSnapQuit = Make<TipButton>("btContinueSnapQuit");
            Stack(this, lbPeriod, txtPeriod, rdTotalNumber, txtTotalNumber, rdTotalTime, txtTotalTime, lbCountDown, lbCountDownTime,
                lb8, lbShotNumber, btContinueSnapStart, btContinueSnapPause, btContinueSnapQuit);
            ClientSize = new System.Drawing.Size(260, 480);
        }
    }
}
