/*
 * Fills a WinForms TreeView with one root node per drive, using image 1 for CD-ROM drives and
 * image 0 for all other drives. It then adds each drive's immediate subfolders as child nodes. The
 * whole tree is cleared and built once, in the constructor, and deeper folder levels are not
 * loaded.
 */
using System.IO;
using System.Windows.Forms;

namespace oPhotoAlbum2
{
    public class treeView
    {

        #region
        // 트리뷰에 드라이브 및 하위 폴더 표시

        private TreeView tv;

        public treeView(TreeView tree)
        {
            tv = tree;
            ListDrivers();
        }

        void ListDrivers()
        {
            tv.Nodes.Clear();
            DriveInfo[] diArr = DriveInfo.GetDrives();

            foreach (DriveInfo dri in diArr)
            {
                TreeNode tn = tv.Nodes.Add(dri.Name);
                switch (dri.DriveType)
                {
                    // 만약 드라이브가 CD-ROM 이라면...
                    case DriveType.CDRom:
                        {
                            tn.ImageIndex = 1;
                            tn.SelectedImageIndex = 1;
                            break;
                        }
                    default:
                        {
                            tn.ImageIndex = 0;
                            tn.SelectedImageIndex = 0;
                            break;
                        }
                }
            }

            foreach (TreeNode tn in tv.Nodes)
            {
                NodeUpdate(tn);
            }
        }


        void NodeUpdate(TreeNode node)
        {
            // Any failure, such as a drive that is not ready or a folder that cannot be read, is
            // swallowed and leaves the node with no children.
            try
            {
                node.Nodes.Clear();
                // FullPath joins node texts from the root down, so for a drive node it gives the
                // drive name, such as "C:\", as the folder to list.
                DirectoryInfo dir = new DirectoryInfo(node.FullPath);
                DirectoryInfo[] arrSiDir = dir.GetDirectories();

                foreach (DirectoryInfo cDir in arrSiDir)
                {
                    node.Nodes.Add(cDir.Name);
                }
            }
            catch { }
        }

        #endregion

    }
}
