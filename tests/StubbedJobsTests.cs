/*
 * Writes a workbook through ToExcel in a fresh temp folder (open, two texts, a picture, save,
 * dispose), then reads the file back with NPOI to check the texts, the centring, a column width
 * and where the picture is anchored.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ExcelReport;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Veltetec.Tests
{
    public class StubbedJobsTests
    {
        [Fact]
        public void ToExcelWritesWorkbookWithCellsAndPicture()
        {
            var dir = Path.Combine(Path.GetTempPath(), "toexcel-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var picture = Path.Combine(dir, "shot.png");
            using (var bmp = new Bitmap(40, 30)) bmp.Save(picture, ImageFormat.Png);
            var file = Path.Combine(dir, "report.xlsx");

            var report = new ToExcel();
            report.Open();
            report.InsertText("A1", 1, 1, "No.");
            // Row and column count from 1 here: (2, 3) is read back as row 1, cell 2.
            report.InsertText("A1", 2, 3, "12.5 mm");
            // Anchored at D4, which reads back zero-based as column 3, row 3.
            report.InsertPicture("D4", picture);
            report.SaveFile(file);
            report.Dispose();

            using (var fs = File.OpenRead(file))
            {
                var book = new XSSFWorkbook(fs);
                var sheet = (XSSFSheet)book.GetSheetAt(0);
                Assert.Equal("No.", sheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal("12.5 mm", sheet.GetRow(1).GetCell(2).StringCellValue);
                Assert.Equal(HorizontalAlignment.Center, sheet.GetRow(0).GetCell(0).CellStyle.Alignment);
                // NPOI gives column widths in 1/256 of a character, so 8960 means 35 characters.
                Assert.Equal(35 * 256, sheet.GetColumnWidth(1));
                var shape = (XSSFPicture)((XSSFDrawing)sheet.GetDrawingPatriarch()).GetShapes()[0];
                Assert.Equal(3, shape.ClientAnchor.Col1);
                Assert.Equal(3, shape.ClientAnchor.Row1);
            }
            Directory.Delete(dir, true);
        }
    }
}
