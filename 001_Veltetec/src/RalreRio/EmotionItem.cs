/*
 * A named emoticon image, and the event arguments that pass one such item to a click handler; both
 * only hold the references given to them.
 */
using System;
using System.Drawing;

namespace RalreRio
{
    /// <summary>
    /// One emoticon: its name and picture.
    /// </summary>
    public class EmotionItem
    {
        public EmotionItem(string text, Image image)
        {
            Text = text;
            Image = image;
        }

        public string Text { get; set; }
        public Image Image { get; set; }
    }

    public class EmotionItemMouseClickEventArgs : EventArgs
    {
        public EmotionItemMouseClickEventArgs(EmotionItem item)
        {
            Item = item;
        }

        public EmotionItem Item { get; private set; }
    }
}
