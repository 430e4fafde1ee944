/*
 * Draws a page header. An optional symbol image goes at the top left and a logo at the top right,
 * each drawn only if its file exists. Project details fill the lower part, and a line closes the
 * bottom. Labels and values are drawn as pairs. The overloads that take a maximum length first
 * shorten the value with an ellipsis, then pass it to the plain pair drawer.
 */
using System;
using System.Collections.Generic;
using PdfSharp.Drawing;
using System.IO;

namespace CalveLix.Report
{
    class Header
    {
        /// <summary>
        /// When null, Render still draws the images and the bottom line, but no project text.
        /// </summary>
        public ProjectData.ProjectProperties Data;

        public void Render(XGraphics gfx, XRect layoutRectangle)
        {
            ReportDebugging debugging = new ReportDebugging();
            debugging.Highlight(gfx, layoutRectangle);

            if (File.Exists(@"images/foursymbols_transparent.png"))
            {
                var width = 100;
                XRect symbolRectangle = new XRect(new XPoint(layoutRectangle.TopLeft.X, layoutRectangle.Top), new XPoint(layoutRectangle.TopLeft.X + width, layoutRectangle.Bottom));
                using (XImage image = XImage.FromFile(@"images/foursymbols_transparent.png"))
                {
                    // Keeps the image's aspect ratio at the fixed width: a 400 by 200 pixel image
                    // drawn 100 wide is 50 tall.
                    double actualHeight = symbolRectangle.Width / image.PixelWidth * image.PixelHeight;
                    gfx.DrawImage(image, symbolRectangle.TopLeft.X, symbolRectangle.TopLeft.Y, width, actualHeight);
                }
            }

            if (File.Exists(@"images/zalbelixgroup.png"))
            {
                var width = 180;
                XRect logoRectangle = new XRect(new XPoint(layoutRectangle.TopRight.X - width, layoutRectangle.Top), new XPoint(layoutRectangle.TopRight.X, layoutRectangle.Bottom));
                using (XImage image = XImage.FromFile(@"images/zalbelixgroup.png"))
                {
                    double actualHeight = logoRectangle.Width / image.PixelWidth * image.PixelHeight;
                    gfx.DrawImage(image, logoRectangle.TopRight.X - width, logoRectangle.TopRight.Y, width, actualHeight);
                }
            }

            // The details take the lower 60 percent of the header. Inflate(0, -5) then shrinks it
            // by 5 at the top and bottom, so a header from y 0 to 100 gives details from 45 to 95.
            XPoint startPoint = new XPoint(layoutRectangle.Left, layoutRectangle.Top + layoutRectangle.Height * 0.4);
            XRect infoRectangle = new XRect(startPoint, new XPoint(layoutRectangle.Right, layoutRectangle.BottomRight.Y));
            infoRectangle.Inflate(0, -5);
            debugging.Highlight(gfx, infoRectangle);

            // Both points lie on the vertical centre line, which splits the details into a left
            // and a right column.
            XPoint leftSide = new XPoint(infoRectangle.Center.X, infoRectangle.Top);
            XPoint rightSide = new XPoint(infoRectangle.Center.X, infoRectangle.Bottom);

            if (Data != null)
            {
                // Top row: the project name is capped at the left column's width, the version
                // starts at the centre with no cap, and the date is right-aligned to the right
                // edge.
                InsertTextPair("Project name:", ReportTools.Header.GetTextBoldFont(), Data.Name ?? "", ReportTools.Header.GetTextRegularFont(), gfx, infoRectangle.TopLeft, XStringFormats.TopLeft, leftSide.X - infoRectangle.TopLeft.X);

                InsertTextPair("Version:", ReportTools.Header.GetTextBoldFont(), Data.Version ?? "", ReportTools.Header.GetTextRegularFont(), gfx, leftSide, XStringFormats.TopLeft);
                InsertTextPairReversed("Date:", ReportTools.Header.GetTextBoldFont(), Data.Date ?? "", ReportTools.Header.GetTextRegularFont(), gfx, infoRectangle.TopRight, XStringFormats.TopRight);

                // Bottom row, aligned to the bottom edge: the author is capped at the left
                // column's width, and the company at the width from the centre to the right edge.
                InsertTextPair("Calculations made by:", ReportTools.Header.GetTextBoldFont(), Data.Auther ?? "", ReportTools.Header.GetTextRegularFont(), gfx, infoRectangle.BottomLeft, XStringFormats.BottomLeft, rightSide.X - infoRectangle.TopLeft.X);
                InsertTextPair("Company:", ReportTools.Header.GetTextBoldFont(), Data.Company ?? "", ReportTools.Header.GetTextRegularFont(), gfx, rightSide, XStringFormats.BottomLeft, infoRectangle.Right - rightSide.X);
            }

            gfx.DrawLine(ReportTools.GetLinePen(), layoutRectangle.BottomLeft, layoutRectangle.BottomRight);
        }

        /// <summary>
        /// Draws the label at the given point, then the value 5 units past the label's measured
        /// width, with the same format for both.
        /// </summary>
        private void InsertTextPair(string description, XFont descriptionFont, string value, XFont valueFont, XGraphics gfx, XPoint startLocation, XStringFormat format)
        {
            gfx.DrawString(description, descriptionFont, ReportTools.GetTextBrush(), startLocation, format);
            XSize descriptionSize = gfx.MeasureString(description, descriptionFont);

            XPoint valueStartPoint = new XPoint(startLocation.X + descriptionSize.Width + 5, startLocation.Y);

            gfx.DrawString(value, valueFont, ReportTools.GetTextBrush(), valueStartPoint, format);

        }

        private void InsertTextPair(string description, XFont descriptionFont, string value, XFont valueFont, XGraphics gfx, XPoint startLocation, XStringFormat format, double maxLenght)
        {
            XSize descriptionSize = gfx.MeasureString(description, descriptionFont);
            var length = descriptionSize.Width + 5;
            // The cap then applies to the value alone, after the label width and the 5 unit gap
            // are taken away.
            maxLenght -= length;

            XSize valueSize = gfx.MeasureString(value, valueFont);
            if (valueSize.Width > maxLenght)
            {
                Console.WriteLine("'" + value + "' is to long");
                // The ellipsis is added first, and each pass removes the character just before it.
                // "Abcdef" becomes "Abcdef...", then "Abcde...", and is remeasured after each
                // removal until it fits.
                value +="...";
                while (valueSize.Width > maxLenght)
                {
                    value = value.Remove(value.Length - 4, 1);
                    valueSize = gfx.MeasureString(value, valueFont);
                }

                Console.WriteLine("Reduced to: " + value);
            }

            InsertTextPair(description, descriptionFont, value, valueFont, gfx, startLocation, format);
        }

        private void InsertTextPairReversed(string description, XFont descriptionFont, string value, XFont valueFont, XGraphics gfx, XPoint startLocation, XStringFormat format)
        {
            // Right-aligned counterpart of the plain pair: the value ends at the given point, and
            // the label ends 5 units left of the value's measured width.
            gfx.DrawString(value, valueFont, ReportTools.GetTextBrush(), startLocation, format);
            XSize valueSize = gfx.MeasureString(value, valueFont);

            XPoint valueStartPoint = new XPoint(startLocation.X - valueSize.Width - 5, startLocation.Y);

            gfx.DrawString(description, descriptionFont, ReportTools.GetTextBrush(), valueStartPoint, format);

        }
    }
}
