/*
 * Shows a modal choice of three positions to use on close and reports the pick through
 * SelectedOption and IsConfirmed, which only the two button handlers change. On construction it
 * reads a language value from a per-project .ini file through the Win32 profile API. It then
 * passes that value to five lookup methods, each returning the caption for one control. Confirm
 * maps the checked radio button to a CloseOption and closes with a true dialog result, while close
 * closes with false.
 */
using MahApps.Metro.Controls;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace oEdof.Views
{
    public partial class CloseConfirmDialog : MetroWindow
    {
        /// <summary>
        /// Set to CurrentPos by the constructor, and keeps its earlier value if no radio button is
        /// checked or the dialog is dismissed.
        /// </summary>
        public CloseOption SelectedOption { get; private set; }
        /// <summary>
        /// True only after the confirm button; the constructor and the close button leave it false.
        /// </summary>
        public bool IsConfirmed { get; private set; }

        /// <summary>
        /// Win32 profile reader: copies the value of key in section into retVal, or def when the
        /// file or key is missing, truncated to fit size characters.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
            string section,
            string key,
            string def,
            StringBuilder retVal,
            int size,
            string filePath);

        public CloseConfirmDialog()
        {
            // Must run before Localization, which writes captions into the named controls this
            // call creates.
            InitializeComponent();
            SelectedOption = CloseOption.CurrentPos;
            IsConfirmed = false;
            Localization();
        }

        private string ReadIniFile(string section, string key, string filePath)
        {
            StringBuilder temp = new StringBuilder(255);
            // The empty default means a missing file or key yields "", which matches no language
            // branch and so selects the fallback captions.
            GetPrivateProfileString(section, key, "", temp, 255, filePath);
            return temp.ToString();
        }

        private void Localization()
        {
            // The project name serves as both section and file name, so each project keeps its own
            // setting file in a fixed shared folder.
            string language = ReadIniFile(edof.ModelType.Camera.projectName, "language",
                 "C:\\Users\\Public\\Documents\\setting\\app\\" + edof.ModelType.Camera.projectName + ".ini");

            this.Title = GetCloseConfirmTitle(language);
            rdCurrentPos.Content = GetCurrentPosText(language);
            rdOriginalPos.Content = GetOriginalPosText(language);
            rdOpenPos.Content = GetOpenPosText(language);
            btnConfirm.Content = GetConfirmText(language);
        }

        private string GetCloseConfirmTitle(string langFile)
        {
            // The value is compared exactly and case-sensitively with a fixed set of file-name
            // strings, and anything else, empty included, falls through to the final return. All
            // five lookups test the same keys, so a new language must be added to each of them.
            if (langFile == "0x0804.ini")
                return "关闭确认";
            else if (langFile == "0x0409.ini")
                return "Close Confirmation";
            else if (langFile == "0x0404.ini")
                return "關閉確認";
            else if (langFile == "0x0411.ini")
                return "終了確認";
            else if (langFile == "0x0419.ini")
                return "Подтверждение закрытия";
            else if (langFile == "0x040A.ini")
                return "Confirmación de cierre";
            else if (langFile == "0x0416.ini")
                return "Confirmação de fechamento";
            // Fallback caption, the same text as the first branch.
            return "关闭确认";
        }

        private string GetCurrentPosText(string langFile)
        {
            if (langFile == "0x0804.ini")
                return "保留当前位置";
            else if (langFile == "0x0409.ini")
                return "Keep current position";
            else if (langFile == "0x0404.ini")
                return "保留當前位置";
            else if (langFile == "0x0411.ini")
                return "現在の位置を保持";
            else if (langFile == "0x0419.ini")
                return "Сохранить текущую позицию";
            else if (langFile == "0x040A.ini")
                return "Mantener posición actual";
            else if (langFile == "0x0416.ini")
                return "Manter posição atual";
            return "保留当前位置";
        }

        private string GetOriginalPosText(string langFile)
        {
            if (langFile == "0x0804.ini")
                return "回到设定接口位置";
            else if (langFile == "0x0409.ini")
                return "Return to the original position";
            else if (langFile == "0x0404.ini")
                return "回到設定接口位置";
            else if (langFile == "0x0411.ini")
                return "設定インターフェース位置に戻る";
            else if (langFile == "0x0419.ini")
                return "Исходная позиция";
            else if (langFile == "0x040A.ini")
                return "Volver a posición original";
            else if (langFile == "0x0416.ini")
                return "Retornar à posição original";
            return "回到设定接口位置";
        }

        private string GetOpenPosText(string langFile)
        {
            if (langFile == "0x0804.ini")
                return "回到进入EDOF前的位置";
            else if (langFile == "0x0409.ini")
                return "Return to the position before entering EDOF";
            else if (langFile == "0x0404.ini")
                return "回到進入EDOF前的位置";
            else if (langFile == "0x0411.ini")
                return "EDOF開始前の位置に戻る";
            else if (langFile == "0x0419.ini")
                return "Позиция до EDOF";
            else if (langFile == "0x040A.ini")
                return "Posición antes de EDOF";
            else if (langFile == "0x0416.ini")
                return "Posição antes do EDOF";
            return "回到进入EDOF前的位置";
        }

        private string GetConfirmText(string langFile)
        {
            if (langFile == "0x0804.ini")
                return "确认";
            else if (langFile == "0x0409.ini")
                return "Confirm";
            else if (langFile == "0x0404.ini")
                return "確認";
            else if (langFile == "0x0411.ini")
                return "確認";
            else if (langFile == "0x0419.ini")
                return "Подтвердить";
            else if (langFile == "0x040A.ini")
                return "Confirmar";
            else if (langFile == "0x0416.ini")
                return "Confirmar";
            return "确认";
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Buttons are tested in this order. If none is checked, SelectedOption keeps its prior
            // value, CurrentPos from the constructor.
            if (rdCurrentPos.IsChecked == true)
            {
                SelectedOption = CloseOption.CurrentPos;
            }
            else if (rdOpenPos.IsChecked == true)
            {
                SelectedOption = CloseOption.OpenPos;
            }
            else if (rdOriginalPos.IsChecked == true)
            {
                SelectedOption = CloseOption.OriginalPos;
            }
             
            IsConfirmed = true;
            // WPF allows DialogResult only on a window shown with ShowDialog; setting it closes
            // that window and makes ShowDialog return true.
            this.DialogResult = true;
            this.Close();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Resetting these makes a dismissal read as not confirmed even if the caller checks
            // the properties instead of the dialog result.
            IsConfirmed = false;
            this.DialogResult = false;
            this.Close();
        }
    }
}
