namespace time.track
{
    public partial class XtraReportExtraHoursNight
    {
        /// <summary>
        /// The layout: title and period in the report header, then for the employee a line with
        /// the number, name and department and a sub-list of days with the first entry and exit
        /// and the day and night extra hours; the footer on each page.
        /// </summary>
        private void InitializeComponent()
        {
            ReportLayout.CreateControls(this);
            ReportLayout.Heading(ReportHeader, xrPictureBox1, xrLabel_report, xrPictureBox3, xrLabelReportTitle);
            ReportLayout.Line(ReportHeader, 36f, xrLabelStartDate, xrLabel12, xrLabelStopDate);
            xrLabel12.Text = "-";
            ReportLayout.Line(Detail, 0f, xrLabel3, xrLabel8, xrLabel6, xrLabel10, xrLabel7, xrLabel9);
            xrLabel8.Text = "[number]";
            xrLabel10.Text = "[name]";
            xrLabel9.Text = "[depName]";
            xrTableRow1.Cells.AddRange(new[] { xrTableCell1, xrTableCell3, xrTableCell4, xrTableCell5, xrTableCell7 });
            ReportLayout.Table(GroupHeader1, 0f, xrTable1, xrTableRow1);
            xrTableCell1.Text = "Date";
            xrTableCell3.Text = "Entry";
            xrTableCell4.Text = "Exit";
            xrTableCell5.Text = "Extra (day)";
            xrTableCell7.Text = "Extra (night)";
            xrTableRow2.Cells.AddRange(new[] { xrTableCellNumber, xrTableCell10, xrTableCell11, xrTableCell12, xrTableCell14 });
            ReportLayout.Table(Detail1, 0f, xrTable2, xrTableRow2);
            xrTableCellNumber.Text = "[dateStr]";
            xrTableCell10.Text = "[movEntry1]";
            xrTableCell11.Text = "[movExit1]";
            xrTableCell12.Text = "[extraHoursDay]";
            xrTableCell14.Text = "[extraHoursNight]";
            ReportLayout.Bands(DetailReport, GroupHeader1, Detail1, GroupFooter1);
            ReportLayout.Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            ReportLayout.Page(this, TopMargin, ReportHeader, Detail, DetailReport, PageFooter, BottomMargin);
            StyleSheet.Add(xrControlStyle1);
        }
    }
}
