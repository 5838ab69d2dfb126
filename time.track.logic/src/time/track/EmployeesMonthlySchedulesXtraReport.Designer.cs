using DevExpress.XtraReports.UI;

namespace time.track
{
    public partial class EmployeesMonthlySchedulesXtraReport
    {
        /// <summary>
        /// The layout: title, year, month and the custom header text on each page, the department
        /// and the day header before each department, one row per employee with each day's
        /// schedule, the legends after each department, the footer on each page.
        /// </summary>
        private void InitializeComponent()
        {
            ReportLayout.CreateControls(this);
            ReportLayout.Heading(PageHeader, xrPictureBox1, xrLabel_report, xrPictureBox3, xrLabelReportTitle);
            ReportLayout.Line(PageHeader, 36f, xrLabel3, xrLabelYear, xrLabel6, xrLabelMonth);
            ReportLayout.Line(PageHeader, 48f, xrRichTextCustomText);
            ReportLayout.Line(GroupHeader1, 0f, xrLabel2, xrLabelDepartment);
            xrLabelDepartment.Text = "[department]";
            ReportLayout.Row(xrTableRow6, new[] { xrTableCell1, xrTableCell2 }, this, "xrTableCellDay", 31);
            ReportLayout.Table(GroupHeader1, 12f, xrTable2, xrTableRow6);
            xrTableCell1.Text = "No.";
            for (int day = 1; day <= 31; day++)
            {
                xrTableRow6.Cells[day + 1].Text = day.ToString();
            }

            ReportLayout.Row(xrTableRow3, new[] { xrTableCell3, xrTableCell4 }, this, "xrTableCellDayValue", 31);
            ReportLayout.Table(Detail, 0f, xrTable3, xrTableRow3);
            xrTableCell3.Text = "[number]";
            xrTableCell4.Text = "[name]";
            xrTableRowLegend.Cells.AddRange(ReportLayout.Pairs(
                new[] { xrTableCell9, xrTableCell10, xrTableCell11, xrTableCell12, xrTableCell13, xrTableCell14, xrTableCell15, xrTableCell16, xrTableCell17 },
                ReportLayout.Numbered<XRTableCell>(this, "xrTableCellLegendText", 9)));
            xrTableRowHoursLegend.Cells.AddRange(ReportLayout.Pairs(
                new[] { xrTableCell48, xrTableCell50, xrTableCell52, xrTableCell54, xrTableCell56, xrTableCell58, xrTableCell60, xrTableCell62, xrTableCell64 },
                ReportLayout.Numbered<XRTableCell>(this, "xrTableCellLegendHours", 9)));
            xrTableRowReasons1.Cells.AddRange(new[] { xrTableCell18, xrTableCell19, xrTableCell20, xrTableCell21, xrTableCell22, xrTableCell23, xrTableCell24, xrTableCell25, xrTableCell26, xrTableCell27, xrTableCell28, xrTableCell29, xrTableCell30, xrTableCell31, xrTableCell32, xrTableCell33, xrTableCell34, xrTableCell35 });
            xrTableRowReasons2.Cells.AddRange(new[] { xrTableCell36, xrTableCell37, xrTableCell38, xrTableCell39, xrTableCell40, xrTableCell41, xrTableCell42, xrTableCell43, xrTableCell44, xrTableCell45, xrTableCell46, xrTableCell47, xrTableCell49, xrTableCell51, xrTableCell53, xrTableCell55, xrTableCell57, xrTableCell59 });
            ReportLayout.Table(GroupFooter1, 0f, xrTableLegend, xrTableRowLegend, xrTableRowHoursLegend, xrTableRowReasons1, xrTableRowReasons2);
            xrTableRow1.Cells.AddRange(new[] { xrTableCell5, xrTableCell6, xrTableCell66, xrTableCell7, xrTableCell67, xrTableCell61, xrTableCell63, xrTableCell8, xrTableCell68 });
            ReportLayout.Table(GroupFooter1, 48f, xrTableLegendFHA, xrTableRow1);
            ReportLayout.Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel5, xrLabelUsername, xrPageInfo);
            ReportLayout.Page(this, TopMargin, PageHeader, GroupHeader1, Detail, GroupFooter1, PageFooter, BottomMargin);
            StyleSheet.Add(xrControlStyle1);
            DataSourceRowChanged += EmployeesMonthlySchedulesXtraReport_DataSourceRowChanged;
        }
    }
}
