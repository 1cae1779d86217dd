namespace Veltetec.oComponent.FormEx
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The dialog behind MsgBox: a message, up to five buttons (bt1 to bt5, laid out left to
    /// right at the bottom) and an optional checkbox. The Show overloads return the 1-based
    /// index of the button clicked, or 0 when the dialog is closed another way.
    /// </summary>
    public class MsgBoxInternal : BaseForm
    {
        public ButtonEx bt1;
        public ButtonEx bt2;
        public ButtonEx bt3;
        public ButtonEx bt4;
        public ButtonEx bt5;
        private Label lbMsg;
        private CheckBox cbCheck;
        private readonly SynchroForm syncForm;
        private int clickedIndex;

        public MsgBoxInternal()
        {
            InitializeComponent();
        }

        public MsgBoxInternal(SynchroForm syncForm) : this()
        {
            this.syncForm = syncForm;
        }

        public void Show(string msgText)
        {
            ShowButtons(syncForm != null ? syncForm.Text : "", msgText, "OK");
        }

        public int Show(string captionText, string msgText, string buttonText)
        {
            return ShowButtons(captionText, msgText, buttonText);
        }

        public int Show(string captionText, string msgText, string buttonText1, string buttonText2, int IsImageMode)
        {
            return ShowButtons(captionText, msgText, buttonText1, buttonText2);
        }

        public int Show(string captionText, string msgText, string buttonText1, string buttonText2, string buttonText3)
        {
            return ShowButtons(captionText, msgText, buttonText1, buttonText2, buttonText3);
        }

        public int Show(string captionText, string msgText, string buttonText1, string buttonText2, string buttonText3, string checkBoxText)
        {
            cbCheck.Text = checkBoxText;
            cbCheck.Visible = true;
            return ShowButtons(captionText, msgText, buttonText1, buttonText2, buttonText3);
        }

        /// <summary>
        /// Lays out the buttons that have a text (a null text leaves that button out but keeps
        /// the numbering), shows the dialog modally and returns the index of the button clicked.
        /// </summary>
        private int ShowButtons(string captionText, string msgText, params string[] texts)
        {
            Text = captionText;
            lbMsg.Text = msgText;
            ButtonEx[] bts = { bt1, bt2, bt3, bt4, bt5 };
            int right = ClientSize.Width - 10;
            int y = ClientSize.Height - bt1.Height - 10;
            for (int i = bts.Length - 1; i >= 0; i--)
            {
                // Visible reads false until the dialog itself is shown, so the wish is kept here.
                bool used = i < texts.Length && texts[i] != null;
                bts[i].Visible = used;
                if (!used)
                    continue;
                bts[i].Text = texts[i];
                bts[i].Location = new Point(right - bts[i].Width, y);
                right -= bts[i].Width + 10;
            }
            int bottom = y - 10;
            if (cbCheck.Text.Length > 0)
            {
                cbCheck.Location = new Point(12, bottom - cbCheck.Height);
                bottom = cbCheck.Top - 5;
            }
            lbMsg.Bounds = new Rectangle(12, TitleBarHeight + 10, ClientSize.Width - 24, bottom - TitleBarHeight - 10);
            if (syncForm != null)
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(syncForm.Left + (syncForm.Width - Width) / 2, syncForm.Top + (syncForm.Height - Height) / 2);
            }
            clickedIndex = 0;
            if (Owner == null && syncForm != null && syncForm.Visible)
                ShowDialog(syncForm);
            else
                ShowDialog();
            return clickedIndex;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            lbMsg = new Label();
            lbMsg.BackColor = Color.Transparent;
            lbMsg.ForeColor = Color.White;
            lbMsg.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(lbMsg);
            cbCheck = new CheckBox();
            cbCheck.AutoSize = true;
            cbCheck.ForeColor = Color.White;
            cbCheck.Visible = false;
            Controls.Add(cbCheck);
            ButtonEx[] bts = new ButtonEx[5];
            for (int i = 0; i < bts.Length; i++)
            {
                int index = i + 1;
                bts[i] = new ButtonEx();
                bts[i].Size = new Size(75, 23);
                bts[i].Visible = false;
                bts[i].Click += (s, e) =>
                {
                    clickedIndex = index;
                    Close();
                };
                Controls.Add(bts[i]);
            }
            bt1 = bts[0];
            bt2 = bts[1];
            bt3 = bts[2];
            bt4 = bts[3];
            bt5 = bts[4];
            ClientSize = new Size(360, 180);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
