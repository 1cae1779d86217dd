using System;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// A row of TabCount TabButtons (Controls[0] is tab 0). Text holds the tab captions separated
    /// by '|'; clicking a tab selects it.
    /// </summary>
    public class TabBar : Control
    {
        private int selectedIndex = -1;

        public event EventHandler SelectedIndexChanged;

        public int TabCount
        {
            get { return Controls.Count; }
            set
            {
                SuspendLayout();
                while (Controls.Count > value)
                    Controls[Controls.Count - 1].Dispose();
                while (Controls.Count < value)
                {
                    TabButton bt = new TabButton();
                    bt.Font = Font;
                    bt.Click += TabButton_Click;
                    Controls.Add(bt);
                }
                if (selectedIndex >= value)
                    selectedIndex = -1;
                ApplyText();
                ResumeLayout(false);
                ResizeTabButton(value);
            }
        }

        /// <summary>
        /// The selected tab, -1 for none. Setting it marks that tab; SelectedIndexChanged is
        /// raised when the index changes.
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                bool changed = selectedIndex != value;
                selectedIndex = value;
                for (int i = 0; i < Controls.Count; i++)
                    ((TabButton)Controls[i]).Selected = i == value;
                if (changed)
                    SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Lays the first count tabs out side by side, equally wide, over the whole bar.
        /// </summary>
        public void ResizeTabButton(int count)
        {
            count = Math.Min(count, Controls.Count);
            if (count <= 0)
                return;
            int w = Width / count;
            for (int i = 0; i < count; i++)
                Controls[i].SetBounds(i * w, 0, i == count - 1 ? Width - i * w : w, Height);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ApplyText();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeTabButton(Controls.Count);
        }

        private void ApplyText()
        {
            string[] parts = (Text ?? "").Split('|');
            for (int i = 0; i < Controls.Count; i++)
                Controls[i].Text = i < parts.Length ? parts[i] : "";
        }

        private void TabButton_Click(object sender, EventArgs e)
        {
            SelectedIndex = Controls.IndexOf((Control)sender);
        }
    }
}
