using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelReport
{
    partial class ToExcel
    {
        /// <summary>
        /// Starts Excel and opens the workbook at FilePath, or a new workbook when it is empty; the
        /// first sheet is the one written to.
        /// </summary>
        public void Open(string FilePath)
        {
            m_objExcel = new Excel.Application();
            m_objExcel.Visible = false;
            m_objExcel.DisplayAlerts = false;
            m_objBooks = m_objExcel.Workbooks;
            m_objBook = FilePath == string.Empty ? m_objBooks.Add(m_objOpt) : m_objBooks.Open(FilePath);
            CurFilePath = FilePath;
            m_objSheets = m_objBook.Worksheets;
            m_objSheet = (Excel._Worksheet)m_objSheets.get_Item(1);
        }
    }
}
