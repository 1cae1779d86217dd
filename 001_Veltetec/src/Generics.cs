using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// The child form the main form shows at present; it is closed through IMyChildForm.
    /// </summary>
    public static class Generics
    {
        public static Form CurrentChildForm;
    }

    /// <summary>
    /// A form that opens child forms.
    /// </summary>
    public interface IMyParentForm
    {
    }

    /// <summary>
    /// A child form the main form can close.
    /// </summary>
    public interface IMyChildForm
    {
        void Iclose();
    }
}
