using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace time.track
{
    /// <summary>
    /// Builds the layouts of the report classes whose designer code is not in the repository. The
    /// controls are the report's own fields, created here and named after them; the layouts place
    /// them as lines of text, band by band, with no drawing detail.
    /// </summary>
    internal static class ReportLayout
    {
        private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Creates every band, control and style field of the report that is still unset, each
        /// named after its field.
        /// </summary>
        internal static void CreateControls(XtraReport report)
        {
            foreach (var field in report.GetType().GetFields(FieldFlags).Where(f => f.GetValue(report) == null))
            {
                if (typeof(XRControl).IsAssignableFrom(field.FieldType))
                {
                    var control = (XRControl)Activator.CreateInstance(field.FieldType);
                    control.Name = field.Name;
                    field.SetValue(report, control);
                }
                else if (field.FieldType == typeof(XRControlStyle))
                {
                    field.SetValue(report, new XRControlStyle { Name = field.Name });
                }
            }
        }

        /// <summary>
        /// The report's controls named prefix1 to prefixCount, in that order.
        /// </summary>
        internal static T[] Numbered<T>(XtraReport report, string prefix, int count) where T : XRControl
        {
            return Enumerable.Range(1, count).Select(n => (T)report.GetType().GetField(prefix + n, FieldFlags).GetValue(report)).ToArray();
        }

        /// <summary>
        /// Fills a table row: the leading cells, the report's cells prefix1 to prefixCount, then
        /// the trailing cells.
        /// </summary>
        internal static void Row(XRTableRow row, XRTableCell[] leading, XtraReport report, string prefix, int count, params XRTableCell[] trailing)
        {
            row.Cells.AddRange(leading);
            row.Cells.AddRange(Numbered<XRTableCell>(report, prefix, count));
            row.Cells.AddRange(trailing);
        }

        /// <summary>
        /// The grid of the monthly reports per employee: a header table whose two rows hold the day
        /// numbers and the week days, put at the foot of the header band, and a detail table whose
        /// row holds the employee's number and name, one value per day and the totals. Each cell
        /// list gives the row's two leading cells, then its trailing ones.
        /// </summary>
        internal static void DayGrid(XtraReport report, Band headerBand, XRTable header, XRTableRow days, XRTableCell[] dayCells,
            XRTableRow weekDays, XRTableCell[] weekDayCells, Band detailBand, XRTable detail, XRTableRow values, XRTableCell[] valueCells)
        {
            Row(days, dayCells.Take(2).ToArray(), report, "xrTableCellDay", 31, dayCells.Skip(2).ToArray());
            Row(weekDays, weekDayCells.Take(2).ToArray(), report, "xrTableCellDayWeek", 31, weekDayCells.Skip(2).ToArray());
            Row(values, valueCells.Take(2).ToArray(), report, "xrTableCellDayValue", 31, valueCells.Skip(2).ToArray());
            Table(headerBand, 12f, header, days, weekDays);
            Table(detailBand, 0f, detail, values);
            weekDayCells[0].Text = "No.";
            valueCells[0].Text = "[number]";
            valueCells[1].Text = "[name]";
        }

        /// <summary>
        /// The cells of a legend row: each code cell followed by its text cell.
        /// </summary>
        internal static XRTableCell[] Pairs(XRTableCell[] codes, XRTableCell[] texts)
        {
            return codes.Zip(texts, (code, text) => new[] { code, text }).SelectMany(pair => pair).ToArray();
        }

        /// <summary>
        /// Gives the table its rows and puts it in the band at height y.
        /// </summary>
        internal static void Table(Band band, float y, XRTable table, params XRTableRow[] rows)
        {
            table.Rows.AddRange(rows);
            table.LocationFloat = new PointFloat(0f, y);
            band.Controls.Add(table);
        }

        /// <summary>
        /// Puts the controls in the band on one line at height y, left to right.
        /// </summary>
        internal static void Line(Band band, float y, params XRControl[] controls)
        {
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].LocationFloat = new PointFloat(i * 120f, y);
                band.Controls.Add(controls[i]);
            }
        }

        /// <summary>
        /// The top of the first page: the logo, the word "report" and the second picture on one
        /// line, the title under them.
        /// </summary>
        internal static void Heading(Band band, XRPictureBox logo, XRLabel report, XRPictureBox picture, XRLabel title)
        {
            Line(band, 0f, logo, report, picture);
            Line(band, 12f, title);
        }

        /// <summary>
        /// The page footer: a rule, then the print date and time, the user and the page number on
        /// one line.
        /// </summary>
        internal static void Footer(Band band, XRLine rule, XRLabel dateHourLabel, XRPageInfo dateHour, XRLine slash, XRLabel userLabel, XRLabel user, XRPageInfo page)
        {
            dateHour.PageInfo = PageInfo.DateTime;
            dateHour.TextFormatString = "{0:dd-MM-yyyy HH:mm}";
            page.PageInfo = PageInfo.NumberOfTotal;
            Line(band, 0f, rule);
            Line(band, 8f, dateHourLabel, dateHour, slash, userLabel, user, page);
        }

        /// <summary>
        /// Subscribes the report's handlers prefixN_BeforePrint to the BeforePrint event of its
        /// cells prefix1 to prefixCount.
        /// </summary>
        internal static void OnBeforePrint(XtraReport report, string prefix, int count)
        {
            var cells = Numbered<XRTableCell>(report, prefix, count);
            for (int i = 0; i < count; i++)
            {
                cells[i].BeforePrint += (CancelEventHandler)Delegate.CreateDelegate(typeof(CancelEventHandler), report, prefix + (i + 1) + "_BeforePrint");
            }
        }

        /// <summary>
        /// Gives the report, or a sub-report band, its bands in printing order, each as high as
        /// what it prints.
        /// </summary>
        internal static void Bands(XtraReportBase report, params Band[] bands)
        {
            foreach (var band in bands)
            {
                band.HeightF = 0f;
            }

            report.Bands.AddRange(bands);
        }

        /// <summary>
        /// A4 landscape with narrow margins, and the report's bands in printing order.
        /// </summary>
        internal static void Page(XtraReport report, params Band[] bands)
        {
            Bands(report, bands);
            report.Landscape = true;
            report.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            report.Margins = new DXMargins(20f, 20f, 20f, 20f);
        }
    }
}
