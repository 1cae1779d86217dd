/*
 * Declares a handler signature taking a sender and SelectFaceArgs.
 */
namespace Framework.UI.WinForm.Controls.RTF
{
    public delegate void SelectFaceHnadler(object sender, SelectFaceArgs e);
}
