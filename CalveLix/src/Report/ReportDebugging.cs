/*
 * Draws a red outline around layout rectangles while the static showBorder flag is on, making
 * ProjectReport's layout areas visible.
 */
using System.Windows;
using System.Windows.Controls;
using PdfSharp.Drawing;


namespace CalveLix.Report
{
    class ReportDebugging
    {
        public static bool showBorder = false;
        public void Highlight(XGraphics gfx, XRect rectangle)
        {
            if (showBorder)
            {
                // The outline sits 1 point outside the area. Because XRect is a struct, the
                // caller's rectangle is unaffected.
                rectangle.Inflate(1, 1);
                gfx.DrawRectangle(new XPen(XColors.Red, 1), XBrushes.Transparent , rectangle);
                rectangle.Inflate(-1, -1);
            }
        }

    }
}
