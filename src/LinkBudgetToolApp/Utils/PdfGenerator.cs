/*
 * Writes a link-budget report as a PDF with iTextSharp on a US Letter page (612 by 792 points).
 * GeneratePDF creates the file and calls drawHeader, which paints the purple title band, logo and
 * footer straight onto the page canvas and then pads the flowing content below that band.
 * GeneratePDF then adds the site table and a results table with one row per VHT11ac. The cell
 * helpers fix fonts, heights, borders and colours, and results rows are filled teal unless their
 * BackColor is exactly "white"; the fonts and teal colour are static fields shared by every
 * report.
 */
using System;
using System.IO;
using System.Collections.Generic;

using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Resources;
using System.Windows;

namespace LinkBudgetToolApp
{
    class PdfGenerator
    {
        /// <summary>
        /// Fill for highlighted results rows, applied in addValueB.
        /// </summary>
        static BaseColor tealGreen = new BaseColor(75, 193, 186);
        /// <summary>
        /// Shared 8-point cell fonts come in black for ordinary cells and white for cells on
        /// purple; arialHeader is the 14-point title and arialFooter the grey 9-point footer.
        /// </summary>
        static iTextSharp.text.Font arialBlack = FontFactory.GetFont("Arial", 8, BaseColor.BLACK);
        static iTextSharp.text.Font arialWhite = FontFactory.GetFont("Arial", 8, BaseColor.WHITE);
        static iTextSharp.text.Font arialHeader = FontFactory.GetFont("Arial", 14, BaseColor.WHITE);
        static iTextSharp.text.Font arialFooter = FontFactory.GetFont("Arial", 9, new BaseColor(110, 110, 110));
        /// <summary>
        /// drawHeader must run before any table, because its spacer blocks are what push the tables
        /// below the band when the top margin is zero. FileMode.CreateNew throws IOException if
        /// path already exists. The path is forwarded to the header, but the logo is loaded from
        /// banner.png in the working directory.
        /// </summary>
        public static void GeneratePDF(SiteDataItem data, List<VHT11ac> list, string path)
        {
            FileStream fs = new FileStream(path, FileMode.CreateNew);
            Document document = new Document(new Rectangle(612, 792));
            // Negative side margins widen the flowing area past the page edges: the left edge is
            // at -31 and the right edge at 612 + 20 = 632, which also sets the document.Right that
            // drawHeader uses.
            document.SetMargins(-31f, -20f, 0, 0);
            PdfWriter writer = PdfWriter.GetInstance(document, fs);
            document.Open();
            // addPage is false because Open has already started the first page.
            drawHeader(document, writer, false, path);
            PdfPTable siteTable = createSiteTable(data);
            siteTable.TotalWidth = 540f;
            // 20 points of space come before the site table; the results table below gets only
            // 0.5.
            DrawTable(document, 20, 1, siteTable);

            PdfPTable resultsTable = CreateResultsTable(list);
            DrawTable(document, 0.5f, 1, resultsTable);
            // Close finishes the PDF structure; until it runs, the file on disk is incomplete.
            writer.Flush();
            document.Close();
        }
        static void drawHeader(Document document, PdfWriter writer, bool addPage,String path)
        {
            drawHeader(document, writer, addPage, path, null);
        }
        /// <summary>
        /// Everything except the final spacers is drawn on DirectContent at absolute coordinates
        /// with the origin at the bottom-left, so it takes no room in the flowing layout.
        /// GeneratePDF calls this once without a new page, so the band and footer appear on the
        /// first page only.
        /// </summary>
        static void drawHeader(Document document, PdfWriter writer, bool addPage,String path,String duration)
        {
            // When true, the band goes on a fresh page instead of over existing content.
            if (addPage)
            {
                document.NewPage();
            }
            PdfContentByte canvas = writer.DirectContent;
            /*  Header Rectangle */
            canvas.Rectangle(0, 738f, 612, 22.5f);
            canvas.SetRGBColorFill(102, 51, 153); /* purple */
            canvas.Fill(); //this is needed to end this object
            // Purple rule at y 19.2, just above the footer text baseline at y 10.
            drawLine(writer, 0f, 19.2f, 612f, 19.2f);
            // The logo's lower-left corner sits at (20, 765), above the band's top edge at 760.5.
            addLogo(writer, document, path, 20, 765);
            canvas.SetRGBColorFill(255, 255, 255);
            Font normalFont = FontFactory.GetFont("Arial", 10, BaseColor.WHITE);
            Phrase versionPhrase = new Phrase("LinkBudgetTool ver. 1.2", normalFont);
            // A baseline of 745 lies inside the band, so the white text shows on purple.
            ColumnText.ShowTextAligned(canvas, Element.ALIGN_LEFT, versionPhrase, 20, 745, 0);

            Phrase titlePhrase  = new Phrase("Link Budget Report", arialHeader);
            ColumnText.ShowTextAligned(canvas, Element.ALIGN_CENTER, titlePhrase, 300, 745, 0);
            DateTime dateTime = DateTime.Now;
            // hh is the 12-hour clock and the pattern has no AM/PM marker, so 01:00 and 13:00 both
            // print as 01.
            Phrase date = new Phrase(dateTime.ToString("yyyy-MM-dd hh:mm:ss"), normalFont);
            // With the margins set in GeneratePDF, document.Right is 612 - (-20) = 632, so the
            // date is right-aligned at x 572.
            ColumnText.ShowTextAligned(canvas, Element.ALIGN_RIGHT, date, document.Right - 60, 745, 0);
            canvas.SetRGBColorFill(0, 0, 0);
            Phrase foot = new Phrase("Note: The highlighted entries above indicate supported data rates with configured fade margin.", arialFooter);
            // Fixed at y 125 whatever the length of the results table; it explains the teal rows
            // from addValueB.
            ColumnText.ShowTextAligned(canvas, Element.ALIGN_LEFT, foot, 35, 125, 0);
            Phrase footEmail = new Phrase("sales@vendor.example", arialFooter);
            Phrase footWeb= new Phrase("www.vendor.example", arialFooter);
            Phrase footCall = new Phrase("+1 555 010 0100", arialFooter);
            // Footer items sit at y 10: left-aligned at x 20, centred at 335 and right-aligned at
            // 572.
            ColumnText.ShowTextAligned(canvas, Element.ALIGN_LEFT, footEmail, 20, 10, 0);
            ColumnText.ShowTextAligned(canvas, Element.ALIGN_CENTER, footWeb, 335, 10, 0);
            ColumnText.ShowTextAligned(canvas, Element.ALIGN_RIGHT, footCall, document.Right - 60, 10, 0);
            // These two spacer blocks are the only flowing content added here; with a zero top
            // margin, they move the first table down past the band.
            drawSpace(document, writer);
            drawSpace(document, writer);
        }
        
