using System;
using System.Windows.Forms;

namespace Veltetec
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm form = new MainForm();
            // MainForm is the message filter of the whole program (PreFilterMessage).
            Application.AddMessageFilter(form);
            Application.Run(form);
        }

        /// <summary>True when this build is the product of that name.</summary>
        public static bool IsAssembly(string productName)
        {
            return string.Equals(Application.ProductName, productName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
