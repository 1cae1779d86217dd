/*
 * Declares a handler for mouse clicks carrying EmotionItemMouseClickEventArgs.
 */
using System.Windows.Forms;


namespace RalreRio
{
    public delegate void EmotionItemMouseEventHandler(object sender, EmotionItemMouseClickEventArgs e);

}
