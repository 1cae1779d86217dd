/*
 * Builds the scale bar dialog's controls and nothing else: it creates each labelled field, fills
 * the length and unit lists with fixed entries, groups the colour and backdrop controls in panel1,
 * and hands everything to Stack. Every field is public so the code that shows the dialog can read
 * and wire them, and no handlers or checks on the typed values live here.
 */
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using static Veltetec.PlainLayout;

namespace Veltetec
{
    /// <summary>
    /// The scale bar dialog (MainForm.ScaleBarForm.cs/109.cs): type, length (a multiple of 100 units in
    /// cblenght), unit, size, colour and backdrop.
    /// </summary>
    public class SetScaleForm : BaseForm
    {
        public Label lbType, lbLength, lbLength1, lbWidth, lbScaleUnit, lbColor, lbbackdropColor;
        public ComboBox cbType, cblenght, cbScaleUnit;
        public TextBox txtLength, txtWidth;
        public CheckBox Ck_MuScale, ckbackdrop;
        public ColorControl colorControl2;
        public Panel panel1;
        public Button btOK, btCancel, btRedo, btbiaoding;

        public SetScaleForm()
        {
            lbType = Make<Label>("lbType");
            cbType = List("cbType");
            lbLength = Make<Label>("lbLength");
            cblenght = List("cblenght");
            // Fills cblenght with ten entries: i runs from 1 to 10 and each is multiplied by 100,
            // so the list holds 100, 200 … 1000 and item n holds (n + 1) * 100.
            for (int i = 1; i <= 10; i++) cblenght.Items.Add((i * 100).ToString());
            lbLength1 = Make<Label>("lbLength1");
            txtLength = Make<TextBox>("txtLength", "100");
            lbWidth = Make<Label>("lbWidth");
            txtWidth = Make<TextBox>("txtWidth", "3");
            lbScaleUnit = Make<Label>("lbScaleUnit");
            cbScaleUnit = List("cbScaleUnit");
            cbScaleUnit.Items.AddRange(new object[] { "μm", "mm", "cm", "inch", "mil", "thou" });
            Ck_MuScale = Make<CheckBox>("Ck_MuScale");
            panel1 = Make<Panel>("panel1");
            lbColor = Make<Label>("lbColor");
            colorControl2 = Make<ColorControl>("colorControl2");
            ckbackdrop = Make<CheckBox>("ckbackdrop");
            lbbackdropColor = Make<Label>("lbbackdropColor");
            // Sized for four 30-pixel rows plus 8 (4 * 30 + 8 = 128) before Stack places the four
            // colour and backdrop controls into panel1.
            panel1.Height = 4 * 30 + 8;
            Stack(panel1, lbColor, colorControl2, ckbackdrop, lbbackdropColor);
            btbiaoding = Make<Button>("btbiaoding");
            btRedo = Make<Button>("btRedo");
            btOK = Make<Button>("btOK");
            btCancel = Make<Button>("btCancel");
            Stack(this, lbType, cbType, lbLength, cblenght, lbLength1, txtLength, lbWidth, txtWidth, lbScaleUnit, cbScaleUnit,
                Ck_MuScale, panel1, btbiaoding, btRedo, btOK, btCancel);
            ClientSize = new System.Drawing.Size(300, 680);
        }

        /// <summary>
        /// Makes a combo box whose DropDownList style lets the user only pick a listed item, never
        /// type free text.
        /// </summary>
        private static ComboBox List(string name)
        {
            ComboBox cb = Make<ComboBox>(name);
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            return cb;
        }
    }
}
