using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace oFiles
{
    /// <summary>
    /// File actions of the photo album: open with the system or Paint, show in Explorer, and the
    /// clipboard (file drop lists marked as copy or cut, and images).
    /// </summary>
    public class Files : IDisposable
    {
        private const string DropEffectFormat = "Preferred DropEffect";
        private const int DROPEFFECT_COPY = 5;
        private const int DROPEFFECT_MOVE = 2;

        public bool OpenFileWithDefaulSystemApp(string filePath)
        {
            if (!File.Exists(filePath))
                return false;
            try
            {
                Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void OpenWindowsDirectory(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
                Process.Start("explorer.exe", "/select,\"" + filePath + "\"");
        }

        public void OpenFileWithMsPaint(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
                Process.Start("mspaint.exe", "\"" + filePath + "\"");
        }

        public void CopyCutFiles2Clipboard(StringCollection filePaths, bool isCut)
        {
            DataObject data = new DataObject();
            data.SetFileDropList(filePaths);
            data.SetData(DropEffectFormat, new MemoryStream(BitConverter.GetBytes(isCut ? DROPEFFECT_MOVE : DROPEFFECT_COPY)));
            Clipboard.SetDataObject(data, true);
        }

        /// <summary>
        /// Whether the clipboard holds files and one of them has one of the extensions.
        /// </summary>
        public bool IsFilesInClipBoard(string[] extensions)
        {
            if (!Clipboard.ContainsFileDropList())
                return false;
            foreach (string file in Clipboard.GetFileDropList())
                if (Array.IndexOf(extensions, Path.GetExtension(file).ToLower()) >= 0)
                    return true;
            return false;
        }

        public void CopyImage2Clipboard(Image image)
        {
            if (image != null)
                Clipboard.SetImage(image);
        }

        /// <summary>
        /// Whether the files on the clipboard were cut rather than copied.
        /// </summary>
        public bool IsDataFromCutInClipboard()
        {
            MemoryStream effect = Clipboard.GetData(DropEffectFormat) as MemoryStream;
            if (effect == null || effect.Length < 4)
                return false;
            byte[] bytes = new byte[4];
            effect.Read(bytes, 0, 4);
            return (BitConverter.ToInt32(bytes, 0) & DROPEFFECT_MOVE) != 0;
        }

        public void Dispose()
        {
        }
    }
}
