/*
 * Static helpers that build a MsgBoxInternal dialog, style it and hand it a caption, a message and
 * one to three button labels, plus an optional check box label. Each overload creates a fresh
 * dialog, with or without a SynchroForm. Each one sets the dialog TopMost and gives bt1 through
 * bt5 white text before the final Show call, whose int result the typed overloads return
 * unchanged. Overloads taking a Font apply it to the dialog and, in most cases, to its direct
 * child controls. IsImageMode equal to 2 switches to a taller title bar, and the two-button
 * overloads then also enlarge the dialog and its buttons by half.
 */
namespace Veltetec.oComponent.FormEx
{
    using System.Drawing;
    using System.Windows.Forms;

    public class MsgBox
    {
        /// <summary>
        /// Message-only variant tied to a SynchroForm: no caption or button labels are passed, and
        /// the method returns nothing, so the caller gets no result from the dialog.
        /// </summary>
        public static void Show(SynchroForm syncForm, string msgText)
        {
            MsgBoxInternal dialog = new MsgBoxInternal(syncForm);
            dialog.TopMost = true;
            // White text is set on all five buttons before Show, so it is already in place when
            // the dialog first appears.
            dialog.bt5.ForeColor = Color.White;
            dialog.bt4.ForeColor = Color.White;
            dialog.bt3.ForeColor = Color.White;
            dialog.bt2.ForeColor = Color.White;
            dialog.bt1.ForeColor = Color.White;
            dialog.Show(msgText);
        }

        /// <summary>
        /// Same as the overload above, but the dialog is built with its parameterless constructor,
        /// so no SynchroForm is involved.
        /// </summary>
        public static void Show(string msgText)
        {
            MsgBoxInternal dialog = new MsgBoxInternal();
            dialog.TopMost = true;
            dialog.bt5.ForeColor = Color.White;
            dialog.bt4.ForeColor = Color.White;
            dialog.bt3.ForeColor = Color.White;
            dialog.bt2.ForeColor = Color.White;
            dialog.bt1.ForeColor = Color.White;
            dialog.Show(msgText);
        }

        /// <summary>
        /// One-button variant with font, mode and owner form; it returns whatever int the dialog's
        /// three-string Show produces.
        /// </summary>
        public static int Show(SynchroForm syncForm, string captionText, string msgText, string buttontText, Font ft, int IsImageMode, BaseForm ssform)
        {
            MsgBoxInternal dialog = new MsgBoxInternal(syncForm);
            // Only the value 2 changes anything here: it sets IsMaxMinBoxMode to 2 and
            // TitleBarHeight to 50, while any other value keeps the dialog's defaults.
            if (IsImageMode == 2)
            {
                dialog.IsMaxMinBoxMode = 2;
                dialog.TitleBarHeight = 50;
            }
            dialog.TopMost = true;
            dialog.Font = ft;
            // Setting Font on the form reaches only children that have no font of their own; this
            // loop also overrides direct children with an explicit font. Controls holds only
            // direct children, so nested controls get the font only through inheritance from their
            // parent.
            foreach (Control control in dialog.Controls)
            {
                control.Font = ft;
            }
            dialog.bt5.ForeColor = Color.White;
            dialog.bt4.ForeColor = Color.White;
            dialog.bt3.ForeColor = Color.White;
            dialog.bt2.ForeColor = Color.White;
            dialog.bt1.ForeColor = Color.White;
            // A null ssform leaves Owner unset. Otherwise, in Windows Forms an owned form stays in
            // front of its owner and is minimized and closed along with it.
            if (ssform != null)
            {
                dialog.Owner = ssform;
            }
            // The result is passed straight through; this class adds no mapping of its own between
            // buttons and numbers.
            return dialog.Show(captionText, msgText, buttontText);
        }

