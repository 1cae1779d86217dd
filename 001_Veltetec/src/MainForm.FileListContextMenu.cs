/*
 * Drives the right-click menu of the captured-file list and the file actions behind it. Opening
 * the menu recomputes which items are visible or enabled from the selection, the clipboard and
 * hudong_mode. The click handlers then act on the selected files through olv and the frame's save
 * paths. For image selections, the opening handler builds a JSON request, sends it by UDP, and
 * stores the selected names in downloadList_99, which the send-to-phone submenu reuses later.
 * Other members reset per-window view and measurement state when a picture is refreshed, size
 * drawing fonts and lines from resolution and zoom, update camera LED and exposure controls, and
 * probe the network with UDP echo requests.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oTool;
using System.Text;

using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Net;

using System.Diagnostics;
using Microsoft.Win32;
using System.Threading;

using ThoughtWorks.QRCode.Codec;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using System.Web;
using NPOI.SS.UserModel;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using Microsoft.Win32.SafeHandles;
using AForge.Controls;
using Microsoft.CSharp;

using OpenCvSharp;
using OpenCvSharp.Extensions;

namespace Veltetec
{
    /// <summary>
    ///  主視窗
    /// </summary>
    public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter, IMyParentForm
    {

        #region 檔案操作

        /// <summary>
        /// Runs every time the menu opens, so each visibility and enabled flag is recomputed from
        /// current state rather than kept from the previous opening. The two delete items are
        /// hidden while either thumbnail button Bt0 or Bt1 is selected.
        /// </summary>
        private void mnRight_Opening(object sender, CancelEventArgs e)
        {
            bool bSelected;

            if (DoclistThumbnail.Bt0.Selected || DoclistThumbnail.Bt1.Selected)
            {
                mnRightDel.Visible = nmRightAllDel.Visible = false;
            }
            else
            {
                mnRightDel.Visible = nmRightAllDel.Visible = true;
            }

            // bSelected is reused below for several unrelated tests; only the items set right
            // after this assignment follow the list-selection result.
            bSelected = olv.IsSelectedItem(); //選取的
            mnRightOCR.Visible = false; //移除

            mnRightOpen.Enabled = bSelected;
            // Opening the folder needs no selection, so this item stays enabled even on an empty
            // list.
            mnRightOpenPath.Enabled = true;
            mnRightCopy.Enabled = bSelected;
            mnRightCut.Enabled = bSelected;
            mnRightDel.Enabled = bSelected;
            mnRightRename.Enabled = bSelected;

            // The selected paths are kept in SelectedFilePathsOlv. Mail is allowed for exactly one
            // file because the mail handler attaches a single path. For example, with three files
            // selected Count is 3 and mail is disabled; with one file selected it follows
            // bSelected.
            SelectedFilePathsOlv = olv.GetSlectedFilePaths();
            if (SelectedFilePathsOlv != null)
            {
                if (SelectedFilePathsOlv.Count > 1)
                {
                    mnRightEmail.Enabled = false;
                }
                else
                {
                    mnRightEmail.Enabled = bSelected;
                }
            }
            else
            {
                mnRightEmail.Enabled = false;
            }

            // Refresh starts out tied to the selection, but it is forced back on below when the
            // OCR test returns false.
            mnRightrefresh.Enabled = bSelected;

            // Paste is enabled only when this clipboard check succeeds for the seven listed
            // extensions.
            bSelected = fs.IsFilesInClipBoard(new string[] { ".pdf", ".bmp", ".jpg", ".png", ".avi", ".mp4", ".mkv" });
            mnRightPaste.Enabled = bSelected;

            bSelected = olv.IsCanOcrFile();
            // The OCR item is hidden in both places it is set; the OCR test here only decides
            // whether refresh is forced on.
            mnRightOCR.Visible = false;
            if (bSelected == false)
            {
                mnRightrefresh.Enabled = true;
            }

            bSelected = olv.IsImageFile();
            // The send-to-phone entry and its separator appear only when hudong_mode is 0, the
            // selection is an image and lvDoc has selected items. The submenu is emptied here and
            // rebuilt on hover. The MouseEnter handler is removed before being added, so repeated
            // openings attach it only once.
            if (hudong_mode == 0 && bSelected == true && lvDoc.SelectedItems.Count > 0)
            {
                mnSendFileToPhone.Visible = toolStripSeparator4.Visible = true;
                mnSendFileToPhone.DropDownItems.Clear();
                mnSendFileToPhone.MouseEnter -= mnSendFileToPhone_MouseEnter;
                mnSendFileToPhone.MouseEnter += mnSendFileToPhone_MouseEnter;
                // Holds the display text of each selected lvDoc item. SendFileToPhone_Click reuses
                // this array, so a later send always uses the selection from the most recent menu
                // opening.
                downloadList_99 = new string[lvDoc.SelectedItems.Count];
                for (int i = 0; i < lvDoc.SelectedItems.Count; i++)
                {
                    downloadList_99[i] = lvDoc.SelectedItems[i].Text.ToString();
                }

                // Builds a "search" request. DataContractJsonSerializer writes the SendFileData
                // into a memory stream, and the stream is rewound to position 0 so the reader gets
                // the whole JSON text as UTF-8.
                DeviceList deviceList = new DeviceList();
                deviceList.ip = Camera_User_Info.Phone_CameraIP;
                deviceList.deviceName = "Huawei";
                SendFileData data = new SendFileData();
                data.action = "search";
                data.cameraIP = Camera_User_Info.Phone_CameraIP;
                data.deviceList = deviceList;
                data.baseUrl = "http://192.168.30" + ":8080" + "/image/";
                data.downloadList = downloadList_99;
                DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(SendFileData));
                MemoryStream stream = new MemoryStream();
                obj.WriteObject(stream, data);
                stream.Position = 0;
                StreamReader sr = new StreamReader(stream, Encoding.UTF8);
                string jsonStr = sr.ReadToEnd();
                sr.Close();
                stream.Close();
                // mSendBuf is shared with the other send path; clearing it first keeps bytes from
                // an earlier packet out of this one.
                mSendBuf.Clear();
                byte[] sendBytes = Encoding.UTF8.GetBytes(jsonStr);
                mSendBuf.AddRange(sendBytes);

                // The same datagram is sent twice, each send followed by Delay(200). UDP gives no
                // delivery guarantee, so a single lost packet does not lose the request.
                mUdp_SnedFile.Send(mSendBuf.ToArray());
                Delay(200);
                mUdp_SnedFile.Send(mSendBuf.ToArray());
                Delay(200);
            }
            else
            {
                mnSendFileToPhone.Visible = toolStripSeparator4.Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds the submenu each time the pointer enters it, so entries added to
        /// sendfileUserList since the menu opened also appear. Each item gets its list index as
        /// Name and the entry's deviceName as Text, and all items share SendFileToPhone_Click. For
        /// example, three entries give items named "0", "1" and "2".
        /// </summary>
        private void mnSendFileToPhone_MouseEnter(object sender, EventArgs e)
        {
            mnSendFileToPhone.DropDownItems.Clear();
            for (int i = 0; i < sendfileUserList.Count; i++)
            {
                ToolStripMenuItem tsmenu = new ToolStripMenuItem();
                tsmenu.Name = i.ToString();
                tsmenu.Text = (sendfileUserList[i].deviceList.deviceName);
                tsmenu.ForeColor = this.ForeColor;
                tsmenu.BackColor = this.BackColor;
                // A freshly created item has no handlers, so the removal does nothing and the add
                // attaches the click exactly once.
                tsmenu.Click -= SendFileToPhone_Click;
                tsmenu.Click += SendFileToPhone_Click;
                mnSendFileToPhone.DropDownItems.Add(tsmenu);
            }
        }

        /// <summary>
        /// Does nothing when lvDoc has no selection. Opening is left to
        /// olv.OpenFileWithDefaulSystemApp, and any exception is swallowed without a message.
        /// </summary>
        private void mnRightOpen_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvDoc.SelectedItems.Count > 0)
                {
                    string sz = lvDoc.SelectedItems[0].Text;
                    StringBuilder sb = new StringBuilder(MAX_PATH);
                    sb.Append(frame.PictureSavePath);
                    sb.Append("\\");

                    olv.OpenFileWithDefaulSystemApp();
                }
            }
            catch (Exception)
            {
                return;
            }

        }

        /// <summary>
        /// Starts Explorer with the picture folder as its argument, whatever is selected; any start
        /// failure is swallowed.
        /// </summary>
        private void mnRightOpenPath_Click(object sender, EventArgs e)
        {
            try
            {
                ProcessStartInfo si = new ProcessStartInfo("Explorer.exe");
                si.Arguments = frame.PictureSavePath;
                Process.Start(si);

            }
            catch (Exception)
            {
                return;
            }

        }

        /// <summary>
        /// true asks the shared helper to cut; the copy handler passes false to the same method.
        /// </summary>
        private void mnRightCut_Click(object sender, EventArgs e)
        {
            olv.CopyCutFiles2Clipboard(true);
        }

        /// <summary>
        /// Sends a "download_list" request for the names captured in downloadList_99 at the last
        /// menu opening, once per click. The JSON is built and buffered the same way as the search
        /// request.
        /// </summary>
        private void SendFileToPhone_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem selectedmenu = sender as ToolStripMenuItem;
            DeviceList deviceList = new DeviceList();
            deviceList.ip = Camera_User_Info.Phone_CameraIP;
            deviceList.deviceName = "Huawei";
            SendFileData data = new SendFileData();
            data.action = "download_list";
            data.cameraIP = Camera_User_Info.Phone_CameraIP;
            data.deviceList = deviceList;
            // baseUrl is plain concatenation, so Phone_CameraIP must already be a bare host
            // (optionally with a port) with no scheme or trailing slash.
            data.baseUrl = "http://" + Camera_User_Info.Phone_CameraIP +
            "/cgi-bin/imageSendToPhone_cgi?channel=0/";
            data.downloadList = downloadList_99;
            DataContractJsonSerializer obj = new DataContractJsonSerializer(typeof(SendFileData));
            MemoryStream stream = new MemoryStream();
            obj.WriteObject(stream, data);
            stream.Position = 0;
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string jsonStr = sr.ReadToEnd();
            sr.Close();
            stream.Close();
            mSendBuf.Clear();
            byte[] sendBytes = Encoding.UTF8.GetBytes(jsonStr);
            mSendBuf.AddRange(sendBytes);

            // Sent only once, unlike the two sends made while the menu opens.
            mUdp_SnedFile.Send(mSendBuf.ToArray());
        }

        private void mnRightCopy_Click(object sender, EventArgs e)
        {
            olv.CopyCutFiles2Clipboard(false);
        }

        /// <summary>
        /// Passes the picture, video and PDF save paths together as the paste targets. Any
        /// exception is reported through MsgFromIni2(8) and the paste is abandoned.
        /// </summary>
        private void mnRightPaste_Click(object sender, EventArgs e)
        {
            try
            {
                olv.PasteFilesFromClipboard(false,
                    new string[] { this.frame.PictureSavePath, this.frame.VideoSavePath, this.frame.PDFSavePath });

            }
            catch (System.Exception)
            {
                MsgFromIni2(8);
                return;
            }

        }

        //刪除指定然後文件夾內的所有的文件
        public static void DelectDir(string srcPath)
        {
            // Deletes only files that sit directly in srcPath and have one of nine listed
            // extensions; subfolders are skipped, not entered. Files go to the Recycle Bin. The
            // extension is the text after the last dot, lower-cased, so "Scan.JPG" gives "jpg".
            // For a path with no dot, LastIndexOf returns -1, the substring starts at 0 and spans
            // the whole path, nothing matches, and the file is kept.
            try
            {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();

                foreach (FileSystemInfo i in fileinfo)
                {
                    if (i is DirectoryInfo)
                    {
                        continue;
                    }
                    else
                    {

                        // A failure on one file, such as a locked file or a cancel raised by
                        // ThrowException, only skips that file. Errors listing the directory
                        // itself reach the outer catch, which rethrows them to the caller.
                        try
                        {
                            string szExt = i.FullName.Substring(i.FullName.LastIndexOf(".") + 1, i.FullName.Length - i.FullName.LastIndexOf(".") - 1).ToLower();
                            if (szExt == "bmp" || szExt == "jpg" || szExt == "tiff" || szExt == "png" ||
                                szExt == "pdf" ||
                                szExt == "mkv" || szExt == "rtf" || szExt == "avi" || szExt == "mp4")
                            {
                                Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(i.FullName,
                                      Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs,
                                      Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin,
                                      Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                            }


                        }
                        catch (Exception)
                        {
                            continue;
                        }

                    }

                }
            }
            catch (Exception)
            {
                throw;
            }

        }


        /// <summary>
        /// Event raising on watcher is switched off during the bulk delete, so the removals do not
        /// reach its handlers one by one. IsCheckUSBCamera1200_ImageOK is false for the same span.
        /// lvDoc is cleared even when the picture folder does not exist.
        /// </summary>
        private void mnRightAllDelDirectly()
        {
            if (Directory.Exists(frame.PictureSavePath))
            {
                IsCheckUSBCamera1200_ImageOK = false;
                watcher.EnableRaisingEvents = false;
                DelectDir(frame.PictureSavePath);
                watcher.EnableRaisingEvents = true;

                IsCheckUSBCamera1200_ImageOK = true;
            }

            lvDoc.Clear();
        }


        private void mnRightAllDel_Click(object sender, EventArgs e)
        {

            // Only a result of 1 goes on to delete; 0, 2 and 3 return. Any other value matches no
            // case, falls out of the switch and also deletes.
            switch (MsgFromIni2(132))
            {
                case 0:
                    return;
                case 1:
                    break;
                case 2:
                    return;
                case 3:
                    return;
            }

            mnRightAllDelDirectly();
        }


        private void mnRightDel_Click(object sender, EventArgs e)
        {
            // Same confirmation as delete-all: results 0, 2 and 3 cancel, while 1 or any unlisted
            // value proceeds.
            switch (MsgFromIni2(132))
            {
                case 0:
                    return;
                case 1:
                    break;
                case 2:
                    return;
                case 3:
                    return;
            }

            DeleteSelectedFiles();
        }

        private void DeleteSelectedFiles()
        {
            // 刪除選中的檔案
            try
            {
                // For each selected path, every frame.CurFilePath slot holding that path is reset
                // to "", so no window keeps pointing at a deleted file. olv.DeleteFiles is called
                // inside the loop, once per selected path. Any exception is logged and ends the
                // loop.
                StringCollection scFilePath = olv.GetSlectedFilePaths();
                if (scFilePath != null)
                {
                    foreach (string szFilePath in scFilePath)
                    {
                        // VERTRES is used as the slot count, so CurFilePath needs at least that
                        // many entries; otherwise the indexer throws and the catch only logs it.
                        for (int j = 0; j < VERTRES; j++)
                        {
                            if (frame.CurFilePath[j] == szFilePath)
                            {
                                frame.CurFilePath[j] = "";
                            }
                        }
                        olv.DeleteFiles();
                    }
                }
            }
            catch (Exception)
            {
                writeLog("Error deleting files.");
                return;
            }
        }


        public void lvDoc_Click(object sender, EventArgs e)
        {
        }


        public void mnRightRename_Click(object sender, EventArgs e)
        {
            olv.RenameFIles();
        }


        public void tabMacpictable1_Click(object sender, EventArgs e)
        {
            // In UI_mode 1 neither tab changes anything. Otherwise this tab shows the file list
            // and hides the result box, and the second tab does the reverse.
            if (UI_mode == 1)
            {
                return;
            }

            lvDoc.Visible = true;
            tbResult.Visible = false;
        }

        public void tabMacpictable2_Click(object sender, EventArgs e)
        {
            if (UI_mode == 1)
            {
                return;
            }

            lvDoc.Visible = false;
            tbResult.Visible = true;
        }

        public void mnRightOCR_Click(object sender, EventArgs e)
        {
            string szFilePath = null;
            szFilePath = olv.GetFirstSelectedFilePath();
            string ext = Path.GetExtension(szFilePath).ToLower();

        }

        //刷新選中的圖檔
        private void PictureRefreshValueReset(string PicPath)
        {
            // Resets view state for the selected window before a picture is shown again:
            // cross-rule and snap flags, measurement lists, rotation sliders and video-setting
            // controls. FindControlSeting runs before any of these resets.
            FindControlSeting();

            try
            {
                //重置影片畫面十字線的狀態
                if (VideoShowRusIsShow.Count > 0)
                {
                    // Only index 0 of the video flags is checked. The snap flag is cleared only
                    // when its list has at least one entry, which avoids an index error on an
                    // empty list.
                    if (VideoShowRusIsShow[0] == true) //只有1路
                    {
                        if (VideoRusIsSnapSave.Count > 0) VideoRusIsSnapSave[0] = false;
                        VideoShowRusIsShow[0] = false;
                        MultipleScreen.KoShowCrossRule(0);
                    }
                }

                // SelectedWindowIndex is used directly as the index, and the count of at least 9
                // lets each of nine windows have a slot; with fewer entries the step is skipped.
                // The window receives the new flag as 0. The empty catch lets the remaining resets
                // run even if these calls fail.
                if (DocRusIsSnapSave.Count >= 9)
                {
                    DocRusIsSnapSave[wnds.SelectedWindowIndex] = false;
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(89, 0, DocRusIsSnapSave[wnds.SelectedWindowIndex] ? 1 : 0);
                }

                if (DocShowRusIsShow.Count >= 9)
                {
                    DocShowRusIsShow[wnds.SelectedWindowIndex] = false;
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoShowCrossRule(DocShowRusIsShow[wnds.SelectedWindowIndex] ? 1 : 0);
                }
            }
            catch
            {
                ;
            }

            //doc 刷新clear measured data
            if (wnds.ScreenNumber == 1)
            {
                if (wnds.SelectedWindowIndex == 0)
                {
                    Measured_output1.Clear();
                    Measured_delSave1.Clear();
                }
                else if (wnds.SelectedWindowIndex == 1)
                {
                    Measured_output2.Clear();
                    Measured_delSave2.Clear();
                }
                else if (wnds.SelectedWindowIndex == 2)
                {
                    Measured_output3.Clear();
                    Measured_delSave3.Clear();
                }
                else if (wnds.SelectedWindowIndex == 3)
                {
                    Measured_output4.Clear();
                    Measured_delSave4.Clear();
                }
                else if (wnds.SelectedWindowIndex == 4)
                {
                    Measured_output5.Clear();
                    Measured_delSave5.Clear();
                }
                else if (wnds.SelectedWindowIndex == 5)
                {
                    Measured_output6.Clear();
                    Measured_delSave6.Clear();
                }
                else if (wnds.SelectedWindowIndex == 6)
                {
                    Measured_output7.Clear();
                    Measured_delSave7.Clear();
                }
                else if (wnds.SelectedWindowIndex == 7)
                {
                    Measured_output8.Clear();
                    Measured_delSave8.Clear();
                }
                else if (wnds.SelectedWindowIndex == 8)
                {
                    Measured_output9.Clear();
                    Measured_delSave9.Clear();
                }

                //refresh multiple mode reset measure data. 
                if (4 == MultipleScreen.KoGetWorkingMode())
                {
                    MultipleScreen.KoEntityOperate(20, 0);
                    MultipleScreen.KoResetStatus();
                    MultipleScreen.KoDeleteAllTag();
                    tbResult.Text = "";

                    MultipleScreen_output1.Clear();
                    MultipleScreen_delSave1.Clear();

                    MultipleScreen.KoSetFunctionMode(10);
                    MultipleScreen.KoSetMouseState(1);
                }
            }


            // The change handlers are detached while the sliders are set to 0, so the reset does
            // not run the rotation handlers; they are reattached right after. The same detach,
            // set, reattach order is used for the other slider resets in this file.
            DoctheLowerToolbar.TeRotate.TrackValueChaned -= DocTeRotate_ValueChaned;
            DoctheLowerToolbar.TeRotate.Value = 0;
            DoctheLowerToolbar.TeRotate.TrackValueChaned += DocTeRotate_ValueChaned;

            DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned -= VideoTeRotate1_ValueChaned;
            DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.Value = 0;
            DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned += VideoTeRotate1_ValueChaned;
            DoctheLowerToolbar.Tezoom.Visible = DoctheLowerToolbar.Flip.Visible = true;
            DoctheLowerToolbar.IPCam_BtHeightMode.Visible = DoctheLowerToolbar.IPCam_BtSpeedMode.Visible = false;

            // PicPath is stored only when the teacher camera button is selected; otherwise the
            // argument has no effect.
            if (btTeacherCamera.Selected)
            {
                wnds.T_PicPath_ = PicPath;
            }
            // In single-screen mode the video settings button and panel are disabled if the button
            // was enabled.
            if (wnds.ScreenNumber == 1)
            {
                if (btVideoSetting.Enabled == true)
                {
                    btVideoSetting.Enabled = false;
                    videoParam.Enabled = false;
                }
            }

            return;
        }

        /// <summary>
        /// Picks a base font size and line width from the capture resolution igeWidth × igeHeigh;
        /// resolutions not listed keep 20 and 3.
        /// </summary>
        private void SetDocFontSizeAndLineWidth()
        {
            float nFontSizeBase = 20;
            int nLineWidthBase = 3;
            if (igeWidth == 2592 && igeHeigh == 1944)
            {
                nFontSizeBase = 15;
                nLineWidthBase = 2;
            }
            else if (igeWidth == 2048 && igeHeigh == 1536)
            {
                nFontSizeBase = 18;
                nLineWidthBase = 3;
            }
            else if (igeWidth == 1280 && igeHeigh == 960)
            {
                nFontSizeBase = 10;
                nLineWidthBase = 1;
            }
            else if (igeWidth == 1024 && igeHeigh == 768)
            {
                nFontSizeBase = 10;
                nLineWidthBase = 1;
            }
            else if (igeWidth == 800 && igeHeigh == 600)
            {
                nFontSizeBase = 10;
                nLineWidthBase = 1;
            }
            else if (igeWidth == 640 && igeHeigh == 480)
            {
                nFontSizeBase = 10;
                nLineWidthBase = 1;
            }
            else if (igeWidth == 1280 && igeHeigh == 720)
            {
                nFontSizeBase = 13;
                nLineWidthBase = 1;
            }
            else if (igeWidth == 1920 && igeHeigh == 1080)
            {
                nFontSizeBase = 10;
                nLineWidthBase = 1;
            }


            float nFontSize;
            int nLineWidth;
            // Tezoom.Value / 100 is the zoom. Below 1 it is mirrored above 1 as 2 − zoom and
            // scales the base values. For example, at 2048×1536 (base 18 and 3) with Tezoom 50,
            // the zoom 0.5 becomes 1.5, giving font 27 and line width (int)(4.5 + 0.5) = 5. At
            // zoom 1 or more the base is ignored and a fixed 8 and 1 are used.
            float font_Zoom = DoctheLowerToolbar.Tezoom.Value / 100f;
            if (font_Zoom < 1.0f)
            {
                font_Zoom = 1.0f + (1.0f - font_Zoom);
                nFontSize = nFontSizeBase * font_Zoom;
                nLineWidth = (int)(nLineWidthBase * font_Zoom + 0.5);
            }
            else
            {
                nFontSize = 8;
                nLineWidth = 1;
            }

            // The font is converted to a LOGFONT and copied into unmanaged memory, and the pointer
            // is handed to the selected window for two parameters. The block is freed as soon as
            // those calls return, so the receiver must copy the structure during the call.
            LOGFONT tf = new LOGFONT();

            m_localFont = new Font(SystemFonts.DefaultFont.Name, nFontSize);
            // Converts the Font to a LOGFONT structure.
            m_localFont.ToLogFont(tf);
            // And then creates a pointer that points to that structure.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(tf));
            Marshal.StructureToPtr(tf, ptr, false);

            // The same line width goes to seven parameters of the selected window only; other
            // windows keep their own settings.
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(3, 0, nLineWidth);
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(25, 3, nLineWidth);
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(24, 3, nLineWidth);
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(27, 3, nLineWidth);
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(26, 3, nLineWidth);
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(28, 3, nLineWidth);
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(49, 0, nLineWidth);
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(43, 0, (int)ptr);
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(6, 0, (int)ptr);
            //free
            Marshal.FreeHGlobal(ptr);

            // Both sliders are updated with their handlers detached so the change events do not
            // feed back into the windows. The measure width is also stored in
            // AppSetZentatoId.Variables.st_LineWidth.
            Docdrawset.TeLineWidth.TrackValueChaned -= DocdrawsetTeLineWidth_ValueChaned;
            Docdrawset.TeLineWidth.Value = nLineWidth;
            Docdrawset.TeLineWidth.TrackValueChaned += DocdrawsetTeLineWidth_ValueChaned;

            Docmeasureset.TeLineWidth.TrackValueChaned -= DocmeasuresetTeLineWidth_ValueChaned;
            Docmeasureset.TeLineWidth.Value = nLineWidth;
            AppSetZentatoId.Variables.st_LineWidth = nLineWidth;
            Docmeasureset.TeLineWidth.TrackValueChaned += DocmeasuresetTeLineWidth_ValueChaned;
            return;
        }

        #endregion


        #region Veltetec 相機
        /// <summary>
        /// Takes the last path from the selection; the menu enables mail only for a single file.
        /// The file is copied to the root of C:, or to the common documents folder from
        /// SHGetSpecialFolderPath if that copy fails. The program registered for mailto is then
        /// started with -c IPM.Note /a and the copy as attachment, and the copy is deleted
        /// afterwards. With no selection, MsgFromIni2(30) is shown.
        /// </summary>
        private void mnRightEmail_Click(object sender, EventArgs e)
        {
            try
            {
                StringCollection scFilePath = null;
                string szFilePath = null;
                scFilePath = olv.GetSlectedFilePaths();
                if (scFilePath != null)
                {
                    foreach (string temp in scFilePath)
                    {
                        szFilePath = temp;
                    }
                    string filename = Path.GetFileName(szFilePath);
                    string exts = Path.GetExtension(szFilePath);

                    try
                    {
                        // to C
                        if (File.Exists(@"c:\" + filename))
                        {
                            File.Delete(@"c:\" + filename);
                        }
                        File.Copy(szFilePath, @"c:\" + filename, true);
                        szFilePath = @"c:\" + filename;
                    }
                    catch
                    {
                        StringBuilder folderPath = new StringBuilder();
                        SHGetSpecialFolderPath(IntPtr.Zero, folderPath, CSIDL_COMMON_DOCUMENTS, 1);
                        string outPath = folderPath.ToString() + @"\" + filename;
                        File.Copy(szFilePath, outPath, true);
                        szFilePath = outPath;
                    }
                }
                else
                {
                    MsgFromIni2(30);
                    return;
                }


                if (File.Exists(szFilePath))
                {
                    // Reads the default value of the mailto open command. A space is appended so
                    // IndexOf always finds one, and the text before the first space, with quotes
                    // removed, is used as the executable. For example, "\"C:\Mail\mail.exe\" /x"
                    // gives C:\Mail\mail.exe. If no handler is registered nothing is started and
                    // the copy stays in place.
                    RegistryKey registry = Registry.ClassesRoot.OpenSubKey("mailto\\shell\\open\\command");
                    if (registry != null)
                    {
                        string seaplugCmdLine = registry.GetValue("").ToString() + " ";
                        seaplugCmdLine = seaplugCmdLine.Substring(0, seaplugCmdLine.IndexOf(" "));
                        seaplugCmdLine = seaplugCmdLine.Replace("\"", "");
                        registry.Close();
                        try
                        {
                            Process p = System.Diagnostics.Process.Start(seaplugCmdLine, "-c IPM.Note /a \"" + szFilePath.Replace("\"", "") + "\"");
                            // WaitForInputIdle plus 500 ms gives the mail program time to read the
                            // attachment before the temporary copy is deleted. If starting fails,
                            // MsgFromIni2(28) is shown and the copy is left.
                            p.WaitForInputIdle();
                            Thread.Sleep(500);
                            File.Delete(szFilePath);
                        }
                        catch
                        {
                            MsgFromIni2(28);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        private void mnRightrefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // Filter index 0 lists the picture folder. Indices 1 to 4 list by type from the
                // photo, PDF, video or OCR folder. Any other index skips the add but still runs
                // LoadDocs2ListView(false).
                switch (this.cbFileTypeFilter.SelectedIndex)
                {
                    case 0:
                        olv.AddItems2ListView(this.Handle, new string[] { frame.PictureSavePath });
                        break;
                    case 1:
                        olv.AddItems2ListViewType(this.Handle, "Photo", true, frame.PictureSavePath);
                        break;
                    case 2:
                        olv.AddItems2ListViewType(this.Handle, "PDF", true, frame.PDFSavePath);
                        break;
                    case 3:
                        olv.AddItems2ListViewType(this.Handle, "Video", true, frame.VideoSavePath);
                        break;
                    case 4:
                        olv.AddItems2ListViewType(this.Handle, "OCR", true, frame.OCRSavePath);
                        break;
                }
                olv.LoadDocs2ListView(false);

            }
            catch (Exception)
            {
                return;
            }

        }

        public void Tread_LoadDoc()
        {
            // The list is filled on the window's thread (Mono's X11 driver hangs or ends the
            // program when another thread draws it), unless the window closed meanwhile.
            this.Invoke(new MethodInvoker(() =>
            {
                if (IsDisposed) return;
                // The handler is called directly before the index is set to 0. A ComboBox raises
                // SelectedIndexChanged only on an actual change, so without this call the list
                // would not load when the index is already 0.
                cbFileTypeFilter_SelectedIndexChanged(cbFileTypeFilter, null);

                this.cbFileTypeFilter.SelectedIndex = 0;
            }));
        }

        /// <summary>
        /// 每隔2秒触发，直到检测停止 isEndtestWait = true
        /// </summary>
        public void testWait()
        {
            // Blocks the calling thread, checking isEndtestWait every 2 seconds, so it returns up
            // to about 2 seconds after the flag is set.
            while (true)
            {
                DelaySeconds(2);
                if (isEndtestWait)
                {
                    return;
                }
            }
        }


        /// <summary>
        /// 相機頻率改變後，自動控制與SDK 各別設定值
        /// </summary>
        public void PreviewLED()
        {
            // Returns at once when no camera is selected. Otherwise it waits 500 ms and checks
            // SelectedCam again before touching it.
            if (frame.SelectedCam == null)
                return;

            Thread.Sleep(500);
            if (frame.SelectedCam != null)
            {
                //EXP控件處理===========
                if (frame.SelectedCam.Exposure.Support == 1)
                {
                    frame.SelectedCam.Exposure.Flag = 1;
                    this.videoParam.TeExposure.Visible = this.videoParam.CkExposure.Visible = false;
                    if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    {
                        if (frame.SelectedCam.Exposure.Flag == 1)
                            frame.SelectedCam.Exposure.Flag = 1;
                    }
                }
                else
                {
                    this.videoParam.TeExposure.Visible = this.videoParam.CkExposure.Visible = false;
                }

                //Zoom 在換的頻率時自動控制比例
                if (frame.SelectedCam.Zoom.Support == 1)
                {
                    // Zoom is reset to 0 on the camera and on the toolbar slider together.
                    theLowerToolbar.Tezoom.Value = frame.SelectedCam.Zoom.Val = 0;
                }

                // LED controls are handled only for non-wireless cameras, and the slider is
                // offered only when LED is supported and the camera is not the excluded device ID.
                if (!frame.SelectedCam.IsDevice("wireless", "cam"))
                {
                    //LED控件處理===============
                    if (frame.SelectedCam.LedValue.Support == 1 && !frame.SelectedCam.IsDevice("04f2", "a007"))
                    {
                        this.videoParam.TeLed.Visible = this.videoParam.CkLed.Visible = true;
                        this.videoParam.TeLed.Max = frame.SelectedCam.LedValue.Max;
                        this.videoParam.TeLed.Min = frame.SelectedCam.LedValue.Min;
                        // The slider and checkbox handlers are detached while their values are
                        // loaded from the camera, so loading does not write values back to it.
                        this.videoParam.TeLed.TrackValueChaned -= TeLed_ValueChaned;
                        this.videoParam.TeLed.Value = frame.SelectedCam.LedValue.Val;
                        this.videoParam.TeLed.TrackValueChaned += TeLed_ValueChaned;
                        this.videoParam.TeLed.MouseUp -= TeLed_MouseUp;
                        this.videoParam.TeLed.MouseUp += TeLed_MouseUp;
                        this.videoParam.CkLed.CheckedChanged -= CkLed_CheckedChanged;
                        if (frame.SelectedCam.IsDevice("04f2", "3008") || frame.SelectedCam.IsDevice("04f2", "300b")) //HS_PTZ_USB_30_CVIS
                        {
                            // For these two device IDs the checkbox and slider follow a shifted
                            // scale. Camera value 6 shows as unchecked with slider 0, and any
                            // value below 6 shows as checked with slider value + 1, so Val 2 gives
                            // slider 3. Other cameras are checked when Val is at least 1, and the
                            // slider shows Val unchanged.
                            this.videoParam.CkLed.Checked = (frame.SelectedCam.LedValue.Val < 6) ? true : false;
                            if (frame.SelectedCam.LedValue.Val == 6)
                            {
                                this.videoParam.TeLed.TrackValueChaned -= TeLed_ValueChaned;
                                this.videoParam.TeLed.Value = 0;
                                this.videoParam.TeLed.TrackValueChaned += TeLed_ValueChaned;
                            }
                            else
                            {
                                this.videoParam.TeLed.TrackValueChaned -= TeLed_ValueChaned;
                                this.videoParam.TeLed.Value = frame.SelectedCam.LedValue.Val + 1;
                                this.videoParam.TeLed.TrackValueChaned += TeLed_ValueChaned;
                            }
                        }
                        else
                        {
                            this.videoParam.CkLed.Checked = (frame.SelectedCam.LedValue.Val >= 1) ? true : false;
                        }
                        this.videoParam.CkLed.CheckedChanged += CkLed_CheckedChanged;
                    }
                    else
                    {
                        this.videoParam.TeLed.Visible = this.videoParam.CkLed.Visible = false;
                    }

                    if (frame.SelectedCam.LedValue.Support == 1 && !frame.SelectedCam.IsDevice("04f2", "a007"))
                    {
                        // The toolbar LED text and +/- buttons follow the same support test. The
                        // panel is visible only in Booth start mode, and the click handlers are
                        // removed before being added so they are never attached twice.
                        theLowerToolbar.LedUser1.Ledtxt.Text = frame.SelectedCam.LedValue.Val.ToString();
                        theLowerToolbar.LedUser1.BtLedAdd.Click -= BtLedAdd_Click;
                        theLowerToolbar.LedUser1.BtLedAdd.Click += BtLedAdd_Click;
                        theLowerToolbar.LedUser1.BtLedLoss.Click -= BtLedLoss_Click;
                        theLowerToolbar.LedUser1.BtLedLoss.Click += BtLedLoss_Click;

                        if (frame.StartMode != StartMode.Booth)
                            theLowerToolbar.LedUser1.Visible = false;
                        else
                            theLowerToolbar.LedUser1.Visible = true;
                    }
                    else
                    {
                        theLowerToolbar.LedUser1.Visible = false;
                    }
                }
            }

            //3200*2400 UI only
            if (frame.SelectedCam != null && frame.SelectedCam.SnapRes == "3200×2400")
            {
                theLowerToolbar.Record.Visible = ToolEdit.Bt8.Visible = false;
                ToolEdit.Bt15.Enabled = false;
            }
            else
            {
                theLowerToolbar.Record.Visible = false;
                ToolEdit.Bt8.Visible = true;
                ToolEdit.Bt15.Enabled = true;
            }

            this.videoParam.Modebox.Visible = false;
        }
        #endregion

        #region Wifi連結提示燈

        public void Tread_WifiMsgChcek()
        {
            // Stays false until a reply arrives. Because no receive timeout is set, Receive waits
            // until a datagram comes back. IPAddress.Parse throws on a malformed ConnectedWifi_Ip,
            // and nothing here catches it.
            IsWifiMsgChcekOK = false;
            //实例化UdpClient类，准备通信
            UdpClient udpClient = new UdpClient();

            //主机的IP地址
            IPAddress mip = IPAddress.Parse(ConnectedWifi_Ip); //目标IP
            // 创建主机连接点对象，第一个参是目的主机的IP地址，第二个参数是广播端口，端口值需要记录，以便接收主机返回数据
            IPEndPoint ipEnd = new IPEndPoint(mip, 8196); //目标IP與端口設為8196
                                                          //向远程设备发送数据
            string Cmds = "led";
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(Cmds);
            // Sends "led" as ASCII to port 8196, then sleeps MAX_PULL_ADDR_NUM milliseconds before
            // reading the reply.
            int i = udpClient.Send(bytes, bytes.Length, ipEnd);
            Thread.Sleep(MAX_PULL_ADDR_NUM);
            //服务器向客户机发回数据
            Byte[] receiveBytes = udpClient.Receive(ref ipEnd);

            IsWifiMsgChcekOK = true;
            string returnData = Encoding.ASCII.GetString(receiveBytes);

            udpClient.Close();
        }
        #endregion

        #region 開啟OSTEC教學中文版

        /// <summary>
        /// 偵測oThread軟體是否存在
        /// </summary>
        /// <returns></returns>
        public bool Veltetec_Product_oThread_Chcek()
        {
            // Broadcasts "echo" to port 18196 at the address from NetAddress("Broadcast"). Returns
            // true only if a reply received within 2 seconds contains the expected marker text. A
            // timeout, a parse failure or any socket error goes to the catch and returns false.
            bool flags = false;
            try
            {
                UdpClient udpClient = new UdpClient();
                udpClient.EnableBroadcast = true;
                udpClient.Client.SendTimeout = 2000;
                udpClient.Client.ReceiveTimeout = 2000;

                //目标IP与端口
                IPAddress mip = IPAddress.Parse(NetAddress("Broadcast"));
                // 创建主机连接点对象，第一个参是目的主机的IP地址，第二个参数是广播端口，端口值需要记录，以便接收主机返回数据
                IPEndPoint ipEnd = new IPEndPoint(mip, 18196); //目标IP
                byte[] bytes = new byte[200];
                bytes = System.Text.Encoding.ASCII.GetBytes("echo");
                int i = udpClient.Send(bytes, bytes.Length, ipEnd);
                Byte[] receiveBytes = new byte[200];
                //服务器向客户机发回数据
                receiveBytes = udpClient.Receive(ref ipEnd);
                string returnData = Encoding.ASCII.GetString(receiveBytes);
                udpClient.Close();

                if (returnData.Contains("ostecedu"))
                    return flags = true;

                return flags = false;
            }
            catch (Exception)
            {
                return flags;
            }
        }

        /// <summary>
        /// 偵測oThread軟體是否存在
        /// </summary>
        /// <returns></returns>
        public bool Veltetec_Product_192_168_30_255_Chcek()
        {
            // Same probe as the previous method, but it sends to NetAddress("SubnetBroadcast")
            // with 500 ms send and receive timeouts. A silent network therefore gives false after
            // about half a second.
            bool flags = false;
            try
            {
                UdpClient udpClient = new UdpClient();
                udpClient.EnableBroadcast = true;
                udpClient.Client.SendTimeout = 500;
                udpClient.Client.ReceiveTimeout = 500;
                //目标IP与端口
                IPAddress mip = IPAddress.Parse(NetAddress("SubnetBroadcast"));
                // 创建主机连接点对象，第一个参是目的主机的IP地址，第二个参数是广播端口，端口值需要记录，以便接收主机返回数据
                IPEndPoint ipEnd = new IPEndPoint(mip, 18196); //目标IP
                byte[] bytes = new byte[200];
                bytes = System.Text.Encoding.ASCII.GetBytes("echo");
                int i = udpClient.Send(bytes, bytes.Length, ipEnd);
                Byte[] receiveBytes = new byte[200];
                //服务器向客户机发回数据
                receiveBytes = udpClient.Receive(ref ipEnd);
                string returnData = Encoding.ASCII.GetString(receiveBytes);
                udpClient.Close();

                if (returnData.Contains("ostecedu"))
                    return flags = true;

                return flags = false;
            }
            catch (Exception)
            {
                return flags;
            }
        }

        #endregion


    }


}