        /// <summary>
        /// Two borderless cells holding only spaces make one invisible row of text height, used as
        /// vertical padding.
        /// </summary>
        static PdfPTable invTable()
        {
            PdfPTable table = new PdfPTable(2);

            PdfPCell cell1 = new PdfPCell(new Phrase("         "));

            PdfPCell cell2 = new PdfPCell(new Phrase("         "));
            cell1.Border = Rectangle.NO_BORDER;
            cell2.Border = Rectangle.NO_BORDER;
            table.AddCell(cell1);
            table.AddCell(cell2);
            return table;
        }

        /// <summary>
        /// One padding step is an invisible row plus a blank line; a DocumentException here is
        /// swallowed, so a failure of that kind does not stop the report.
        /// </summary>
        static void drawSpace(Document document, PdfWriter writer)
        {
            PdfPTable table = invTable();
            try
            {
                document.Add(table);
                document.Add(Chunk.NEWLINE);
            }
            catch (DocumentException)
            {

            }
        }
        static void drawLine(PdfWriter writer, double x1, double y1, double x2, double y2)
        {
            PdfContentByte cb = writer.DirectContent;
            cb.SetColorStroke(new BaseColor(102, 51, 153));
            cb.FillStroke();
            cb.MoveTo(x1, y1);
            cb.LineTo(x2, y2);
            cb.ClosePathStroke();
        }
        /// <summary>
        /// Wrapping the table in a Paragraph lets the spacing above and below it be set in points.
        /// </summary>
        static void DrawTable(Document doc, float spacing, float spacingAfter, IElement table)
        {
            Paragraph paragraph = new Paragraph();
            paragraph.Add(table);
            paragraph.SpacingBefore = spacing;
            paragraph.SpacingAfter = spacingAfter;
            doc.Add(paragraph);
        }
        /// <summary>
        /// Any exception while loading or adding banner.png, such as a missing file, is swallowed
        /// and the report goes on without a logo. The image is scaled to fit within 96 by 32
        /// points, keeping its aspect ratio. Its absolute position places it at (x, y) rather than
        /// in the flowing layout.
        /// </summary>
        static void addLogo(PdfWriter writer, Document document,String path, int x, int y)
        {
            try
            {
                writer.DirectContent.CreateTemplate(50, 20);
                try
                {
                    var img = Image.GetInstance(Directory.GetCurrentDirectory()+"\\banner.png");
                    img.BackgroundColor = BaseColor.WHITE;
                    img.ScaleToFit(96, 32);
                    img.SetAbsolutePosition(x, y);
                    document.Add(img);
                }
                catch (Exception)
                {
                }
            }
            catch (iTextSharp.text.DocumentException)
            {
                
            }
        }
        /// <summary>
        /// Five columns of equal width: a label column, then two columns each for Site 1 and Site
        /// 2; later rows span four columns for link-wide values. Units are appended by
        /// concatenation, so a null property still prints the unit alone; for example, a null
        /// antenna gain shows " dBi".
        /// </summary>
        static PdfPTable createSiteTable(SiteDataItem data)
        {
            PdfPTable table1 = new PdfPTable(5);
            PdfPCell blank = NoBorderCell("");
            table1.AddCell(blank);
            // BorderCellW gives white text and BorderCellHeader adds the purple fill, so the site
            // headers read white on purple.
            PdfPCell SiteAHeader = BorderCellHeader(BorderCellW("Site 1",2));
            PdfPCell SiteBHeader = BorderCellHeader(BorderCellW("Site 2", 2));
            table1.AddCell(SiteAHeader);
            table1.AddCell(SiteBHeader);
            // The 1 + 2 + 2 cells already fill the five columns, so CompleteRow has nothing to pad
            // here.
            table1.CompleteRow();

            PdfPCell nameLabel = BorderCell("Name");
            PdfPCell SiteANameVal = BorderCell(data.SiteName1,2);
            PdfPCell SiteBNameVal = BorderCell(data.SiteName2, 2);
            table1.AddCell(nameLabel);
            table1.AddCell(SiteANameVal);
            table1.AddCell(SiteBNameVal);
            table1.CompleteRow();

            PdfPCell modelLabel = BorderCell("Model");
            PdfPCell SiteAModelVal = BorderCell(data.ModelName1,2);
            PdfPCell SiteBModelVal = BorderCell(data.ModelName2, 2);
            table1.AddCell(modelLabel);
            table1.AddCell(SiteAModelVal);
            table1.AddCell(SiteBModelVal);
            table1.CompleteRow();

            PdfPCell AntGainLabel = BorderCell("Antenna Gain");
            PdfPCell SiteAGainVal = BorderCell(data.AntennaGain1+" dBi", 2);
            PdfPCell SiteBGainVal = BorderCell(data.AntennaGain2+ " dBi", 2);
            table1.AddCell(AntGainLabel);
            table1.AddCell(SiteAGainVal);
            table1.AddCell(SiteBGainVal);
            table1.CompleteRow();

            PdfPCell CableLossLabel = BorderCell("Cable Loss");
            PdfPCell SiteALossVal = BorderCell(data.CableLoss1+ " dB", 2);
            PdfPCell SiteBLossVal = BorderCell(data.CableLoss2+ " dB", 2);
            table1.AddCell(CableLossLabel);
            table1.AddCell(SiteALossVal);
            table1.AddCell(SiteBLossVal);
            table1.CompleteRow();

            PdfPCell gpsLabel = BorderCell("GPS");
            PdfPCell SiteAGpsVal = BorderCell(data.SiteGPS1, 2);
            PdfPCell SiteBGpsVal = BorderCell(data.SiteGPS2, 2);
            table1.AddCell(gpsLabel);
            table1.AddCell(SiteAGpsVal);
            table1.AddCell(SiteBGpsVal);
            table1.CompleteRow();

            // A borderless 11.5-point row across all five columns separates the per-site rows from
            // the link rows.
            PdfPCell noBorderCell = NoBorderCell("",5,11.5F);
            table1.AddCell(noBorderCell);
            table1.CompleteRow();

            PdfPCell distancelabel = BorderCell("Distance");
            // One label cell plus four spanned cells makes the five columns.
            PdfPCell distanceVal = BorderCell(data.distance+" Km", 4);
            table1.AddCell(distancelabel);
            table1.AddCell(distanceVal);
            table1.CompleteRow();

            PdfPCell frequencylabel = BorderCell("Frequency");
            PdfPCell frequencyVal = BorderCell(data.frequency + " MHz", 4);
            table1.AddCell(frequencylabel);
            table1.AddCell(frequencyVal);
            table1.CompleteRow();

            PdfPCell bandwidthlabel = BorderCell("Bandwidth");
            PdfPCell bandwidthVal = BorderCell(data.bandwidth, 4);
            table1.AddCell(bandwidthlabel);
            table1.AddCell(bandwidthVal);
            table1.CompleteRow();

            PdfPCell fadelabel = BorderCell("Fade Margin");
            PdfPCell fadeVal = BorderCell(data.fadeMargin + " dB", 4);
            table1.AddCell(fadelabel);
            table1.AddCell(fadeVal);
            table1.CompleteRow();

            PdfPCell crssilabel = BorderCell("Calculated RSSI");
            PdfPCell crssiVal = BorderCell(data.calcRSSI + " dBm", 4);
            table1.AddCell(crssilabel);
            table1.AddCell(crssiVal);
            table1.CompleteRow();
            return table1;
        }