        /// <summary>
        /// Same as the previous overload, but with no owner form.
        /// </summary>
        public static int Show(SynchroForm syncForm, string captionText, string msgText, string buttontText, Font ft, int IsImageMode)
        {
            MsgBoxInternal dialog = new MsgBoxInternal(syncForm);
            if (IsImageMode == 2)
            {
                dialog.IsMaxMinBoxMode = 2;
                dialog.TitleBarHeight = 50;
            }
            dialog.TopMost = true;
            dialog.Font = ft;
            foreach (Control control in dialog.Controls)
            {
                control.Font = ft;
            }
            dialog.bt5.ForeColor = Color.White;
            dialog.bt4.ForeColor = Color.White;
            dialog.bt3.ForeColor = Color.White;
            dialog.bt2.ForeColor = Color.White;
            dialog.bt1.ForeColor = Color.White;
            return dialog.Show(captionText, msgText, buttontText);
        }

        /// <summary>
        /// One-button variant without a SynchroForm. Unlike the other Font overloads, it sets the
        /// font on the dialog only, so child controls pick it up only where they have no font of
        /// their own.
        /// </summary>
        public static int Show(string captionText, string msgText, string buttontText, Font ft, int IsImageMode)
        {
            MsgBoxInternal dialog = new MsgBoxInternal();
            dialog.bt1.Focus();
            if (IsImageMode == 2)
            {
                dialog.IsMaxMinBoxMode = 2;
                dialog.TitleBarHeight = 50;
            }
            dialog.TopMost = true;
            dialog.Font = ft;
            dialog.bt5.ForeColor = Color.White;
            dialog.bt4.ForeColor = Color.White;
            dialog.bt3.ForeColor = Color.White;
            dialog.bt2.ForeColor = Color.White;
            dialog.bt1.ForeColor = Color.White;
            return dialog.Show(captionText, msgText, buttontText);
        }

        /// <summary>
        /// Two-button variant. Here IsImageMode both drives the sizing below and is passed on to
        /// the dialog's five-argument Show.
        /// </summary>
        public static int Show(SynchroForm syncForm, string captionText, string msgText, string buttontText1, string buttontText2, Font ft, int IsImageMode, BaseForm ssform)
        {
            MsgBoxInternal dialog = new MsgBoxInternal(syncForm);
            dialog.bt1.Focus();
            if (IsImageMode == 2)
            {
                dialog.IsMaxMinBoxMode = 2;
                dialog.TitleBarHeight = 50;
                // Each dimension grows by half, with the fraction truncated by the int cast. For
                // example, a width of 301 becomes (int)150.5 = 150 plus 301 = 451, and a height of
                // 200 becomes 300.
                dialog.Width = ((int)(dialog.Width * 0.5)) + dialog.Width;
                dialog.Height = ((int)(dialog.Height * 0.5)) + dialog.Height;
                // One size is computed once from bt1 before any button is resized, so all five
                // buttons end up the same size whatever they were before. For example, a 75 by 23
                // button gives 37+75 = 112 by 11+23 = 34.
                Size size = new Size(((int)(dialog.bt1.Size.Width * 0.5)) + dialog.bt1.Size.Width, ((int)(dialog.bt1.Size.Height * 0.5)) + dialog.bt1.Size.Height);
                dialog.bt5.Size = size;
                dialog.bt4.Size = size;
                dialog.bt3.Size = size;
                dialog.bt2.Size = size;
                dialog.bt1.Size = size;
            }
            dialog.Font = ft;
            dialog.TopMost = true;
            foreach (Control control in dialog.Controls)
            {
                control.Font = ft;
            }
            dialog.bt5.ForeColor = Color.White;
            dialog.bt4.ForeColor = Color.White;
            dialog.bt3.ForeColor = Color.White;
            dialog.bt2.ForeColor = Color.White;
            dialog.bt1.ForeColor = Color.White;
            // Same owner rule as in the one-button overload: a null ssform leaves the dialog
            // unowned.
            if (ssform != null)
            {
                dialog.Owner = ssform;
            }
            // IsImageMode is forwarded so the dialog's own Show sees the same mode that chose the
            // sizes above.
            return dialog.Show(captionText, msgText, buttontText1, buttontText2, IsImageMode);
        }

