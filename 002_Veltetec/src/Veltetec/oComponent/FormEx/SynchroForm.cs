namespace Veltetec.oComponent.FormEx
{
    /// <summary>
    /// Main window that MsgBox dialogs belong to: a dialog built for it is centred on it and
    /// owned by it unless another owner is given.
    /// </summary>
    public class SynchroForm : BaseForm
    {
    }
}
