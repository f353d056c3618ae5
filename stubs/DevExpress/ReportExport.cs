// Stand-in for the DevExpress WinForms suite: lays the printing system's content out on pages and
// writes them with PDFsharp (PDF), NPOI (Excel 97 workbook) or WinForms printing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace DevExpress.XtraPrinting
{
    /// <summary>A text placed on a page, in points from the page's top left corner.</summary>
    public class PlacedText
    {
        public string Text;
        public float X;
        public float Y;
        public float Size;
        public bool Bold;
        public bool Underline;
    }

    internal static class ReportExport
    {
        private const string FONT_FAMILY = "DejaVu Sans";
        private const float MARGIN = 36;
        private const float BODY_SIZE = 7;
        private const float CELL_PADDING = 4;
        private const float LEVEL_INDENT = 12;

        private static readonly Graphics measure_graphics = CreateMeasureGraphics();

        private static Graphics CreateMeasureGraphics()
        {
            Graphics graphics = Graphics.FromImage(new Bitmap(1, 1));
            graphics.PageUnit = GraphicsUnit.Point;
            return graphics;
        }

        private static float Measure(string text, float size, bool bold)
        {
            using (Font font = new Font(FONT_FAMILY, size, bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point))
                return measure_graphics.MeasureString(text ?? "", font, PointF.Empty, StringFormat.GenericTypographic).Width;
        }

        private static string Fit(string text, float width, float size, bool bold)
        {
            while (text.Length > 1 && Measure(text, size, bold) > width)
                text = text.Substring(0, text.Length - 1);
            return text;
        }

        /// <summary>Lays the content out on pages, each ending with the footer.</summary>
        internal static List<List<PlacedText>> Paginate(PrintingSystem printing_system)
        {
            SizeF client = printing_system.ClientPageSize;
            float bottom = MARGIN + client.Height - 2 * BODY_SIZE;
            List<List<PlacedText>> pages = new List<List<PlacedText>>();
            List<PlacedText> page = new List<PlacedText>();
            pages.Add(page);
            float y = MARGIN;

            Action new_page = () =>
            {
                page = new List<PlacedText>();
                pages.Add(page);
                y = MARGIN;
            };

            foreach (ReportItem item in printing_system.Content)
            {
                if (item.Kind == ReportItemKind.PageBreak)
                {
                    if (page.Count > 0)
                        new_page();
                }
                else if (item.Kind == ReportItemKind.Title)
                {
                    // Only the title font's size, bold and underline are kept. Every output draws
                    // all text in DejaVu Sans whatever family the report sets, and italic is
                    // dropped, unlike DevExpress, which keeps the report's fonts.
                    float size = item.Font == null ? 14 : item.Font.SizeInPoints;
                    bool bold = item.Font == null || item.Font.Bold;
                    float height = size * 2.5f;
                    if (y + height > bottom)
                        new_page();
                    float width = Measure(item.Text, size, bold);
                    float x = item.Alignment == StringAlignment.Center ? MARGIN + (client.Width - width) / 2 : MARGIN;
                    page.Add(new PlacedText { Text = item.Text, X = x, Y = y + size * 0.5f, Size = size, Bold = bold, Underline = item.Font != null && item.Font.Underline });
                    y += height;
                }
                else
                {
                    foreach (List<GridRow> block in Blocks(item.Rows))
                    {
                        float[] widths = ColumnWidths(block, client.Width - block[0].Level * LEVEL_INDENT);
                        foreach (GridRow row in block)
                        {
                            if (y + BODY_SIZE * 1.6f > bottom)
                                new_page();
                            bool bold = row.Kind != GridRowKind.Data;
                            // A lone band or detail caption may run across the whole row.
                            bool caption = bold && row.Kind != GridRowKind.Header && row.Cells.Count(cell => !String.IsNullOrEmpty(cell)) == 1;
                            float x = MARGIN + row.Level * LEVEL_INDENT;
                            for (int i = 0; i < row.Cells.Length; i++)
                            {
                                float width = caption ? client.Width : widths[i];
                                if (!String.IsNullOrEmpty(row.Cells[i]))
                                    page.Add(new PlacedText { Text = Fit(row.Cells[i], width - CELL_PADDING, BODY_SIZE, bold), X = x, Y = y, Size = BODY_SIZE, Bold = bold });
                                x += width;
                            }
                            y += BODY_SIZE * 1.6f;
                        }
                    }
                }
            }

            if (page.Count == 0 && pages.Count > 1)
                pages.Remove(page);
            AddFooters(printing_system.Footer, pages, client);
            return pages;
        }

        /// <summary>Splits rows into runs that share a level, so each run gets its own columns.</summary>
        private static List<List<GridRow>> Blocks(List<GridRow> rows)
        {
            List<List<GridRow>> blocks = new List<List<GridRow>>();
            foreach (GridRow row in rows)
            {
                List<GridRow> last = blocks.LastOrDefault();
                if (last == null || last[0].Level != row.Level || row.Kind == GridRowKind.Detail || last[0].Kind == GridRowKind.Detail)
                    blocks.Add(last = new List<GridRow>());
                last.Add(row);
            }
            return blocks;
        }

        private static float[] ColumnWidths(List<GridRow> block, float available)
        {
            float[] widths = new float[block.Max(row => row.Cells.Length)];
            foreach (GridRow row in block)
                for (int i = 0; i < row.Cells.Length; i++)
                    if (row.Kind != GridRowKind.Band)
                        widths[i] = Math.Max(widths[i], Measure(row.Cells[i], BODY_SIZE, row.Kind != GridRowKind.Data) + CELL_PADDING * 2);
            float total = widths.Sum();
            if (total > available)
                for (int i = 0; i < widths.Length; i++)
                    widths[i] *= available / total;
            return widths;
        }

        private static void AddFooters(PageFooterArea footer, List<List<PlacedText>> pages, SizeF client)
        {
            if (footer == null)
                return;
            float y = MARGIN + client.Height - BODY_SIZE;
            for (int number = 1; number <= pages.Count; number++)
            {
                for (int part = 0; part < footer.Content.Count && part < 3; part++)
                {
                    // Each of the first three footer parts is a composite format string, with {0}
                    // the page number and {1} the page count, placed left, centre and right.
                    // DevExpress instead reads bracketed tokens such as [Page # of Pages #], and a
                    // stray brace here throws FormatException.
                    string text = String.Format(footer.Content[part], number, pages.Count);
                    if (text.Length == 0)
                        continue;
                    float width = Measure(text, BODY_SIZE, false);
                    float x = part == 0 ? MARGIN : part == 1 ? MARGIN + (client.Width - width) / 2 : MARGIN + client.Width - width;
                    pages[number - 1].Add(new PlacedText { Text = text, X = x, Y = y, Size = BODY_SIZE });
                }
            }
        }

        internal static void ToPdf(PrintingSystem printing_system, string path)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new SystemFontResolver();

            PdfDocument document = new PdfDocument();
            document.Options.CompressContentStreams = printing_system.ExportOptions.Pdf.Compressed;
            foreach (List<PlacedText> placed in Paginate(printing_system))
            {
                PdfPage page = document.AddPage();
                // Every PDF page is A4, turned only by Landscape, while DevExpress exports pages
                // at the paper size of the document's page settings.
                page.Size = PdfSharp.PageSize.A4;
                page.Orientation = printing_system.Landscape ? PdfSharp.PageOrientation.Landscape : PdfSharp.PageOrientation.Portrait;
                using (XGraphics graphics = XGraphics.FromPdfPage(page))
                {
                    foreach (PlacedText text in placed)
                    {
                        XFontStyleEx style = (text.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular) | (text.Underline ? XFontStyleEx.Underline : XFontStyleEx.Regular);
                        graphics.DrawString(text.Text, new XFont(FONT_FAMILY, text.Size, style), XBrushes.Black, text.X, text.Y, XStringFormats.TopLeft);
                    }
                }
            }
            document.Save(path);
        }

        /// <summary>One sheet; titles and grid rows one a row, cells one a column, breaks as row breaks.</summary>
        internal static void ToXls(PrintingSystem printing_system, string path)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet(String.IsNullOrEmpty(printing_system.Document.Name) ? "Report" : printing_system.Document.Name);
            IFont bold_font = workbook.CreateFont();
            bold_font.IsBold = true;
            ICellStyle bold = workbook.CreateCellStyle();
            bold.SetFont(bold_font);
            IFont title_font = workbook.CreateFont();
            title_font.IsBold = true;
            title_font.FontHeightInPoints = 14;
            ICellStyle title = workbook.CreateCellStyle();
            title.SetFont(title_font);

            int row_index = 0;
            foreach (ReportItem item in printing_system.Content)
            {
                if (item.Kind == ReportItemKind.PageBreak)
                {
                    if (row_index > 0)
                        sheet.SetRowBreak(row_index - 1);
                }
                else if (item.Kind == ReportItemKind.Title)
                {
                    ICell cell = sheet.CreateRow(row_index++).CreateCell(0);
                    cell.SetCellValue(item.Text);
                    cell.CellStyle = title;
                }
                else
                {
                    foreach (GridRow grid_row in item.Rows)
                    {
                        IRow row = sheet.CreateRow(row_index++);
                        for (int i = 0; i < grid_row.Cells.Length; i++)
                        {
                            ICell cell = row.CreateCell(grid_row.Level + i);
                            // Every cell is written as a string, so numbers and dates become text,
                            // unlike DevExpress's XLS export, which by default writes cell values
                            // with their types.
                            cell.SetCellValue(grid_row.Cells[i]);
                            if (grid_row.Kind != GridRowKind.Data)
                                cell.CellStyle = bold;
                        }
                    }
                }
            }

            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
                workbook.Write(stream);
        }

        internal static void ToPrinter(PrintingSystem printing_system)
        {
            List<List<PlacedText>> pages = Paginate(printing_system);
            int next_page = 0;
            PrintDocument document = new PrintDocument { DocumentName = printing_system.Document.Name ?? "" };
            document.DefaultPageSettings.Landscape = printing_system.Landscape;
            document.PrintPage += (sender, e) =>
            {
                e.Graphics.PageUnit = GraphicsUnit.Point;
                foreach (PlacedText text in pages[next_page])
                {
                    FontStyle style = (text.Bold ? FontStyle.Bold : FontStyle.Regular) | (text.Underline ? FontStyle.Underline : FontStyle.Regular);
                    using (Font font = new Font(FONT_FAMILY, text.Size, style, GraphicsUnit.Point))
                        e.Graphics.DrawString(text.Text, font, Brushes.Black, text.X, text.Y, StringFormat.GenericTypographic);
                }
                next_page++;
                e.HasMorePages = next_page < pages.Count;
            };

            using (PrintDialog dialog = new PrintDialog { Document = document, UseEXDialog = true })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    document.Print();
            }
        }
    }

    /// <summary>Serves DejaVu Sans (regular and bold) from the machine's fonts for every family asked.</summary>
    internal class SystemFontResolver : IFontResolver
    {
        private static readonly string[] FONT_FOLDERS = { "/usr/share/fonts/truetype/dejavu", "/usr/share/fonts/TTF", @"C:\Windows\Fonts" };

        public FontResolverInfo ResolveTypeface(string family_name, bool is_bold, bool is_italic)
        {
            return new FontResolverInfo(is_bold ? "DejaVuSans-Bold" : "DejaVuSans");
        }

        public byte[] GetFont(string face_name)
        {
            foreach (string folder in FONT_FOLDERS)
            {
                string path = Path.Combine(folder, face_name + ".ttf");
                if (File.Exists(path))
                    return File.ReadAllBytes(path);
            }
            throw new FileNotFoundException("TrueType font not found: " + face_name);
        }
    }
}
