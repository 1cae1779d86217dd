/*
 * Lists the files of one or more folders in a WinForms ListView as tiles with thumbnails and
 * detail columns (type, modified time, size in KB and, for pictures, width*height), and acts on
 * those files on disk. The folder loaders add rows that share one translucent placeholder tile,
 * then send WM_ADDITEMS_FINISHED to a caller's window. LoadDocs2ListView later swaps each
 * placeholder for a real thumbnail. Single files from a paste or a folder watcher enter at the top
 * through LoadDoc2ListView. Selection, navigation, copy, delete and rename code turns a row index
 * into a path through listFileInfo, so rows, entries and images must change together.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.Specialized;
using System.Drawing.Printing;
using System.Management;
using System.Drawing.Imaging;
using oFiles;
using oModules;
namespace oPhotoAlbum2
{
    /// <summary>
    /// Keeps three parallel lists in step: entry k of listFileInfo is the file shown by
    /// lv.Items[k], and il.Images[lv.Items[k].ImageIndex] is that item's thumbnail (the same k
    /// after a folder load; a file added later heads the list with the last image). Any insert or
    /// remove must update all three.
    /// </summary>
    public class oListView
    {
        /// <summary>
        /// 在 ListView Control 内部，如果把 View 属性设置成 LargImageList 时需要此变量
        /// </summary>
        public ListView lv;
        /// <summary>
        /// Holds the thumbnails. The constructor creates it before ListViewInit, which hands it to
        /// lv as LargeImageList and sets its tile size and colour depth.
        /// </summary>
        public ImageList il;
        /// <summary>
        /// Makes each thumbnail at the tile size il had when the constructor ran; SetImageSize
        /// later changes il but does not rebuild this object.
        /// </summary>
        private Thumbnail thumb;
        /// <summary>
        /// Custom message sent with wParam and lParam 0 to the caller's window once a folder load
        /// has added all its rows.
        /// </summary>
        public const int WM_ADDITEMS_FINISHED = 0x6000;	//秀完之后发消息
        /// <summary>
        /// Sent to hwndMsg by lv_AfterLabelEdit when the new name equals the old one, and when the
        /// name used differs from the label as typed or the move fails.
        /// </summary>
        private const int WM_ADDITEMSUB_FINISHED = 0x6001;   //添加子项目完成
        /// <summary>
        /// Has the same value as WM_ADDITEMSUB_FINISHED, so a receiving window gets one message
        /// number for both.
        /// </summary>
        private const int WM_ADDITEMS_REFRESH = 0x6001; //刷新显示秀图
        /// <summary>
        /// Win32 SendMessage is synchronous: it returns only after the target window has handled
        /// the message, so that window's handler runs before the calling method goes on.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// Binds the control, turns on in-place label editing (RenameFIles needs it and
        /// lv_AfterLabelEdit handles the result) and sizes the tiles. It sizes the field il, not
        /// imgList, so il must already be the same list, as the constructor arranges.
        /// </summary>
        protected void ListViewInit(ListView list, ImageList imgList)
        {
            lv = list;
            list.LabelEdit = true;
            lv.LargeImageList = imgList;
            lv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            lv.AfterLabelEdit += new LabelEditEventHandler(lv_AfterLabelEdit);
            // Image mode 2 gets 230x130 tiles; every other mode gets 127x75.
            if ((Veltetec.MainForm.IsImageMode == 2))
            {
                il.ImageSize = new Size(230, 130);
            }
            else
            {
                il.ImageSize = new Size(127, 75);
            }
            il.ColorDepth = ColorDepth.Depth24Bit;
        }
        /// <summary>
        /// Clears thumbnails, file entries and rows together, so no row is left pointing at a
        /// missing entry or image.
        /// </summary>
        protected void ListViewClear()
        {
            il.Images.Clear();
            listFileInfo.Clear();
            lv.Items.Clear();
        }

        /// <summary>
        /// Shell and clipboard helper. Dispose sets it to null, so the methods that use it are not
        /// for use after Dispose.
        /// </summary>
        private Files fs = new Files();
        private List<int> listSelectedItemIndex = new List<int>();
        /// <summary>
        /// Entry k is the file of row k. Selection, navigation and rename code index it directly
        /// with lv row indexes, so every insert or removal here must match one in the rows.
        /// </summary>
        public List<FileInfo> listFileInfo = new List<FileInfo>();
        public Thread oThread = null;
        /// <summary>
        /// Scratch list of cloned rows, cleared and refilled whenever LoadDoc2ListView or
        /// DeleteFiles rebuilds the rows.
        /// </summary>
        private ArrayList alistItems = new ArrayList();
        public List<Image> alistImage = new List<Image>();
        /// <summary>
        /// Last thumbnail added by LoadDoc2ListView; test draws it.
        /// </summary>
        private Image imgtest=null;
        /// <summary>
        /// Snapshot of the selection that DeleteFiles takes before it removes any row, since
        /// removing rows changes lv.SelectedItems while it is being walked.
        /// </summary>
        public List<ListViewItem> lvSelectedItems = new List<ListViewItem>();
        /// <summary>
        /// Window for rename messages; IntPtr.Zero until SetReceiveMsgWnd is called.
        /// </summary>
        private IntPtr hwndMsg = IntPtr.Zero;
        /// <summary>
        /// The order matters: il must exist before ListViewInit sets its size, and thumb is sized
        /// from il only after that.
        /// </summary>
        public oListView(ListView list)
        {
            il = new ImageList();
            ListViewInit(list, il);
            thumb = new Thumbnail(il.ImageSize.Width, il.ImageSize.Height);
            fs = new Files();
        }
        /// <summary>
        /// Empties the view first (rows, files and thumbnails together; il stays usable), so the
        /// folder is loaded again at the new tile size.
        /// </summary>
        public void SetImageSize(int w,int h)
        {
            ListViewClear();
            il.ImageSize = new Size(w,h);
            il.ColorDepth = ColorDepth.Depth24Bit;
        }
        /// <summary>
        /// Releases the image list and the Files helper and drops the file list; the ListView from
        /// the constructor is left to its owner. The fields become null, so no other method should
        /// be called afterwards.
        /// </summary>
        public void Dispose()
        {
            if (il != null)
            {
                il.Dispose();
                il = null;
            }
            if (fs != null)
            {
                fs.Dispose();
                fs = null;
            }
            if(listFileInfo!=null)
            {
                listFileInfo.Clear();
                listFileInfo = null;
            }
        }
        /// <summary>
        /// Clears the view and lists the files of the given folders. With one folder, every listed
        /// type is taken. With several, each folder's position decides its type: 0 pictures (jpg,
        /// bmp, png, tiff), 1 pdf, 2 mkv, avi and mp4 videos, 3 rtf. A null array returns with the
        /// view untouched.
        /// </summary>
        public void AddItems2ListView(IntPtr hwndReceiveMsg,params string[] strFolderName)
        {
            if (strFolderName == null) return;
            int i = 0;
            //清除
            il.Images.Clear();
            listFileInfo.Clear();
            lv.Items.Clear();
            int n = strFolderName.Length;//获取总的Path Count
            //创建一个默认图标
            Bitmap bmImage=new Bitmap(il.ImageSize.Width,il.ImageSize.Height);
            Graphics grImage=Graphics.FromImage(bmImage);
            // One placeholder tile at the current image size, filled with blue at alpha 50 of 255.
            // The same bitmap is added once for each listed row, and LoadDocs2ListView later
            // overwrites those slots.
            grImage.Clear(Color.FromArgb(50,Color.Blue));
            // Stops repainting while rows are added; the finally block below always pairs it with
            // EndUpdate.
            lv.BeginUpdate();
            try
            {
            // An empty folder array also lands in the else branch, where the loop does not run:
            // the view is left empty and the finished message is still sent.
            if(n==1)
            {
                DirectoryInfo dir=new DirectoryInfo(strFolderName[0]);//获取当前路径
                // GetFiles returns files only, not subfolders, in the order the file system gives;
                // a missing or unreadable folder throws out of the method.
                foreach (FileInfo fil in dir.GetFiles())
                {
                    ListViewItem lvItem = new ListViewItem(fil.Name, i++);
                    try
                    {
                        // Extensions are lowercased, so ".JPG" matches ".jpg". Only the extensions
                        // listed are shown: ".jpeg" or ".tif" fall to default and are skipped.
                        switch (fil.Extension.ToLower())//判断文件类型就行赋值
                        {
                            case ".jpg":
                                Size size;
                                float pt_x;
                                float pt_y;
                                // Reads the size from the JPEG header without decoding. A result
                                // of 0 by 0 is taken as a failed read, and the else branch decodes
                                // the whole image instead.
                                FastgetJpgSize.getJpgSize(fil.FullName, out size, out pt_x, out pt_y);
                                if (size.Width != 0 || size.Height != 0)
                                {
                                    lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                    lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                    // Whole kilobytes by integer division: 1500 bytes shows "1
                                    // KB", and anything under 1024 bytes shows "0 KB".
                                    lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                    lvItem.SubItems.Add(size.Width.ToString() + "*" + size.Height.ToString());
                                }
                                else
                                {
                                    lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                    lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                    lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                    // Image.FromFile reports a file GDI+ cannot decode as
                                    // OutOfMemoryException, which lands in the general catch
                                    // below.
                                    Image img = Image.FromFile(fil.FullName);
                                    lvItem.SubItems.Add(img.Width.ToString() + "*" + img.Height.ToString());
                                    // Disposing at once releases the lock Image.FromFile keeps on
                                    // the file, so it can still be renamed or deleted.
                                    img.Dispose();
                                    img = null;
                                }
                                break;
                            case ".bmp":
                            case ".png":
                            case ".tiff":
                                // Bmp, png and tiff files are decoded in full just to read their
                                // width and height.
                                Image imgb = Image.FromFile(fil.FullName);
                                lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                lvItem.SubItems.Add(imgb.Width.ToString() + "*" + imgb.Height.ToString());
                                imgb.Dispose();
                                imgb = null;
                                break;
                            case ".pdf":
                            case ".avi":
                            case ".mp4":
                            case ".mkv":
                            case ".rtf":
                                // Documents and videos get three detail columns and no dimension
                                // column.
                                lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                break;

                            default:
                                // continue skips the file: it gets no row, entry or placeholder.
                                continue;

                        }
                    }
                    catch (IOException) { continue; }
                    catch (Exception)
                    {
                        // Any other exception while reading details, such as a decode failure, shows a
                        // message, deletes the file from disk and leaves it out of the list. The
                        // File.Delete here is not inside a try. A file held open by another program
                        // (or gone) is only left out, by the IOException catch above.
                        MessageBox.Show(fil.FullName  + "\r\nis an eorror file，this file will be delete!");
                        File.Delete(fil.FullName);
                        continue;
                    }
                    //添加到listfileInfo列表中
                    listFileInfo.Add(fil);
                    //添加项到listview中
                    lv.Items.Add(lvItem);
                    //把默认图标添加到队列中去
                    il.Images.Add(bmImage);
                    //设置Column
                    lv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                }
            }
            else
            {
                // j is the folder's position and decides, through switch (j) below, which types
                // that folder may contribute.
                for (int j = 0; j < n; j++)
                {
                    DirectoryInfo dir1 = new DirectoryInfo(strFolderName[j]);//获取所有文件夹路径
                    foreach (FileInfo fil in dir1.GetFiles())
                    {
                        ListViewItem lvItem = new ListViewItem(fil.Name, i++);
                        // A fifth or later folder (j of 4 or more) matches no case, so each of its
                        // files is listed with its name only.
                        switch (j)
                        {
                            // Folder 0 lists pictures. The jpg test below is the single-folder
                            // test with its branches swapped.
                            case 0:
                                try
                                {
                                    Size size;
                                    switch (fil.Extension.ToLower())
                                    {
                                        case ".jpg":
                                            float pt_x;
                                            float pt_y;
                                            FastgetJpgSize.getJpgSize(fil.FullName, out size, out pt_x, out pt_y);
                                            if (size.Width == 0 && size.Height == 0)
                                            {
                                                lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                                lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                                lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                                Image img = Image.FromFile(fil.FullName);
                                                lvItem.SubItems.Add(img.Width.ToString() + "*" + img.Height.ToString());
                                                img.Dispose();
                                                img = null;
                                            }
                                            else
                                            {
                                                lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                                lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                                lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                                lvItem.SubItems.Add(size.Width.ToString() + "*" + size.Height.ToString());
                                            }
                                            break;
                                        case ".bmp":
                                        case ".png":
                                        case ".tiff":
                                            lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                            lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                            lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                            Image imgb = Image.FromFile(fil.FullName);
                                            lvItem.SubItems.Add(imgb.Width.ToString() + "*" + imgb.Height.ToString());
                                            imgb.Dispose();
                                            imgb = null;
                                            break;
                                        default:
                                            // This continue passes through both switch statements
                                            // to the foreach, so the file is not listed; the
                                            // defaults of the other folders work the same way.
                                            continue;
                                    }
                                }
                                catch (IOException) { continue; }
                                catch (Exception)
                                {
                                    MessageBox.Show(fil.FullName + "\r\nis an eorror file，this file will be delete!");
                                    File.Delete(fil.FullName);
                                    continue;
                                }
                                break;
                            // Folder 1 lists pdf files only.
                            case 1:
                                try
                                {
                                    switch (fil.Extension.ToLower())//判断文件类型就行赋值
                                    {
                                        case ".pdf":
                                            lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                            lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                            lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                            break;
                                        default:
                                            continue;
                                    }
                                }
                                catch (IOException) { continue; }
                                catch (Exception)
                                {
                                    MessageBox.Show(fil.FullName + "\r\nis an eorror file，this file will be delete!");
                                    File.Delete(fil.FullName);
                                    continue;
                                }
                                break;
                            // Folder 2 lists mkv, avi and mp4 files only.
                            case 2:
                                try
                                {
                                    switch (fil.Extension.ToLower())//判断文件类型就行赋值
                                    {
                                        case ".mkv":
                                        case ".avi":
                                        case ".mp4":
                                            lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                            lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                            lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                            break;
                                        default:
                                            continue;
                                    }
                                }
                                catch (IOException) { continue; }
                                catch (Exception)
                                {
                                    MessageBox.Show(fil.FullName + "\r\nis an eorror file，this file will be delete!");
                                    File.Delete(fil.FullName);
                                    continue;
                                }
                                break;
                            // Folder 3 lists rtf files only.
                            case 3:
                                try
                                {
                                    switch (fil.Extension.ToLower())//判断文件类型就行赋值
                                    {
                                        case ".rtf":
                                            lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                            lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                            lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                            break;
                                        default:
                                            continue;
                                    }
                                }
                                catch (IOException) { continue; }
                                catch (Exception)
                                {
                                    MessageBox.Show(fil.FullName + "\r\nis an eorror file，this file will be delete!");
                                    File.Delete(fil.FullName);
                                    continue;
                                }
                                break;
                        }


                        //添加到listfileInfo列表中
                        listFileInfo.Add(fil);
                        //添加项到listview中
                        lv.Items.Add(lvItem);
                        //把默认图标添加到队列中去
                        il.Images.Add(bmImage);

                        //设置Column
                        lv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                    }
                }
            }
            }
            finally
            {
                // Also when a folder cannot be read, so the list does not stay frozen.
                lv.EndUpdate();
                // Only the Graphics is released; the placeholder bitmap stays with the image list.
                grImage.Dispose();
            }
            // Repaints at once, now that EndUpdate has let drawing resume.
            lv.Update();
            lv.Refresh();
            // The image list keeps the placeholder itself (Mono draws from it later), so it is
            // not disposed here.
            bmImage=null;
            grImage = null;
            // Posted only when every folder was read. An exception from GetFiles, such as a
            // missing folder, escapes after lv.EndUpdate but before this message.
            SendMessage(hwndReceiveMsg, WM_ADDITEMS_FINISHED, 0, 0);
        }
        //按文件格式供选择的来加载文件
        public void AddItems2ListViewType(IntPtr hwndReceiveMsg,string FileType,bool cls, string strFolderName)
        {
            // Lists one folder's files of one kind: FileType "Photo" takes jpg, bmp, png and tiff,
            // "PDF" takes pdf, "Video" takes avi, mkv and mp4, and "OCR" takes rtf. With cls
            // false, the rows are appended after those already shown instead of replacing them.
            // Like AddItems2ListView, it sends WM_ADDITEMS_FINISHED only after the whole folder
            // was read.
            if (strFolderName == null) return;
            // The match is exact and case-sensitive, so "photo" is refused with a message and
            // nothing is changed.
            if (FileType != "Photo" && FileType != "PDF" && FileType != "Video" && FileType != "OCR")
            {
                MessageBox.Show("AddItems2ListViewType-> FileType transmission is not correct");
                return;
            }
            int i = 0;
            //清除
            if (cls)
            {
                il.Images.Clear();
                listFileInfo.Clear();
                lv.Items.Clear();
            }
            
            //创建一个默认图标
            Bitmap bmImage = new Bitmap(il.ImageSize.Width, il.ImageSize.Height);
            Graphics grImage = Graphics.FromImage(bmImage);
            grImage.Clear(Color.FromArgb(50, Color.Blue));
            lv.BeginUpdate();
            try
            {
                DirectoryInfo dir = new DirectoryInfo(strFolderName);//获取当前路径
                // A missing or unreadable folder throws from GetFiles. The finally block still
                // ends the update, but no finished message is sent.
                foreach (FileInfo fil in dir.GetFiles())
                {
                    ListViewItem lvItem = new ListViewItem(fil.Name, i++);
                    try
                    {
                        Size size;
                        // One switch serves every kind. Each case first matches the extension and
                        // then skips the file unless FileType is its kind, so with "PDF" a .png is
                        // skipped before it is opened.
                        switch (fil.Extension.ToLower())//判断文件类型就行赋值
                        {
                            case ".jpg":
                                oImageHelper.GetImageSize(fil);
                                if (FileType != "Photo") { continue; }
                                float pt_x;
                                float pt_y;
                                FastgetJpgSize.getJpgSize(fil.FullName, out size, out pt_x, out pt_y);
                                if (size.Width != 0 || size.Height != 0)
                                {
                                    lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                    lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                    lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                    lvItem.SubItems.Add(size.Width.ToString() + "*" + size.Height.ToString());
                                }
                                else
                                {
                                    lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                    lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                    lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                    Image img = Image.FromFile(fil.FullName);
                                    lvItem.SubItems.Add(img.Width.ToString() + "*" + img.Height.ToString());
                                    img.Dispose();
                                    img = null;
                                }
                                break;
                            case ".bmp":
                            case ".png":
                            case ".tiff":
                                if (FileType != "Photo") { continue; }
                                Image imgb = Image.FromFile(fil.FullName);
                                lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                lvItem.SubItems.Add(imgb.Width.ToString() + "*" + imgb.Height.ToString());
                                imgb.Dispose();
                                imgb = null;
                                break;
                            case ".pdf":
                                if (FileType != "PDF") { continue; }
                                lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                break;
                            case ".avi":
                            case ".mkv":
                            case ".mp4":
                                if (FileType != "Video") { continue; }
                                lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                break;
                            case ".rtf":
                                if (FileType != "OCR") { continue; }
                                lvItem.SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                                lvItem.SubItems.Add(fil.LastWriteTime.ToString());
                                lvItem.SubItems.Add((fil.Length / 1024).ToString() + " KB");
                                break;
                            default:
                                continue;
                
                        }
                    }
                    catch (IOException) { continue; }
                    catch (Exception)
                    {
                        MessageBox.Show(fil.FullName + "\r\nis an eorror file，this file will be delete!");
                        File.Delete(fil.FullName);
                        continue;
                    }
                //添加到listfileInfo列表中
                    listFileInfo.Add(fil);
                //添加项到listview中
                lv.Items.Add(lvItem);
                //把默认图标添加到队列中去
                il.Images.Add(bmImage);
                //设置Column
                lv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            }
            }
            finally
            {
                // Also when the folder cannot be read, so the list does not stay frozen.
                lv.EndUpdate();
                grImage.Dispose();
            }
            lv.Update();
            lv.Refresh();
            bmImage = null;
            grImage = null;
            // Reached only when every file of the folder was handled.
            SendMessage(hwndReceiveMsg, WM_ADDITEMS_FINISHED, 0, 0);
        }
        /// <summary>
        /// Adds a dimensions column to the items already loaded, in the same folder and file order.
        /// Here i advances for each listed file; a file the loader left out (another type, or a
        /// type not taken from that folder) is skipped, so later rows stay in step.
        /// </summary>
        public void GetSubItemsListView(IntPtr hwndReceiveMsg, params string[] strFolderName)
        {
            if (strFolderName == null) return;
            int n = strFolderName.Length;//获取总的Path Count
            // i is the row that the next matching file belongs to. It moves on only after the file
            // at listFileInfo[i] has been handled.
            int i = 0;
           
            for (int j = 0; j < n; j++)
            {
                DirectoryInfo dir1 = new DirectoryInfo(strFolderName[j]);//获取所有文件夹路径
                foreach (FileInfo fil in dir1.GetFiles())
                {
                    // Example: with entries [a.jpg, c.pdf] and folder files a.jpg, b.txt, c.pdf,
                    // a.jpg fills row 0; b.txt is not listFileInfo[1] and is passed over; c.pdf
                    // moves i to 2 without adding a column. Once i reaches the entry count, every
                    // further file is passed over.
                    if (i >= listFileInfo.Count || listFileInfo[i].FullName != fil.FullName) continue;
                    switch (fil.Extension.ToLower())//判断文件类型就行赋值
                    {
                        case ".jpg":
                        case ".bmp":
                        case ".png":
                        case ".tiff":
                            // The decode is not inside a try. A file that cannot be read or
                            // decoded throws out of this method, and later rows get no column.
                            Image img = Image.FromFile(fil.FullName);
                            // The text is appended after the row's existing columns.
                            lv.Items[i].SubItems.Add(img.Width.ToString() + "*" + img.Height.ToString());
                            img.Dispose();
                            break;
                        case ".avi":
                        case ".mp4":
                        case ".mkv":
                        case ".rtf":
                        case ".pdf":
                            // Documents and videos get no column, but their rows still count, so i
                            // advances below.
                            break;
                        default:
                            continue;

                    }
                    i++;
                }
            }
            lv.EndUpdate();
            lv.Update();
            lv.Refresh();
        }
        /// <summary>
        /// Picks what to thumbnail for a path. Document and video types (pdf, avi, mp4, rtf, mkv)
        /// are shown by an icon file from the Res folder beside the program, and any other file by
        /// its own picture. hbit is passed on to thumb unchanged. Returns whatever thumb returns,
        /// or null for a null path.
        /// </summary>
        private Image GetThumbnailEx(string strFilePath,IntPtr hbit)
        {
            if (strFilePath == null) return null;
            Image img=null;
            string fileWithType = strFilePath.ToLower();
            // A folder path gets the stack icon, or the matching type icon when the folder name
            // ends in one of these extensions; this test keeps the path's case.
            if (Directory.Exists(fileWithType))
            {
                fileWithType = Application.StartupPath + "\\Res\\stack_icon.png";
                if (strFilePath.EndsWith(".pdf"))
                {
                    fileWithType = Application.StartupPath + "\\Res\\pdf_icon.png";
                }
                else if (strFilePath.EndsWith(".avi"))
                {
                    fileWithType = Application.StartupPath + "\\Res\\movie_icon.png";
                }
                else if (strFilePath.EndsWith(".mp4"))
                {
                    fileWithType = Application.StartupPath + "\\Res\\MP4movie_icon.png";
                }
                else if (strFilePath.EndsWith(".rtf"))
                {
                    fileWithType = Application.StartupPath + "\\Res\\ocr_rtf.png";
                }
                else if (strFilePath.EndsWith(".mkv"))
                {
                    fileWithType = Application.StartupPath + "\\Res\\mkv_icon.png";
                }
            }
            // For files the test runs on the lowercased path: "Doc.PDF" becomes pdf_icon.png,
            // while "IMG.JPG" matches nothing, so below the original path is used. A folder's icon
            // path ends in .png and passes through unchanged.
            if (fileWithType.EndsWith(".pdf"))
            {
                fileWithType = Application.StartupPath + "\\Res\\pdf_icon.png";
            }
            else if (fileWithType.EndsWith(".avi"))
            {
                fileWithType = Application.StartupPath + "\\Res\\movie_icon.png";
            }
            else if (fileWithType.EndsWith(".mp4"))
            {
                fileWithType = Application.StartupPath + "\\Res\\MP4movie_icon.png";
            }
            else if (fileWithType.EndsWith(".rtf"))
            {
                fileWithType = Application.StartupPath + "\\Res\\ocr_rtf.png";
            }
            else if (fileWithType.EndsWith(".mkv"))
            {
                fileWithType = Application.StartupPath + "\\Res\\mkv_icon.png";
            }
            // A picture is read from its own path: file names keep their case (Mono's paths are case-sensitive).
            img = thumb.GetThumbnail(fileWithType == strFilePath.ToLower() ? strFilePath : fileWithType, hbit);
            return img;
        }
        /// <summary>
        /// Appends the current time, the text and a dashed separator line to a per-day log file,
        /// creating the ErrLog folder when needed. Every failure is swallowed, so logging never
        /// throws to its caller.
        /// </summary>
        private static void writeLog(string str)
        {
            try
            {
                if (!Directory.Exists("ErrLog"))
                {
                    Directory.CreateDirectory("ErrLog");
                }
                // The path is relative, so the log lands under the current working directory, not
                // necessarily beside the program. The file name is built from the day's year,
                // month and day digits, so each calendar day gets one file.
                using (StreamWriter sw = new StreamWriter("ErrLog\\ErrLog" + DateTime.Now.ToString("yyyyMMdd") + ".txt", true))
                {
                    sw.WriteLine(DateTime.Now);
                    sw.WriteLine(str);
                    sw.WriteLine("---------------------------------------------------------");
                    sw.Close();
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Adds one file as the first row. The thumbnail is appended at the end of il, so the new
        /// row's ImageIndex is the last slot, not 0. Any exception is logged and swallowed.
        /// </summary>
        public void LoadDoc2ListView(string strFilePath,IntPtr hbit)
        {
            try
            {
                // The list named "MultiChanneOLV" never takes single files this way.
                if (lv.Name == "MultiChanneOLV")
                {
                    return;
                }
                Image img = null;
                img = GetThumbnailEx(strFilePath, hbit);
                // No thumbnail, no row: nothing is added to any of the three lists.
                if (img == null) return;
                //判断是否已存在ListView
                for (int j = 0; j < lv.Items.Count; j++)
                {
                    // The test is a substring match on ListViewItem.ToString(), whose text
                    // includes the row's label, so a name that occurs inside a listed name also
                    // counts as present.
                    if (lv.Items[j].ToString().Contains(Path.GetFileName(strFilePath.Replace('\\', '/'))))
                    {
                        return;
                    }
                }
                //添加Image
                il.Images.Add(img);
                // Index of the slot just appended, read at once before anything else adds to il.
                int imgindex = il.Images.Count - 1;

                // Inserts at the top by cloning the current rows, clearing them and adding them
                // back after the new row. The clones keep their detail columns and ImageIndex.
                alistItems.Clear();
                for (int jj = 0; jj < lv.Items.Count; jj++)
                {
                    ListViewItem lvi = (ListViewItem)lv.Items[jj].Clone();
                    alistItems.Add(lvi);
                }
                //添加Listview
                lv.Items.Clear();
                // The program's paths end in "\name" (Mono's GetFileName splits at '/' only).
                lv.Items.Add(Path.GetFileName(strFilePath.Replace('\\', '/')));
                if (alistItems.Count > 0)
                {
                    lv.Items.AddRange(alistItems.Cast<ListViewItem>().ToArray());
                }
                // Row 0 is the file just added.
                int i = 0;
                //添加图片索引
                lv.Items[i].ImageIndex = imgindex;
                //添加文件列表到listFileInfo列表中

                FileInfo fil = new FileInfo(strFilePath);
                // Inserting at 0 mirrors the new top row, keeping entry k aligned with row k.
                listFileInfo.Insert(0, fil);
                //添加子项目信息
                imgtest = img;
                // Pictures get four detail columns; avi, mp4, rtf and pdf get three; any other
                // type, .mkv included, gets none.
                switch (fil.Extension.ToLower())//判断文件类型就行赋值
                {

                    case ".jpg":
                    case ".bmp":
                    case ".png":
                    case ".tiff":
                        lv.Items[i].SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                        lv.Items[i].SubItems.Add(fil.LastWriteTime.ToString());
                        lv.Items[i].SubItems.Add((fil.Length / 1024).ToString() + " KB");
                        // If this decode fails, the catch below logs it. The row, entry and
                        // thumbnail added above stay, with three detail columns.
                        Image imgb = Image.FromFile(fil.FullName);
                        lv.Items[i].SubItems.Add(imgb.Width.ToString() + "*" + imgb.Height.ToString());
                        imgb.Dispose();
                        break;
                    case ".avi":
                        lv.Items[i].SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                        lv.Items[i].SubItems.Add(fil.LastWriteTime.ToString());
                        lv.Items[i].SubItems.Add((fil.Length / 1024).ToString() + " KB");
                        break;
                    case ".mp4":
                        lv.Items[i].SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                        lv.Items[i].SubItems.Add(fil.LastWriteTime.ToString());
                        lv.Items[i].SubItems.Add((fil.Length / 1024).ToString() + " KB");
                        break;
                    case ".rtf":
                        lv.Items[i].SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                        lv.Items[i].SubItems.Add(fil.LastWriteTime.ToString());
                        lv.Items[i].SubItems.Add((fil.Length / 1024).ToString() + " KB");
                        break;
                    case ".pdf":
                        lv.Items[i].SubItems.Add(Path.GetExtension(fil.FullName).ToUpper());
                        lv.Items[i].SubItems.Add(fil.LastWriteTime.ToString());
                        lv.Items[i].SubItems.Add((fil.Length / 1024).ToString() + " KB");
                        break;
                    default:
                        break;
                }

                // The image list keeps the thumbnail itself until its handle is made (Mono draws
                // from it later, as for a new list such as the multi-channel dialog's), so it is
                // not disposed here.
                img = null;
                // Scrolls the new top row into view.
                lv.Items[i].EnsureVisible();
            }
            catch (Exception ex)
            {
                // Two calls, so the marker and the exception text are written as two separate log
                // entries.
                writeLog("Error5575");
                writeLog(ex.ToString());
            }
        }
        /// <summary>
        /// Draws the thumbnail kept in imgtest, stretched into a 200 by 200 square at the top left
        /// of the window. Before LoadDoc2ListView has added a file, imgtest is null and DrawImage
        /// throws.
        /// </summary>
        public void test(IntPtr ptir)
        {
            Graphics g = Graphics.FromHwnd(ptir);
            Rectangle r=new Rectangle(0,0,200,200);
            g.DrawImage(imgtest, r);
        }
        
        //载入Document后用文档的第一页的图像作为文档的文件文件缩略图，覆盖之前默认的ListFileInfo内容
        public void LoadDocs2ListView(bool bReplace)
        {
            // Replaces the placeholders with real thumbnails in file order: slot i of il gets the
            // thumbnail of entry i, and row i is pointed at slot i. il must hold at least as many
            // slots as there are entries, as it does after a folder load.
            int n = listFileInfo.Count;
            if (n <= 0) return;
            for (int i = 0; i < n; i++)
            {
                // After six thumbnails the list is repainted once, so the first tiles show while
                // the rest are still being made.
                if (i == 6) lv.Refresh();
                Image img = null;
                img = GetThumbnailEx(listFileInfo[i].FullName,IntPtr.Zero);
                // The first file without a thumbnail stops the loop; it and every later row keep
                // the placeholder.
                if (img == null) { break; }
                il.Images[i] = img;
                // Each row is pointed at its own slot, so row k shows thumbnail k whatever
                // ImageIndex it had before.
                lv.Items[i].ImageIndex = i;
                img.Dispose();
                img = null;
            }

            lv.Refresh();
            
            // Scrolls to the last row.
            lv.Items[n - 1].EnsureVisible();
        }
        /// <summary>
        /// 通过名称设置选择文件
        /// </summary>
        /// <param name="strFileName">文件名称</param>
        public void SetSlectedFromFileName(string strFileName)
        {
            // ListView.FindItemWithText is a prefix search, so "scan" selects "scan1.jpg" when no
            // earlier row begins with it. The row is added to the selection, focused and scrolled
            // into view; rows already selected stay selected.
            if (strFileName == null) return;
            ListViewItem lvItem = lv.FindItemWithText(strFileName);
            if (lvItem == null) return;
            int index = lvItem.Index;
            lv.Select();
            lv.Items[index].Selected = true;
            lv.Items[index].EnsureVisible();
        }
        /// <summary>
        /// 通过完整路径设置选择文件
        /// </summary>
        /// <param name="strFileName">文件名称</param>
        public void SetSlectedFromFilePath(string strFilePath)
        {
            // Only the file name is used, so a file of the same name in another folder selects the
            // same row.
            if (strFilePath == null) return;
            string strFileName = Path.GetFileName(strFilePath);
            SetSlectedFromFileName(strFileName);
        }
        /// <summary>
        /// 通过ItemId设置选择文件
        /// </summary>
        /// <param name="index">指定的Index</param>
        public void SetSlectedFromItemIndex(int index)
        {
            // No range check: an index outside the rows throws ArgumentOutOfRangeException.
            lv.Select();
            lv.Items[index].Selected = true;
        }
        /// <summary>
        /// 判断是否有选择
        /// </summary>
        /// <returns></returns>
        public bool IsSelectedItem()
        {
            int cnt = lv.SelectedItems.Count;
            if (cnt <= 0) return false;
            return true;
        }
        /// <summary>
        /// 判断是否能OCR
        /// </summary>
        /// <returns></returns>
        public bool IsCanOcrFile()
        {
            // Looks only at the first selected row. Any type other than avi, mp4 and mkv counts,
            // pdf and rtf included. False when nothing is selected.
            if (!IsSelectedItem()) return false;

             int index = lv.SelectedItems[0].Index;

            string str = listFileInfo[index].Extension.ToLower();
            if (str != ".avi" && str != ".mp4" && str != ".mkv")
                return true;
            else
                return false;
        }
        /// <summary>
        /// 判断是否为图片文件
        /// </summary>
        /// <returns></returns>
        public bool IsImageFile()
        {
            // True only if every selected row is pdf, bmp, jpg or png. A tiff, a video or an empty
            // selection makes it false.
            if (!IsSelectedItem()) return false;
            for (int i = 0; i < lv.SelectedItems.Count; i++)
            {
                int index = lv.SelectedItems[i].Index;
                string strExt = listFileInfo[index].Extension.ToLower();
                if (strExt != ".pdf" && strExt != ".bmp" && strExt != ".jpg" && strExt != ".png") return false;
            }
            return true;
        }
        /// <summary>
        /// 通过GetSelectedFilesPath也能实现相同的功能，更通用
        /// </summary>
        /// <returns></returns>
        public string GetFirstSelectedFilePath()
        {
            // Returns the full path of the entry behind the first row in SelectedItems, or null
            // when nothing is selected.
            string strFilePath = null;
            if (!IsSelectedItem()) return null;
            int index = lv.SelectedItems[0].Index;//获取lv中的item的位置
                strFilePath = listFileInfo[index].FullName;
            return strFilePath;
        }
        /// <summary>
        /// Same as GetFirstSelectedFilePath, but for the last row in SelectedItems.
        /// </summary>
        public string GetLastSelectedFilePath()
        {
            string strFilePath = null;
            if (!IsSelectedItem()) return null;
            int cnt = lv.SelectedItems.Count;
            int index = lv.SelectedItems[cnt - 1].Index;//获取lv中的item的位置
            strFilePath = listFileInfo[index].FullName;
            return strFilePath;
        }
        /// <summary>
        /// 获取选择的文件路径集合
        /// </summary>
        /// <returns></returns>
        public StringCollection GetSlectedFilePaths()
        {
            // Returns null, not an empty collection, when nothing is selected.
            if (!IsSelectedItem()) return null;
            StringCollection SCstrFilePath = new StringCollection();
            // If a selected row has no entry, the catch ends the loop and the paths gathered so
            // far are returned.
            try
            {
                foreach (ListViewItem lvi in lv.SelectedItems)
                {
                    int index = lvi.Index;
                    string strFilePath = listFileInfo[index].FullName;
                    SCstrFilePath.Add(strFilePath);
                }
            }
            catch
            {
            
            }
            return SCstrFilePath;
        }
        /// <summary>
        /// 获取下一个URL
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <returns></returns>
        public string GetNextFilePath(string strCurFilePath)
        {
            // Finds the current row by file-name prefix, then walks the later entries for the next
            // pdf, bmp, jpg, png or tiff, skipping videos and rtf. Example: entries [a.jpg, b.mp4,
            // c.pdf] with current a.jpg give c.pdf. Null if the current file is not listed or
            // nothing viewable follows.
            if (strCurFilePath == null) return null;
            string strFilePath = null;
            ListViewItem lvItem = lv.FindItemWithText(Path.GetFileName(strCurFilePath));
            if (lvItem == null) return null;
            int index = lvItem.Index;
            int n = listFileInfo.Count;
            for (int i = index + 1; i < n; i++)
            {
                switch (listFileInfo[i].Extension.ToLower())
                {
                    case ".pdf":
                    case ".bmp":
                    case ".jpg":
                    case ".png":
                    case ".tiff":
                        strFilePath = listFileInfo[i].FullName;
                        return strFilePath;
                }
            }
            return strFilePath;
        }
        /// <summary>
        /// 获取前一个URL
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <returns></returns>
        public string GetPreFilePath(string strCurFilePath)
        {
            // Mirror of GetNextFilePath, walking back toward entry 0.
            if (strCurFilePath == null) return null;
            string strFilePath = null;
            ListViewItem lvItem = lv.FindItemWithText(Path.GetFileName(strCurFilePath));
            if (lvItem == null) return null;
            int index = lvItem.Index;
            int n = listFileInfo.Count;
            for (int i = index - 1; i >=0; i--)
            {
                switch (listFileInfo[i].Extension.ToLower())
                {
                    case ".pdf":
                    case ".bmp":
                    case ".jpg":
                    case ".png":
                    case ".tiff":
                        strFilePath = listFileInfo[i].FullName;
                        return strFilePath;
                }
            }
            return strFilePath;
        }
        /// <summary>
        /// Last entry that is pdf, bmp, jpg or png. Unlike the next and previous walks, it does not
        /// take tiff. Null when there is no such entry.
        /// </summary>
        public string GetLastFilePath()
        {
            string strFilePath = null;
            int n = listFileInfo.Count;
            for (int i = n-1; i >=0 ; i--)
            {
                switch (listFileInfo[i].Extension.ToLower())
                {
                    case ".pdf":
                    case ".bmp":
                    case ".jpg":
                    case ".png":
                        strFilePath = listFileInfo[i].FullName;
                        return strFilePath;
                }
            }
            return strFilePath;
        }
        /// <summary>
        /// First entry that is bmp, jpg, png or pdf, tiff not included. The loop is bounded by the
        /// row count but reads listFileInfo, so the two counts must match.
        /// </summary>
        public string GetFirstFilePath()
        {
            string strFilePath = null;
            for (int i = 0; i < lv.Items.Count; i++)
            {
                switch (listFileInfo[i].Extension.ToLower())
                {
                    case ".bmp":
                    case ".jpg":
                    case ".png":
                    case ".pdf":
                        strFilePath = listFileInfo[i].FullName;
                        return strFilePath;
                }
            }
            return strFilePath;
        }
        /// <summary>
        /// 使用系统默认的程序打开选择的文件
        /// </summary>
        public void OpenFileWithDefaulSystemApp()
        {
            // With nothing selected, the path passed on is null. Any false result from the helper
            // shows the message.
            if(!fs.OpenFileWithDefaulSystemApp(GetFirstSelectedFilePath()))
            {
                MessageBox.Show("No correct appliction to open this file");
            }
        }
        /// <summary>
        /// 用资源管理器打开文件夹
        /// </summary>
        public void OpenWindwosDirectoryFromSelect()
        {
            // Passes the first selected file's path to the helper, or null when nothing is
            // selected.
            fs.OpenWindowsDirectory(GetFirstSelectedFilePath());
        }
        /// <summary>
        /// 使用画图打开
        /// </summary>
        public void OpenFileWithMsPaint()
        {
            // Same path rule as OpenWindwosDirectoryFromSelect.
            fs.OpenFileWithMsPaint(GetFirstSelectedFilePath());
        }
        /// <summary>
        /// 复制拷贝传文件
        /// </summary>
        /// <param name="IsCut"></param>
        public void CopyCutFiles2Clipboard(bool IsCut)
        {
            // Collects the full paths of all selected rows. IsCut tells the helper to mark them as
            // cut rather than copied.
            int cnt = lv.SelectedItems.Count;
            if (cnt <= 0) return;
            StringCollection scFilePath = new StringCollection();
            int index = 0;
            for (int i = 0; i < cnt; i++)
            {
                index = lv.SelectedItems[i].Index;
                scFilePath.Add(listFileInfo[index].FullName);
            }
            fs.CopyCutFiles2Clipboard(scFilePath, IsCut);
        }
        /// <summary>
        /// 复制拷贝传图片到剪切板
        /// </summary>
        /// <param name="image">当前秀图</param>
        /// <param name="bIsCut">true:剪切；false:复制</param>
        public void CopyImage2Clipboard(Image image,bool bIsCut)
        {
            fs.CopyImage2Clipboard(image);
        }
        /// <summary>
        /// Copies or moves the clipboard's files into per-type folders and adds each one to the top
        /// of the view. strDestFileDir must give, in order, the picture (jpg, bmp, png), pdf, video
        /// (avi, mp4, mkv) and rtf folders; a file whose position is missing throws
        /// IndexOutOfRangeException. Other types are skipped.
        /// </summary>
        public void PasteFilesFromClipboard(bool overWrite,params string[] strDestFileDir)
        {
            StringCollection scFromfile = new StringCollection();
            StringCollection scDestFile = Clipboard.GetFileDropList();
            if (scDestFile == null) return;
            // The helper is asked once, before any file is touched, whether the clipboard data
            // came from a cut.
            bool bIsCut = fs.IsDataFromCutInClipboard();
            string strFromFileDir = null;
            string strFromFileName = null;
            string strNameWithotExt = null;
            string strExt = null;
            string strDestFile = null;
            string strDestFileName = null;
            foreach (string str in scDestFile)
            {
                strFromFileDir = Path.GetDirectoryName(str);
                strFromFileName = Path.GetFileName(str);
                strNameWithotExt = Path.GetFileNameWithoutExtension(str);
                strExt = Path.GetExtension(str).ToLower();
                switch (strExt)
                {
                    case ".jpg":
                    case ".bmp":
                    case ".png":
                        strDestFile = strDestFileDir[0];
                        break;
                    case ".pdf":
                        strDestFile = strDestFileDir[1];
                        break;
                    case ".avi":
                    case ".mp4":
                    case ".mkv":
                        strDestFile = strDestFileDir[2];
                        break;
                    case ".rtf":
                        strDestFile = strDestFileDir[3];
                        break;
                        
                    default:
                        continue;
                }
                strDestFileName = Path.Combine(strDestFile,strFromFileName);
                // A taken name gets _1, _2 and so on, with the lowercased extension. If "A.JPG"
                // and "A_1.jpg" exist, the file becomes "A_2.jpg".
                int i = 0;
                while (File.Exists(strDestFileName))
                {
                    i++;
                    string strnewname = strNameWithotExt + "_" + i.ToString() + strExt;
                    strDestFileName = Path.Combine(strDestFile, strnewname);               
                }
                if (bIsCut)
                {
                    // A cut into the folder it came from clears the clipboard and ends the whole
                    // paste; files handled before it stay moved.
                    if (strFromFileDir == strDestFile)
                    {
                        Clipboard.Clear();
                        return;
                    }
                    File.Move(str, strDestFileName);
                }
                else
                {
                    File.Copy(str, strDestFileName, overWrite);
                }
             // LoadDoc2ListView adds the file at the top, unless a row already seems to show that
             // name or the list is the multi-channel one.
             LoadDoc2ListView(strDestFileName,IntPtr.Zero);
            }
            // After a cut, the clipboard is cleared, since its paths now point at moved files.
            if (bIsCut)
            {
                Clipboard.Clear();
            }
        }
        /// <summary>
        /// 删除指定文件
        /// </summary>
        public void DeleteFiles()
        {
            // Sends every selected file or folder to the Recycle Bin and removes its entry, row
            // and thumbnail, one selected row at a time. Errors are swallowed: a failed delete is
            // ignored and the row still goes, and an error elsewhere silently stops the remaining
            // rows.
            try
            {
                int cnt = lv.SelectedItems.Count;
                if (cnt <= 0) return;
                //换位文件索引
                lvSelectedItems.Clear();
                foreach (ListViewItem lvi in lv.SelectedItems)
                {
                    lvSelectedItems.Add(lvi);
                }
                for (int i = 0; i < lvSelectedItems.Count; i++)
                {
                    //从FileInfo列表中删除
                    ListViewItem lviItem = lvSelectedItems[i];

                    if (lviItem == null) return;
                    int index = lviItem.Index;
                    //考虑拖拽的情况下，先判断删除的文件是否在List中
                    for (int j = 0; j < listFileInfo.Count; j++)
                    {
                        // The entry is found by name: FileInfo.ToString gives the path as created,
                        // and the last entry whose file name equals the row's label is used
                        // instead of the row's own index.
                        string f = Path.GetFileName(listFileInfo[j].ToString());
                        if (f == lviItem.Text.ToString()) index = j;
                    }
                    try
                    {
                        string str = listFileInfo[index].FullName;
                        // The entry is removed before the file is deleted, so a failed delete
                        // below still leaves the entry removed.
                        listFileInfo.RemoveAt(index);
                        //删除文件
                        if (Directory.Exists(str))
                        {
                            // Folders go to the Recycle Bin too; only error dialogs are shown.
                            Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(str, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                        }
                        else
                        {
                            Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(str, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                        }
                    }
                    catch(Exception)
                    {
                    }
                    //删除ListView中显示的项目
                    int n = 999999;
                    // Every row whose label equals the selected one is removed; removedImage keeps
                    // the ImageIndex of the last of them.
                    int removedImage = -1;
                    for (int j = 0; j < lv.Items.Count; j++)
                    {
                        if (lv.Items[j].Text.ToString() == lviItem.Text.ToString())
                        {
                            try
                            {
                                n = j;
                                removedImage = lv.Items[n].ImageIndex;
                                lv.Items.RemoveAt(n);
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }

                    // Rebuilds the rows from copies, so they keep their detail columns and image
                    // indexes.
                    alistItems.Clear();
                    for (int j = 0; j < lv.Items.Count; j++)
                    {
                        alistItems.Add(lv.Items[j].Clone());
                    }
                    lv.Items.Clear();
                    for (int j = 0; j < alistItems.Count; j++)
                    {
                        lv.Items.Add((ListViewItem)alistItems[j]);
                    }
                    Thread.Sleep(1);
                    //重新设置lv的缩略索引: rows whose thumbnail lies after the removed one move back by one
                    for (int j = 0; j < lv.Items.Count; j++)
                    {
                        // Example: removing image 2 turns indexes 3 and 5 into 2 and 4. Slot 2 is
                        // then removed below, so each row still points at its own thumbnail.
                        if (removedImage >= 0 && lv.Items[j].ImageIndex > removedImage)
                            lv.Items[j].ImageIndex--;

                    }
                    //删除文件缩略图
                    if (removedImage >= 0) il.Images.RemoveAt(removedImage);
                }
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Deletes the file at the given path, then drops the first row whose label begins with its
        /// file name, together with that row's entry and thumbnail.
        /// </summary>
        public void DelteFilesFromFilePath(string strFilePath)
        {
            if (strFilePath == null) return;
            string strFileName = Path.GetFileName(strFilePath);
            if (strFileName == null) return;
            ListViewItem item = lv.FindItemWithText(strFileName);
            if (item == null) return;
            
            // The row position doubles as the listFileInfo index.
            int index=item.Index;

            // The file at the path given goes, not the listed one of that name (which may lie in another folder).
            // If that throws, the row, its entry and its thumbnail all stay.
            File.Delete(strFilePath);
            //删除文件列表FileInfo
            listFileInfo.RemoveAt(index);
            //更新所选文件索引，之后的文件往前移
            for (int i = 0; i < lv.Items.Count; i++)
            {
                // Rows whose thumbnail lies after the removed one move back by one image (a new
                // capture heads the list with the last thumbnail).
                if (lv.Items[i].ImageIndex > item.ImageIndex) lv.Items[i].ImageIndex--;
            }
            //删除ListView中选中的文件项
            lv.Items.Remove(item);              //根据索引移除选中的集合
            //删除文件缩略图
            il.Images.RemoveAt(item.ImageIndex);
        }
        /// <summary>
        /// Starts in-place editing of the first selected row's label. The file is renamed later, in
        /// lv_AfterLabelEdit, when the edit is committed.
        /// </summary>
        public void RenameFIles()
        {
            int cnt = lv.SelectedItems.Count;
            if (cnt <= 0) return;
            int index = lv.SelectedItems[0].Index;
                lv.Items[index].BeginEdit();
        }
        public void RenameFIlesRe()
        {
            int cnt = lv.SelectedItems.Count;
            if (cnt <= 0) return;
            int index = lv.SelectedItems[0].Index;
            // Sets the label directly. No label-edit event follows, so neither the file on disk
            // nor its entry changes.
            lv.Items[index].Text = "111111";
        }
        /// <summary>
        /// 文件夹监视截获后将文件夹下新生成的文件添加到listview中
        /// </summary>
        /// <param name="strFilePath"></param>
        public void WhenFileBeCreatedInFolder(string strFilePath)
        {
            // Nothing is added when some row's label begins with the new file's name; otherwise
            // the file goes to the top through LoadDoc2ListView.
            if (strFilePath == null) return;
            string strFileName = Path.GetFileName(strFilePath);
            ListViewItem item = lv.FindItemWithText(strFileName);
            if (item != null) return;
            //添加到Listview
            LoadDoc2ListView(strFilePath, IntPtr.Zero);
        }
        /// <summary>
        /// 文件夹监视截获后将文件夹下被修改的文件添加到listview中
        /// </summary>
        /// <param name="strNewFilePath"></param>
        /// <param name="strOldFilePath"></param>
        public void WhenFileBeRenamedInFolder(string strNewFilePath, string strOldFilePath)
        {
            // Updates the row found by the old name and swaps its entry for the new path at the
            // same index. The thumbnail and detail columns stay as they were.
            if (strNewFilePath == null || strOldFilePath == null) return;
            string strOldFileName = Path.GetFileName(strOldFilePath);
            string strNewFileName = Path.GetFileName(strNewFilePath);
            ListViewItem item = lv.FindItemWithText(strOldFileName);
            if (item == null) return;
            item.Text = strNewFileName;
            int index = item.Index;
            //删除原有添加的文件目录
            listFileInfo.RemoveAt(index);
            FileInfo fileInfo = new FileInfo(strNewFilePath);
            DirectoryInfo destDirectoryInfo = new DirectoryInfo(strNewFilePath); 
            //添加新的文件目录
            listFileInfo.Insert(index, fileInfo);
        }
        public void WhenFileBeChangedInFolder(string strFilePath)
        {
            if (strFilePath == null) return;
            string strFileName = Path.GetFileName(strFilePath);
            ListViewItem item = lv.FindItemWithText(strFileName);
            if (item == null) return;
            int index = item.Index;
            Image img = null;
            img=GetThumbnailEx(strFilePath, IntPtr.Zero);
            // The new thumbnail replaces the row's own slot, so no other row's ImageIndex changes;
            // only that row is redrawn.
            il.Images[item.ImageIndex]=img;
            lv.RedrawItems(index, index, false);
        }
        /// <summary>
        /// Removes the row, its entry and its thumbnail as DelteFilesFromFilePath does, but leaves
        /// the file on disk alone.
        /// </summary>
        public void Deleteljt(string strFilePath)
        {
            if (strFilePath == null) return;
            string strFileName = Path.GetFileName(strFilePath);
            ListViewItem item = lv.FindItemWithText(strFileName);
            if (item == null) return;
            int index = item.Index;
            listFileInfo.RemoveAt(index);
            //更新所选文件索引，之后的文件往前移
            for (int i = 0; i < lv.Items.Count; i++)
            {
                if (lv.Items[i].ImageIndex > item.ImageIndex) lv.Items[i].ImageIndex--;
            }
            //删除ListView中选中的文件项
            lv.Items.Remove(item);              //根据索引移除选中的集合
            //删除文件缩略图
            il.Images.RemoveAt(item.ImageIndex);
        }
        /// <summary>
        /// Handles a delete notice: drops the row found by name with its entry and thumbnail, and
        /// calls File.Delete on the entry's path.
        /// </summary>
        public void WhenFileBeDeleteInFolder(string strFilePath)
        {
            if (strFilePath == null) return;
            string strFileName = Path.GetFileName(strFilePath);
            ListViewItem item = lv.FindItemWithText(strFileName);
            if (item == null) return;
            int index = item.Index;
            string strFullName = listFileInfo[index].FullName;
            //莉丝特中将对应的文件删除
            string strDir = listFileInfo[index].DirectoryName;
            listFileInfo.RemoveAt(index);
            // File.Delete does not throw for a file that no longer exists. If it throws for
            // another reason, the entry is already gone while the row and thumbnail stay.
            File.Delete(strFullName);
            //更新所选文件索引，之后的文件往前移
            for (int i = 0; i < lv.Items.Count; i++)
            {
                if (lv.Items[i].ImageIndex > item.ImageIndex) lv.Items[i].ImageIndex--;
            }
            //删除ListView中选中的文件项
            lv.Items.Remove(item);              //根据索引移除选中的集合
            //删除文件缩略图
            il.Images.RemoveAt(item.ImageIndex);
        }
        /// <summary>
        /// Renames the file on disk after a label edit. A null label means the edit was cancelled.
        /// Names with invalid characters fall back to the old name. A name that does not end in the
        /// old extension gets it added. Name clashes add "_1".
        /// </summary>
        private void lv_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
             // Set when the final name differs from what was typed or the move failed; it decides
             // whether the message goes out at the end.
             bool notifyReceiver = false;
             // A cancelled edit leaves the file alone.
             if (e.Label == null) return;
             int itemIndex = e.Item;   
             // e.Item is the row index, used directly as the entry index.
             string strFullName = listFileInfo[itemIndex].FullName;
             string strExt = Path.GetExtension(strFullName);

             // A leading space is trimmed away below, so it counts as a changed name.
             if (e.Label.StartsWith(" "))
                notifyReceiver = true;
             string strNewfileName = e.Label.Trim();
             bool IsBeModify = false;
            // An empty or all-space label returns without renaming. e.CancelEdit is not set, so
            // the row keeps the text as typed.
            if (string.IsNullOrEmpty(strNewfileName)) return;

            // A forbidden character replaces the typed name with the old name without extension
            // and sets IsBeModify. Example: "a*b" typed for "photo.jpg" gives "photo", then
            // "photo.jpg". That equals the current path, so nothing moves and the same-name
            // message is sent.
            for (int i = 0; i < strNewfileName.Length; i++)
            {

                switch (strNewfileName.Substring(i, 1))
                {
                    // "*" and "?" restore the old name without any message.
                    case "*":
                    case "?":
                        {
                            strNewfileName = Path.GetFileNameWithoutExtension(strFullName);
                            IsBeModify = true;
                        }
                        break;
                    // The fullwidth yen sign, and the characters in the next case, show a warning
                    // before the old name is restored.
                    case "￥":
                        // The message language comes from the UI culture's LCID written as four
                        // hex digits: LCID 1041 gives "0x0411.ini". Any LCID not listed gets the
                        // English text.
                        switch (string.Format("0x{0:x4}.ini",
                                System.Globalization.CultureInfo.CurrentUICulture.LCID))
                        {
                            case "0x0404.ini":
                                MessageBox.Show(e.Label + "\n檔案名無效", "重命名", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            case "0x0411.ini":
                                MessageBox.Show(e.Label + "\nファイル名は有効ではありません", "名前変更", MessageBoxButtons.OK, MessageBoxIcon.Warning);  
                                break;
                            case "0x0804.ini":
                                MessageBox.Show(e.Label + "\n　パスが存在しません。\nパスを確認して再実行してください。", "重命名", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            default:
                                MessageBox.Show("A filename cannot contain any of the following characters", "Rename", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                        }
                        {
                            strNewfileName = Path.GetFileNameWithoutExtension(strFullName);
                            IsBeModify = true;
                        }
                        break;
                    case "\\":
                    case "/":
                    case ">":
                    case "<":
                    case "\"":
                    case "|":
                    case ":":
                    case ";":
                        switch (string.Format("0x{0:x4}.ini",
                                   System.Globalization.CultureInfo.CurrentUICulture.LCID))
                        {
                            case "0x0404.ini":
                                MessageBox.Show(e.Label + "\n檔案名無效", "重命名", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            case "0x0411.ini":
                                MessageBox.Show(e.Label + "\nファイル名は有効ではありません", "名前変更", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            case "0x0804.ini":
                                MessageBox.Show(e.Label + "\n文件名无效", "重命名", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            default:
                                MessageBox.Show("A filename cannot contain any of the following characters", "Rename", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                        }
                        {
                            strNewfileName = Path.GetFileNameWithoutExtension(strFullName);
                            IsBeModify = true;
                        }
                        break;
                }
            }

            // For example, "scan" typed for "a.jpg" becomes "scan.jpg", and "2023.12.17" becomes "2023.12.17.jpg".
            if (string.Compare(Path.GetExtension(strNewfileName), strExt, true) != 0)
            {
                strNewfileName += strExt;
                // An added extension means the name differs from the label shown.
                notifyReceiver = true;
            }

            // The new name stays in the file's current folder.
            string dir = listFileInfo[itemIndex].DirectoryName;
            string NewName = Path.Combine(dir, strNewfileName);
            // A restored old name skips the clash check, since it names the file itself.
            if (!IsBeModify)
            {
                while (File.Exists(NewName))
                {
                    // Each clash adds another "_1": "b.jpg" becomes "b_1.jpg", then "b_1_1.jpg".
                    NewName = Path.Combine(dir, Path.GetFileNameWithoutExtension(NewName) + "_1" + Path.GetExtension(NewName));
                    notifyReceiver = true;
                }
            }
            //如果文件存在则将原来的文件名重命名
            try
            {
                //以源文件夹和目标文件的名称一致时不用更名
                if (string.Compare(strFullName, NewName, true) != 0)
                {
                    File.Move(strFullName, NewName);
                }
                else
                {
                    SendMessage(hwndMsg, WM_ADDITEMSUB_FINISHED, 0, 0);
                    return;
                }
            }
            catch (Exception)
            {
                // A failed move keeps the old path; the entry is rebuilt from it below.
                NewName = strFullName;
                notifyReceiver = true;
            }


            // The entry is replaced at the same index, so it stays aligned with the row.
            listFileInfo.RemoveAt(itemIndex);
            FileInfo fileInfo = new FileInfo(NewName);
            listFileInfo.Insert(itemIndex, fileInfo);
            DirectoryInfo dirInfo = new DirectoryInfo(dir);
                if (notifyReceiver)
            {
                SendMessage(hwndMsg, WM_ADDITEMSUB_FINISHED, 0, 0);
            }
        }
        /// <summary>
        /// Sets the window that lv_AfterLabelEdit notifies. The folder loaders take their own
        /// window handle on each call.
        /// </summary>
        public void SetReceiveMsgWnd(IntPtr hwndReceiveMsg)
        {
            hwndMsg = hwndReceiveMsg;
        }
    }
}
