namespace time.track
{
    public partial class EmployeesWorkHoursXtraReport
    {
        /// <summary>
        /// The layout: title, period and legend in the report header, the day header on each page,
        /// one row per employee with each day's value and the expected, effective and extra hours,
        /// the footer on each page.
        /// </summary>
        private void InitializeComponent()
        {
            ReportLayout.CreateControls(this);
            ReportLayout.Heading(ReportHeader, xrPictureBox1, xrLabel_report, xrPictureBox3, xrLabelReportTitle);
            ReportLayout.Line(ReportHeader, 36f, xrLabelMonth, xrLabel12, xrLabelYear);
            ReportLayout.Line(ReportHeader, 48f, xrLabel2, xrLabel3, xrLabel7, xrLabel6, xrLabel8);
            xrLabel12.Text = "-";
            ReportLayout.DayGrid(this, PageHeader, xrTableFixed,
                xrTableRow6, new[] { xrTableCell72, xrTableCell205, xrTableCell199 },
                xrTableRow7, new[] { xrTableCell74, xrTableCell75, xrTableCell201, xrTableCell203, xrTableCell76 },
                Detail, xrTable1,
                xrTableRow2, new[] { xrTableCellNumber, xrTableCellName, xrTableCellTotalVacancies, xrTableCellTotalInjustAbsences, xrTableCellTotalJustAbsences });
            xrTableCell76.Text = "Extra";
            xrTableCellTotalVacancies.Text = "[minWorkHours]";
            xrTableCellTotalInjustAbsences.Text = "[totalWorkHours]";
            xrTableCellTotalJustAbsences.Text = "[totalExtraHours]";
            ReportLayout.Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine1, xrLabel5, xrLabelUsername, xrPageInfo);
            ReportLayout.Page(this, TopMargin, ReportHeader, PageHeader, Detail, PageFooter, BottomMargin);
            DataSourceRowChanged += EmployeesWorkHoursXtraReport_DataSourceRowChanged;
        }
    }
}
