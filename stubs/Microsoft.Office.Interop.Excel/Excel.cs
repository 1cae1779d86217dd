// Stand-in for Excel's automation library (Microsoft.Office.Interop.Excel): the workbook, its sheets, ranges and
// pictures are handed on to NPOI, so SaveAs writes a real .xlsx (or .xls) file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.Office.Core;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign { xlHAlignCenter = -4108, xlHAlignLeft = -4131, xlHAlignRight = -4152 }
    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public class Application
    {
        public Application() { Workbooks = new Workbooks(); }
        /// <summary>
        /// Stored only: no Excel window exists here, so setting Visible shows nothing, unlike
        /// Excel.
        /// </summary>
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public Workbooks Workbooks { get; }
        public void Quit() { foreach (var b in Workbooks.Open_) b.Close(false); Workbooks.Open_.Clear(); }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Open_ = new List<Workbook>();
        /// <summary>
        /// Ignores the template and always makes an .xlsx (XSSF) book, so a later SaveAs to an .xls
        /// path throws.
        /// </summary>
        public Workbook Add(object template = null) { var b = new Workbook(new XSSFWorkbook()); Open_.Add(b); return b; }
        public Workbook Open(string fileName)
        {
            IWorkbook wb;
            using (var fs = File.OpenRead(fileName)) wb = WorkbookFactory.Create(fs);
            var b = new Workbook(wb) { FullName = fileName };
            Open_.Add(b);
            return b;
        }
    }

    public class _Workbook
    {
        internal IWorkbook Book;
        internal _Workbook(IWorkbook book) { Book = book; if (book.NumberOfSheets == 0) book.CreateSheet("Sheet1"); Worksheets = new Sheets(this); }
        public string FullName { get; internal set; }
        public Sheets Worksheets { get; }

        /// <summary>
        /// Ignores FileFormat and every option after the name, whereas Excel would convert to
        /// FileFormat, and throws IOException when the extension disagrees with the book's own
        /// format.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup,
            XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            string path = Filename.ToString();
            bool xls = Path.GetExtension(path).Equals(".xls", StringComparison.OrdinalIgnoreCase);
            if (xls != Book is HSSFWorkbook)
                throw new IOException("The workbook's format does not match the extension of " + path);
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write)) Book.Write(fs, true);
            FullName = path;
        }

        public void Close(object SaveChanges, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is bool save && save)
            {
                var path = Filename is string s && s.Length > 0 ? s : FullName;
                SaveAs(path, null, null, null, null, null, XlSaveAsAccessMode.xlNoChange, null, null, null, null, null);
            }
            Book.Close();
        }
    }

    public class Workbook : _Workbook { internal Workbook(IWorkbook book) : base(book) { } }

    public class Sheets
    {
        readonly _Workbook book;
        readonly Dictionary<ISheet, Worksheet> sheets = new Dictionary<ISheet, Worksheet>();
        internal Sheets(_Workbook book) { this.book = book; }
        // Index from 1, or a sheet name, as in Excel.
        public object get_Item(object Index)
        {
            var s = Index is string name ? book.Book.GetSheet(name) : book.Book.GetSheetAt(Convert.ToInt32(Index) - 1);
            if (!sheets.TryGetValue(s, out var w)) sheets[s] = w = new Worksheet(book.Book, s);
            return w;
        }
    }

    public class _Worksheet
    {
        internal readonly IWorkbook Book;
        internal readonly ISheet Sheet;
        internal CellRangeAddress Selection = new CellRangeAddress(0, 0, 0, 0);
        internal _Worksheet(IWorkbook book, ISheet sheet) { Book = book; Sheet = sheet; Shapes = new Shapes(this); }

        public Shapes Shapes { get; }
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            var a = CellRangeAddress.ValueOf(Cell1.ToString());
            if (Cell2 is string c2) { var b = CellRangeAddress.ValueOf(c2); a = new CellRangeAddress(a.FirstRow, b.LastRow, a.FirstColumn, b.LastColumn); }
            return new Range(this, a);
        }
        public Pictures Pictures(object Index = null) => new Pictures(this);

        internal ICell Cell(int row, int col)
        {
            var r = Sheet.GetRow(row) ?? Sheet.CreateRow(row);
            return r.GetCell(col) ?? r.CreateCell(col);
        }
        // Left and top of a cell in points, as Excel measures them.
        internal double LeftOf(int col) { double x = 0; for (int c = 0; c < col; c++) x += Sheet.GetColumnWidthInPixels(c) * 0.75; return x; }
        internal double TopOf(int row) { double y = 0; for (int r = 0; r < row; r++) y += Sheet.GetRow(r)?.HeightInPoints ?? Sheet.DefaultRowHeightInPoints; return y; }

        // Anchors a picture with its top-left at the given point and scales it to the given size in points (or keeps its own size).
        internal void AddPicture(string file, double left, double top, double width, double height)
        {
            var bytes = File.ReadAllBytes(file);
            var ext = Path.GetExtension(file).ToLowerInvariant();
            var type = ext == ".png" ? PictureType.PNG : ext == ".bmp" ? PictureType.BMP : ext == ".gif" ? PictureType.GIF : PictureType.JPEG;
            int index = Book.AddPicture(bytes, type);
            int col = 0, row = 0;
            while (LeftOf(col + 1) <= left) col++;
            while (TopOf(row + 1) <= top) row++;
            var anchor = Book.GetCreationHelper().CreateClientAnchor();
            anchor.Col1 = col;
            anchor.Row1 = row;
            var picture = Sheet.CreateDrawingPatriarch().CreatePicture(anchor, index);
            if (width <= 0 || height <= 0) { picture.Resize(); return; }
            using (var img = Image.FromFile(file))
                picture.Resize(width / (img.Width * 0.75), height / (img.Height * 0.75));
        }
    }

    public class Worksheet : _Worksheet { internal Worksheet(IWorkbook book, ISheet sheet) : base(book, sheet) { } }

    public class Range
    {
        readonly _Worksheet sheet;
        readonly CellRangeAddress area;
        internal Range(_Worksheet sheet, CellRangeAddress area) { this.sheet = sheet; this.area = area; }

        public object Select() { sheet.Selection = area; return true; }
        public object Left => sheet.LeftOf(area.FirstColumn);
        public object Top => sheet.TopOf(area.FirstRow);

        // Cells[row, column] counts from 1 at the range's top-left; Columns["B:F"] names whole columns.
        public Range Cells => this;
        public Range Columns => this;
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get
            {
                if (RowIndex is string cols) { var c = CellRangeAddress.ValueOf(cols.Replace(":", "1:") + "1"); return new Range(sheet, new CellRangeAddress(0, 0, c.FirstColumn, c.LastColumn)); }
                return new Range(sheet, CellAt(RowIndex, ColumnIndex));
            }
            set
            {
                var a = CellAt(RowIndex, ColumnIndex);
                var cell = sheet.Cell(a.FirstRow, a.FirstColumn);
                if (value is double d) cell.SetCellValue(d);
                else if (value is int i) cell.SetCellValue(i);
                else cell.SetCellValue(value?.ToString());
            }
        }
        CellRangeAddress CellAt(object row, object col)
        {
            int r = area.FirstRow + Convert.ToInt32(row) - 1, c = area.FirstColumn + Convert.ToInt32(col) - 1;
            return new CellRangeAddress(r, r, c, c);
        }

        // Column width in characters.
        public object ColumnWidth
        {
            get => sheet.Sheet.GetColumnWidth(area.FirstColumn) / 256.0;
            set { for (int c = area.FirstColumn; c <= area.LastColumn; c++) sheet.Sheet.SetColumnWidth(c, (int)(Convert.ToDouble(value) * 256)); }
        }

        /// <summary>
        /// Reading gives null, not the range's alignment as in Excel; setting replaces each cell's
        /// whole style, dropping its other formatting, and turns any value but center or right into
        /// left.
        /// </summary>
        public object HorizontalAlignment
        {
            get => null;
            set
            {
                var align = (XlHAlign)value == XlHAlign.xlHAlignCenter ? NPOI.SS.UserModel.HorizontalAlignment.Center
                    : (XlHAlign)value == XlHAlign.xlHAlignRight ? NPOI.SS.UserModel.HorizontalAlignment.Right : NPOI.SS.UserModel.HorizontalAlignment.Left;
                var style = sheet.Book.CreateCellStyle();
                style.Alignment = align;
                for (int r = area.FirstRow; r <= area.LastRow; r++)
                    for (int c = area.FirstColumn; c <= area.LastColumn; c++) sheet.Cell(r, c).CellStyle = style;
            }
        }
    }

    public class Pictures
    {
        readonly _Worksheet sheet;
        internal Pictures(_Worksheet sheet) { this.sheet = sheet; }
        // Inserts the picture at its own size with its top-left at the selected cell.
        public object Insert(string Filename, object Converter = null)
        {
            sheet.AddPicture(Filename, sheet.LeftOf(sheet.Selection.FirstColumn), sheet.TopOf(sheet.Selection.FirstRow), 0, 0);
            return true;
        }
    }

    public class Shapes
    {
        readonly _Worksheet sheet;
        internal Shapes(_Worksheet sheet) { this.sheet = sheet; }
        /// <summary>
        /// Ignores LinkToFile and SaveWithDocument and always embeds the picture; it is anchored at
        /// the top-left of the cell holding the point, not at Left and Top exactly, and true comes
        /// back instead of a Shape.
        /// </summary>
        public object AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            sheet.AddPicture(Filename, Left, Top, Width, Height);
            return true;
        }
    }
}
