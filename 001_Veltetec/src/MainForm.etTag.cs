/*
 * Exports the tag points of the selected window to an Excel workbook with NPOI and opens the saved
 * file. The output button calls RefreshetTagDataM and then etTag_NPOI_ExcelSave_as. That method
 * chooses an image from either a snapshot of the live video or the window's current file. It
 * places the image at the top of the sheet and writes one row per entry of etTagDataM (No_, x, y,
 * Brightness). It then writes a statistics block built from arrayMin, arrayMax, arraySum and
 * ComputeVariance2. State shared with the rest of MainForm includes etTagDataM, etTagScrImage,
 * igeWidth/igeHeigh and the AppSetZentatoId snapshot flags.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NPOI;

using System.Drawing.Imaging;  //ImageFormat 所需类
using Veltetec.oComponent;

using Microsoft.Win32;
using System.Timers;
using oPhotoAlbum2;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region 温度温度列表
        /// <summary>
        /// Builds and saves the tag report. Cancelling the dialog does nothing. Any exception
        /// inside, including int.Parse failing on a window label, is turned into message 43 by the
        /// outer catch.
        /// </summary>
        private void etTag_NPOI_ExcelSave_as()
        {
            // The export runs only in the single-screen layout. With any other ScreenNumber the
            // method returns without showing a dialog or message.
            if (wnds.ScreenNumber == 1)
            {
                try
                {
                    // The dialog starts in frame.PictureSavePath, offers only the *.xlsx filter
                    // and takes its title from the ReportExecl control's text.
                    saveFileDialog.InitialDirectory = frame.PictureSavePath;
                    saveFileDialog.Filter = "*.xlsx|*.xlsx";
                    saveFileDialog.FilterIndex = 1;
                    saveFileDialog.Title = ReportExecl.Text;
                    //saveFileDialog 文件名 年月日时分秒
                    saveFileDialog.FileName = System.DateTime.Now.ToString("yyyyMMddHHmmss");
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // This path names the image file that is embedded as the large picture. It
                        // is filled by one of the two branches below.
                        string saveFullZentatoFilePath = null;
                        // A visible video player for the selected window means live video, so a
                        // snapshot is taken. Otherwise the window shows a file from
                        // frame.CurFilePath.
                        if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
                        {
                            // The user's audio setting is saved first, audio is turned off, and
                            // the brightness flag is raised only for the duration of the
                            // SnapShotExth call. Both flags are then put back, so the user's audio
                            // choice survives the export.
                            Boolean isSanpShotAudio = AppSetZentatoId.Variables.IsSanpShotAudio;
                            AppSetZentatoId.Variables.IsSanpShotAudio = false;
                            AppSetZentatoId.Variables.Is_ettag_GetShanpSphotBrightness = true;
                            saveFullZentatoFilePath = SnapShotExth();
                            AppSetZentatoId.Variables.Is_ettag_GetShanpSphotBrightness = false;
                            AppSetZentatoId.Variables.IsSanpShotAudio = isSanpShotAudio;
                            // If SnapShotExth returns a path that does not exist, the export stops
                            // silently, with no message and no workbook.
                            if (!File.Exists(saveFullZentatoFilePath))
                                return;
                        }
                        else
                        {
                            // The label text of the selected window is parsed as the index into
                            // frame.CurFilePath. Non-numeric text throws, and the outer catch
                            // shows message 43.
                            int icurWndsIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                            // A window with no file path gets message 30 and no export.
                            if (string.IsNullOrEmpty(frame.CurFilePath[icurWndsIndex]))
                            {
                                MsgFromIni2(30);
                                return;

                            }
                            #region 打开图像
                            // The file is read once before it is saved again below, so
                            // etTagScrImage holds the image as it is on disk at this moment.
                            System.IO.Stream stream = null;
                            if (frame.CurFilePath[icurWndsIndex] != null && frame.CurFilePath[icurWndsIndex] != "")
                            {
                                //打开文件流
                                stream = File.Open(frame.CurFilePath[icurWndsIndex], FileMode.Open);
                            }
                            if (stream != null)
                            {
                                // PDF files are not decoded here, so for a PDF etTagScrImage stays
                                // as it was. Wrapping the decoded image in a new Bitmap copies its
                                // pixels, which lets the stream be closed right after. A GDI+
                                // image from FromStream needs its stream left open.
                                if (Path.GetExtension(frame.CurFilePath[icurWndsIndex].ToLower()) != ".pdf")
                                    etTagScrImage = new Bitmap(Image.FromStream(stream));
                                stream.Close();
                                stream = null;
                            }
                            #endregion
                            // The window's KoSaveFile is called with the current file path and 0,
                            // and olv is then told that this file changed in its folder. This
                            // happens after the original image was read above.
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[icurWndsIndex], 0);
                            olv.WhenFileBeChangedInFolder(frame.CurFilePath[icurWndsIndex]);
                            // A PDF cannot be embedded as a JPEG, so KoSaveFile also writes a .jpg
                            // into the temp folder with the PDF's base name. That .jpg becomes the
                            // large picture. For any other file type the file itself is used.
                            if (Path.GetExtension(frame.CurFilePath[icurWndsIndex].ToLower()) == ".pdf")
                            {
                                //临时目录优先写出jpg
                                saveFullZentatoFilePath = Path.GetTempPath() + Path.GetFileNameWithoutExtension(frame.CurFilePath[icurWndsIndex]) + ".jpg";
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(saveFullZentatoFilePath, 0);
                            }
                            else
                                saveFullZentatoFilePath = frame.CurFilePath[icurWndsIndex];
                        }
                        #region 表格读写excel

                        int icurRow = 0;
                        ISheet sheet = null;
                        IWorkbook workbook = null;
                        FileStream fs = null;
                        string sheetName = "Sheet1";
                        int cellNumber = 0;
                        string fileName = saveFileDialog.FileName;
                        // FileMode.Create truncates an existing workbook of the same name. The
                        // stream is opened before any sheet content is built.
                        fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
                        // The format is chosen from the extension in the chosen file name. ".xlsx"
                        // is tested first because ".xls" is also a substring of ".xlsx".
                        if (fileName.IndexOf(".xlsx") > 0) // 2007版本
                            workbook = new XSSFWorkbook();
                        else if (fileName.IndexOf(".xls") > 0) // 2003版本
                            workbook = new HSSFWorkbook();
                        try
                        {
                            sheet = workbook.CreateSheet(sheetName);

                            // igeWidth and igeHeigh are fields passed by ref and filled from the
                            // image file. Only their ratio is used here, to size the picture area.
                            SetKoaxMesure(saveFullZentatoFilePath,ref igeWidth, ref igeHeigh);
                            //比 rowSpan
                            double ratio = (double)igeWidth / (double)igeHeigh;
                            int imergeWidthCount = 0; int mergeHeightCount = 0;
                            //3 :2 1.5 //2 :1 2
                            if (ratio > 1.5)
                            {
                                imergeWidthCount = VERTRES; mergeHeightCount = 20;
                            }
                            else
                            {
                                imergeWidthCount = VERTRES; mergeHeightCount = 32;
                            }

                            #region 读取
                            //把图片读到字节流里面
                            byte[] bytes = File.ReadAllBytes(saveFullZentatoFilePath);
                            // The file's raw bytes are registered with the workbook as a JPEG
                            // picture. The returned index ties the picture to the anchor below.
                            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);

                            #region 插入图
                            XSSFCreationHelper helper = workbook.GetCreationHelper() as XSSFCreationHelper;
                            XSSFDrawing patriarch = sheet.CreateDrawingPatriarch() as XSSFDrawing;
                            int colSpan = 0, rowSpan = 0;
                            // XSSFClientAnchor takes dx1, dy1, dx2, dy2, col1, row1, col2, row2.
                            // The picture spans from cell (0,0) to column imergeWidthCount and row
                            // mergeHeightCount, with offsets 300 and 200 inside the end cell.
                            XSSFClientAnchor anchor = new XSSFClientAnchor(
                                0, 0, 300, 200, colSpan, rowSpan, colSpan + imergeWidthCount, rowSpan + mergeHeightCount);
                            XSSFPicture pict = patriarch.CreatePicture(anchor, pictureIdx) as XSSFPicture;
                            #endregion



                            #region smallimage  
                            // This method sets etTagScrImage only on the file branch for non-PDF
                            // files. On the live-video branch a second picture appears only if the
                            // field already holds an image.
                            if (etTagScrImage != null)
                            {

                                System.IO.MemoryStream iMemoryStream = new System.IO.MemoryStream();
                                etTagScrImage.Save(iMemoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                                byte[] bytes1 = iMemoryStream.GetBuffer();
                                iMemoryStream.Close();
                                int pictureIdx1 = workbook.AddPicture(bytes1, PictureType.JPEG);
                                #region 插入图
                                XSSFCreationHelper helper1 = workbook.GetCreationHelper() as XSSFCreationHelper;
                                XSSFDrawing patriarch1 = sheet.CreateDrawingPatriarch() as XSSFDrawing;
                                // The second picture starts one column after the first one ends,
                                // leaving one empty column between them. It has the same width and
                                // height in cells.
                                int colSpan1 = imergeWidthCount + 1;
                                int rowSpan1 = 0;
                                XSSFClientAnchor anchor1 = new XSSFClientAnchor(
                                    0, 0, 0, 0,
                                    colSpan1, 0,
                                    colSpan1 + imergeWidthCount, 0 + mergeHeightCount);
                                XSSFPicture pict1 = patriarch.CreatePicture(anchor1, pictureIdx1) as XSSFPicture;
                                #endregion
                                // The bitmap is disposed and the field cleared, so a later export
                                // does not embed the same image again.
                                etTagScrImage.Dispose();
                                etTagScrImage = null;

                            }
                            #endregion 
                            //固定单元格格式
                            ICellStyle iStyle_border_Size12 = workbook.CreateCellStyle();
                            // This bordered style with a 50% grey fill is used for the column
                            // header cells of the two tables.
                            iStyle_border_Size12.BorderBottom = BorderStyle.Thin;
                            iStyle_border_Size12.BorderLeft = BorderStyle.Thin;
                            iStyle_border_Size12.BorderRight = BorderStyle.Thin;
                            iStyle_border_Size12.BorderTop = BorderStyle.Thin;
                            iStyle_border_Size12.FillForegroundColor = IndexedColors.Grey50Percent.Index;
                            iStyle_border_Size12.FillPattern = FillPattern.SolidForeground;


                            // This unbordered style with a 40% grey fill marks section headings.
                            ICellStyle iFrozonStyle = workbook.CreateCellStyle();
                            iFrozonStyle.FillForegroundColor = IndexedColors.Grey40Percent.Index;
                            iFrozonStyle.FillPattern = FillPattern.SolidForeground;
                            // Rows continue just below the picture area. With 20 picture rows, the
                            // first heading goes on row 21 and the tag count on row 22.
                            rowSpan = mergeHeightCount;
                            rowSpan++;
                            IRow iTmpRow = sheet.CreateRow(rowSpan);
                            iTmpRow.CreateCell(0).CellStyle = iFrozonStyle;
                            // Every label comes from the language ini under section etTagForm,
                            // keyed Text_temp0 to Text_temp18.
                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp0"));


                            rowSpan++;

                            IRow iRow_temps_row1_0_0 = sheet.CreateRow(rowSpan);
                            // This bordered style has no fill and is used for numeric cells and
                            // row labels.
                            ICellStyle iStyle_border_NumberSize12 = workbook.CreateCellStyle();
                            iStyle_border_NumberSize12.BorderBottom = BorderStyle.Thin;
                            iStyle_border_NumberSize12.BorderLeft = BorderStyle.Thin;
                            iStyle_border_NumberSize12.BorderRight = BorderStyle.Thin;
                            iStyle_border_NumberSize12.BorderTop = BorderStyle.Thin;
                            iRow_temps_row1_0_0.CreateCell(0).CellStyle = iStyle_border_NumberSize12;
                            // The number of tagged points is written under the first heading.
                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(etTagDataM.Count);

                            // The double increment leaves one empty row between sections.
                            rowSpan++;
                            rowSpan++;
                            IRow iRow_temps_row_1 = sheet.CreateRow(rowSpan);
                            iRow_temps_row_1.CreateCell(0).CellStyle = iFrozonStyle;

                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp1"));

                            rowSpan++;
                            IRow iRow_temps_row_2 = sheet.CreateRow(rowSpan);
                            iRow_temps_row_2.CreateCell(0).CellStyle = iStyle_border_Size12;

                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp2"));
                            iRow_temps_row_2.CreateCell(1).CellStyle = iStyle_border_Size12;

                            sheet.GetRow(rowSpan).GetCell(1).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp3"));
                            iRow_temps_row_2.CreateCell(2).CellStyle = iStyle_border_Size12;

                            sheet.GetRow(rowSpan).GetCell(2).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp4"));
                            iRow_temps_row_2.CreateCell(3).CellStyle = iStyle_border_Size12;

                            sheet.GetRow(rowSpan).GetCell(3).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp5"));

                            // The three arrays collect x, y and Brightness for the statistics rows
                            // that come after the point table.
                            int[] temps_x = new int[etTagDataM.Count];
                            int[] temps_y = new int[etTagDataM.Count];
                            int[] temps_brightness = new int[etTagDataM.Count];
                            // Each tag gets one row below the column headers, holding No_, x, y
                            // and Brightness. With 20 picture rows and 3 tags, the headers are on
                            // row 25 and the tags fill rows 26 to 28.
                            for (int iCellCount = 0; iCellCount < etTagDataM.Count; iCellCount++)
                            {
                                rowSpan++;
                                IRow iRow2 = sheet.CreateRow(rowSpan);
                                iRow2.CreateCell(0).CellStyle = iStyle_border_NumberSize12;
                                sheet.GetRow(rowSpan).GetCell(0).SetCellValue(etTagDataM[iCellCount].No_);
                                iRow2.CreateCell(1).CellStyle = iStyle_border_NumberSize12;
                                sheet.GetRow(rowSpan).GetCell(1).SetCellValue(etTagDataM[iCellCount].x);
                                temps_x[iCellCount] = etTagDataM[iCellCount].x;
                                iRow2.CreateCell(2).CellStyle = iStyle_border_NumberSize12;
                                sheet.GetRow(rowSpan).GetCell(2).SetCellValue(etTagDataM[iCellCount].y);
                                temps_y[iCellCount] = etTagDataM[iCellCount].y;
                                iRow2.CreateCell(3).CellStyle = iStyle_border_NumberSize12;
                                sheet.GetRow(rowSpan).GetCell(3).SetCellValue(etTagDataM[iCellCount].Brightness);
                                temps_brightness[iCellCount] = etTagDataM[iCellCount].Brightness;
                            }

                            rowSpan++;
                            rowSpan++;
                            IRow iRow_temps_row_3 = sheet.CreateRow(rowSpan);
                            iRow_temps_row_3.CreateCell(0).CellStyle = iFrozonStyle;

                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp6"));

                            // The second table has the same four-column layout as the first. A
                            // label goes in column 0, and the x, y and Brightness values go in
                            // columns 1 to 3.
                            rowSpan++;
                            IRow iRow_temps_row_4 = sheet.CreateRow(rowSpan);
                            iRow_temps_row_4.CreateCell(0).CellStyle = iStyle_border_Size12;

                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp7"));
                            iRow_temps_row_4.CreateCell(1).CellStyle = iStyle_border_Size12;

                            sheet.GetRow(rowSpan).GetCell(1).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp8"));
                            iRow_temps_row_4.CreateCell(2).CellStyle = iStyle_border_Size12;

                            sheet.GetRow(rowSpan).GetCell(2).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp9"));
                            iRow_temps_row_4.CreateCell(3).CellStyle = iStyle_border_Size12;

                            sheet.GetRow(rowSpan).GetCell(3).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp10"));


                            rowSpan++;
                            IRow iRow_temps_row_5 = sheet.CreateRow(rowSpan);
                            iRow_temps_row_5.CreateCell(0).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp11"));
                            iRow_temps_row_5.CreateCell(1).CellStyle = iStyle_border_NumberSize12;
                            // With no tagged points the arrays are empty, and arrayMin throws. The
                            // inner catch then passes the error on to the outer catch, so no
                            // workbook is written and nothing is opened.
                            sheet.GetRow(rowSpan).GetCell(1).SetCellValue(arrayMin(temps_x));
                            iRow_temps_row_5.CreateCell(2).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(2).SetCellValue(arrayMin(temps_y));
                            iRow_temps_row_5.CreateCell(3).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(3).SetCellValue(arrayMin(temps_brightness));

                            rowSpan++;
                            IRow iRow_temps_row_6 = sheet.CreateRow(rowSpan);
                            iRow_temps_row_6.CreateCell(0).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp12"));
                            iRow_temps_row_6.CreateCell(1).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(1).SetCellValue(arrayMax(temps_x));
                            iRow_temps_row_6.CreateCell(2).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(2).SetCellValue(arrayMax(temps_y));
                            iRow_temps_row_6.CreateCell(3).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(3).SetCellValue(arrayMax(temps_brightness));

                            rowSpan++;
                            IRow iRow_temps_row_7 = sheet.CreateRow(rowSpan);
                            iRow_temps_row_7.CreateCell(0).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp13"));
                            iRow_temps_row_7.CreateCell(1).CellStyle = iStyle_border_NumberSize12;
                            // The range of each column is max minus min. For example, x values 3,
                            // 10 and 7 give 10 - 3 = 7.
                            sheet.GetRow(rowSpan).GetCell(1).SetCellValue(Math.Abs(arrayMax(temps_x) - arrayMin(temps_x)));
                            iRow_temps_row_7.CreateCell(2).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(2).SetCellValue(Math.Abs(arrayMax(temps_y) - arrayMin(temps_y)));
                            iRow_temps_row_7.CreateCell(3).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(3).SetCellValue(Math.Abs(arrayMax(temps_brightness) - arrayMin(temps_brightness)));

                            rowSpan++;
                            IRow iRow_temps_row_8 = sheet.CreateRow(rowSpan);
                            iRow_temps_row_8.CreateCell(0).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp14"));
                            iRow_temps_row_8.CreateCell(1).CellStyle = iStyle_border_NumberSize12;
                            // Sums are computed in int by arraySum. With no points they would be
                            // 0, but arrayMin has already thrown by then.
                            sheet.GetRow(rowSpan).GetCell(1).SetCellValue(arraySum(temps_x));
                            iRow_temps_row_8.CreateCell(2).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(2).SetCellValue(arraySum(temps_y));
                            iRow_temps_row_8.CreateCell(3).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(3).SetCellValue(arraySum(temps_brightness));

                            // Each tuple holds (mean, standard deviation, variance) over all
                            // points.
                            Tuple<double, double, double> tplX = ComputeVariance2(temps_x);
                            Tuple<double, double, double> tplY = ComputeVariance2(temps_y);
                            Tuple<double, double, double> tplBrightness = ComputeVariance2(temps_brightness);

                            rowSpan++;
                            IRow iRow_temps_row_9 = sheet.CreateRow(rowSpan);
                            iRow_temps_row_9.CreateCell(0).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp15"));
                            iRow_temps_row_9.CreateCell(1).CellStyle = iStyle_border_NumberSize12;
                            // The mean (Item1) goes on the Text_temp15 row.
                            sheet.GetRow(rowSpan).GetCell(1).SetCellValue(tplX.Item1);
                            iRow_temps_row_9.CreateCell(2).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(2).SetCellValue(tplY.Item1);
                            iRow_temps_row_9.CreateCell(3).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(3).SetCellValue(tplBrightness.Item1);

                            rowSpan++;
                            IRow iRow_temps_row_11 = sheet.CreateRow(rowSpan);
                            iRow_temps_row_11.CreateCell(0).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp16"));
                            iRow_temps_row_11.CreateCell(1).CellStyle = iStyle_border_NumberSize12;
                            // The next row, labelled Text_temp16, gets the variance (Item3). The
                            // row after it, labelled Text_temp17, gets the standard deviation
                            // (Item2).
                            sheet.GetRow(rowSpan).GetCell(1).SetCellValue(tplX.Item3);
                            iRow_temps_row_11.CreateCell(2).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(2).SetCellValue(tplY.Item3);
                            iRow_temps_row_11.CreateCell(3).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(3).SetCellValue(tplBrightness.Item3);

                            rowSpan++;
                            IRow iRow_temps_row_10 = sheet.CreateRow(rowSpan);
                            iRow_temps_row_10.CreateCell(0).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp17"));
                            iRow_temps_row_10.CreateCell(1).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(1).SetCellValue(tplX.Item2);
                            iRow_temps_row_10.CreateCell(2).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(2).SetCellValue(tplY.Item2);
                            iRow_temps_row_10.CreateCell(3).CellStyle = iStyle_border_NumberSize12;
                            sheet.GetRow(rowSpan).GetCell(3).SetCellValue(tplBrightness.Item2);

                            rowSpan++;
                            IRow iRow_temps_row_13 = sheet.CreateRow(rowSpan);

                            iRow_temps_row_13.CreateCell(0).CellStyle = iFrozonStyle;
                            sheet.GetRow(rowSpan).GetCell(0).SetCellValue(oLang.oReadLangFromIni("etTagForm", "Text_temp18"));
                            iRow_temps_row_13.CreateCell(1).CellStyle = iStyle_border_NumberSize12;
                            // The point count is repeated on a final row, after a heading-styled
                            // label.
                            sheet.GetRow(rowSpan).GetCell(1).SetCellValue(etTagDataM.Count);

                            #endregion

                            // The workbook is written to the stream opened earlier and closed. The
                            // saved path is then passed to Process.Start so the system opens the
                            // new file.
                            workbook.Write(fs);
                            fs.Close();
                            //直接打开
                            System.Diagnostics.Process.Start(saveFileDialog.FileName);

                        }
                        catch (Exception Ex)
                        {
                            throw;
                        }
                        #endregion

                    }
                }
                catch
                {
                    // Any failure, including the dialog, capture, file opening or the workbook
                    // block, ends up here as message 43.
                    MsgFromIni2(43);
                }

            }
        }
        /// <summary>
        /// 计算样本的平均值、标准偏差和方差
        /// </summary>
        /// <param name="a"></param>
        private static Tuple<double, double, double> ComputeVariance2(int[] a)
        {
            // Returns the mean, population standard deviation and population variance of a. The
            // variance is the mean of squares minus the square of the mean, divided by the count
            // and not by count - 1. For example, {2, 4} gives c = 6 and d = 20, so the variance is
            // 20/2 - 3*3 = 1, the standard deviation is 1 and the mean is 3. An empty array
            // divides zero by zero in double, so every item is NaN rather than an exception.
            double b = 0;
            double c = 0;
            double d = 0;
            int count2 = a.Length;
            for (int j1 = 0; j1 < count2; j1++)
            {
                c += a[j1];
                d += a[j1] * a[j1];
            }
            //数组方差 
            b = d / count2 - c / count2 * (c / count2);
            return Tuple.Create(c / count2, Math.Sqrt(b), b);
        }
        /// <summary>
        /// Returns the smallest element. The first element seeds the running minimum, so negative
        /// values are handled. For example, {5, 2, 9} returns 2. A null array throws, and an empty
        /// array throws because no element ever sets isFirst.
        /// </summary>
        public static int arrayMin(int[] array)
        {
            if (array == null)
                throw new Exception("数组空异常");

            Int32 minValue = 0;
            Boolean isFirst = false;
            foreach (Int32 a in array)
            {
                if (isFirst)
                {
                    if (a < minValue)
                        minValue = a;
                }
                else
                {
                    minValue = a;
                    isFirst = true;
                }
            }
            if (isFirst)
                return minValue;
            else
                throw new Exception("没找到");
        }
        /// <summary>
        /// Adds the elements in an int. An empty array returns 0 and a null array throws.
        /// </summary>
        public static int arraySum(int[] array)
        {
            if (array == null) throw new Exception("数组空异常");
            int N = 0;
            for (int i = 0; i < array.Length; i++)
            {
                N += array[i];
            }
            return N;
        }
        /// <summary>
        /// Returns the largest element, with the same seeding as arrayMin. For example, {5, 2, 9}
        /// returns 9. A null or empty array throws.
        /// </summary>
        public static int arrayMax(int[] array)
        {
            if (array == null)
                throw new Exception("数组空异常");

            Int32 maxValue = 0;
            Boolean isFirst = false;
            foreach (Int32 a in array)
            {
                if (isFirst)
                {
                    if (a > maxValue)
                        maxValue = a;
                }
                else
                {
                    maxValue = a;
                    isFirst = true;
                }
            }
            if (isFirst)
                return maxValue;
            else
                throw new Exception("没找到");
        }
        /// <summary>
        /// Returns the mean as a double, with the sum kept in Int64. Every int element converts to
        /// a non-null Int32?, so all elements are counted. Null is returned only for an empty
        /// array, and a null array throws.
        /// </summary>
        public static Double? arrayAverage(int[] array)
        {
            if (array == null)
                throw new Exception("数组空异常");

            Int64 sum = 0;
            Int64 itemCount = 0;
            foreach (Int32? a in array)
            {
                if (a != null)
                {
                    sum += System.Convert.ToInt32(a);
                    itemCount += 1;
                }
            }
            if (itemCount > 0)
                return ((Double)sum) / ((Double)itemCount);
            else
                return null;
        }
        /// <summary>
        /// When the form closes, the RefreshetTagDataMThread thread is aborted if one exists.
        /// DocfulldrawTool2BtDrag_Click is then called with btDrag as the sender.
        /// </summary>
        private void etTagform_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (RefreshetTagDataMThread != null)
                RefreshetTagDataMThread.Abort();
            DocfulldrawTool2BtDrag_Click(btDrag, null);
        }
        /// <summary>
        /// RefreshetTagDataM runs before the export because the export reads etTagDataM for both
        /// the point rows and the statistics.
        /// </summary>
        private void etTagform_btOutput_Click(object sender, EventArgs e)
        {
            RefreshetTagDataM();
            etTag_NPOI_ExcelSave_as();
        }
        /// <summary>
        /// Uses the same live-video test as the export. It clears all tags through MultipleScreen
        /// for live video, or through the selected window's KoWindows entry for a shown file.
        /// </summary>
        private void etTagform_btClearAll_Click(object sender, EventArgs e)
        {
            if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
            {
                MultipleScreen.KoDeleteAllTag();
            }
            else
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoDeleteAllTag();
            }
        }
        #endregion //温度列表
    }
}
