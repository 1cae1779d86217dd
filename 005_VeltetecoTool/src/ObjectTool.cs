/*
 * A six-button bar whose clicks go through ToolButtonBar's selection and SelectedIndexChanged;
 * only the first four buttons are exposed by name.
 */
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool
{
    /// <summary>The object tools of the document view (six commands).</summary>
    public class ObjectTool : ToolButtonBar
    {
        public ObjectTool() : base(6)
        {}

        /// <summary>
        /// Buttons 4 and 5 have no property here; handlers see them only as SelectedIndex 4 or 5.
        /// </summary>
        public TipButton Bt0 { get { return Buttons[0]; } }
        public TipButton Bt1 { get { return Buttons[1]; } }
        public TipButton Bt2 { get { return Buttons[2]; } }
        public TipButton Bt3 { get { return Buttons[3]; } }
    }
}
