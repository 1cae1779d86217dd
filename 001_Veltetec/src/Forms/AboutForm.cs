/*
 * The About dialog has six auto-sized labels, the last one a link label, passed to Stack in order.
 * It is a fixed 400x180 dialog that can't be resized, minimized or maximized, and it opens
 * centered on its parent.
 */
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>The About dialog; MainForm.IdCardAboutResizeDialogs.cs fills its texts.</summary>
    public class AboutForm : Form
    {
        public Label lbProduct, lbVersion, lbCopyRight, lbCompany, lbWebSiteMore;
        public LinkLabel lklbWebSite;

        public AboutForm()
        {
            lbProduct = Make<Label>("lbProduct");
            lbVersion = Make<Label>("lbVersion");
            lbCopyRight = Make<Label>("lbCopyRight");
            lbCompany = Make<Label>("lbCompany");
            lbWebSiteMore = Make<Label>("lbWebSiteMore");
            lklbWebSite = Make<LinkLabel>("lklbWebSite");
            // LinkLabel derives from Label, so the link is auto-sized in the same loop.
            foreach (Label l in new Label[] { lbProduct, lbVersion, lbCopyRight, lbCompany, lbWebSiteMore, lklbWebSite }) l.AutoSize = true;
            Stack(this, lbProduct, lbVersion, lbCopyRight, lbCompany, lbWebSiteMore, lklbWebSite);
            ClientSize = new System.Drawing.Size(400, 180);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
