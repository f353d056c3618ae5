/*
 * Saves a copied site as PDF or XLS through the window's Save As items and reads the result back
 * with pdftotext and pdfinfo or with NPOI. The checks cover part titles, page breaks, page size
 * and rows; another test checks that Print only opens the print dialog. SaveAs runs the window
 * inside Gui.Run, with Dialogs typing the report path into the save dialog.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using Config.View;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace ExConfigTool.Tests
{
    /// <summary>Save As PDF, Save As XLS and Print through the window's menu items.</summary>
    public class ReportTests
    {
        static string Text(string key) { return ProgramTests.texts.GetString(key); }

        /// <summary>Saves the opened site through the given Save As item and returns the written file.</summary>
        static string SaveAs(string site, string extension, System.Func<ViewMain, DevExpress.XtraBars.BarItem> item)
        {
            // The report sits beside the site copy with the new extension and is deleted first, so
            // a file from an earlier run can't pass the checks.
            string report = Path.ChangeExtension(site, extension);
            File.Delete(report);
            Gui.Run(() =>
            {
                using (new Dialogs { FileName = report })
                using (ViewMain view = Gui.Start(site))
                {
                    item(view).Press();
                }
            });
            return report;
        }

        static string[] PdfPages(string pdf)
        {
            // pdftotext -layout writes a .txt beside the PDF with a form feed between pages; blank
            // pages are dropped.
            Process.Start(new ProcessStartInfo("pdftotext", "-layout " + pdf) { UseShellExecute = false }).WaitForExit();
            return File.ReadAllText(Path.ChangeExtension(pdf, ".txt")).Split('\f').Where(page => page.Trim().Length > 0).ToArray();
        }

        [Fact]
        public void SaveAsPdfWritesEachPartFromANewPageUnderItsTitle()
        {
            string pdf = SaveAs(ProgramTests.Copy("report.gas"), ".pdf", view => view.Main().GettmiSaveAsPdf);
            string[] pages = PdfPages(pdf);

            string[] titles = { Text("Str_Panel_Configuration"), Text("Str_Panel_Event_Log"), Text("Str_Panel_Fire_Log") };
            // Filtering each page's first line down to the three titles must yield all three in
            // order, so each part starts its own page.
            Assert.Equal(titles, pages.Select(page => page.Trim().Split('\n')[0].Trim()).Where(titles.Contains));
            Assert.Matches("Sounder Delay +10 Seconds +0 Seconds +30 Seconds", pages[0]);
            Assert.Matches("Program EX3001-2-03 +Panel configuration retrieved", pages[0]);
            Assert.Contains(pages, page => Regex.IsMatch(page, "14:05:40 +Control Panel +Detection Zone 1 +Alarm 1"));
            // The first page's footer carries the total page count.
            Assert.Contains("Page 1 of " + pages.Length, pages[0]);
            string info = Process.Start(new ProcessStartInfo("pdfinfo", pdf) { UseShellExecute = false, RedirectStandardOutput = true }).StandardOutput.ReadToEnd();
            // 842 by 595 points is A4 in landscape.
            Assert.Matches("Page size: +842 x 595 pts \\(A4\\)", info);
        }

        [Fact]
        public void SaveAsXlsWritesTheSameReportAsAnExcel97Workbook()
        {
            string xls = SaveAs(ProgramTests.Copy("workbook.gas"), ".xls", view => view.Main().GettmiSaveAsXls);

            ISheet sheet = new HSSFWorkbook(File.OpenRead(xls)).GetSheetAt(0);
            // Rows are joined the same way as Gui.Rows, reading every cell as a string.
            string[] rows = Enumerable.Range(0, sheet.LastRowNum + 1).Select(i => string.Join(" | ", sheet.GetRow(i).Cells.Select(cell => cell.StringCellValue))).ToArray();
            Assert.Equal(Text("Str_Panel_Configuration"), rows[0]);
            Assert.Contains("Sounder Delay | 10 Seconds | 0 Seconds | 30 Seconds | 0 to 600 Seconds (5 Second Steps)", rows);
            Assert.Contains(rows, row => row.EndsWith("Control Panel | Detection Zone 2 | Alarm 1"));
            int event_log = System.Array.IndexOf(rows, Text("Str_Panel_Event_Log"));
            int fire_log = System.Array.IndexOf(rows, Text("Str_Panel_Fire_Log"));
            // The sheet's row breaks are the rows just above each log title, so each log prints
            // from a new page.
            Assert.Equal(new[] { event_log - 1, fire_log - 1 }, sheet.RowBreaks);
        }

        [Fact]
        public void OnlyTheDataThatExistsIsReported()
        {
            string site = ProgramTests.Copy("config-only.gas");
            string xml;
            using (StreamReader reader = new StreamReader(new GZipStream(File.OpenRead(site), CompressionMode.Decompress)))
                xml = reader.ReadToEnd();
            using (StreamWriter writer = new StreamWriter(new GZipStream(File.Create(site), CompressionMode.Compress)))
                writer.Write(Regex.Replace(xml, "<Logs>.*</Logs>", "", RegexOptions.Singleline));

            string[] pages = PdfPages(SaveAs(site, ".pdf", view => view.Main().GettmiSaveAsPdf));
            Assert.Contains(Text("Str_Panel_Configuration"), pages[0]);
            Assert.DoesNotContain(pages, page => page.Contains(Text("Str_Panel_Event_Log")) || page.Contains(Text("Str_Panel_Fire_Log")));
        }

        [Fact]
        public void PrintConfigOpensThePrintDialog()
        {
            Gui.Run(() =>
            {
                using (Dialogs dialogs = new Dialogs())
                using (ViewMain view = Gui.Start(ProgramTests.Copy("printed.gas")))
                {
                    view.Main().GetPrintConfig.Press();
                    // Dialogs cancels the print dialog, and its owner's type is the only text
                    // recorded.
                    Assert.Equal(new[] { "PrintDialog" }, dialogs.Texts);
                }
            });
        }
    }
}
