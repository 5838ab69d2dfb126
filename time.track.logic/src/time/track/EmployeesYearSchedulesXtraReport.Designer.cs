using DevExpress.XtraReports.UI;

namespace time.track
{
    public partial class EmployeesYearSchedulesXtraReport
    {
        /// <summary>
        /// The layout: title, year and the custom header text on each page, the employee and the
        /// week-day header before each employee, one row per month with the day numbers above the
        /// day's schedules, the legends after each employee, the footer on each page.
        /// </summary>
        private void InitializeComponent()
        {
            ReportLayout.CreateControls(this);
            ReportLayout.Heading(PageHeader, xrPictureBox1, xrLabel_report, xrPictureBox3, xrLabelReportTitle);
            ReportLayout.Line(PageHeader, 36f, xrLabel3, xrLabelYear);
            ReportLayout.Line(PageHeader, 48f, xrRichTextCustomText);
            xrLabel3.Text = "Year:";
            ReportLayout.Line(GroupHeader1, 0f, xrLabel6, xrLabel1, xrLabelEmployee, xrLabel2);
            xrLabel1.Text = "[number]";
            xrLabelEmployee.Text = "[name]";
            xrLabel2.Text = "[department]";
            ReportLayout.Row(xrTableRowHeader, new[] { xrTableCellHeaderMonth }, this, "xrTableCellDayWeek", 37);
            ReportLayout.Table(GroupHeader1, 12f, xrTable1, xrTableRowHeader);
            xrTableRowValueMonth.Cells.Add(xrTableCellMonth);
            ReportLayout.Table(Detail, 0f, xrTable2, xrTableRowValueMonth);
            xrTableCellMonth.Text = "[month]";
            xrTableCellMonth.PrintOnPage += xrTableCellMonth_PrintOnPage;
            ReportLayout.Row(xrTableRowValuesUp, new XRTableCell[0], this, "xrTableCellDayValue", 37);
            ReportLayout.Row(xrTableRowValuesDown, new XRTableCell[0], this, "xrTableCellDay", 37);
            ReportLayout.Table(Detail, 1f, xrTable3, xrTableRowValuesUp, xrTableRowValuesDown);
            xrTableRowLegend.Cells.AddRange(ReportLayout.Pairs(
                new[] { xrTableCell37, xrTableCell38, xrTableCell41, xrTableCell42, xrTableCell43, xrTableCell44, xrTableCell45, xrTableCell46, xrTableCell47 },
                ReportLayout.Numbered<XRTableCell>(this, "xrTableCellLegendText", 9)));
            xrTableRowHoursLegend.Cells.AddRange(ReportLayout.Pairs(
                new[] { xrTableCell48, xrTableCell50, xrTableCell52, xrTableCell54, xrTableCell56, xrTableCell58, xrTableCell60, xrTableCell62, xrTableCell64 },
                ReportLayout.Numbered<XRTableCell>(this, "xrTableCellLegendHours", 9)));
            xrTableRowReasons1.Cells.AddRange(new[] { xrTableCell3, xrTableCell4, xrTableCell9, xrTableCell10, xrTableCell11, xrTableCell12, xrTableCell13, xrTableCell14, xrTableCell15, xrTableCell16, xrTableCell17, xrTableCell18, xrTableCell19, xrTableCell20, xrTableCell21, xrTableCell22, xrTableCell23, xrTableCell24 });
            xrTableRowReasons2.Cells.AddRange(new[] { xrTableCell25, xrTableCell26, xrTableCell27, xrTableCell28, xrTableCell29, xrTableCell30, xrTableCell31, xrTableCell32, xrTableCell33, xrTableCell34, xrTableCell35, xrTableCell36, xrTableCell39, xrTableCell40, xrTableCell49, xrTableCell51, xrTableCell53, xrTableCell55 });
            ReportLayout.Table(GroupFooter1, 0f, xrTableLegend, xrTableRowLegend, xrTableRowHoursLegend, xrTableRowReasons1, xrTableRowReasons2);
            xrTableRowHeaderLegend.Cells.AddRange(new[] { xrTableCell5, xrTableCell6, xrTableCell66, xrTableCell7, xrTableCell67, xrTableCell1, xrTableCell2, xrTableCell8, xrTableCell68 });
            ReportLayout.Table(GroupFooter1, 48f, xrTableLegendFHA, xrTableRowHeaderLegend);
            ReportLayout.Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel5, xrLabelUsername, xrPageInfo);
            ReportLayout.Page(this, TopMargin, PageHeader, GroupHeader1, Detail, GroupFooter1, PageFooter, BottomMargin);
            StyleSheet.Add(xrControlStyle1);
            DataSourceRowChanged += EmployeesYearSchedulesXtraReport_DataSourceRowChanged;
        }
    }
}
