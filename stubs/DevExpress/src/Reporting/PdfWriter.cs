// Stands in for DevExpress: the PDF export of XtraReports, as a minimal hand-written PDF 1.4
// writer: one page per document page, each printed line as text in the standard Helvetica font
// (WinAnsi encoding), nothing else.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    internal static class PdfWriter
    {
        /// <summary>
        /// Every line is set in Helvetica at this one size, and characters outside WinAnsi print as
        /// '?'. DevExpress's PDF export draws each control in its own font and embeds fonts, so
        /// that text survives there.
        /// </summary>
        private const float FontSize = 7f;

        /// <summary>
        /// Points per hundredth of an inch.
        /// </summary>
        private const float Scale = 0.72f;

        internal static void Write(Stream output, IList<Page> pages, float pageWidth, float pageHeight, float leftMargin)
        {
            var objects = new List<byte[]>();
            var kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
            {
                kids.Append(4 + 2 * i).Append(" 0 R ");
            }

            objects.Add(Ascii("<< /Type /Catalog /Pages 2 0 R >>"));
            objects.Add(Ascii("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>"));
            objects.Add(Ascii("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"));

            string width = Number(pageWidth * Scale);
            string height = Number(pageHeight * Scale);
            for (int i = 0; i < pages.Count; i++)
            {
                objects.Add(Ascii("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + width + " " + height + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>"));

                var content = new MemoryStream();
                WriteAscii(content, "BT\n/F1 " + Number(FontSize) + " Tf\n");
                foreach (var line in pages[i].Lines)
                {
                    var text = line.Text
                        .Replace(PrintedLine.PageNumberMark.ToString(), (i + 1).ToString(CultureInfo.InvariantCulture))
                        .Replace(PrintedLine.PageCountMark.ToString(), pages.Count.ToString(CultureInfo.InvariantCulture));
                    float y = pageHeight * Scale - line.Top * Scale - FontSize;
                    WriteAscii(content, "1 0 0 1 " + Number(leftMargin * Scale) + " " + Number(y) + " Tm (");
                    var bytes = Encode(text);
                    content.Write(bytes, 0, bytes.Length);
                    WriteAscii(content, ") Tj\n");
                }

                WriteAscii(content, "ET\n");
                var stream = new MemoryStream();
                WriteAscii(stream, "<< /Length " + content.Length + " >>\nstream\n");
                content.WriteTo(stream);
                WriteAscii(stream, "endstream");
                objects.Add(stream.ToArray());
            }

            var file = new MemoryStream();
            WriteAscii(file, "%PDF-1.4\n");
            var offsets = new List<long>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(file.Length);
                WriteAscii(file, (i + 1) + " 0 obj\n");
                file.Write(objects[i], 0, objects[i].Length);
                WriteAscii(file, "\nendobj\n");
            }

            long xref = file.Length;
            var table = new StringBuilder();
            table.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                table.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            }

            table.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            WriteAscii(file, table.ToString());
            file.WriteTo(output);
        }

        private static string Number(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        private static byte[] Ascii(string text)
        {
            return Encoding.ASCII.GetBytes(text);
        }

        private static void WriteAscii(Stream stream, string text)
        {
            var bytes = Ascii(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Text for a PDF string: WinAnsi bytes (Latin-1 plus the euro sign and typographic
        /// quotes and dashes), other characters as '?', with \ ( ) escaped.
        /// </summary>
        private static byte[] Encode(string text)
        {
            var bytes = new List<byte>();
            foreach (char c in text)
            {
                byte b;
                switch (c)
                {
                    case '\u20AC': b = 0x80; break;
                    case '\u2018': b = 0x91; break;
                    case '\u2019': b = 0x92; break;
                    case '\u201C': b = 0x93; break;
                    case '\u201D': b = 0x94; break;
                    case '\u2022': b = 0x95; break;
                    case '\u2013': b = 0x96; break;
                    case '\u2014': b = 0x97; break;
                    default:
                        b = c < ' ' ? (byte)' ' : (c < 0x80 || (c >= 0xA0 && c <= 0xFF)) ? (byte)c : (byte)'?';
                        break;
                }

                if (b == '\\' || b == '(' || b == ')')
                {
                    bytes.Add((byte)'\\');
                }

                bytes.Add(b);
            }

            return bytes.ToArray();
        }
    }
}
