/*
 * Builds the calibration dialog. A detail ListView of entries sits above one set of edit fields
 * (name, length, pixels, unit, remark, decimals) and five buttons. The controls are public fields
 * with no handlers attached here, so the owner fills the list and reacts to the buttons. The unit
 * and decimal boxes offer fixed choices only.
 */
using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The calibration list and editor (MainForm.CalibrationList.cs): dataGV lists ID, name, length, pixels,
    /// unit, remark and decimals; the fields below edit one entry.
    /// </summary>
    public class CalibrationForm : BaseForm
    {
        public ListView dataGV;
        public TextBox cfname, cfleangth, cfPix, cftxt;
        public ComboBox cfunit, cbXiaoShuDian;
        public Button BtDoccfAdd, BtDoccfEdit, btInPutDiaoDin, btOutPutDiaoDin, btDocOK;

        public CalibrationForm()
        {
            dataGV = Make<ListView>("dataGV");
            dataGV.View = View.Details;
            dataGV.FullRowSelect = true;
            dataGV.MultiSelect = false;
            // Seven 90-pixel columns in the order ID, Name, Length, Pixel, Unit, Remark, Decimal.
            // Code that reads or writes items must use this subitem order.
            foreach (string h in new[] { "ID", "Name", "Length", "Pixel", "Unit", "Remark", "Decimal" }) dataGV.Columns.Add(h, 90);
            dataGV.Size = new System.Drawing.Size(640, 200);
            cfname = Make<TextBox>("cfname");
            cfleangth = Make<TextBox>("cfleangth");
            cfPix = Make<TextBox>("cfPix");
            cfunit = Make<ComboBox>("cfunit");
            // DropDownList allows only the listed units and no typed text.
            cfunit.DropDownStyle = ComboBoxStyle.DropDownList;
            cfunit.Items.AddRange(new object[] { "μm", "mm", "cm", "inch", "mil", "thou" });
            cftxt = Make<TextBox>("cftxt");
            cbXiaoShuDian = Make<ComboBox>("cbXiaoShuDian");
            cbXiaoShuDian.DropDownStyle = ComboBoxStyle.DropDownList;
            cbXiaoShuDian.Items.AddRange(new object[] { "0", "1", "2", "3", "4" });
            // Index 2 selects "2", so the decimal choice starts at two places.
            cbXiaoShuDian.SelectedIndex = 2;
            BtDoccfAdd = Make<Button>("BtDoccfAdd");
            BtDoccfEdit = Make<Button>("BtDoccfEdit");
            btInPutDiaoDin = Make<Button>("btInPutDiaoDin");
            btOutPutDiaoDin = Make<Button>("btOutPutDiaoDin");
            btDocOK = Make<Button>("btDocOK");
            Stack(this, dataGV, cfname, cfleangth, cfPix, cfunit, cftxt, cbXiaoShuDian, BtDoccfAdd, BtDoccfEdit, btInPutDiaoDin,
                btOutPutDiaoDin, btDocOK);
            ClientSize = new System.Drawing.Size(660, 620);
        }
    }
}
