/*
 * Lays out gdtbMain once, in fncReport_Page, and passes every string to a drawing delegate, so the
 * printer output and the PDF share one layout. Columns come from fncReport_Columns, and each page
 * holds 36 data rows under a column header line. Positions are in points on an 842 by 595 A4
 * landscape page. Printing advances page by page through PrintPage events; the PDF adds pages in a
 * loop until it reaches the page count that the layout returns.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace MT0708
{
    /// <summary>
    /// The report of gdtbMain (A4 landscape, in points): one layout, drawn to the printer by
    /// System.Drawing.Printing (F3) and to a PDF file by PDFsharp (F5).
    /// </summary>
    public partial class mFrmMT0708
    {
        /// <summary>
        /// 36 rows of 13 points below a header line starting at 60 and 18 points high end at 546,
        /// inside the 595-point page height.
        /// </summary>
        private const int mintReport_Rows = 36;
        private const string mstrReport_Font = "IPAGothic";

        /// <summary>The CSV's columns as header and gdtbMain field; 下代表示 0 leaves out the costs.</summary>
        private List<string[]> fncReport_Columns()
        {
            string strCD = ModMT0708_Main.gintRbnFlag == 1 ? ModMT0708_Main.gudtラジオボタン項目Data[1].mstrRbnNm1 : ModMT0708_Main.gudtラジオボタン項目Data[1].mstrRbnNm2;
            // Each entry pairs a header text with a gdtbMain column name; the first four are the
            // store code, the store name, the chosen code and its name.
            List<string[]> lstCol = new List<string[]> { new[] { "店舗", "TENPO" }, new[] { "店舗名称", "TNM" }, new[] { strCD, "CD" }, new[] { strCD + "名称", "CNM" } };
            string[] strKind = { "買取商品", "委託商品", "棚卸合計" };
            string[] strField = { "K", "I", "" };
            for (int i = 0; i < 3; i++)
            {
                // Field names are a prefix plus KOSU, DKEI or UKEI: i = 0 gives KKOSU, KDKEI and
                // KUKEI, i = 1 gives IKOSU and so on, and the total has no prefix. With 下代表示 0
                // there are 10 columns, otherwise 13.
                lstCol.Add(new[] { strKind[i] + "数量", strField[i] + "KOSU" });
                if (ModMT0708_Main.gintIni下代表示 != 0)
                {
                    lstCol.Add(new[] { strKind[i] + "原価", strField[i] + "DKEI" });
                }
                lstCol.Add(new[] { strKind[i] + "売価", strField[i] + "UKEI" });
            }
            return lstCol;
        }

        /// <summary>
        /// Lays out page intPage (from 0) through subDraw(text, x, y, right-aligned, size), y at
        /// the text's top; returns the number of pages.
        /// </summary>
        private int fncReport_Page(int intPage, Action<string, float, float, bool, float> subDraw)
        {
            DataTable dtb = ModMT0708_Main.gdtbMain;
            // Ceiling division with a minimum of one, so an empty table still prints a page of
            // headings; 80 rows give (80 + 35) / 36 = 3 pages.
            int intPages = Math.Max(1, (dtb.Rows.Count + mintReport_Rows - 1) / mintReport_Rows);
            List<string[]> lstCol = fncReport_Columns();
            subDraw(ModMT0708_Main.gHeaderTitle, 30f, 25f, false, 14f);
            subDraw(DateTime.Today.ToString("yyyy/MM/dd") + "  " + (intPage + 1) + " / " + intPages + " 頁", 812f, 30f, true, 9f);
            // the column header line (null), then the page's rows
            List<DataRow> lstRow = new List<DataRow> { null };
            for (int i = intPage * mintReport_Rows; i < Math.Min(dtb.Rows.Count, (intPage + 1) * mintReport_Rows); i++)
            {
                lstRow.Add(dtb.Rows[i]);
            }
            float fltY = 60f;
            foreach (DataRow drw in lstRow)
            {
                float fltX = 30f;
                foreach (string[] strCol in lstCol)
                {
                    bool blnName = strCol[1] == "TNM" || strCol[1] == "CNM";
                    // Names take 100 points and the two codes 40 each, and the amount columns
                    // share 502: with 13 columns each gets 502 / 9 ≈ 55.8, so a row spans 30 to
                    // 812, the right edge of the date line.
                    float fltW = blnName ? 100f : strCol[1] == "TENPO" || strCol[1] == "CD" ? 40f : 502f / (lstCol.Count - 4);
                    // Names are cut to 12 characters; amounts go through Conversions.ToDecimal and
                    // are shown with thousands separators and no decimals.
                    string strText = drw == null ? strCol[0] : blnName ? Strings.Left(Conversions.ToString(drw[strCol[1]]), 12) : Strings.Format(Conversions.ToDecimal(drw[strCol[1]]), "#,##0");
                    subDraw(strText, blnName ? fltX + 5f : fltX + fltW, fltY, !blnName, drw == null ? 7f : 8f);
                    fltX += fltW;
                }
                fltY += drw == null ? 18f : 13f;
            }
            return intPages;
        }

        private void subReport_Print()
        {
            int intPage = 0;
            using (PrintDocument pd = new PrintDocument())
            using (StringFormat sfRight = new StringFormat { Alignment = StringAlignment.Far })
            {
                pd.DocumentName = ModMT0708_Main.gHeaderTitle;
                pd.DefaultPageSettings.Landscape = true;
                pd.PrintPage += (s, e) =>
                {
                    e.Graphics.PageUnit = GraphicsUnit.Point;
                    // ++intPage is evaluated before the call, so the page drawn is the previous
                    // count. With 3 pages the events draw pages 0, 1 and 2, and HasMorePages goes
                    // 1 < 3, 2 < 3, then 3 < 3 false. Setting PageUnit to Point makes the
                    // coordinates match the PDF's.
                    e.HasMorePages = ++intPage < fncReport_Page(intPage - 1, (strText, x, y, blnRight, size) =>
                    {
                        using (Font fnt = new Font(mstrReport_Font, size, GraphicsUnit.Point))
                        {
                            e.Graphics.DrawString(strText, fnt, Brushes.Black, x, y, blnRight ? sfRight : StringFormat.GenericDefault);
                        }
                    });
                };
                pd.Print();
            }
        }

        private void subReport_PDF(string strFile)
        {
            // The resolver is set only the first time; later exports reuse it.
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new clsReportFont();
            }
            using (PdfDocument doc = new PdfDocument())
            {
                doc.Info.Title = ModMT0708_Main.gHeaderTitle;
                // Starts at 1 so the loop runs once; the first layout call returns the real page
                // count, which then bounds the loop.
                int intPages = 1;
                for (int i = 0; i < intPages; i++)
                {
                    PdfPage page = doc.AddPage();
                    page.Width = XUnit.FromPoint(842);
                    page.Height = XUnit.FromPoint(595);
                    using (XGraphics gfx = XGraphics.FromPdfPage(page))
                    {
                        intPages = fncReport_Page(i, (strText, x, y, blnRight, size) =>
                            gfx.DrawString(strText, new XFont(mstrReport_Font, size), XBrushes.Black, new XPoint(x, y), blnRight ? XStringFormats.TopRight : XStringFormats.TopLeft));
                    }
                }
                doc.Save(strFile);
            }
        }

        /// <summary>PDFsharp's font: every face is Debian's IPAGothic (fonts-ipafont-gothic).</summary>
        private class clsReportFont : IFontResolver
        {
            /// <summary>
            /// The family, bold and italic arguments are ignored, so every request resolves to the
            /// same face name and the same file.
            /// </summary>
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo(mstrReport_Font);
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes("/usr/share/fonts/opentype/ipafont-gothic/ipag.ttf");
            }
        }
    }
}
