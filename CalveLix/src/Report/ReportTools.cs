/*
 * Supplies the report's pens, brushes and fonts through static factories, grouped by report area:
 * header, footer, front page and content. Every call returns a new object, so callers never share
 * one instance. The content fonts are the ones ProjectReport uses: 14-point bold underlined for
 * section headings, 14-point bold for the selected unit's name, 12-point bold for item names, and
 * 10-point regular for value rows.
 */
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using XFontStyle = PdfSharp.Drawing.XFontStyleEx;

namespace CalveLix.Report
{
    class ReportTools
    {
        /// <summary>
        /// Every font uses this face name; where it is not installed, the fallback font resolver
        /// that ProjectReport sets supplies a font.
        /// </summary>
        private const string facename = "Calibri";
        public static XPen GetLinePen()
        {
            // XColor's alpha runs from 0 to 1, so A = 1 is fully opaque.
            return new XPen(new XColor { R = 112, G = 112, B = 112, A = 1 }, 2.0);
        }
        public static XBrush GetTextBrush()
        {

            // The text colour for drawn text, a dark grey with a slight blue tint.
            return new XSolidBrush(new XColor { R = 64, G = 65, B = 72, A = 1 });
        }

        public class Header
        {
            public static XFont GetTextRegularFont()
            {
                return new XFont(facename, 12, XFontStyle.Regular);
            }
            public static XFont GetTextBoldFont()
            {
                return new XFont(facename, 12, XFontStyle.Bold);
            }

        }

        public class Footer
        {
            public static XFont GetTextFontBig()
            {
                return new XFont(facename, 8, XFontStyle.Regular);
            }


            public static XFont GetTextFontSmall()
            {
                return new XFont(facename, 6, XFontStyle.Regular);
            }
        }

        public class FrontPage
        {
            public static XFont GetHeaderFont()
            {
                return new XFont(facename, 30, XFontStyle.Bold);
            }
            public static XBrush GetTextBrush()
            {
                // White text, for drawing on a dark front-page background.
                return new XSolidBrush(new XColor { R = 255, G = 255, B = 255, A = 1 });
            }
        }

        public class Content
        {
            public static XFont GetHeaderFont()
            {
                // The two style flags combine, making section headings both bold and underlined.
                return new XFont(facename, 14, XFontStyle.Bold | XFontStyle.Underline);
            }
            public static XFont GetSelectedUnitFont()
            {
                return new XFont(facename, 14, XFontStyle.Bold);
            }
            public static XFont GetNameFont()
            {
                return new XFont(facename, 12, XFontStyle.Bold);
            }
            public static XFont GetDataFont()
            {
                return new XFont(facename, 10, XFontStyle.Regular);
            }

        }
    }
}