        /// <summary>
        /// Builds only the link rows, with the unit spellings " KM" and " Mhz" and RSSI in " dB",
        /// which differ from createSiteTable.
        /// </summary>
        static PdfPTable createLinkTable(SiteDataItem data)
        {
            PdfPTable table1 = new PdfPTable(5);
            
            PdfPCell distancelabel = BorderCell("Distance");
            PdfPCell distanceVal = BorderCell(data.distance + " KM", 4);
            table1.AddCell(distancelabel);
            table1.AddCell(distanceVal);
            table1.CompleteRow();

            PdfPCell frequencylabel = BorderCell("Frequency");
            PdfPCell frequencyVal = BorderCell(data.frequency+ " Mhz", 4);
            table1.AddCell(frequencylabel);
            table1.AddCell(frequencyVal);
            table1.CompleteRow();

            PdfPCell bandwidthlabel = BorderCell("Bandwidth");
            PdfPCell bandwidthVal = BorderCell(data.bandwidth, 4);
            table1.AddCell(bandwidthlabel);
            table1.AddCell(bandwidthVal);
            table1.CompleteRow();

            PdfPCell fadelabel = BorderCell("Fade Margin");
            PdfPCell fadeVal = BorderCell(data.fadeMargin + " dB", 4);
            table1.AddCell(fadelabel);
            table1.AddCell(fadeVal);
            table1.CompleteRow();

            PdfPCell crssilabel = BorderCell("Calculated RSSI");
            PdfPCell crssiVal = BorderCell(data.calcRSSI + " dB", 4);
            table1.AddCell(crssilabel);
            table1.AddCell(crssiVal);
            table1.CompleteRow();
            return table1;
        }
        static PdfPTable CreateResultsTable(List<VHT11ac> list)
        {
            // The widths are relative and sum to 496, so the MCS column gets 47/496, about 9.5%,
            // and the throughput column 99/496, about 20%.
            float[] width = new float[] {47f,70, 70, 70,70,70, 99 };
            PdfPTable table = new PdfPTable(7);
            table.SetWidths(width);
            PdfPCell modCell = addLabelH("MCS");
            PdfPCell rateCell = addLabelH("Data Rate (Mbps)");
            PdfPCell rssCell = addLabelH("Rx. Sens. (dBm)");
            PdfPCell smarginCell = addLabelH("Margin");
            PdfPCell rssiCell = addLabelH("Exp. RSSI (dBm)");
            PdfPCell fadeCell = addLabelH("Fade Margin");
            PdfPCell thptCell = addLabelH("Exp. Throughput (Mbps)");
            table.AddCell(modCell);
            table.AddCell(rateCell);
            table.AddCell(rssCell);
            table.AddCell(smarginCell);
            table.AddCell(rssiCell);
            table.AddCell(fadeCell);
            table.AddCell(thptCell);
            table.CompleteRow();
            // An empty list leaves just the header row. Numbers become text through default double
            // formatting in the current culture, so 6.5 may print as 6,5 under a comma-decimal
            // culture.
            for (int i = 0; i < list.Count; i++)
            {
                // ModName returns the name with "-" and the index appended, for example "X-3"; all
                // seven cells of a row share that row's BackColor.
                PdfPCell modValue = addValueB(list[i].ModName, list[i].BackColor);
                PdfPCell dataRatevalue = addValueB("" + list[i].DataRate, list[i].BackColor);
                PdfPCell minrssvalue = addValueB("" + list[i].MinRSSI, list[i].BackColor);
                PdfPCell smarginValue = addValueB("" + list[i].SMargin, list[i].BackColor);
                PdfPCell expRssValue = addValueB("" + list[i].ExpRSSI, list[i].BackColor);
                PdfPCell fadeValue = addValueB("" + list[i].FadeMargin, list[i].BackColor);
                PdfPCell thptValue = addValueB("" + list[i].ExpThpt, list[i].BackColor);
                table.AddCell(modValue);
                table.AddCell(dataRatevalue);
                table.AddCell(minrssvalue);
                table.AddCell(smarginValue);
                table.AddCell(expRssValue);
                table.AddCell(fadeValue);
                table.AddCell(thptValue);
                table.CompleteRow();
            }
            return table;
        }

