using DevExpress.XtraReports.UI;

namespace time.track
{
    public partial class XtraReportVacationsOverallWithDepartment
    {
        /// <summary>
        /// The layout: the title in the report header, then for each selected month its name, a
        /// day header, one row per employee with the department and each day's vacation, and the
        /// approved and not approved totals per day; the footer on each page.
        /// </summary>
        private void InitializeComponent()
        {
            ReportLayout.CreateControls(this);
            ReportLayout.Heading(ReportHeader, xrPictureBox1, xrLabel_report, xrPictureBox3, xrLabelReportTitle);
            ReportLayout.Line(Detail, 0f, xrLabel8, xrLabelMonth, xrLabel1);
            xrLabel8.Text = "Month:";
            xrLabelMonth.Text = "[monthText]";
            xrLabel1.Text = "[year]";
            var dayHeaders = new[] { xrTableCell3, xrTableCell4, xrTableCell5, xrTableCell7, xrTableCell2, xrTableCell8, xrTableCell16, xrTableCell13, xrTableCell15, xrTableCell18, xrTableCell17, xrTableCell21, xrTableCell20, xrTableCell22, xrTableCell33, xrTableCell63, xrTableCell65, xrTableCell59, xrTableCell66, xrTableCell64, xrTableCell67, xrTableCell60, xrTableCell69, xrTableCell70, xrTableCell71, xrTableCell68, xrTableCell61, xrTableCell62, xrTableCell58, xrTableCell57, xrTableCell56 };
            xrTableRow1.Cells.AddRange(new[] { xrTableCellNumber, xrTableCellName, xrTableCell1 });
            xrTableRow1.Cells.AddRange(dayHeaders);
            for (int day = 1; day <= 31; day++)
            {
                dayHeaders[day - 1].Text = day.ToString();
            }

            xrTableCellNumber.Text = "No.";
            xrTableCellName.Text = "Name";
            xrTableCell1.Text = "Department";
            ReportLayout.Table(GroupHeader1, 0f, xrTable1, xrTableRow1);
            ReportLayout.Row(xrTableRow2, new[] { xrTableCellNumberValue, xrTableCellNameValue, xrTableCell6 }, this, "xrTableCellDayValue", 31);
            ReportLayout.Table(Detail1, 0f, xrTable2, xrTableRow2);
            xrTableCellNumberValue.Text = "[number]";
            xrTableCellNameValue.Text = "[name]";
            xrTableCell6.Text = "[department]";
            ReportLayout.OnBeforePrint(this, "xrTableCellDayValue", 31);
            ReportLayout.Row(xrTableRow3, new[] { xrTableCellTotalApproved }, this, "xrTableCellTotalApproved", 31);
            ReportLayout.Row(xrTableRow4, new[] { xrTableCellTotalNotApproved }, this, "xrTableCellTotalNotApproved", 31);
            ReportLayout.Table(GroupFooter1, 0f, xrTable3, xrTableRow3, xrTableRow4);
            xrTableCellTotalApproved.Text = "Approved";
            xrTableCellTotalNotApproved.Text = "Not approved";
            ReportLayout.Bands(DetailReport, GroupHeader1, Detail1, GroupFooter1);
            DetailReport.DataSourceRowChanged += DetailReport_DataSourceRowChanged;
            ReportLayout.Footer(PageFooter, xrLine3, xrLabel_DateHour, xrPageInfo1, xrLine2, xrLabel2, xrLabelUsername, xrPageInfo);
            ReportLayout.Page(this, TopMargin, ReportHeader, Detail, DetailReport, PageFooter, BottomMargin);
            StyleSheet.Add(xrControlStyle1);
            DataSourceRowChanged += XtraReportVacationsOverallWithDepartment_DataSourceRowChanged;
        }
    }
}