        /// <summary>
        /// Same as the previous overload, but with no owner form.
        /// </summary>
        public static int Show(SynchroForm syncForm, string captionText, string msgText, string buttontText1, string buttontText2, Font ft, int IsImageMode)
        {
            MsgBoxInternal dialog = new MsgBoxInternal(syncForm);
            dialog.bt1.Focus();
            if (IsImageMode == 2)
            {
                dialog.IsMaxMinBoxMode = 2;
                dialog.TitleBarHeight = 50;
                dialog.Width = ((int)(dialog.Width * 0.5)) + dialog.Width;
                dialog.Height = ((int)(dialog.Height * 0.5)) + dialog.Height;
                Size size = new Size(((int)(dialog.bt1.Size.Width * 0.5)) + dialog.bt1.Size.Width, ((int)(dialog.bt1.Size.Height * 0.5)) + dialog.bt1.Size.Height);
                dialog.bt5.Size = size;
                dialog.bt4.Size = size;
                dialog.bt3.Size = size;
                dialog.bt2.Size = size;
                dialog.bt1.Size = size;
            }
            dialog.Font = ft;
            dialog.TopMost = true;
            foreach (Control control in dialog.Controls)
            {
                control.Font = ft;
            }
            dialog.bt5.ForeColor = Color.White;
            dialog.bt4.ForeColor = Color.White;
            dialog.bt3.ForeColor = Color.White;
            dialog.bt2.ForeColor = Color.White;
            dialog.bt1.ForeColor = Color.White;
            return dialog.Show(captionText, msgText, buttontText1, buttontText2, IsImageMode);
        }

        /// <summary>
        /// Two-button variant without a SynchroForm or a font, so the dialog keeps its designer
        /// font. In mode 2 it resizes the dialog and buttons exactly as the overloads above do.
        /// </summary>
        public static int Show(string captionText, string msgText, string buttontText1, string buttontText2, int IsImageMode)
        {
            MsgBoxInternal dialog = new MsgBoxInternal();
            dialog.bt1.Focus();
            if (IsImageMode == 2)
            {
                dialog.IsMaxMinBoxMode = 2;
                dialog.TitleBarHeight = 50;
                dialog.Width = ((int)(dialog.Width * 0.5)) + dialog.Width;
                dialog.Height = ((int)(dialog.Height * 0.5)) + dialog.Height;
                Size size = new Size(((int)(dialog.bt1.Size.Width * 0.5)) + dialog.bt1.Size.Width, ((int)(dialog.bt1.Size.Height * 0.5)) + dialog.bt1.Size.Height);
                dialog.bt5.Size = size;
                dialog.bt4.Size = size;
                dialog.bt3.Size = size;
                dialog.bt2.Size = size;
                dialog.bt1.Size = size;
            }
            dialog.TopMost = true;
            dialog.bt5.ForeColor = Color.White;
            dialog.bt4.ForeColor = Color.White;
            dialog.bt3.ForeColor = Color.White;
            dialog.bt2.ForeColor = Color.White;
            dialog.bt1.ForeColor = Color.White;
            return dialog.Show(captionText, msgText, buttontText1, buttontText2, IsImageMode);
        }

