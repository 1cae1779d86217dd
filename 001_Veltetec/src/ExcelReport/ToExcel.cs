/*
 * Drives an Excel session through COM interop: fields hold the application, its workbook
 * collection, the active workbook, its sheets, one worksheet and a working range, and each public
 * method acts on whichever of these it uses. InsertText, both InsertPicture overloads and SaveFile
 * need m_objSheet or m_objBook assigned before they are called, and DispPlayExcel needs
 * m_objExcel. Dispose releases the held COM references and then forces a garbage collection so
 * that any remaining runtime wrappers are finalized.
 */
using System;
using System.Data;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;

#region // Packages

using System.Linq; 
using Microsoft.Office.Core;


#endregion

namespace ExcelReport
{
    partial class ToExcel
    {
        #region /// [Excel 객체 생성]

        /// <summary>
        /// 전역 변수 선언
        /// </summary>
        private Excel.Application m_objExcel = null;
        private Excel.Workbooks m_objBooks = null;
        private Excel._Workbook m_objBook = null;
        private Excel.Sheets m_objSheets = null;
        private Excel._Worksheet m_objSheet = null;
        private Excel.Range m_objRange = null;
        /// <summary>
        /// Passed for each optional COM parameter so that Excel applies its own default for that
        /// argument.
        /// </summary>
        private object m_objOpt = System.Reflection.Missing.Value;

        public  string MyDocmentsPath      { set; get; }
        public  object CurFilePath         { set; get; }
        
        #endregion

        #region /// [Excel 동작]

        public void Open()
        {
            Open(string.Empty);
        }

        public void DispPlayExcel()
        {
            m_objExcel.Visible = true;
            m_objExcel.DisplayAlerts = true;
        }

        private void m_objExcel_WorkbookBeforeClose(Microsoft.Office.Interop.Excel.Workbook workbook, ref bool _Cancel)
        {
        }

        public void InsertText(string RangeName, int rows_i, int Columns_j, string Text)
        {
            // Cells below are addressed relative to the top-left cell of this range: for RangeName
            // "B2", rows_i 1 and Columns_j 2 write into C2.
            m_objRange = (Excel.Range)m_objSheet.get_Range(RangeName, m_objOpt);
            m_objRange.Select();
            m_objRange.Columns["A:A", Type.Missing].ColumnWidth = 10;
            m_objRange.Columns["B:F", Type.Missing].ColumnWidth = 35;

            m_objRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            m_objRange.Cells[rows_i, Columns_j] = Text;

        }

        /// <summary>
        /// 선택한 영역에 이미지를 삽입한다.
        /// </summary>
        /// <param name="RangeName">이미지 Insert 시작 cell</param>
        public void InsertPicture(string RangeName, string PicturePath)
        {
            m_objRange = (Excel.Range)m_objSheet.get_Range(RangeName, m_objOpt);
            // Pictures.Insert places the image at the selected cell, so the range is selected
            // first to set where the picture lands.
            m_objRange.Select();
            Excel.Pictures pictures = m_objSheet.Pictures(m_objOpt);
            pictures.Insert(PicturePath, m_objOpt);
        }

        public void InsertPicture(string RangeName, string PicturePath, float PicWidth, float PicHeight)
        {
            m_objRange = (Excel.Range)m_objSheet.get_Range(RangeName, m_objOpt);
            m_objRange.Select();

            // Left and Top are the range's offset in points from the sheet's top-left corner.
            // AddPicture places the picture there at the given width and height, and stores it in
            // the workbook rather than linking it to the file.
            Single iLeft = Convert.ToSingle(m_objRange.Left);
            Single iTop  = Convert.ToSingle(m_objRange.Top);            
            m_objSheet.Shapes.AddPicture(PicturePath, MsoTriState.msoFalse, MsoTriState.msoTrue, iLeft, iTop, PicWidth, PicHeight);
        }

        public void SaveFile(string OutputFilePath)
        {
            m_objBook.SaveAs(OutputFilePath, m_objOpt, m_objOpt, m_objOpt, m_objOpt, m_objOpt, Excel.XlSaveAsAccessMode.xlNoChange, m_objOpt, m_objOpt, m_objOpt, m_objOpt, m_objOpt);
        }

        private void Close()
        {
            // Passing false closes the workbook without saving changes and without a prompt. Quit
            // then ends the application.
            m_objBook.Close(false, m_objOpt, m_objOpt);
            m_objExcel.Quit();
        }

        public void Dispose()
        {
            // The sheets and workbook are released before the collection and the application that
            // own them.
            ReleaseObj(m_objSheets);
            ReleaseObj(m_objBook);
            ReleaseObj(m_objBooks);
            ReleaseObj(m_objExcel);
            //excel 프로세스 완전제거
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private void ReleaseObj(object o)
        {
            try
            {
                try
                {
                    // Any exception from the release is ignored, so Dispose goes on to the next
                    // object.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(o); //인터옵 객체를 해제한다.
                }
                catch
                {
                }
            }
            finally
            {
                // Only the local parameter is cleared here, and the caller's field keeps its
                // reference.
                o = null;
            }
        }
        #endregion
    }
}
