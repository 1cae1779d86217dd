namespace CusCheckedListBox
{
    /// <summary>
    /// An entry of a CoolCheckedListBox; it shows as its text.
    /// </summary>
    public class CoolItem
    {
        public CoolItem(string text, bool isChecked)
        {
            Text = text;
            IsChecked = isChecked;
        }

        public string Text { get; }

        public bool IsChecked { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
