// Stands in for DevExpress: DevExpress.Drawing (fonts, dash styles, margins, paper kinds) and
// DevExpress.Utils.PointFloat, as the report code sets them.
using System;

namespace DevExpress.Drawing
{
    [Flags]
    public enum DXFontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strikeout = 8
    }

    public enum DXGraphicsUnit
    {
        Point = 3
    }

    public enum DXDashStyle
    {
        Solid = 0,
        Dash = 1,
        Dot = 2,
        DashDot = 3,
        DashDotDot = 4
    }

    /// <summary>
    /// A platform font setting (such as GdiCharSet); nothing prints differently for it.
    /// </summary>
    public class DXFontAdditionalProperty
    {
        public DXFontAdditionalProperty(string name, object value)
        {
        }
    }

    /// <summary>
    /// A font description: family name, size in points and style. The designer code of older
    /// reports assigns System.Drawing fonts, hence the implicit conversion.
    /// </summary>
    public class DXFont
    {
        public DXFont(string familyName, float size)
            : this(familyName, size, DXFontStyle.Regular)
        {
        }

        public DXFont(string familyName, float size, DXFontStyle style)
            : this(familyName, size, style, DXGraphicsUnit.Point, null)
        {
        }

        public DXFont(string familyName, float size, DXFontStyle style, DXGraphicsUnit unit, DXFontAdditionalProperty[] additionalProperties)
        {
            Name = familyName;
            Size = size;
            Style = style;
        }

        public string Name { get; }

        public float Size { get; }

        public DXFontStyle Style { get; }

        public static implicit operator DXFont(System.Drawing.Font font)
        {
            return font == null ? null : new DXFont(font.Name, font.SizeInPoints, (DXFontStyle)(int)font.Style);
        }
    }

    /// <summary>
    /// Page margins in hundredths of an inch.
    /// </summary>
    public class DXMargins
    {
        public DXMargins(float left, float right, float top, float bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public float Left { get; set; }

        public float Right { get; set; }

        public float Top { get; set; }

        public float Bottom { get; set; }

        public static implicit operator DXMargins(System.Drawing.Printing.Margins margins)
        {
            return margins == null ? null : new DXMargins(margins.Left, margins.Right, margins.Top, margins.Bottom);
        }
    }
}

namespace DevExpress.Drawing.Printing
{
    public enum DXPaperKind
    {
        Custom = 0,
        Letter = 1,
        A4 = 9
    }
}

namespace DevExpress.Utils
{
    public struct PointFloat
    {
        public PointFloat(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }
}
