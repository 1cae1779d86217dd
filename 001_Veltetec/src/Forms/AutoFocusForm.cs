using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.Motor;
using Veltetec.Motor.Enums;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The autofocus panel beside the video (MainForm.FileWatcherAndVideoMouse.cs opens it for the selected network
    /// camera's IP or USB camera): picks the AF mode, moves the focus by a step (buttons and the
    /// mouse wheel) and takes the AF window from a click on the video.
    /// </summary>
    public class AutoFocusForm : Form
    {
        private readonly FocusMotor motor;
        public FlowLayoutPanel plMode;
        public NumericUpDown nudStep;
        public Button btFocusUp, btFocusDown;

        public AutoFocusForm(Form owner, string ip) : this(owner, new FocusMotor(new MotorTcpClient(ip), new AFHttpClient(ip)))
        {
        }

        public AutoFocusForm(Form owner, oUvc camera) : this(owner, new FocusMotor(new MotorSerialPortClient(camera), new AFSerialPortClient(camera)))
        {
        }

        private AutoFocusForm(Form owner, FocusMotor motor)
        {
            this.motor = motor;
            Owner = owner;
            plMode = Make<FlowLayoutPanel>("plMode");
            plMode.FlowDirection = FlowDirection.TopDown;
            plMode.Size = new Size(160, 90);
            foreach (AFMode mode in Enum.GetValues(typeof(AFMode)))
            {
                RadioButton rd = Make<RadioButton>("rd" + mode, mode.ToString());
                rd.Tag = mode;
                rd.Checked = mode == CurrentMode;
                rd.CheckedChanged += (s, e) => { if (((RadioButton)s).Checked) CurrentMode = (AFMode)((RadioButton)s).Tag; };
                plMode.Controls.Add(rd);
            }
            nudStep = Make<NumericUpDown>("nudStep");
            nudStep.Maximum = 5000;
            nudStep.Minimum = 1;
            nudStep.Value = 90;
            btFocusUp = Make<Button>("btFocusUp", "+");
            btFocusDown = Make<Button>("btFocusDown", "-");
            btFocusUp.Click += (s, e) => MoveByStep(stepUp: true);
            btFocusDown.Click += (s, e) => MoveByStep(stepUp: false);
            Stack(this, plMode, nudStep, btFocusUp, btFocusDown);
            ClientSize = new Size(180, 220);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
        }

        private AFMode currentMode = AFMode.Manual;

        /// <summary>The AF mode; setting it sends it to the camera.</summary>
        public AFMode CurrentMode
        {
            get { return currentMode; }
            set
            {
                currentMode = value;
                motor.SetAFMode(value);
            }
        }

        public void MoveByStep(bool stepUp)
        {
            motor.MoveByStep(stepUp, (int)nudStep.Value);
        }

        /// <summary>Sets the AF window at point p of a video view of the given size.</summary>
        public void SetAFWindow(Point p, Size viewSize)
        {
            if (viewSize.Width <= 0 || viewSize.Height <= 0) return;
            motor.SetAFWindow(p.X * 1000 / viewSize.Width, p.Y * 1000 / viewSize.Height);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            motor.Dispose();
            base.OnFormClosed(e);
        }
    }
}
