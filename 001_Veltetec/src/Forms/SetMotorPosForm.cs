using System.Drawing;
using System.Windows.Forms;
using Veltetec.Motor;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// Sets the focus motor's position (MainForm_AdtSettingform.cs opens it from the settings or,
    /// isTimer, from the repeated clicks on the MCU version): moves the motor by a step, returns it
    /// to its origin and, in the repeated-click (service) path, saves the current position as the
    /// origin. The lighting flag says the MCU also drives the lights.
    /// </summary>
    public class SetMotorPosForm : Form
    {
        private readonly FocusMotor motor;
        private int position;
        public Label lbPos;
        public NumericUpDown nudStep;
        public Button btUp, btDown, btReset, btSaveOrigin, btRefresh;

        /// <summary>The MCU of this camera also drives the lights.</summary>
        public bool Lighting { get; }

        public SetMotorPosForm(Form owner, string ip, bool isTimer)
            : this(owner, new FocusMotor(new MotorTcpClient(ip), new AFHttpClient(ip)), isTimer, false)
        {
        }

        public SetMotorPosForm(Form owner, oUvc camera, bool isTimer, bool lighting)
            : this(owner, new FocusMotor(new MotorSerialPortClient(camera), new AFSerialPortClient(camera)), isTimer, lighting)
        {
        }

        private SetMotorPosForm(Form owner, FocusMotor motor, bool isTimer, bool lighting)
        {
            this.motor = motor;
            Lighting = lighting;
            Owner = owner;
            lbPos = Make<Label>("lbPos");
            lbPos.AutoSize = true;
            nudStep = Make<NumericUpDown>("nudStep");
            nudStep.Maximum = 5000;
            nudStep.Minimum = 1;
            nudStep.Value = 90;
            btUp = Make<Button>("btUp", "+");
            btDown = Make<Button>("btDown", "-");
            btReset = Make<Button>("btReset");
            btRefresh = Make<Button>("btRefresh");
            btSaveOrigin = Make<Button>("btSaveOrigin");
            btSaveOrigin.Visible = isTimer;
            btUp.Click += (s, e) => { motor.MoveByStep(true, (int)nudStep.Value); motor.ReadStatus(); };
            btDown.Click += (s, e) => { motor.MoveByStep(false, (int)nudStep.Value); motor.ReadStatus(); };
            btReset.Click += (s, e) => { motor.ResetToOrigin(); motor.ReadStatus(); };
            btRefresh.Click += (s, e) => motor.ReadStatus();
            btSaveOrigin.Click += (s, e) => motor.SaveOrigin(position);
            motor.PositionChanged += OnPositionChanged;
            Stack(this, lbPos, nudStep, btUp, btDown, btReset, btRefresh, btSaveOrigin);
            ClientSize = new Size(200, 240);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            // Asked once the window exists, so the reply has a label to land on.
            Shown += (s, e) => motor.ReadStatus();
        }

        private void OnPositionChanged(int value)
        {
            position = value;
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke((MethodInvoker)(() => lbPos.Text = value.ToString()));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            motor.PositionChanged -= OnPositionChanged;
            motor.Dispose();
            base.OnFormClosed(e);
        }
    }
}
