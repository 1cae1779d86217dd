/*
 * Adds a root node for a given folder to a TreeView, fills it with that folder's immediate
 * subdirectories, and then expands the tree. Each node's Tag holds its full path, which
 * EnumAllFile reads, so any node passed to that method needs a path string in its Tag.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace oPhotoAlbum2
{
    public class oTreeView
    {
        public TreeView tv;

        public oTreeView(TreeView tree)
        {
            this.tv = tree;
        }

        public void EnumDrives(string filePath, string filename)
        {
            TreeNode tn = new TreeNode(filename);
            tn.Tag = filePath;
            tv.Nodes.Add(tn);
                        
            EnumAllFile(tn);
            tv.ExpandAll();
        }
        public void EnumAllFile(TreeNode ParNode)
        {
            string sPath = ParNode.Tag.ToString();

            if (sPath.Substring(sPath.Length - 1) != @"\")
            {
                sPath += @"\";
            }

            // A node that already has children is left as it is, so a repeated call adds no
            // duplicates.
            if (ParNode.Nodes.Count != 0)
            {
                return;
            }

            try
            {
                string[] dirs = Directory.GetDirectories(sPath);
                if (dirs.Length == 0) return;

                tv.BeginUpdate();
                TreeNode subNode;
                foreach (string d in dirs)
                {
                    subNode = new TreeNode();
                    // For sPath "C:\Photos\" and d "C:\Photos\2020", the last backslash is at
                    // index 9, so the node text becomes "2020".
                    subNode.Text = d.Substring(sPath.LastIndexOf(@"\") + 1);
                    subNode.ImageIndex = 2;
                    subNode.SelectedImageIndex = 1;
                    subNode.Tag = d;

                    ParNode.Nodes.Add(subNode);
                }
                
                tv.Select();
                tv.EndUpdate();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
    }
}
