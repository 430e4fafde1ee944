/*
 * Draws a page footer into a given rectangle. A separating line runs along its top edge. Three
 * labels sit in a row just below it, at the left, centre and right, with the page number on the
 * right. A smaller note sits at the bottom left.
 */
using System;
using PdfSharp.Drawing;

namespace CalveLix.Report
{
    class Footer
    {
        public Version Version;

        public void Render(XGraphics gfx, XRect layoutRectangle, int pageNumber)
        {
            ReportDebugging debugging = new ReportDebugging();
            debugging.Highlight(gfx, layoutRectangle);

            XPoint spliterStart = layoutRectangle.TopLeft;
            XPoint spliterEnd = layoutRectangle.TopRight;

            gfx.DrawLine(ReportTools.GetLinePen(), spliterStart, spliterEnd);

            // Moving the top down by 5 and cutting the height by 5 keeps the bottom edge in place.
            // A layout from y 800 to 830 gives a text area from 805 to 830, which clears the
            // splitter line and puts the small note on the shared bottom edge.
            XRect footerRectangle = new XRect(layoutRectangle.TopLeft, layoutRectangle.BottomRight);
            footerRectangle.Offset(0, 5);
            footerRectangle.Height -= 5;

            debugging.Highlight(gfx, footerRectangle);

            string versionString = "Zalbelix CalveLix version " + Version.ToString();
            gfx.DrawString(versionString, ReportTools.Footer.GetTextFontBig(), ReportTools.GetTextBrush(), footerRectangle.TopLeft, XStringFormats.TopLeft);

            XPoint centerPoint = new XPoint(footerRectangle.Center.X, footerRectangle.Top);
            gfx.DrawString("www.zalbelix.example", ReportTools.Footer.GetTextFontBig(), ReportTools.GetTextBrush(), centerPoint, XStringFormats.TopCenter);

            string pageNumberString = "Page " + pageNumber.ToString();
            gfx.DrawString(pageNumberString, ReportTools.Footer.GetTextFontBig(), ReportTools.GetTextBrush(), footerRectangle.TopRight, XStringFormats.TopRight);

            string normString = "Based on VDI 2089 B1-2010";
            gfx.DrawString(normString, ReportTools.Footer.GetTextFontSmall(), ReportTools.GetTextBrush(), footerRectangle.BottomLeft, XStringFormats.BottomLeft);
        }
    }
}
