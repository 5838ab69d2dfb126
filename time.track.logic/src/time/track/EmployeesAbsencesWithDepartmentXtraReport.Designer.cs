namespace time.track
{
    public partial class EmployeesAbsencesWithDepartmentXtraReport
    {
        /// <summary>
        /// The layout: title, period and legend in the report header, the department and the day
        /// header before each department, one row per employee with each day's absences and the
        /// totals, the footer on each page.
        /// </summary>
        private void InitializeComponent()
        {
            ReportLayout.CreateControls(this);
            ReportLayout.Heading(ReportHeader, xrPictureBox1, xrLabel_report, xrPictureBox3, xrLabelReportTitle);
            ReportLayout.Line(ReportHeader, 36f, xrLabelMonth, xrLabel12, xrLabelYear);
            ReportLayout.Line(ReportHeader, 48f, xrLabel2, xrLabel3, xrLabel7, xrLabel6, xrLabel9, xrLabel8, xrLabel10);
            xrLabel12.Text = "-";
            xrLabel3.Text = "F";
            ReportLayout.Line(GroupHeader1, 0f, xrLabel1, xrLabel5);
            xrLabel1.Text = "Department:";
            xrLabel5.Text = "[department]";
            ReportLayout.DayGrid(this, GroupHeader1, xrTableFixed,
                xrTableRow6, new[] { xrTableCell72, xrTableCell205, xrTableCell199 },
                xrTableRow7, new[] { xrTableCell74, xrTableCell75, xrTableCell201, xrTableCell203, xrTableCell76 },
                Detail, xrTable1,
                xrTableRow2, new[] { xrTableCellNumber, xrTableCellName, xrTableCellTotalVacancies, xrTableCellTotalInjustAbsences, xrTableCellTotalJustAbsences });
            xrTableCellTotalVacancies.Text = "[vacancies]";
            xrTableCellTotalInjustAbsences.Text = "[injustAbsences]";
            xrTableCellTotalJustAbsences.Text = "[justAbsences]";
            ReportLayout.Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine1, xrLabel4, xrLabelUsername, xrPageInfo);
            ReportLayout.Page(this, TopMargin, ReportHeader, GroupHeader1, Detail, PageFooter, BottomMargin);
            DataSourceRowChanged += EmployeesAbsencesWithDepartmentXtraReport_DataSourceRowChanged;
        }
    }
}
