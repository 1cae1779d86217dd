using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The network test dialog; pingformInit (MainForm.MultiChannelBrightnessAndPing.cs) binds the grid and wires the button.</summary>
    public class PingForm : Form
    {
        public TextBox tePing;
        public Button but_Ping;
        public DataGridView gcPing;

        public PingForm()
        {
            tePing = Make<TextBox>("tePing");
            tePing.Width = 200;
            but_Ping = Make<Button>("but_Ping");
            gcPing = Make<DataGridView>("gcPing");
            gcPing.Size = new System.Drawing.Size(460, 300);
            // The seven columns pingformInit captions by position: the camera's name (which
            // PingForm_Shown writes into "cameraname"), then the PingData of the address.
            gcPing.Columns.Add(new DataGridViewTextBoxColumn { Name = "cameraname" });
            foreach (string field in new[] { "website", "Sent", "Time", "Ttl", "Status", "Lost" })
                gcPing.Columns.Add(new DataGridViewTextBoxColumn { Name = field, DataPropertyName = field });
            Stack(this, tePing, but_Ping, gcPing);
            ClientSize = new System.Drawing.Size(480, 380);
        }
    }
}
