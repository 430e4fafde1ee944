/*
 * Builds a PDF project report from ProjectData and SelectedUnit with PDFsharp and saves it to
 * Output. Generate lays out the first page with a header, a footer, a two-column label/value area
 * and an image area, then draws the sections in a fixed order. Each section takes a top-left point
 * and returns the point where the next line starts. Before most blocks, an estimated block bottom
 * is checked against the text area; if it falls outside, CheckForPageBreak adds a page, swaps the
 * shared gfx and restarts at the area's top. Optional front and back PDF pages are inserted last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evaporators;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Snippets.Font;

namespace CalveLix.Report
{
    using AdditionalEquipment = Evaporators.AdditionalEquipment;
    using Equipment = Evaporators.Equipment;
   
    class ProjectReport
    {
        /// <summary>
        /// Source of the room, pool, equipment, moisture and evaporation values and of the document
        /// title and author; it must be set before Generate.
        /// </summary>
        public ProjectData ProjectData = null;
        /// <summary>
        /// Handed to the header; when null, the header band is 35 points tall instead of 70.
        /// </summary>
        public ProjectData.ProjectProperties ProjectInformation = null;
        /// <summary>
        /// Handed to the footer of every page.
        /// </summary>
        public Version Version = null;
        /// <summary>
        /// Supplies the product image, the selected-unit rows and the description; it must be set
        /// before Generate.
        /// </summary>
        public SelectedUnit Unit = null;
        /// <summary>
        /// Optional PDFs whose first page goes before or after the generated pages; a null path or
        /// a missing file is skipped, since File.Exists returns false for both.
        /// </summary>
        public String FrontPagePath;
        public String BackPagePath;
        /// <summary>
        /// Path the finished document is saved to.
        /// </summary>
        public String Output;
        /// <summary>
        /// Left 30, right 30, top 20 and bottom 20 points, set in the constructor.
        /// </summary>
        private Margin PageMargins;
        private PdfDocument document;
        private ReportDebugging reportDebug;

        /// <summary>
        /// Graphics of the page being drawn. GeneratePage and CheckForPageBreak replace it for each
        /// new page, so every drawing helper writes to the newest page.
        /// </summary>
        private XGraphics gfx;
        /// <summary>
        /// Both text columns of the first page. CheckForPageBreak tests block ends against it and
        /// starts new pages at its top-left, so later pages reuse the first page's layout.
        /// </summary>
        private XRect textValuelayoutRectangle;
        /// <summary>
        /// Area to the right of the text columns, reaching the right margin and ending 5 points
        /// above the footer; the product image goes here.
        /// </summary>
        private XRect imageLayoutRectangle;
        public ProjectReport()
        {
            // The flag is static, so constructing a report turns debug outlines off for all
            // ReportDebugging instances.
            ReportDebugging.showBorder = false;
            PageMargins = new Margin(30, 30, 20, 20);
            // PDFsharp finds no fonts by itself; the fallback resolver is set once, before the
            // first font is made.
            if (GlobalFontSettings.FallbackFontResolver == null)
            {
                GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();
            }
        }

        public void Generate()
        {
            // Each call starts a new document, so one instance can generate again after its fields
            // change.
            document = new PdfDocument();
            reportDebug = new ReportDebugging();

            document.Info.Title = ProjectData.Properties.Name + " - " + ProjectData.Properties.Company;
            document.Info.Author = ProjectData.Properties.Auther;

            // Generated pages come first. Index 0 then puts the front page before them, and
            // PageCount puts the back page after them.
            GeneratePage();

            if (File.Exists(FrontPagePath))
            {
                InsertPage(FrontPagePath, 0);
            }
            if (File.Exists(BackPagePath))
            {
                InsertPage(BackPagePath, document.PageCount);
            }

            document.Save(Output);
        }

        /// <summary>
        /// Import mode is what PDFsharp needs for copying pages into another document. Only the
        /// file's first page is inserted at the given index.
        /// </summary>
        private void InsertPage(string filepath, int index)
        {
            Console.WriteLine("Page: " + filepath);
            PdfDocument inputDocument = PdfReader.Open(filepath, PdfDocumentOpenMode.Import);
            document.InsertPage(index, inputDocument.Pages[0]);
        }

        private XRect GenerateHeader(PdfPage page)
        {
            Header header = new Header();
            header.Data = ProjectInformation;
            // Example: with ProjectInformation set, the band spans y 20 to 90 below the top
            // margin; without it, y 20 to 55.
            double height = 70;
            if (ProjectInformation == null)
            {
                height = 35;
            }
            // The header reaches from the left margin to the right margin. The returned rectangle
            // lets the content start below it.
            XRect headerRect = new XRect(new XPoint(PageMargins.Left, PageMargins.Top), new XPoint(page.Width - PageMargins.Right, PageMargins.Top+height));
            header.Render(gfx, headerRect);
            return headerRect;
        }
        private XRect GenerateFooter(PdfPage page)
        {
            Footer footer = new Footer();
            footer.Version = Version;
            double height = 20;
            // A 20-point band ending at the bottom margin; on a page 842 points high it spans y
            // 802 to 822.
            XRect rect = new XRect(new XPoint(PageMargins.Left, page.Height- PageMargins.Bottom - height), new XPoint(page.Width - PageMargins.Right, page.Height- PageMargins.Bottom));
            // Right after AddPage, PageCount equals the position of this page among the pages in
            // the document so far.
            footer.Render(gfx, rect, document.PageCount);
            return rect;
        }
        
        private PdfPage GeneratePage()
        {
            // Only the first page is laid out here; later pages reuse the rectangles computed
            // below.
            PdfPage page = document.AddPage();

            gfx = XGraphics.FromPdfPage(page);

            XRect headerRect = GenerateHeader(page);
            XRect footerRect = GenerateFooter(page);
            
            // The label column runs from the left margin to 40% of the page width, from 5 points
            // below the header to 5 points above the footer. On a 595-point-wide page it spans x
            // 30 to 238, and its width of 208 becomes the tab stop for values.
            XRect pillRect = new XRect(new XPoint(PageMargins.Left, headerRect.Bottom + 5), new XPoint(page.Width * 0.4, footerRect.Top-5));
            // The value column takes the next 20% of the page width, x 238 to 357 on a 595-point
            // page.
            XRect valuePillRect = new XRect(pillRect.TopRight, new XPoint(pillRect.Right + page.Width*0.2, footerRect.Top-5 ));
           
            
            // The text area covers both columns and bounds every page-break check.
            textValuelayoutRectangle = new XRect(pillRect.TopLeft, valuePillRect.BottomRight);
            imageLayoutRectangle = new XRect(new XPoint(textValuelayoutRectangle.TopRight.X+5, textValuelayoutRectangle.TopRight.Y), new XPoint( page.Width - PageMargins.Right, footerRect.Top-5 ));

            InsertProductImage();
            // The first rectangle spans from the header's bottom-left to the footer's top-right,
            // between the side margins; only its width is used, for the description.
            GenerateProjectData(new XRect(headerRect.BottomLeft, footerRect.TopRight), pillRect, valuePillRect);


            return page;
        }

        /// <summary>
        /// Only the end point is tested. If the estimated bottom of the next block lies outside the
        /// text area, a page with header and footer is added, gfx switches to it, and drawing
        /// resumes at the text area's top-left; otherwise start comes back unchanged.
        /// </summary>
        private XPoint CheckForPageBreak(XPoint start, XPoint end)
        {
            if (!textValuelayoutRectangle.Contains(end))
            {
                PdfPage page = document.AddPage();

                gfx = XGraphics.FromPdfPage(page);

                // Drawing these bands is what matters here; the first page's text area is reused
                // instead of their rectangles.
                XRect headerRect = GenerateHeader(page);
                XRect footerRect = GenerateFooter(page);

                return textValuelayoutRectangle.TopLeft;
            }
            return start;
        }

        private void InsertProductImage()
        {
            // Nothing is drawn when the image file does not exist.
            if (File.Exists(Unit.ImagePath))
            {
                reportDebug.Highlight(gfx, imageLayoutRectangle);
                using (XImage image = XImage.FromFile(Unit.ImagePath))
                {
                    // The image is scaled to the area's width with its aspect ratio kept: a
                    // 400x300 pixel image in a 200-point-wide area gets a height of 200/400*300 =
                    // 150. The height follows from the width alone.
                    double height = (imageLayoutRectangle.Width / image.PixelWidth) * image.PixelHeight;
                    gfx.DrawImage(image, imageLayoutRectangle.Left, imageLayoutRectangle.Top + 10, imageLayoutRectangle.Width, height);
                }
            }
        }

        private void GenerateProjectData(XRect layoutRectangle, XRect textLayoutRectangle, XRect valueLayoutRectangle)
        {
            reportDebug.Highlight(gfx, textLayoutRectangle);
            reportDebug.Highlight(gfx, valueLayoutRectangle);
            reportDebug.Highlight(gfx, layoutRectangle);

            // Each section's returned point feeds the next, so a section starts below the previous
            // one or on a page opened by an earlier break.
            var start = textLayoutRectangle.TopLeft;
            start = GenerateRoomData(start, textLayoutRectangle.Width);
            start = GeneratePools(start, textLayoutRectangle.Width);
            start = GenerateAdditionalEquipment(start, textLayoutRectangle.Width);
            start = GenerateJacuzzis(start, textLayoutRectangle.Width);
            start = GenerateSlides(start, textLayoutRectangle.Width);
            start = GenerateAbsWaterConstants(start, textLayoutRectangle.Width);
            start = GenerateResults(start, textLayoutRectangle.Width);

            start = GenerateSelectedUnit(start, textLayoutRectangle.Width);
            // Only the description gets the full width between the margins; the other sections use
            // the label column's width as the value tab stop.
            start = GenerateDescription(start, layoutRectangle.Width);
        }


        /// <summary>
        /// Estimates the bottom of a block as 2 points, plus one heading line, plus numberOfTexts
        /// text lines, each line taken as the height of "A" in its font. Fractional counts such as
        /// 5.5 reserve part of a line. Example: starting at y 100, with a 17-point heading line,
        /// 12-point text lines and 3 texts, the end is y 155.
        /// </summary>
        private XPoint GetEndOfBlock(XPoint start, XFont heading, XFont text, double numberOfTexts)
        {
            XPoint end = new XPoint(start.X, start.Y);
            end.Offset(0, 2);
            XSize size = gfx.MeasureString("A", heading);
            end.Offset(0, size.Height);
            size = gfx.MeasureString("A", text);
            end.Offset(0, numberOfTexts * size.Height);
            return end;
        }

        private XPoint AddSpaceBeforeHeading(XPoint start)
        {
            // XPoint is a struct, so Offset changes only this copy; callers must use the returned
            // point.
            start.Offset(0, 10);
            return start;
        }

        private  XPoint GenerateRoomData(XPoint start, double tabstop)
        {
            // No page-break check comes before this block; GenerateProjectData draws it first, at
            // the top of the text area.
            start = AddSpaceBeforeHeading(start);
            start = GenerateTextAndReturnNextLine("Room data", ReportTools.Content.GetHeaderFont(), gfx, start);
            start = GenerateValuePairAndReturnNextLine("Temperature air", ProjectData.PoolHall.GetTemperature().GetCelcius().ToString(), "°C", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
            start = GenerateValuePairAndReturnNextLine("Humidity air", ProjectData.PoolHall.GetHymidity().ToString(), "% RH", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
            start = GenerateValuePairAndReturnNextLine("Air volume pool hall", ProjectData.PoolHall.GetVolume().ToString(), "m³", ReportTools.Content.GetDataFont(), gfx, start, tabstop);

            return start;
        }

        private XPoint GeneratePools(XPoint start, double tabstop)
        {
            start = AddSpaceBeforeHeading(start);
            // The heading check reserves the heading plus 6 data-font lines; each pool then
            // reserves its name plus 5 lines, one for each value row below.
            XPoint end = GetEndOfBlock(start, ReportTools.Content.GetHeaderFont(), ReportTools.Content.GetDataFont(), 6);
            start = CheckForPageBreak(start, end);

            start = GenerateTextAndReturnNextLine("Pool data", ReportTools.Content.GetHeaderFont(), gfx, start);
            foreach (Pool v in ProjectData.Pools)
            {
                end = GetEndOfBlock(start, ReportTools.Content.GetNameFont(), ReportTools.Content.GetDataFont(), 5);
                start = CheckForPageBreak(start, end);

                // GetEndOfBlock already counts these 2 points in its estimate.
                start.Offset(0, 2);
                start = GenerateTextAndReturnNextLine(v.GetName(), ReportTools.Content.GetNameFont(), gfx, start);
                start = GenerateValuePairAndReturnNextLine("Water temperature", v.GetWaterTemperature().GetCelcius().ToString(), "°C", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                start = GenerateValuePairAndReturnNextLine("Size", v.GetSize().ToString(), "m²", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                // The pool's type and cover setting are turned into display text through the
                // static Pool lookups.
                start = GenerateValuePairAndReturnNextLine("Pool type", Pool.TypeName[v.GetPoolType()], "", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                start = GenerateValuePairAndReturnNextLine("Water transfer coeffient", v.GetWaterTransferCoeffient().ToString(), "m/h", ReportTools.Content.GetDataFont(), gfx, start, tabstop);

                start = GenerateValuePairAndReturnNextLine("Covered when not used", Pool.CoveredWhenUnoccupied[v.GetCoveredWhenUnoccupied()], "", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
            }

            return start;
        }

        private XPoint GenerateAdditionalEquipment(XPoint start, double tabstop)
        {
            // No heading is drawn. Groups with occupied evaporation of zero or below are skipped
            // entirely.
            foreach (AdditionalEquipment v in ProjectData.AdditionalEquipments)
            {
                if (v.GetOccupiedEvaporation() > 0)
                {
                    // The count must use the same filters as the drawing loops below. It starts at
                    // 1 for the running-time row; for example, 2 installed constant items plus 1
                    // multiplier above zero give 4.
                    int linecount = 1;
                    foreach (Equipment.ConstantEquipment ce in v.ConstantEquipmentList)
                    {
                        if (ce.GetInstalled())
                        {
                            linecount++;
                        }
                    }
                    foreach (Equipment.MultiplierEquipment me in v.MultiplierEquipmentList)
                    {
                        if (me.GetValue() > 0)
                        {
                            linecount++;
                        }
                    }


                    // Unlike in the pool loop, the 2-point gap comes before the estimate here.
                    start.Offset(0, 2);
                    XPoint end = GetEndOfBlock(start, ReportTools.Content.GetNameFont(), ReportTools.Content.GetDataFont(), linecount);
                    start = CheckForPageBreak(start, end);

                    start = GenerateTextAndReturnNextLine(v.GetName(), ReportTools.Content.GetNameFont(), gfx, start);
                    foreach (Equipment.ConstantEquipment ce in v.ConstantEquipmentList)
                    {
                        if (ce.GetInstalled())
                        {
                            // Installed constant items show "Yes"; uninstalled ones are left out.
                            start = GenerateValuePairAndReturnNextLine(ce.GetName(), "Yes", "", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                        }
                    }
                    foreach (Equipment.MultiplierEquipment me in v.MultiplierEquipmentList)
                    {
                        if (me.GetValue() > 0)
                        {
                            start = GenerateValuePairAndReturnNextLine(me.GetName(), me.GetValue().ToString(), me.GetUnit(), ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                        }
                    }
                    start = GenerateValuePairAndReturnNextLine("Equipment running time", v.GetRunningTime().ToString(), "min/h", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                }

            }

            return start;
        }
        
        private XPoint GenerateJacuzzis(XPoint start, double tabstop)
        {

            // Neither heading nor page check is drawn without any jacuzzi. The heading check
            // reserves 5.5 lines, and each jacuzzi reserves its name plus 4 rows.
            if (ProjectData.Jacuzzis.Count > 0)
            {
                start = AddSpaceBeforeHeading(start);
                XPoint end = GetEndOfBlock(start, ReportTools.Content.GetHeaderFont(), ReportTools.Content.GetDataFont(), 5.5);
                start = CheckForPageBreak(start, end);

                start = GenerateTextAndReturnNextLine("Jazzuci data", ReportTools.Content.GetHeaderFont(), gfx, start);
                foreach (Jacuzzi v in ProjectData.Jacuzzis)
                {
                    end = GetEndOfBlock(start, ReportTools.Content.GetNameFont(), ReportTools.Content.GetDataFont(), 4);
                    start = CheckForPageBreak(start, end);

                    start.Offset(0, 2);
                    start = GenerateTextAndReturnNextLine(v.GetName(), ReportTools.Content.GetNameFont(), gfx, start);
                    start = GenerateValuePairAndReturnNextLine("Water temperature", v.GetWaterTemperature().GetCelcius().ToString(), "°C", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                    start = GenerateValuePairAndReturnNextLine("Size", v.GetSize().ToString(), "m²", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                    start = GenerateValuePairAndReturnNextLine("Running time", v.GetRunningTime().ToString(), "min/h", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                    start = GenerateValuePairAndReturnNextLine("Covered when not used", Jacuzzi.CoveredWhenUnoccupied[v.GetCoveredWhenUnoccupied()], "", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                }
            }
            return start;
        }
        
        private XPoint GenerateSlides(XPoint start, double tabstop)
        {

            // Same pattern as the jacuzzis: 3.5 lines with the heading, a name plus 2 rows per
            // slide, and nothing when the list is empty.
            if (ProjectData.Slides.Count > 0)
            {
                start = AddSpaceBeforeHeading(start);
                XPoint end = GetEndOfBlock(start, ReportTools.Content.GetHeaderFont(), ReportTools.Content.GetDataFont(), 3.5);
                start = CheckForPageBreak(start, end);

                start = GenerateTextAndReturnNextLine("Slide and collection pool", ReportTools.Content.GetHeaderFont(), gfx, start);
                foreach (Slide v in ProjectData.Slides)
                {
                    end = GetEndOfBlock(start, ReportTools.Content.GetNameFont(), ReportTools.Content.GetDataFont(), 2);
                    start = CheckForPageBreak(start, end);

                    start.Offset(0, 2);
                    start = GenerateTextAndReturnNextLine(v.GetName(), ReportTools.Content.GetNameFont(), gfx, start);
                    start = GenerateValuePairAndReturnNextLine("Water temperature", v.GetWaterTemperature().GetCelcius().ToString(), "°C", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                    start = GenerateValuePairAndReturnNextLine("Size", v.GetSize().ToString(), "m²", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                    
                }
            }
            return start;
        }
        
        private XPoint GenerateAbsWaterConstants(XPoint start, double tabstop)
        {
            // Always drawn; the heading plus 2.5 lines are reserved for the two rows.
            start = AddSpaceBeforeHeading(start);
            XPoint end = GetEndOfBlock(start, ReportTools.Content.GetHeaderFont(), ReportTools.Content.GetDataFont(), 2.5);
            start = CheckForPageBreak(start, end);
            
            start = GenerateTextAndReturnNextLine("Absolute water content", ReportTools.Content.GetHeaderFont(), gfx, start);
            start.Offset(0, 2);
            // N2 prints two decimals with the current culture's separators, so 9.5 prints as 9.50.
            start = GenerateValuePairAndReturnNextLine("Pool hall (calculated, all pools)", ProjectData.PoolHall.GetMoistureContent().ToString("N2"), "g/kg", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
            start = GenerateValuePairAndReturnNextLine("Average outside summertime", ProjectData.Outside.GetMoistureContent().ToString("N2"), "g/kg", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
            return start;
        }
        
        private XPoint GenerateResults(XPoint start, double tabstop)
        {

            // Evaporators with occupied evaporation above zero are counted, so that each list can
            // reserve its rows plus the title and total. For example, 2 of 3 evaporators above
            // zero reserve 4 lines.
            int linecount = 0;
            foreach (IEvaporation v in ProjectData.getEvaporators())
            {
                if (v.GetOccupiedEvaporation() > 0)
                {
                    linecount++;
                }
            }


            start = AddSpaceBeforeHeading(start);
            XPoint end = GetEndOfBlock(start, ReportTools.Content.GetHeaderFont(), ReportTools.Content.GetDataFont(), linecount+2);
            start = CheckForPageBreak(start, end);

            start = GenerateTextAndReturnNextLine("Result", ReportTools.Content.GetHeaderFont(), gfx, start);
           start.Offset(0, 2);

            start = GenerateTextAndReturnNextLine("Water evaporation occupied", ReportTools.Content.GetNameFont(), gfx, start);
            foreach (IEvaporation v in ProjectData.getEvaporators())
            {
                if (v.GetOccupiedEvaporation() > 0)
                {
                    start = GenerateValuePairAndReturnNextLine(v.GetName(), v.GetOccupiedEvaporation().ToString("N2"), "l/h", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                }
            }
           start = GenerateValuePairAndReturnNextLine("Total", ProjectData.GetOccupiedEvaporation().ToString("N2"), "l/h", ReportTools.Content.GetDataFont(), gfx, start, tabstop);

            start.Offset(0, 2);
            // The unoccupied list is checked on its own, so it can start on a new page apart from
            // the occupied list.
            end = GetEndOfBlock(start, ReportTools.Content.GetNameFont(), ReportTools.Content.GetDataFont(), linecount + 2);
            start = CheckForPageBreak(start, end);

            start = GenerateTextAndReturnNextLine("Water evaporation unoccupied", ReportTools.Content.GetNameFont(), gfx, start);
            foreach (IEvaporation v in ProjectData.getEvaporators())
            {
                // Rows are chosen by occupied evaporation here too, so both lists name the same
                // evaporators.
                if (v.GetOccupiedEvaporation() > 0)
                {
                    start = GenerateValuePairAndReturnNextLine(v.GetName(), v.GetUnOccupiedEvaporation().ToString("N2"), "l/h", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
                }
            }
            start = GenerateValuePairAndReturnNextLine("Total", ProjectData.GetUnOccupiedEvaporation().ToString("N2"), "l/h", ReportTools.Content.GetDataFont(), gfx, start, tabstop);
            return start;
        }

        private XPoint GenerateSelectedUnit(XPoint start, double tabstop)
        {
            start = AddSpaceBeforeHeading(start);

            // One heading line, one line per property and half a line extra are reserved.
            XPoint end = GetEndOfBlock(start, ReportTools.Content.GetHeaderFont(), ReportTools.Content.GetDataFont(), Unit.Properties.Count+0.5);
            start = CheckForPageBreak(start, end);

            // The label is drawn in the heading font and the unit name in the selected-unit font
            // at the tab stop. The empty unit uses the name font, whose height sets the advance to
            // the next line.
            start = GenerateValuePairAndReturnNextLine("Selected unit", ReportTools.Content.GetHeaderFont(), Unit.Name, ReportTools.Content.GetSelectedUnitFont(), "", ReportTools.Content.GetNameFont(), gfx, start, tabstop);
            
            start.Offset(0, 2);
            foreach (SelectedUnitProperties v in Unit.Properties)
            {
                start = GenerateValuePairAndReturnNextLine(v.Description, v.Value, v.Unit, ReportTools.Content.GetDataFont(), gfx, start, tabstop);
            }
            
            return start;
        }



        /// <summary>
        /// Simulates greedy word wrapping to count lines: each line break starts a new paragraph,
        /// as in XTextFormatter, and its words are split on single spaces and added to the current
        /// line while the measured width fits maxWidth. Each paragraph takes at least 1 line.
        /// </summary>
        private int GetSplittedLineCount(XGraphics gfx, string content, XFont font, double maxWidth)
        {
            // listFor wraps one string as a list. whenNullOrEmpty turns an empty word, which two
            // spaces in a row produce, into a single space for measuring and joining.
            Func<string, IList<string>> listFor = (val => new List<string> { val });
            Func<string, bool> IsNullOrEmpty = (str => String.IsNullOrEmpty(str));
            Func<string, string> whenNullOrEmpty = (str => IsNullOrEmpty(str) ? " " : str);
            // canFitText measures the current line plus a space and the next word against
            // maxWidth; for an empty current line, only the word is measured.
            Func<string, string, bool> canFitText =
                ((t1, t2) =>
                    gfx.MeasureString(
                        ((IsNullOrEmpty(t1) ? "" : t1 + " ") + whenNullOrEmpty(t2)),
                        font).Width <= maxWidth);
            // appendtoLast returns a new list whose last line has the word appended; the earlier
            // lines are copied unchanged.
            Func<IList<string>, string, IList<string>> appendtoLast =
                ((list, val) =>
                    list.Take(list.Count - 1)
                        .Concat(
                            listFor(
                                (IsNullOrEmpty(list.Last()) ? "" : list.Last() + " ") + whenNullOrEmpty(val)))
                        .ToList());


            // "\r\n" is listed first, so a Windows line break counts once instead of as two breaks
            // with an empty paragraph between. Each paragraph is folded word by word from one
            // empty line, and the line counts are summed. Example: if "aa bb" fits but "aa bb cc"
            // does not, "aa bb cc" gives lines "aa bb" and "cc", a count of 2; an empty paragraph
            // counts 1.
            return content.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None).Sum(paragraph =>
                paragraph.Split(' ')
                    .Aggregate(
                        listFor(""),
                    (IList<string> lfeed, string next) =>
                    {
                        // A word that doesn't fit starts a new line, even when the word alone is
                        // wider than maxWidth.
                        if (!canFitText(lfeed.Last(), next))
                        {
                            return lfeed.Concat(listFor(next)).ToList();
                        }
                        else
                            return appendtoLast(lfeed, next);

                    },
                    list => list.Count()));
        }


        private XPoint GenerateDescription(XPoint start, double width)
        {
            // Nothing is drawn for a null description, while an empty one is still laid out.
            if (Unit.Description!=null)
            {
                start = AddSpaceBeforeHeading(start);

                // Lines are counted at the same width as the rectangle the text is drawn in.
                var lines = GetSplittedLineCount(gfx, Unit.Description, ReportTools.Content.GetDataFont(), width);

                XPoint end = new XPoint(start.X, start.Y);
                end.Offset(0, 2);
                var size = gfx.MeasureString("A", ReportTools.Content.GetDataFont());
                // Example: 3 lines of 12-point height reserve 2 + 36 points.
                end.Offset(0, lines * size.Height);
                start = CheckForPageBreak(start, end);
                // XTextFormatter wraps the text inside the rectangle; it handles top-left
                // alignment, which Near for both axes gives.
                XTextFormatter tf = new XTextFormatter(gfx);
                XStringFormat format = new XStringFormat();
                format.LineAlignment = XLineAlignment.Near;
                format.Alignment = XStringAlignment.Near;
                tf.DrawString(Unit.Description, ReportTools.Content.GetDataFont(), ReportTools.GetTextBrush(), new XRect(start, new XPoint(start.X + width, start.Y + lines*size.Height)), format);
            }
            // Returns the description's top-left, not a point below it.
            return start;
        }

        private XPoint GenerateValuePairAndReturnNextLine(string text, string value, string unit, XFont font, XGraphics gfx, XPoint start, double textWidth)
        {
            // One font is used for label, value and unit.
            return GenerateValuePairAndReturnNextLine(text, font, value, font, unit, font, gfx, start, textWidth);
        }

        private XPoint GenerateValuePairAndReturnNextLine(string text, XFont textFont, string value, XFont valueFont, string unit, XFont unitFont, XGraphics gfx, XPoint start, double textWidth)
        {
            // The label goes at start, the value at start.X + textWidth, and the unit 2 points
            // after the value's measured width. Example: a tab stop of 208 from x 30 puts the
            // value at 238, and a 20-point-wide value puts the unit at 260.
            XSize size = GenerateTextAndReturnSize(text, textFont, gfx, start);
            XPoint nextPoint = new XPoint(start.X + textWidth, start.Y);
            size = GenerateTextAndReturnSize(value, valueFont, gfx, nextPoint);
            XPoint unitPoint = new XPoint(nextPoint.X + size.Width+2, nextPoint.Y);
            size = GenerateTextAndReturnSize(unit, unitFont, gfx, unitPoint ); 
            // The next line advances by the line height of the unit font, also for an empty unit,
            // so a unit font taller than the label font makes the spacing larger.
            return new XPoint(start.X, start.Y + unitFont.GetHeight());
        }

        private XSize GenerateTextAndReturnSize(string text, XFont textFont, XGraphics gfx, XPoint start)
        {
            // TopLeft anchors the text's top edge at start, so start.Y is the top of the line, not
            // its baseline.
            gfx.DrawString(text, textFont, ReportTools.GetTextBrush(), start, XStringFormats.TopLeft);
            return gfx.MeasureString(text, textFont);
        }
        private XPoint GenerateTextAndReturnNextLine(string text, XFont textFont, XGraphics gfx, XPoint start)
        {
            gfx.DrawString(text, textFont, ReportTools.GetTextBrush(), start, XStringFormats.TopLeft);
            XSize size = gfx.MeasureString(text, textFont);
            // Advances by the measured height of the text; headings and item names move down this
            // way.
            return new XPoint(start.X, start.Y + size.Height);
        }

    }
}
