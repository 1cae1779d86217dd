using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using velvivio.GlobalState;
using velvivio.ModelType;

namespace velvivio
{
    /// <summary>
    /// 001 starts this program (as edof\oEdof_stitch.exe) after writing the camera it hands over into
    /// device.txt and deviceNane.txt, and its product name into the pinje section of
    /// pinje_Configefile.ini. A host that starts it as a child names the device type (e.g.
    /// RTSP_TYPE) as the first argument.
    /// </summary>
    public partial class App : Application
    {
        private const string AppDir = @"C:\Users\Public\Documents\setting\app\";

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Global.SelectedDevice = File.Exists(AppDir + "device.txt") ? File.ReadAllText(AppDir + "device.txt").Trim() : "";
            Global.SelectedResolution = File.Exists(AppDir + "deviceNane.txt") ? File.ReadAllText(AppDir + "deviceNane.txt").Trim() : "";
            if (e.Args.Length > 0)
            {
                Global.StarType = Global.StartTypeEnum.CHILD_EXE;
                Enum.TryParse(e.Args[0], out Global.DeviceType);
            }
            var productName = new StringBuilder(255);
            GetPrivateProfileString("pinje", "AppProductName", "", productName, 255, AppDir + "pinje_Configefile.ini");
            Camera.projectName = productName.ToString();
            Camera.pathName = Camera.projectName.Replace("_", "").Replace(" ", "");
            new MainWindow().Show();
        }
    }
}
