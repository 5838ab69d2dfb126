namespace time.track
{
    public partial class EmployeesScaleXtraReport
    {
        /// <summary>
        /// The layout: title, service, observations and period in the report header, the day
        /// header on each page, one row per employee with a cell per day and the totals, the footer
        /// on each page. Each day cell is painted as it prints.
        /// </summary>
        private void InitializeComponent()
        {
            ReportLayout.CreateControls(this);
            ReportLayout.Heading(ReportHeader, xrPictureBox1, xrLabel_report, xrPictureBox3, xrLabelReportTitle);
            ReportLayout.Line(ReportHeader, 36f, xrLabel1, xrLabelService, xrLabelStartDate, xrLabel12, xrLabelStopDate);
            ReportLayout.Line(ReportHeader, 48f, xrLabel3, xrLabelObservations);
            xrLabel1.Text = "Service:";
            xrLabel3.Text = "Observations:";
            xrLabel12.Text = "-";
            ReportLayout.DayGrid(this, PageHeader, xrTableFixed,
                xrTableRow6, new[] { xrTableCell72, xrTableCell205, xrTableCell1, xrTableCell3, xrTableCell5, xrTableCell7, xrTableCell9, xrTableCell11, xrTableCell13, xrTableCell15 },
                xrTableRow7, new[] { xrTableCell74, xrTableCell75, xrTableCell2, xrTableCell4, xrTableCell6, xrTableCell8, xrTableCell10, xrTableCell12, xrTableCell14, xrTableCell16 },
                Detail, xrTable1,
                xrTableRow2, new[] { xrTableCellNumber, xrTableCellName, xrTableCellExpectedHours, xrTableCellTurnos, xrTableCellHours, xrTableCellVacations, xrTableCellBalance, xrTableCellCompensationHours, xrTableCell17, xrTableCell18 });
            foreach (var cell in ReportLayout.Numbered<DevExpress.XtraReports.UI.XRTableCell>(this, "xrTableCellDayValue", 31))
            {
                cell.PrintOnPage += xrTableCellDayValue_PrintOnPage;
            }

            xrTableCellNumber.BeforePrint += xrTableCellNumber_BeforePrint;
            xrLabel2.Text = "User:";
            ReportLayout.Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            ReportLayout.Page(this, TopMargin, ReportHeader, PageHeader, Detail, ReportFooter, PageFooter, BottomMargin);
            StyleSheet.Add(xrControlStyle1);
        }
    }
}
