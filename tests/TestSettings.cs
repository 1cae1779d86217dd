using System;
using System.IO;

namespace Veltetec.Tests
{
    internal static class TestSettings
    {
        /// <summary>
        /// A settings folder of the test's own (temp/Veltetec&lt;name&gt;, emptied first) holding the shipped
        /// settings as setting/app/Veltetec.ini with their folders moved into it; the program reads it from now on.
        /// </summary>
        internal static string Use(string name)
        {
            string root = Path.Combine(Path.GetTempPath(), "Veltetec" + name);
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            string appDir = Path.Combine(root, "setting", "app");
            Directory.CreateDirectory(appDir);
            string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "C", "Users", "Public", "Documents", "setting", "app", "Veltetec.ini"));
            File.WriteAllText(Path.Combine(appDir, "Veltetec.ini"), shipped.Replace(@"C:\Users\Public\Documents", root));
            AppSetZentatoId.Variables.SettingIniFilePath = root;
            return root;
        }
    }
}
