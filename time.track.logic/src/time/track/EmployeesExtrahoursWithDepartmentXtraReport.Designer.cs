namespace time.track
{
    public partial class EmployeesExtraHoursWithDepartmentXtraReport
    {
        /// <summary>
        /// The layout: title and period in the report header, the department and the day header
        /// before each department, one row per employee with each day's extra hours and the total,
        /// the footer on each page.
        /// </summary>
        private void InitializeComponent()
        {
            ReportLayout.CreateControls(this);
            ReportLayout.Heading(ReportHeader, xrPictureBox1, xrLabel_report, xrPictureBox3, xrLabelReportTitle);
            ReportLayout.Line(ReportHeader, 36f, xrLabelMonth, xrLabel12, xrLabelYear);
            xrLabel12.Text = "-";
            ReportLayout.Line(GroupHeader1, 0f, xrLabel9, xrLabel7);
            xrLabel9.Text = "Department:";
            xrLabel7.Text = "[department]";
            ReportLayout.DayGrid(this, GroupHeader1, xrTableFixed,
                xrTableRow6, new[] { xrTableCell72, xrTableCell205, xrTableCell199 },
                xrTableRow7, new[] { xrTableCell74, xrTableCell75, xrTableCell76 },
                Detail, xrTable1,
                xrTableRow2, new[] { xrTableCellNumber, xrTableCellName, xrTableCellTotalJustAbsences });
            xrTableCellTotalJustAbsences.Text = "[totalExtraHours]";
            ReportLayout.Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine1, xrLabel1, xrLabelUsername, xrPageInfo);
            ReportLayout.Page(this, TopMargin, ReportHeader, GroupHeader1, Detail, PageFooter, BottomMargin);
            DataSourceRowChanged += EmployeesExtraHoursWithDepartmentXtraReport_DataSourceRowChanged;
        }
    }
}
