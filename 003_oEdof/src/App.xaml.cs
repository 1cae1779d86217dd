using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using edof.ModelType;
using oEdof.GlobalState;

namespace oEdof
{
    /// <summary>
    /// 001 starts edof\oEdof.exe after writing the camera it hands over into device.txt and
    /// deviceNane.txt, and its product name into the pinje section of pinje_Configefile.ini.
    /// </summary>
    public partial class App : Application
    {
        private const string AppDir = @"C:\Users\Public\Documents\setting\app\";

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Global.SelectedDevice = File.ReadAllText(AppDir + "device.txt").Trim();
            Global.SelectedResolution = File.ReadAllText(AppDir + "deviceNane.txt").Trim();
            var productName = new StringBuilder(255);
            GetPrivateProfileString("pinje", "AppProductName", "", productName, 255, AppDir + "pinje_Configefile.ini");
            Camera.projectName = productName.ToString();
            Camera.pathName = Camera.projectName.Replace("_", "").Replace(" ", "");
            new MainWindow().Show();
        }
    }
}
