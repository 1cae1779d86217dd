using System.IO;

namespace Veltetec.tools
{
    public static class FileTools
    {
        /// <summary>
        /// All lines of a text file, or null when it is missing or can't be read.
        /// </summary>
        public static string[] getFileAllLineDatas(string path)
        {
            try
            {
                return File.Exists(path) ? File.ReadAllLines(path) : null;
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
