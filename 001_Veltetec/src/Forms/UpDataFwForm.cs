/*
 * Builds the firmware update window: a 1000-pixel details list, buttons to search, pick a file,
 * update and exit, a path label and a warning label, plus a progress bar and its label that start
 * hidden. It also owns an OpenFileDialog and disposes it along with the form.
 */
using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using test;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The camera firmware update dialog (UpDataFwformInit in MainForm.UpData_Fw.cs, MainForm.CameraFirmwareUpdate.cs).</summary>
    public class UpDataFwForm : BaseForm
    {
        public EXListView exListView1;
        public Button btSearchIPCam, btSelectBinFile, btUpData, btExit;
        public Label lbBinPath, lbWarning, LbprogressBar1;
        public ProgressBar progressBar1;
        public OpenFileDialog openFileDialog1;

        public UpDataFwForm()
        {
            exListView1 = Make<EXListView>("exListView1");
            exListView1.View = View.Details;
            exListView1.Size = new System.Drawing.Size(1000, 300);
            btSearchIPCam = Make<Button>("btSearchIPCam");
            btSelectBinFile = Make<Button>("btSelectBinFile");
            lbBinPath = Make<Label>("lbBinPath");
            lbBinPath.AutoSize = true;
            btUpData = Make<Button>("btUpData");
            progressBar1 = Make<ProgressBar>("progressBar1");
            // The progress bar and its label stay hidden until code shows them.
            progressBar1.Visible = false;
            LbprogressBar1 = Make<Label>("LbprogressBar1");
            LbprogressBar1.Visible = false;
            lbWarning = Make<Label>("lbWarning");
            lbWarning.AutoSize = true;
            btExit = Make<Button>("btExit");
            Stack(this, exListView1, btSearchIPCam, btSelectBinFile, lbBinPath, btUpData, progressBar1, LbprogressBar1, lbWarning, btExit);
            openFileDialog1 = new OpenFileDialog();
            ClientSize = new System.Drawing.Size(1020, 620);
        }

        /// <summary>
        /// The OpenFileDialog is in neither Controls nor a components container, so the form would
        /// not dispose it on its own; it is released here only on a disposing call, before base
        /// disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) openFileDialog1.Dispose();
            base.Dispose(disposing);
        }
    }
}