        /// <summary>
        /// Three-button variant. Here IsImageMode only changes the title bar; unlike the two-button
        /// overloads, the dialog and its buttons keep their size.
        /// </summary>
        public static int Show(SynchroForm syncForm, string captionText, string msgText, string buttonText1, string buttontText2, string buttonText3, Font ft, int IsImageMode, BaseForm ssform)
        {
            MsgBoxInternal dialog = new MsgBoxInternal(syncForm);
            dialog.bt1.Focus();
            if (IsImageMode == 2)
            {
                dialog.IsMaxMinBoxMode = 2;
                dialog.TitleBarHeight = 50;
            }
            dialog.TopMost = true;
            dialog.Font = ft;
            foreach (Control control in dialog.Controls)
            {
                control.Font = ft;
            }
            dialog.bt5.ForeColor = Color.White;
            dialog.bt4.ForeColor = Color.White;
            dialog.bt3.ForeColor = Color.White;
            dialog.bt2.ForeColor = Color.White;
            dialog.bt1.ForeColor = Color.White;
            if (ssform != null)
            {
                dialog.Owner = ssform;
            }
            return dialog.Show(captionText, msgText, buttonText1, buttontText2, buttonText3);
        }

        /// <summary>
        /// Same as the previous overload, but with no owner form.
        /// </summary>
        public static int Show(SynchroForm syncForm, string captionText, string msgText, string buttonText1, string buttontText2, string buttonText3, Font ft, int IsImageMode)
        {
            MsgBoxInternal dialog = new MsgBoxInternal(syncForm);
            dialog.bt1.Focus();
            if (IsImageMode == 2)
            {
                dialog.IsMaxMinBoxMode = 2;
                dialog.TitleBarHeight = 50;
            }
            dialog.TopMost = true;
            dialog.Font = ft;
            foreach (Control control in dialog.Controls)
            {
                control.Font = ft;
            }
            dialog.bt5.ForeColor = Color.White;
            dialog.bt4.ForeColor = Color.White;
            dialog.bt3.ForeColor = Color.White;
            dialog.bt2.ForeColor = Color.White;
            dialog.bt1.ForeColor = Color.White;
            return dialog.Show(captionText, msgText, buttonText1, buttontText2, buttonText3);
        }

        /// <summary>
        /// Three-button variant with no SynchroForm, font or mode, so the dialog keeps its default
        /// font and layout.
        /// </summary>
        public static int Show(string captionText, string msgText, string buttonText1, string buttontText2, string buttonText3)
        {
            MsgBoxInternal dialog = new MsgBoxInternal();
            dialog.TopMost = true;
            dialog.bt5.ForeColor = Color.White;
            dialog.bt4.ForeColor = Color.White;
            dialog.bt3.ForeColor = Color.White;
            dialog.bt2.ForeColor = Color.White;
            dialog.bt1.ForeColor = Color.White;
            return dialog.Show(captionText, msgText, buttonText1, buttontText2, buttonText3);
        }

        /// <summary>
        /// Adds checkBoxText, which is handed with the three button labels to the dialog's
        /// six-string Show; the returned int is whatever that Show produces.
        /// </summary>
        public static int Show(SynchroForm syncForm, string captionText, string msgText, string buttonText1, string buttontText2, string buttonText3, string checkBoxText)
        {
            MsgBoxInternal dialog = new MsgBoxInternal(syncForm);
            dialog.TopMost = true;
            dialog.bt5.ForeColor = Color.White;
            dialog.bt4.ForeColor = Color.White;
            dialog.bt3.ForeColor = Color.White;
            dialog.bt2.ForeColor = Color.White;
            dialog.bt1.ForeColor = Color.White;
            return dialog.Show(captionText, msgText, buttonText1, buttontText2, buttonText3, checkBoxText);
        }

        /// <summary>
        /// Same as the overload above, but built without a SynchroForm.
        /// </summary>
        public static int Show(string captionText, string msgText, string buttonText1, string buttontText2, string buttonText3, string checkBoxText)
        {
            MsgBoxInternal dialog = new MsgBoxInternal();
            dialog.TopMost = true;
            dialog.bt5.ForeColor = Color.White;
            dialog.bt4.ForeColor = Color.White;
            dialog.bt3.ForeColor = Color.White;
            dialog.bt2.ForeColor = Color.White;
            dialog.bt1.ForeColor = Color.White;
            return dialog.Show(captionText, msgText, buttonText1, buttontText2, buttonText3, checkBoxText);
        }
    }
}
