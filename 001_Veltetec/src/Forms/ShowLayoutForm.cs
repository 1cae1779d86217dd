/*
 * Builds the seat layout window: a scrolling 760×460 panel for seat buttons with three main
 * buttons below it, four small bordered panels that all sit at the same spot over it, and a
 * right-click menu with four items. Three of the small panels are hidden at start, while
 * PL_new_row_h keeps whatever visibility Make gave it, so code needing one of them must show it
 * and hide it again. Every control is public so the caller can fill and wire them.
 */
using System.Drawing;
using System.Windows.Forms;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The classroom seat layout: MainForm.LayoutPlanEditor.cs and 95.cs fill layouPanel with one button per
    /// seat and use the small panels for new layout, rename, delete and camera choice.
    /// </summary>
    public class ShowLayoutForm : Form
    {
        public Panel layouPanel, PL_new_row_h, pl_isok_cancel, pl_newReName, pl_selcel_IPcam_list;
        public CheckBox ck_IsShowLagoutForm;
        public Button btNew, btSave, buttonEx1, btnew_ok, isok_cancel_OK, isok_cancel_Cancel, btReName_OK, btReName_Cancel,
            bt_selcel_IPcam_list_OK, bt_selcel_IPcam_list_Cancel;
        public Label lb_Row, lb_h, isok_cancel_txt, lbReName, lb_selcel_IPcam_list;
        public TextBox txt_row, txt_h, txt_New_Name;
        public ComboBox cb_IPcam_list;
        public ContextMenuStrip mnDxRight;
        public ToolStripMenuItem mnOpenIPcam, mnDx_Selcel_IPcam_list, mnDx_ReName, mnDx_del;

        public ShowLayoutForm()
        {
            layouPanel = Make<Panel>("layouPanel");
            // AutoScroll lets the panel scroll when the seat buttons the caller adds reach past
            // 760×460.
            layouPanel.AutoScroll = true;
            layouPanel.Size = new Size(760, 460);
            ck_IsShowLagoutForm = Make<CheckBox>("ck_IsShowLagoutForm");
            ck_IsShowLagoutForm.AutoSize = true;
            btNew = Make<Button>("btNew");
            btSave = Make<Button>("btSave");
            buttonEx1 = Make<Button>("buttonEx1");
            Stack(this, layouPanel, ck_IsShowLagoutForm, btNew, btSave, buttonEx1);

            // Each field is assigned inside the argument list, so the instance stored in the field
            // is the same one placed in the sub-panel.
            PL_new_row_h = SubPanel("PL_new_row_h", lb_Row = Make<Label>("lb_Row"), txt_row = Make<TextBox>("txt_row"),
                lb_h = Make<Label>("lb_h"), txt_h = Make<TextBox>("txt_h"), btnew_ok = Make<Button>("btnew_ok"));
            pl_isok_cancel = SubPanel("pl_isok_cancel", isok_cancel_txt = Make<Label>("isok_cancel_txt"),
                isok_cancel_OK = Make<Button>("isok_cancel_OK"), isok_cancel_Cancel = Make<Button>("isok_cancel_Cancel"));
            pl_newReName = SubPanel("pl_newReName", lbReName = Make<Label>("lbReName"), txt_New_Name = Make<TextBox>("txt_New_Name"),
                btReName_OK = Make<Button>("btReName_OK"), btReName_Cancel = Make<Button>("btReName_Cancel"));
            pl_selcel_IPcam_list = SubPanel("pl_selcel_IPcam_list", lb_selcel_IPcam_list = Make<Label>("lb_selcel_IPcam_list"),
                cb_IPcam_list = Make<ComboBox>("cb_IPcam_list"), bt_selcel_IPcam_list_OK = Make<Button>("bt_selcel_IPcam_list_OK"),
                bt_selcel_IPcam_list_Cancel = Make<Button>("bt_selcel_IPcam_list_Cancel"));
            cb_IPcam_list.DropDownStyle = ComboBoxStyle.DropDownList;
            // The chained assignment hides three panels at once; PL_new_row_h is not touched.
            pl_isok_cancel.Visible = pl_newReName.Visible = pl_selcel_IPcam_list.Visible = false;

            mnOpenIPcam = new ToolStripMenuItem { Name = "mnOpenIPcam" };
            mnDx_Selcel_IPcam_list = new ToolStripMenuItem { Name = "mnDx_Selcel_IPcam_list" };
            mnDx_ReName = new ToolStripMenuItem { Name = "mnDx_ReName" };
            mnDx_del = new ToolStripMenuItem { Name = "mnDx_del" };
            // The menu is only built here; this class attaches it to no control.
            mnDxRight = new ContextMenuStrip { Name = "mnDxRight" };
            mnDxRight.Items.AddRange(new ToolStripItem[] { mnOpenIPcam, mnDx_Selcel_IPcam_list, mnDx_ReName, mnDx_del });
            ClientSize = new Size(780, 620);
        }

        /// <summary>
        /// Creates a bordered panel holding the given controls, 240 wide and 40 + 28 per control
        /// high (five controls give 180), placed at (260, 120), added to the form and raised to the
        /// front so it covers layouPanel.
        /// </summary>
        private Panel SubPanel(string name, params Control[] controls)
        {
            Panel p = Make<Panel>(name);
            p.BorderStyle = BorderStyle.FixedSingle;
            p.Size = new Size(240, 40 + 28 * controls.Length);
            Stack(p, controls);
            p.Location = new Point(260, 120);
            Controls.Add(p);
            // All sub-panels share one location, so front-to-back order decides which one shows
            // when more than one is visible; the last one built ends on top.
            p.BringToFront();
            return p;
        }
    }
}
