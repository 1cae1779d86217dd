using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using Veltetec.videoParam;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// Picks the work mode of a 1200 camera. MainForm.UsbCameraWorkModeDialog.cs builds one radio button per mode into
    /// flowLayoutPanel1 and keeps them in AllButtonArray (TabIndex = mode number, Tag = mode type).
    /// </summary>
    public class USB120CameraWorkModeSetForm : BaseForm
    {
        public static RadioButton[] AllButtonArray;

        public Label label1, notSetWorkName, lbMessage;
        public ComboBox camSelectBox;
        public Panel panel1;
        public FlowLayoutPanel flowLayoutPanel1;
        public Button btAdSetOK, btAdSetCancel;

        public USB120CameraWorkModeSetForm()
        {
            label1 = Make<Label>("label1");
            label1.AutoSize = true;
            camSelectBox = Make<ComboBox>("camSelectBox");
            camSelectBox.DropDownStyle = ComboBoxStyle.DropDownList;
            notSetWorkName = Make<Label>("notSetWorkName");
            notSetWorkName.AutoSize = true;
            panel1 = Make<Panel>("panel1");
            panel1.Height = 1;
            flowLayoutPanel1 = Make<FlowLayoutPanel>("flowLayoutPanel1");
            flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel1.Size = new System.Drawing.Size(460, 300);
            lbMessage = Make<Label>("lbMessage");
            lbMessage.AutoSize = true;
            lbMessage.Visible = false;
            btAdSetOK = Make<Button>("btAdSetOK");
            btAdSetCancel = Make<Button>("btAdSetCancel");
            Stack(this, label1, camSelectBox, notSetWorkName, panel1, flowLayoutPanel1, lbMessage, btAdSetOK, btAdSetCancel);
            ClientSize = new System.Drawing.Size(480, 520);
        }

        /// <summary>
        /// True when the camera leaves no work mode to choose: its table row offers a single
        /// mode, so the caller applies AllButtonArray[0] without showing the dialog.
        /// </summary>
        public bool CheckUsingWorkModeByMicroscope(CamParams.DVS_MACHINE_TYPE_TOTAL campType, int firmwareVersion)
        {
            return AllButtonArray != null && AllButtonArray.Length == 1;
        }
    }
}