        static PdfPCell addLabel(String label)
        {
            return new PdfPCell(new Phrase(label, arialBlack));
        }
        /// <summary>
        /// A colSpan of 0 or less keeps the default span of one column.
        /// </summary>
        static PdfPCell NoBorderCell(String label, int colSpan)
        {
            PdfPCell cell = new PdfPCell(new Phrase(label, arialBlack));
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell.Border = Rectangle.NO_BORDER;
            if (colSpan > 0)
            {
                cell.Colspan = colSpan;
            }
            return cell;
        }
        static PdfPCell NoBorderCell(String label,int colSpan,float height)
        {
            PdfPCell cell = new PdfPCell(new Phrase(label, arialBlack));
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell.Border = Rectangle.NO_BORDER;
            cell.FixedHeight = height;
            if(colSpan > 0)
            {
                cell.Colspan = colSpan;
            }
            return cell;
        }
        static PdfPCell NoBorderCell(String label)
        {
            return NoBorderCell(label, 0);
        }
        /// <summary>
        /// Bordered cell with a fixed 16.5-point height; a colSpan of 0 or less keeps one column.
        /// </summary>
        static PdfPCell BorderCell(String label, int colSpan)
        {

            PdfPCell cell = new PdfPCell(new Phrase(label, arialBlack));
            cell.FixedHeight = 16.5F;
            if (colSpan > 0)
            {
                cell.Colspan = colSpan;
            }
            return cell;
        }
        /// <summary>
        /// White text with no fill would not show on a white page, so the caller passes the result
        /// through BorderCellHeader.
        /// </summary>
        static PdfPCell BorderCellW(String label, int colSpan)
        {

            PdfPCell cell = new PdfPCell(new Phrase(label, arialWhite));
            cell.FixedHeight = 19.5F;
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            if (colSpan > 0)
            {
                cell.Colspan = colSpan;
            }
            return cell;
        }
        static PdfPCell BorderCell(String label)
        {
            return BorderCell(label, 0);
        }
        /// <summary>
        /// Changes and returns the same cell object rather than a copy.
        /// </summary>
        static PdfPCell BorderCellHeader(PdfPCell cell)
        {
            cell.BackgroundColor = new BaseColor(102, 51, 153);
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            return cell;
        }
        static PdfPCell addValue(String value)
        {
            return new PdfPCell(new Phrase(value,arialBlack));
        }
        /// <summary>
        /// Builds a fresh Helvetica 8-point font on each call instead of using the shared Arial
        /// fonts.
        /// </summary>
        static PdfPCell addLabelB(string label)
        {
            iTextSharp.text.Font smaller = new Font(Font.FontFamily.HELVETICA, 8);
            return new PdfPCell(new Phrase(label, smaller)) { Border = Rectangle.NO_BORDER };
        }
        /// <summary>
        /// Any colour other than exactly "white" gets the teal fill; the match is case-sensitive,
        /// so "White" and null are both highlighted.
        /// </summary>
        static PdfPCell addValueB(string value,string color)
        {
            PdfPCell cell = new PdfPCell(new Phrase(value, arialBlack));
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell.FixedHeight = 17.5F;
            if (!"white".Equals(color))
            {
                cell.BackgroundColor = tealGreen;
            }
            return cell;
        }
        /// <summary>
        /// Column header cell with white text on the band purple, 19.5 points high and centred.
        /// </summary>
        static PdfPCell addLabelH(string label)
        {
            return new PdfPCell(new Phrase(label,arialWhite)) { FixedHeight = 19.5F, BackgroundColor = new BaseColor(102, 51, 153), HorizontalAlignment = Element.ALIGN_CENTER, VerticalAlignment = Element.ALIGN_MIDDLE };
        }
    }
}
