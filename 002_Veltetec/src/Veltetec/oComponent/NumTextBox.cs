using System;
using System.Globalization;

namespace Veltetec.oComponent
{
    /// <summary>
    /// Text box for a number between Min and Max; TextValueChaned follows every text change.
    /// </summary>
    public class NumTextBox : TextBoxExljt
    {
        public double Min { get; set; }

        public double Max { get; set; } = 100D;

        /// <summary>
        /// Raised after the text changed, typed or set from code.
        /// </summary>
        public event EventHandler TextValueChaned;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // A number above Max can't come back into range by typing more digits, so it is
            // replaced by Max at once; the replacement raises the event itself.
            if (double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double v) && v > Max)
            {
                Text = Max.ToString();
                SelectionStart = Text.Length;
                return;
            }
            TextValueChaned?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnLeave(EventArgs e)
        {
            if (double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double v) && v < Min)
                Text = Min.ToString();
            base.OnLeave(e);
        }
    }
}
