/*
 * Runs the main form's document commands for the selected view window: open, save, save as, PDF
 * export, entity copy, cut and paste, printing, OCR launch, mail hand-off and delete. Each command
 * parses the selected window's label text into a slot number. That slot indexes frame.CurFilePath
 * and frame.rotateDegree, which are the shared state tying a window to its file. Files written
 * into frame.PictureSavePath or frame.PDFSavePath are registered with olv through LoadDoc2ListView
 * when new and WhenFileBeChangedInFolder when overwritten. When the selected window's live video
 * player is visible, printing, PDF export and mail work on a snapshot from SnapShotExth instead of
 * the stored file.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Diagnostics;
using System.Web;
using System.Threading;
using AppSetZentatoId;
using oPhotoAlbum2;
using log4net;
using AForge.Controls;
using NPOI.Util;
using Newtonsoft.Json;
using ThoughtWorks.QRCode.Codec;
using Microsoft.VisualBasic.FileIO;
using SearchOption = System.IO.SearchOption;
using NPOI.HSSF.UserModel;
using OpenCvSharp.Extensions;
using Microsoft.Win32;
using NPOI.HSSF.Util;
using System.Numerics;
using OpenCvSharp;
using NPOI.XSSF.UserModel;
using System.Collections.Concurrent;
using Size = OpenCvSharp.Size;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Offers to save pending edits in the selected window, then lets the user pick an image or
        /// PDF and loads it into that window, tracking it in the window's slot.
        /// </summary>
        private void DocOpen()
        {
            try
            {
                // A nonzero KoCheckModify result means edits are pending. Only answer 1 from
                // MsgFromIni2(20) saves them; answers 0, 2, 3 and any other value drop through to
                // the open dialog without saving.
                if (wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() != 0)
                {
                    switch (MsgFromIni2(20))
                    {
                        case 1:
                            // The slot number is read from the label text rather than taken from
                            // SelectedWindowIndex, and every frame.CurFilePath lookup in this file
                            // uses it.
                            int lIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                            // An empty stored path means the document has never been saved, so a
                            // file name must be chosen before the edits can be written.
                            if (string.IsNullOrEmpty(frame.CurFilePath[lIndex]))
                            {
                                string filter1 = "*.bmp;*.jpg;*.png;*.pdf|*.bmp;*.jpg;*.png;*.pdf|*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf";
                                saveFileDialog.InitialDirectory = frame.PictureSavePath;
                                saveFileDialog.Filter = filter1;
                                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                                {
                                    // A visible live view is hidden before saving. The screen
                                    // number passed here is SelectedWindowIndex plus one, so
                                    // window 0 is reported as 1.
                                    if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
                                    {
                                        wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = false;
                                        SetmIPcamAPcScreenNO(wnds.SelectedWindowIndex + 1, false);
                                    }

                                    if (File.Exists(saveFileDialog.FileName))
                                    {
                                        string FileP = saveFileDialog.FileName;
                                        olv.DelteFilesFromFilePath(FileP);
                                    }

                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(saveFileDialog.FileName, 0);
                                    // Only a save into one of the two managed folders is added to
                                    // the list view and remembered as the slot's path. A save
                                    // anywhere else leaves CurFilePath empty, so the next save
                                    // asks for a name again.
                                    if (Path.GetDirectoryName(saveFileDialog.FileName) == frame.PictureSavePath || Path.GetDirectoryName(saveFileDialog.FileName) == frame.PDFSavePath)
                                    {
                                        olv.LoadDoc2ListView(saveFileDialog.FileName, IntPtr.Zero);
                                        lIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                                        frame.CurFilePath[lIndex] = saveFileDialog.FileName;
                                    }
                                }
                            }
                            else
                            {
                                lIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                                // With a known path the edits overwrite that file, and olv is
                                // notified of a change to an existing file instead of getting a
                                // new entry.
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[lIndex], 0);
                                olv.WhenFileBeChangedInFolder(frame.CurFilePath[lIndex]);
                            }
                            break;
                        case 0:
                            break;
                        case 2:
                            break;
                        case 3:
                            break;
                    }
                }

                // Unlike the save filters in this file, this one also accepts .tiff. The first
                // pair lists every type together, so the dialog starts by showing all supported
                // files.
                string filter = "*.tiff;*.bmp;*.jpg;*.png;*.pdf|*.tiff;*.bmp;*.jpg;*.png;*.pdf|*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf|*.tiff|*.tiff";
                openFileDialog1.Filter = filter;
                openFileDialog1.FileName = "";

                openFileDialog1.InitialDirectory = frame.PictureSavePath;

                var lindex = 0;
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
                    {
                        // In this branch the slot number from the label, not SelectedWindowIndex
                        // plus one, is passed to SetmIPcamAPcScreenNO.
                        lindex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                        wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = false;
                        SetmIPcamAPcScreenNO(lindex, false);
                    }

                    // In single-screen mode with no live view showing, any drawing on video is
                    // ended and the shared canvas is switched to edit mode before the document is
                    // loaded.
                    if ((wnds.ScreenNumber == 1) && (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == false))
                    {
                        MultipleScreen.KoExitAnyVideoDraw();
                        MultipleScreen.KoSetWorkingMode((int)KoProCtlLib.KD_MODE.KD_MODE_EDIT);
                    }

                    wnds.KoWindows[wnds.SelectedWindowIndex].Visible = true;
                    var fl = Path.GetDirectoryName(Path.GetDirectoryName(openFileDialog1.FileName));

                    // A file picked directly inside the picture folder is opened in place. Any
                    // other file is first copied into a managed folder, and the copy is what gets
                    // opened.
                    if (Path.GetDirectoryName(openFileDialog1.FileName) == frame.PictureSavePath)
                    {
                        tbResult.Text = "";
                        PictureRefreshValueReset(openFileDialog1.FileName);
                        // KoSetParam with KD_OPT_NEWDOCTYPE and defaultScalePosition comes before
                        // every KoNewDocument in this file; keep that order whenever a document is
                        // loaded.
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KoProCtlLib.KD_OPTION.KD_OPT_NEWDOCTYPE, 0, this.defaultScalePosition);
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(openFileDialog1.FileName, -1);

                        lindex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                        frame.CurFilePath[lindex] = openFileDialog1.FileName;
                        // A newly opened file starts unrotated, so the slot's stored rotation is
                        // reset to 0.
                        frame.rotateDegree[lindex] = 0;
                        if (File.Exists(openFileDialog1.FileName.ToString()))
                        {
                            olv.LoadDoc2ListView(openFileDialog1.FileName.ToString(), IntPtr.Zero);
                        }

                        // Measurement results are kept per window. The pair of collections for
                        // SelectedWindowIndex 0 to 3 is cleared; any other index clears nothing.
                        switch (wnds.SelectedWindowIndex)
                        {
                            case 0:
                                Measured_output1.Clear();
                                Measured_delSave1.Clear();
                                break;
                            case 1:
                                Measured_output2.Clear();
                                Measured_delSave2.Clear();
                                break;
                            case 2:
                                Measured_output3.Clear();
                                Measured_delSave3.Clear();
                                break;
                            case 3:
                                Measured_output4.Clear();
                                Measured_delSave4.Clear();
                                break;
                        }
                    }
                    else
                    {
                        // PDFs are copied into the PDF folder and all other files into the
                        // picture folder.
                        var targetFolder = Path.GetExtension(openFileDialog1.FileName).ToLower() == ".pdf" ? frame.PDFSavePath : frame.PictureSavePath;
                        // The target keeps only the picked file's name. For example, picking a.png
                        // from any other folder targets PictureSavePath\a.png.
                        var targetFilePath = Path.Combine(targetFolder, Path.GetFileName(openFileDialog1.FileName));
                        // If a file with that name is already in the target folder, only answer 1
                        // from MsgFromIni2(39) removes it and goes on. Answers 0, 2 and 3 abandon
                        // the open, and any other value still copies over it.
                        if (File.Exists(targetFilePath))
                        {
                            switch (MsgFromIni2(39))
                            {
                                case 0:
                                case 2:
                                case 3:
                                    return;
                                case 1:
                                    olv.DelteFilesFromFilePath(targetFilePath);
                                    break;
                            }
                        }

                        var copyedFilePath = targetFilePath;
                        // The overwrite flag is set, so the copy replaces anything still at the
                        // target path.
                        File.Copy(openFileDialog1.FileName, copyedFilePath, true);

                        // From here on, the copy, not the picked original, is loaded, tracked in
                        // CurFilePath and listed in olv.
                        openFileDialog1.FileName = copyedFilePath;
                        PictureRefreshValueReset(openFileDialog1.FileName);
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KoProCtlLib.KD_OPTION.KD_OPT_NEWDOCTYPE, 0, this.defaultScalePosition);
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(openFileDialog1.FileName, -1);
                        var index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                        frame.CurFilePath[index] = copyedFilePath;
                        frame.rotateDegree[index] = 0;
                        olv.LoadDoc2ListView(copyedFilePath, IntPtr.Zero);

                        switch (wnds.SelectedWindowIndex)
                        {
                            case 0:
                                Measured_output1.Clear();
                                Measured_delSave1.Clear();
                                break;
                            case 1:
                                Measured_output2.Clear();
                                Measured_delSave2.Clear();
                                break;
                            case 2:
                                Measured_output3.Clear();
                                Measured_delSave3.Clear();
                                break;
                            case 3:
                                Measured_output4.Clear();
                                Measured_delSave4.Clear();
                                break;
                        }

                        tbResult.Text = "";
                    }

                    // Both branches end by passing the newly tracked path to AddDemarcateFromImage
                    // and re-running the cbSelsetDiaoDin drop-down handler with null sender and
                    // arguments.
                    AddDemarcateFromImage(frame.CurFilePath[int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text)]);
                    Docmeasure_cbSelsetDiaoDin_DropDown(null, null);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Saves the selected window's document, but only in single-screen mode (ScreenNumber 1).
        /// With a stored path it asks before overwriting; without one it asks for a file name.
        /// </summary>
        private void DocSave()
        {
            try
            {
                if (!(wnds.ScreenNumber == 1))
                    return;

                string drive = Path.GetDirectoryName(frame.PictureSavePath);
                var index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                if (!string.IsNullOrEmpty(frame.CurFilePath[index]))
                {
                    // Answer 1 from MsgFromIni2(19) overwrites the current file and answer 2 hands
                    // over to DocSaveAs. Answers 0, 3 and any other value do nothing.
                    switch (MsgFromIni2(19))
                    {
                        case 1:
                            // After KoSaveExistingFile writes the file, the window reloads the
                            // document from disk when no live view is showing. It then runs
                            // DocfulldrawTool2BtAllell_Click, so the window shows what was stored.
                            KoSaveExistingFile(frame.CurFilePath[index]);


                            if (wnds.ScreenNumber == 1 && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == false)
                            {
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam((int)KoProCtlLib.KD_OPTION.KD_OPT_NEWDOCTYPE, 0, this.defaultScalePosition);
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(frame.CurFilePath[index], -1);
                                DocfulldrawTool2BtAllell_Click(null, null);
                            }

                            olv.WhenFileBeChangedInFolder(frame.CurFilePath[index]);
                            break;
                        case 2:
                            DocSaveAs();
                            break;
                        case 0:
                            break;
                        case 3:
                            break;
                    }
                }
                else
                {
                    // FilterIndex is one-based, so index 4 is the PDF pair and sends the file to
                    // PDFSavePath. Indices 1 to 3 send it to PictureSavePath.
                    string filter1 = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf";
                    saveFileDialog.InitialDirectory = frame.PictureSavePath;
                    saveFileDialog.Filter = filter1;
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        var targetFolder = saveFileDialog.FilterIndex == 4 ? frame.PDFSavePath : frame.PictureSavePath;
                        // Only the file name is kept from the dialog; the folder the user browsed
                        // to is replaced by the managed folder chosen above.
                        saveFileDialog.FileName = Path.Combine(targetFolder, Path.GetFileName(saveFileDialog.FileName));

                        if (File.Exists(saveFileDialog.FileName))
                        {
                            string FileP = saveFileDialog.FileName;
                            olv.DelteFilesFromFilePath(FileP);
                        }

                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(saveFileDialog.FileName, 0);

                        if (Path.GetDirectoryName(saveFileDialog.FileName) == frame.PictureSavePath || Path.GetDirectoryName(saveFileDialog.FileName) == frame.PDFSavePath)
                        {
                            olv.LoadDoc2ListView(saveFileDialog.FileName, IntPtr.Zero);
                            frame.CurFilePath[index] = saveFileDialog.FileName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is written to the log with its full details, and its message is shown
                // to the user.
                writeLog(ex.ToString());
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Writes the slot's document under a new name with KoSaveFileWithComment. The dialog is
        /// preset from the current file: the PDF folder and filter 4 for .pdf, otherwise the
        /// picture folder and filter 1, plus the old name without its extension.
        /// </summary>
        private void DocSaveAs()
        {
            int index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
            // With no stored path there is nothing to save as, so only MsgFromIni2(30) is called.
            if (string.IsNullOrEmpty(frame.CurFilePath[index]))
            {
                MsgFromIni2(30);
            }
            else
            {
                string filter1 = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf|*.tiff|*.tiff";
                // This extension test compares ".pdf" exactly, so a name ending in ".PDF" is
                // handled like a picture here.
                saveFileDialog.InitialDirectory = Path.GetExtension(frame.CurFilePath[index]) == ".pdf" ? frame.PDFSavePath : frame.PictureSavePath;
                saveFileDialog.Filter = filter1;

                saveFileDialog.FilterIndex = Path.GetExtension(frame.CurFilePath[index]) == ".pdf" ? 4 : 1;
                saveFileDialog.FileName = Path.GetFileNameWithoutExtension(frame.CurFilePath[index]);
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Grandparent folders are compared, so any folder sharing PictureSavePath's
                    // parent counts as managed. For example, with PictureSavePath X\Pictures, a
                    // save to X\Other\a.jpg is redirected to X\Pictures\a.jpg, and a .pdf goes to
                    // PDFSavePath.
                    if (Path.GetDirectoryName(Path.GetDirectoryName(saveFileDialog.FileName)) == Path.GetDirectoryName(frame.PictureSavePath))
                    {
                        var TargetFilePath = Path.GetExtension(saveFileDialog.FileName) == ".pdf" ? Path.Combine(frame.PDFSavePath, Path.GetFileName(saveFileDialog.FileName)) : Path.Combine(frame.PictureSavePath, Path.GetFileName(saveFileDialog.FileName));
                        // An existing target gets a change notice after being written; a new file
                        // gets a list entry instead.
                        if (File.Exists(TargetFilePath))
                        {
                            KoSaveFileWithComment(TargetFilePath, frame.CurFilePath[index]);
                            olv.WhenFileBeChangedInFolder(TargetFilePath);
                        }
                        else
                        {
                            KoSaveFileWithComment(TargetFilePath, frame.CurFilePath[index]);
                            olv.LoadDoc2ListView(TargetFilePath, IntPtr.Zero);
                        }
                    }
                    else
                    {
                        // Saves outside that folder tree are written where the user chose and are
                        // not added to the list.
                        KoSaveFileWithComment(saveFileDialog.FileName, frame.CurFilePath[index]);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the selected entity in the selected window. Outside IsMJWifiSystemDocEdit mode,
        /// MultipleScreen is also set to the pencil mouse state and sent the same copy operation.
        /// </summary>
        private void DocCopy()
        {
            if (IsMJWifiSystemDocEdit)
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate((int)KoProCtlLib.KD_ENTITYOP.KD_ENTITY_COPY, 0);
            }
            else
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate((int)KoProCtlLib.KD_ENTITYOP.KD_ENTITY_COPY, 0);
                MultipleScreen.KoSetMouseState((int)KoProCtlLib.KD_CANVAS_MS.KD_CANVAS_MS_PENCIL);
                MultipleScreen.KoEntityOperate((int)KoProCtlLib.KD_ENTITYOP.KD_ENTITY_COPY, 0);
            }

        }

        /// <summary>
        /// Same pattern as DocCopy, using the cut operation on the window and, outside
        /// IsMJWifiSystemDocEdit mode, on MultipleScreen.
        /// </summary>
        private void DocCut()
        {
            if (IsMJWifiSystemDocEdit)
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate((int)KoProCtlLib.KD_ENTITYOP.KD_ENTITY_CUT, 0);
            }
            else
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate((int)KoProCtlLib.KD_ENTITYOP.KD_ENTITY_CUT, 0);
                MultipleScreen.KoSetMouseState((int)KoProCtlLib.KD_CANVAS_MS.KD_CANVAS_MS_PENCIL);
                MultipleScreen.KoEntityOperate((int)KoProCtlLib.KD_ENTITYOP.KD_ENTITY_CUT, 0);
            }

        }

        /// <summary>
        /// Same pattern as DocCopy, using the paste operation on the window and, outside
        /// IsMJWifiSystemDocEdit mode, on MultipleScreen.
        /// </summary>
        private void DocPaste()
        {
            if (IsMJWifiSystemDocEdit)
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate((int)KoProCtlLib.KD_ENTITYOP.KD_ENTITY_PASTE, 0);
            }
            else
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate((int)KoProCtlLib.KD_ENTITYOP.KD_ENTITY_PASTE, 0);
                MultipleScreen.KoSetMouseState((int)KoProCtlLib.KD_CANVAS_MS.KD_CANVAS_MS_PENCIL);
                MultipleScreen.KoEntityOperate((int)KoProCtlLib.KD_ENTITYOP.KD_ENTITY_PASTE, 0);
            }


        }

        /// <summary>
        /// Chooses the page handler by what the selected window shows, then runs the print dialog
        /// followed by a preview of printDt1.
        /// </summary>
        private void DocPrint()
        {
            if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
            {
                // Both handlers are removed before one is added, so repeated calls never leave two
                // handlers attached and each page is drawn once. Removing a handler that is not
                // attached has no effect.
                printDt1.PrintPage -= new PrintPageEventHandler(printDt1_PrintPage);
                printDt1.PrintPage -= new PrintPageEventHandler(IPCam_PrintPage);
                printDt1.PrintPage += new PrintPageEventHandler(IPCam_PrintPage);
            }
            else
            {
                // Printing a document needs a stored file; without one, MsgFromIni2(30) is called
                // and nothing is printed.
                int lIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                if (string.IsNullOrEmpty(frame.CurFilePath[lIndex]))
                {
                    MsgFromIni2(30);
                    return;
                }


                // The document is saved to its current path first, because printDt1_PrintPage
                // reads non-PDF pages from that file rather than from the window.
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[lIndex], 0);
                printDt1.PrintPage -= new PrintPageEventHandler(IPCam_PrintPage);
                printDt1.PrintPage -= new PrintPageEventHandler(printDt1_PrintPage);
                printDt1.PrintPage += new PrintPageEventHandler(printDt1_PrintPage);
            }


            try
            {
                PrintDialog dlg = new PrintDialog();
                dlg.UseEXDialog = true;
                dlg.Document = printDt1;

                // Only Cancel stops here. Any other result goes on to the preview of printDt1,
                // which keeps the printer settings picked in the dialog.
                if (dlg.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }
                PrintPreviewDialog preview = new PrintPreviewDialog();
                preview.Document = printDt1;
                preview.ShowDialog();
            }
            catch
            {
                // Any failure while showing the print dialog or preview ends in MsgFromIni2(53).
                MsgFromIni2(53);
            }


        }

        public void printDt1_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            
        }

        /// <summary>
        /// Shows the shared dlg for printDt1. The result is not acted on, so only the settings
        /// picked in the dialog carry over to printDt1.
        /// </summary>
        private void PrinterSelection()
        {

            dlg.Document = printDt1;

            if (dlg.ShowDialog() == DialogResult.Cancel)
            {

            }

        }

        /// <summary>
        /// Prints printDt1 straight away, without a preview, once the shared dialog returns OK.
        /// </summary>
        private void btnPrint2_Click(object sender, EventArgs e)
        {
            dlg.Document = printDt1;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                printDt1.Print();
            }

        }

        /// <summary>
        /// Page settings picked here stay on printDt1 and apply to later previews and prints.
        /// </summary>
        private void btnPrintSet_Click(object sender, EventArgs e)
        {

            PageSetupDialog pageSetup = new PageSetupDialog();
            pageSetup.Document = printDt1;

            pageSetup.ShowDialog();
        }

        /// <summary>
        /// Prints a fresh snapshot of the live view on one page, scaled to fit inside the margins.
        /// </summary>
        private void IPCam_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            float marginLeft = e.MarginBounds.Left;
            float marginRight = e.MarginBounds.Right;
            float marginTop = e.MarginBounds.Top;
            float marginBottom = e.MarginBounds.Bottom;

            float printAreaWidth = e.MarginBounds.Width;
            float printAreaHeight = e.MarginBounds.Height;


            // The destination is the margin box shifted right and down by one unit, with the same
            // width and height.
            System.Drawing.Rectangle rectDest = new System.Drawing.Rectangle((int)marginLeft + 1, (int)marginTop + 1, (int)printAreaWidth, (int)printAreaHeight);
            Graphics pDC = e.Graphics;


            // IsSanpShotAudio is turned off only for the SnapShotExth call and then restored, so
            // the user's setting is the same afterwards.
            bool IsSanpShotAudio = AppSetZentatoId.Variables.IsSanpShotAudio;
            AppSetZentatoId.Variables.IsSanpShotAudio = false;
            string fileName = SnapShotExth();
            AppSetZentatoId.Variables.IsSanpShotAudio = IsSanpShotAudio;

            // If no snapshot file exists, nothing is drawn and the page comes out blank.
            if (!File.Exists(fileName))
                return;

            Image img = null;
            if (!string.IsNullOrEmpty(fileName))
            {
                img = Image.FromFile(fileName);

                pDC.DrawImage(img, ScaleToFit(img, rectDest));
            }

            // The image is disposed right after drawing, so the snapshot file is not held open by
            // the Image loaded from it.
            if (img != null)
            {
                img.Dispose();
                img = null;
            }
        }

        /// <summary>
        /// Prints the slot's current file on a single page. Landscape images are turned 270 degrees
        /// so they fill a portrait page.
        /// </summary>
        private void printDt1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // compute the printing area
            float marginLeft = e.MarginBounds.Left;
            float marginRight = e.MarginBounds.Right;
            float marginTop = e.MarginBounds.Top;
            float marginBottom = e.MarginBounds.Bottom;

            float printAreaWidth = e.MarginBounds.Width;
            float printAreaHeight = e.MarginBounds.Height;


            System.Drawing.Rectangle rectDest = new System.Drawing.Rectangle((int)marginLeft + 1, (int)marginTop + 1, (int)printAreaWidth, (int)printAreaHeight);
            Graphics pDC = e.Graphics;

            int index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);

            string fileName = frame.CurFilePath[index];

            // Image cannot read a PDF, so the window's document is saved under a .jpg name with
            // the same base name in the temp folder. For example, report.pdf prints from the temp
            // folder's report.jpg.
            if (Path.GetExtension(frame.CurFilePath[index]).ToLower() == ".pdf")
            {
                var baseFileName = Path.GetFileNameWithoutExtension(frame.CurFilePath[index]) + ".jpg";
                var newFileName = Path.Combine(Path.GetTempPath(), baseFileName);
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(newFileName, 0x64);

                fileName = newFileName;
            }

            Image img = null;
            if (!string.IsNullOrEmpty(fileName))
            {
                img = Image.FromFile(fileName);

                // Width greater than height means landscape. For example, 1600x1200 becomes
                // 1200x1600 after the rotation; a square image is left unchanged.
                if ((img.Width > img.Height))
                {
                    img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                }

                pDC.DrawImage(img, ScaleToFit(img, rectDest));
            }

            if (img != null)
            {
                img.Dispose();
                img = null;
            }
        }

        /// <summary>
        /// Returns the largest rectangle with the image's aspect ratio that fits inside targetArea,
        /// centred along the axis that has room to spare.
        /// </summary>
        public Rectangle ScaleToFit(Image image, Rectangle targetArea)
        {

            Rectangle resultSize = new Rectangle(targetArea.Location, targetArea.Size);

            // Cross-multiplying compares the aspect ratios without division. Example: area
            // 800x1000 and image 1600x1200 give 1000*1600 > 800*1200, so the height becomes
            // 800*1200/1600 = 600 and Y moves down by (1000-600)/2 = 200.
            if (resultSize.Height * image.Width > resultSize.Width * image.Height)
            {
                resultSize.Height = resultSize.Width * image.Height / image.Width;
                resultSize.Y += (targetArea.Height - resultSize.Height) / 2;
            }
            else
            {
                // Otherwise the full height is kept, the width shrinks to match, and the rectangle
                // is centred horizontally; integer division rounds the size and offset down.
                resultSize.Width = resultSize.Height * image.Width / image.Height;
                resultSize.X += (targetArea.Width - resultSize.Width) / 2;

            }
            return resultSize;

        }

        /// <summary>
        /// Exports either a live-view snapshot or the slot's current picture to a file chosen in a
        /// PDF save dialog, updating the list when the target is the picture folder.
        /// </summary>
        private void DocSaveAsPDF()
        {
            try
            {
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
                {
                    // PictureSavePath points at a fixed folder only while SnapShotExth runs and is
                    // then restored, so the snapshot lands there rather than among the pictures.
                    // The folder is created first if missing.
                    var picturePath = frame.PictureSavePath;
                    frame.PictureSavePath = "C:\\Users\\Public\\Documents\\setting\\app";
                    if (!Directory.Exists(frame.PictureSavePath))
                        Directory.CreateDirectory(frame.PictureSavePath);

                    bool IsSanpShotAudio = AppSetZentatoId.Variables.IsSanpShotAudio;
                    AppSetZentatoId.Variables.IsSanpShotAudio = false;
                    var fileName = SnapShotExth();
                    AppSetZentatoId.Variables.IsSanpShotAudio = IsSanpShotAudio;

                    frame.PictureSavePath = picturePath;

                    if (!File.Exists(fileName))
                        return;

                    string TargetName = null;

                    saveFileDialog.DefaultExt = "pdf";
                    saveFileDialog.Filter = "Pdf files (*.pdf)|*.pdf|All files|*.*";
                    saveFileDialog.InitialDirectory = frame.PictureSavePath;
                    saveFileDialog.RestoreDirectory = true;
                    saveFileDialog.FileName = "";
                    if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // The snapshot is loaded into VideoDraw and saved under the chosen name.
                        // VideoDraw is then given an empty path, so it holds no document
                        // afterwards.
                        VideoDraw.KoNewDocument(fileName, -1);
                        // The dialog's FileName is a full path, and Path.Combine returns a rooted
                        // second argument as it is, so TargetName is the path the user chose.
                        TargetName = Path.Combine(frame.PictureSavePath, saveFileDialog.FileName);
                        // Writing into the picture folder itself also updates the list, with a
                        // change notice for an existing file or a new entry otherwise. Other
                        // folders are only written to.
                        if (frame.PictureSavePath == Path.GetDirectoryName(saveFileDialog.FileName))
                        {
                            if (File.Exists(TargetName))
                            {
                                VideoDraw.KoSaveFile(TargetName, 0);
                                olv.WhenFileBeChangedInFolder(TargetName);
                            }
                            else
                            {
                                VideoDraw.KoSaveFile(TargetName, 0);
                                olv.LoadDoc2ListView(TargetName, IntPtr.Zero);
                            }
                        }
                        else
                        {
                            VideoDraw.KoSaveFile(TargetName, 0);
                        }

                        VideoDraw.KoNewDocument("", -1);
                    }

                    // The temporary snapshot is removed whether or not the user went through with
                    // the save.
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }

                }
                else
                {
                    int index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                    string FilePath = frame.CurFilePath[index];
                    if (string.IsNullOrEmpty(FilePath))
                    {
                        MsgFromIni2(30);
                        return;
                    }
                    else
                    {
                        // The path is lower-cased first, so .PNG also matches. Only .jpg, .bmp,
                        // .png and unlisted extensions go on; .pdf ends with MsgFromIni2(7), and
                        // .avi, .mkv and .mp4 end with MsgFromIni2(6).
                        switch (Path.GetExtension(FilePath.ToLower()))
                        {
                            case ".jpg":
                            case ".bmp":
                            case ".png":
                                break;
                            case ".pdf":
                                MsgFromIni2(7);
                                return;
                            case ".avi":
                            case ".mkv":
                            case ".mp4":
                                MsgFromIni2(6);
                                return;
                        }
                    }

                    string TargetName = null;

                    saveFileDialog.DefaultExt = "pdf";
                    saveFileDialog.Filter = "Pdf files (*.pdf)|*.pdf|All files|*.*";
                    saveFileDialog.InitialDirectory = frame.PictureSavePath;
                    saveFileDialog.RestoreDirectory = true;

                    if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // As in the snapshot branch, this is the full path picked in the dialog.
                        TargetName = Path.Combine(frame.PictureSavePath, saveFileDialog.FileName);

                        if (frame.PictureSavePath == Path.GetDirectoryName(saveFileDialog.FileName))
                        {
                            if (File.Exists(TargetName))
                            {
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(TargetName, 0);
                                olv.WhenFileBeChangedInFolder(TargetName);
                            }
                            else
                            {
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(TargetName, 0);
                                olv.LoadDoc2ListView(TargetName, IntPtr.Zero);
                            }
                        }
                        else
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(TargetName, 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, first with a fixed marker line and then with the
                // exception details; the user gets no message.
                writeLog("Error75");
                writeLog(ex.ToString());
            }
        }

        /// <summary>
        /// Makes sure the slot's document is saved to a file, then starts the external OCR program
        /// on it unless the file is a video or a PDF.
        /// </summary>
        public void DocOCR()
        {
            var index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
            // With no stored path the user must save first, following the same steps as DocSave's
            // new-file branch. Cancelling the dialog ends the command.
            if (string.IsNullOrEmpty(frame.CurFilePath[index]))
            {
                string filter1 = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf";
                saveFileDialog.InitialDirectory = frame.PictureSavePath;
                saveFileDialog.Filter = filter1;
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    var targetFolder = saveFileDialog.FilterIndex == 4 ? frame.PDFSavePath : frame.PictureSavePath;
                    saveFileDialog.FileName = Path.Combine(targetFolder, Path.GetFileName(saveFileDialog.FileName));

                    if (File.Exists(saveFileDialog.FileName))
                    {
                        string FileP = saveFileDialog.FileName;
                        olv.DelteFilesFromFilePath(FileP);
                    }

                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(saveFileDialog.FileName, 0);

                    if (Path.GetDirectoryName(saveFileDialog.FileName) == frame.PictureSavePath || Path.GetDirectoryName(saveFileDialog.FileName) == frame.PDFSavePath)
                    {
                        olv.LoadDoc2ListView(saveFileDialog.FileName, IntPtr.Zero);
                        frame.CurFilePath[index] = saveFileDialog.FileName;
                    }
                }
                else
                {
                    return;
                }
            }

            // The document is saved again so the external program reads the latest edits. If the
            // dialog above saved outside the managed folders, CurFilePath is still empty and the
            // check below ends the command.
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[index], 0);
            string curfilename = frame.CurFilePath[index];

            if (string.IsNullOrEmpty(curfilename))
                return;

            // Clearing HiddenOCR makes RunCmd show the program's window and pass Param[3] without
            // quotes.
            HiddenOCR = false;

            var extentName = Path.GetExtension(curfilename).ToLower();

            // The extension is lower-cased, so .AVI, .MP4, .PDF and .MKV are also refused with
            // MsgFromIni2(33).
            if (extentName != ".avi" && extentName != ".mp4" && extentName != ".pdf" && extentName != ".mkv")
            {
                var LangFileName = frame.LangFileName;
                // RunCmd reads this array by position: a fixed first token, the file path, two NO
                // flags, and the language file name from frame.LangFileName.
                string[] speArg = { "bjdcbxl33-#3", curfilename, "NO", "NO" ,LangFileName};
                this.RunCmd(speArg);
            }
            else
                MsgFromIni2(33);

        }


        /// <summary>
        /// Builds one command line from the first five entries of Param and starts OCR.exe from the
        /// OCR folder under the application's startup path, without waiting for it to finish.
        /// </summary>
        public void RunCmd(string[] Param)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // Param[1] is always quoted, so a path containing spaces stays one argument. From
                // DocOCR the line reads: first token, the quoted path, NO, NO, then the language
                // file name.
                sb.Append(Param[0]);
                sb.Append(" ");
                sb.Append("\"");
                sb.Append(Param[1]);
                sb.Append("\"");
                sb.Append(" ");
                sb.Append(Param[2]);
                sb.Append(" ");//空白

                // Only when HiddenOCR is set is Param[3] quoted as well; the spacing between
                // arguments is the same in both branches.
                if (this.HiddenOCR)
                {
                    sb.Append("\"");
                    sb.Append(Param[3]);
                    sb.Append("\"");
                    sb.Append(" ");
                    sb.Append(Param[4]);
                }
                else
                {
                    sb.Append(Param[3]);
                    sb.Append(" ");
                    sb.Append(Param[4]);
                }



                ProcessStartInfo myProcessInfo = new ProcessStartInfo();
                myProcessInfo.FileName = Application.StartupPath + "\\OCR\\OCR.exe";
                myProcessInfo.Arguments = sb.ToString();

                // With HiddenOCR set the process window is hidden. The returned Process is not
                // waited on, so the command returns at once.
                if (this.HiddenOCR)
                {
                    myProcessInfo.WindowStyle = ProcessWindowStyle.Hidden;
                }

                Process myProcess = Process.Start(myProcessInfo);
            }
            catch (Exception ex)
            {
                // A Param array shorter than five entries, or a failed start, ends here with the
                // exception's message shown.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            return;
        }

        /// <summary>
        /// Opens a new message in the program at OutLook_path with a file attached: either a
        /// live-view snapshot, or a copy of the slot's current file after pending edits are saved.
        /// </summary>
        private void SendEmail()
        {
            // MsgFromIni2(28) answers three cases: an empty OutLook_path, a slot without a file,
            // and a failed start of the mail program.
            if (this.OutLook_path == "")
            {
                MsgFromIni2(28);
            }
            else
            {
                string filepath = null;
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
                {
                    // As when printing, IsSanpShotAudio is turned off only while the snapshot is
                    // taken, and the command stops if no snapshot file appears.
                    bool IsSanpShotAudio = AppSetZentatoId.Variables.IsSanpShotAudio;
                    AppSetZentatoId.Variables.IsSanpShotAudio = false;

                    filepath = SnapShotExth();

                    AppSetZentatoId.Variables.IsSanpShotAudio = IsSanpShotAudio;

                    if (!File.Exists(filepath))
                        return;
                }
                else
                {
                    var index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                    if (!string.IsNullOrEmpty(frame.CurFilePath[index]))
                    {
                        // Pending edits are written to the current path first, so the attachment
                        // matches what the window shows.
                        if (wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() != 0)
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[index], 0);
                            olv.WhenFileBeChangedInFolder(frame.CurFilePath[index]);
                        }

                        filepath = frame.CurFilePath[index];
                        string fname = Path.GetFileName(filepath); //獨立檔名
                        string fextension = Path.GetExtension(filepath); //副檔名

                        try
                        {
                            // The file is copied under its own name to the root of drive C. If
                            // that copy throws, it goes instead to the common documents folder
                            // returned by SHGetSpecialFolderPath for CSIDL_COMMON_DOCUMENTS, and
                            // that copy is attached.
                            if (File.Exists(@"c:\" + fname))
                            {
                                File.Delete(@"c:\" + fname);
                            }

                            File.Copy(filepath, @"c:\" + fname, true);
                            filepath = @"c:\" + fname;
                        }
                        catch
                        {
                            StringBuilder pathBuffer = new StringBuilder();
                            SHGetSpecialFolderPath(IntPtr.Zero, pathBuffer, CSIDL_COMMON_DOCUMENTS, 1);
                            string comDoc = pathBuffer.ToString() + @"\" + fname;

                            File.Copy(filepath, comDoc, true);
                            filepath = comDoc;
                        }
                    }
                    else
                    {
                        MsgFromIni2(28);
                        return;
                    }
                }


                if (File.Exists(filepath))
                {
                    try
                    {
                        if (this.OutLook_path != "")
                        {
                            // The arguments "-c IPM.Note /a" open a new mail with the file
                            // attached. The short wait gives the mail window time to come up
                            // before control returns.
                            // The full path: Mono's Process.Start drops a drive letter ("C:\..." is started as "/..."), stubs/winpath maps it.
                            Process a = Process.Start(Path.GetFullPath(this.OutLook_path), "-c IPM.Note /a \"" + filepath + "\"");
                            a.WaitForInputIdle();
                            Thread.Sleep(1500);
                        }
                    }
                    catch
                    {
                        MsgFromIni2(28);
                    }
                }
            }
        }

        /// <summary>
        /// After MsgFromIni2(5) returns 1, deletes the slot's current file. Every window showing
        /// that file moves to the next file in the list, or to an empty document when there is
        /// none.
        /// </summary>
        private void DocDel()
        {
            int dialogresult = MsgFromIni2(5);
            switch (dialogresult)
            {
                case 1://ok
                    var lIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                    var fileToDel = frame.CurFilePath[lIndex];
                    // The next path is looked up before anything is deleted, since it is found
                    // relative to the file being removed.
                    var nextfile = olv.GetNextFilePath(frame.CurFilePath[lIndex]);                    

                    // All four slots are checked because several windows can show the same file.
                    // Each match loads nextfile, zoomed with KoCanvasZoom(-1f, 100) and centred,
                    // or gets an empty document and path; either way its rotation is reset to 0.
                    for (int j = 0; j < 4; j++)
                    {
                        if (frame.CurFilePath[j] == fileToDel)
                        {
                            if (!string.IsNullOrEmpty(nextfile))
                            {
                                wnds.KoWindows[j].KoSetParam((int)KoProCtlLib.KD_OPTION.KD_OPT_NEWDOCTYPE, 0, this.defaultScalePosition);
                                wnds.KoWindows[j].KoNewDocument(nextfile, -1);
                                wnds.KoWindows[j].KoCanvasZoom(-1f, 100);
                                wnds.KoWindows[j].KoCenterCanvas(0);
                                frame.CurFilePath[j] = nextfile;
                            }
                            else
                            {
                                wnds.KoWindows[j].KoSetParam((int)KoProCtlLib.KD_OPTION.KD_OPT_NEWDOCTYPE, 0, this.defaultScalePosition);
                                wnds.KoWindows[j].KoNewDocument(string.Empty, -1);
                                frame.CurFilePath[j] = string.Empty;

                                foreach (var item in wnds.VisibleWindowIndex)
                                {
                                    if (j == item)
                                    {
                                        switch (frame.AppMode)
                                        {
                                            case AppMode.Doc:
                                                break;
                                            default:

                                                break;
                                        }
                                    }
                                }

                            }

                            frame.rotateDegree[j] = 0;
                        }
                    }

                    // olv deletes the file only when a path was actually stored in the slot.
                    if (!string.IsNullOrEmpty(fileToDel))
                    {
                        olv.DelteFilesFromFilePath(fileToDel);
                    }

                    // The measurements of the selected window referred to the deleted file, so its
                    // pair of collections is cleared.
                    switch (wnds.SelectedWindowIndex)
                    {
                        case 0:
                            Measured_output1.Clear();
                            Measured_delSave1.Clear();
                            break;
                        case 1:
                            Measured_output2.Clear();
                            Measured_delSave2.Clear();
                            break;
                        case 2:
                            Measured_output3.Clear();
                            Measured_delSave3.Clear();
                            break;
                        case 3:
                            Measured_output4.Clear();
                            Measured_delSave4.Clear();
                            break;
                    }

                    tbResult.Text = "";
                    this.DoctheLowerToolbar.TeRotate.Value = 0;
                    // The rotation handler is detached while the slider goes back to 0 and then
                    // reattached, so resetting the slider does not fire
                    // VideoTeRotate1_ValueChaned.
                    this.DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned -= new EventHandler(VideoTeRotate1_ValueChaned);
                    this.DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.Value = 0;
                    this.DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned += new EventHandler(VideoTeRotate1_ValueChaned);
                    break;
                // Answer 2 leaves files and windows untouched, as does any value other than 1.
                case 2://cancel  

                    break;

            }


            return;
        }
    }
}
