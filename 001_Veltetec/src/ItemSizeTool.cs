/*
 * Measures the disk space a directory tree takes and renders byte counts as text. getDirectorySize
 * recursively sums file lengths under a root. FormatSize scales a count by 1024 per unit, so it
 * can be given the other's total.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Management;
namespace Veltetec
{
    class ItemSizeTool
    {
        /// <summary>
        /// Item的總size
        /// </summary>
        public static long getDirectorySize(string root)
        {
            // Files directly in root are summed first, then each subdirectory adds its own
            // recursive total; an empty directory yields 0.
            long folderSize = 0;
            String[] fileList = System.IO.Directory.GetFiles(root);
            foreach (String file in fileList)
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(file);
                folderSize += fi.Length;
            }
            String[] folderList = System.IO.Directory.GetDirectories(root);
            foreach (String folder in folderList)
            {
                folderSize += getDirectorySize(folder);
            }
            return folderSize;
        }

        /// <summary>
        /// 轉換程B、KB、MB、GB、TB
        /// </summary>
        public static string FormatSize(double size)
        {
            // Each level checks whether the integer part is under 1024 before dividing again; e.g.
            // 1536 fails this test, becomes 1.5 and returns 1.50 KB.
            if ((long)size / 1024 == 0)
                return string.Format("{0} B", size);
            else
            {
                size = size / 1024;
                if ((long)size / 1024 == 0)
                    return string.Format("{0:0.00} KB", size);
                else
                {
                    size = size / 1024;
                    if ((long)size / 1024 == 0)
                        return string.Format("{0:0.00} MB", size);
                    else
                    {
                        size = size / 1024;
                        if ((long)size / 1024 == 0)
                            return string.Format("{0:0.00} GB", size);
                        else
                        {
                            size = size / 1024;
                            if ((long)size / 1024 == 0)
                                return string.Format("{0:0.00} TB", size);
                        }
                    }
                }
            }

            return "0 B"; 
        }    
    }
}
