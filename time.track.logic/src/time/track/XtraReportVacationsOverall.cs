/*
 * Builds a DevExpress vacation report where each selected month is a master record and a nested
 * detail band lists that month's vacation rows, with one cell per day from 1 to 31. AddData stores
 * the result, binds the months as the report's data source and seeds the detail band. As the
 * master moves to each month, the row-changed handler swaps in that month's detail rows and
 * refreshes the per-day approved and not-approved totals. Each day cell's BeforePrint handler then
 * colours and fills the cell from the current detail row's entry for that day. AddData has to run
 * before printing, because the row-changed handler returns early while no result is stored.
 */
using DevExpress.XtraReports.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using time.track.logic;
using track.application.ReportViewModel;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track
{
    public partial class XtraReportVacationsOverall : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Supplies the configuration read throughout (logo bytes, the RH number flag, the
        /// blank-day colour) and the current user's name; set once in the constructor.
        /// </summary>
        private readonly Logic _logic;

        /// <summary>
        /// The whole report result, kept after AddData so the master row-changed handler can filter
        /// rows and totals for each month; null until AddData runs.
        /// </summary>
        private VacationByGroupReportResult vacationByGroupResult;

        /// <summary>
        /// Holds designer components; disposed in Dispose when it is non-null.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCell3;
        private BottomMarginBand BottomMargin;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell7;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumberValue;
        private XRTableCell xrTableCellDayValue11;
        private XRTableCell xrTableCellDayValue12;
        private XRTableCell xrTableCellDayValue13;
        private XRTableCell xrTableCellDayValue14;
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel8;
        private XRTableCell xrTableCellDayValue10;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCellDayValue1;
        private XRTableCell xrTableCellDayValue2;
        private XRTableCell xrTableCellDayValue3;
        private XRTableCell xrTableCellDayValue4;
        private XRTableCell xrTableCellDayValue5;
        private XRTableCell xrTableCellDayValue6;
        private XRTableCell xrTableCellDayValue7;
        private XRTableCell xrTableCellDayValue8;
        private XRTableCell xrTableCellDayValue9;
        /// <summary>
        /// Nested band whose data source is replaced for every master month, so it only lists the
        /// rows of the month being printed.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private GroupFooterBand GroupFooter1;
        private XRControlStyle xrControlStyle1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        /// <summary>
        /// ApplyTotalsToCells finds these cells, and the matching not-approved ones, by the name
        /// prefix plus a day number through FindControl. Renaming such a control means its day's
        /// total is silently left unfilled, because a failed lookup is skipped.
        /// </summary>
        private XRTableCell xrTableCellTotalApproved;
        private XRTableCell xrTableCellTotalApproved1;
        private XRTableCell xrTableCellTotalApproved3;
        private XRTableCell xrTableCellTotalApproved4;
        private XRTableCell xrTableCellTotalApproved5;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCellDayValue15;
        private PageFooterBand PageFooter;
        private XRPictureBox xrPictureBox1;
        private XRPictureBox xrPictureBox3;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabel2;
        private XRLine xrLine2;
        private XRLine xrLine3;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRTableCell xrTableCellTotalApproved31;
        private XRTableCell xrTableCellNameValue;
        private XRTableCell xrTableCellDayValue16;
        private XRTableCell xrTableCellDayValue17;
        private XRTableCell xrTableCellDayValue18;
        private XRTableCell xrTableCellDayValue19;
        private XRTableCell xrTableCellDayValue20;
        private XRTableCell xrTableCellDayValue21;
        private XRTableCell xrTableCellDayValue22;
        private XRTableCell xrTableCellDayValue23;
        private XRTableCell xrTableCellDayValue24;
        private XRTableCell xrTableCellDayValue25;
        private XRTableCell xrTableCellDayValue26;
        private XRTableCell xrTableCellDayValue27;
        private XRTableCell xrTableCellDayValue28;
        private XRTableCell xrTableCellDayValue29;
        private XRTableCell xrTableCellDayValue30;
        private XRTableCell xrTableCellDayValue31;
        private XRTableCell xrTableCell63;
        private XRTableCell xrTableCell65;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell64;
        private XRTableCell xrTableCell67;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCell69;
        private XRTableCell xrTableCell70;
        private XRTableCell xrTableCell71;
        private XRTableCell xrTableCell68;
        private XRTableCell xrTableCell61;
        private XRTableCell xrTableCell62;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell56;
        private XRLabel xrLabel3;
        private XRLabel xrLabel1;
        private XRTableCell xrTableCellTotalApproved2;
        private XRTableCell xrTableCellTotalApproved6;
        private XRTableCell xrTableCellTotalApproved7;
        private XRTableCell xrTableCellTotalApproved8;
        private XRTableCell xrTableCellTotalApproved9;
        private XRTableCell xrTableCellTotalApproved10;
        private XRTableCell xrTableCellTotalApproved11;
        private XRTableCell xrTableCellTotalApproved12;
        private XRTableCell xrTableCellTotalApproved13;
        private XRTableCell xrTableCellTotalApproved14;
        private XRTableCell xrTableCellTotalApproved15;
        private XRTableCell xrTableCellTotalApproved16;
        private XRTableCell xrTableCellTotalApproved17;
        private XRTableCell xrTableCellTotalApproved18;
        private XRTableCell xrTableCellTotalApproved19;
        private XRTableCell xrTableCellTotalApproved20;
        private XRTableCell xrTableCellTotalApproved21;
        private XRTableCell xrTableCellTotalApproved22;
        private XRTableCell xrTableCellTotalApproved23;
        private XRTableCell xrTableCellTotalApproved24;
        private XRTableCell xrTableCellTotalApproved25;
        private XRTableCell xrTableCellTotalApproved26;
        private XRTableCell xrTableCellTotalApproved27;
        private XRTableCell xrTableCellTotalApproved28;
        private XRTableCell xrTableCellTotalApproved29;
        private XRTableCell xrTableCellTotalApproved30;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCellTotalNotApproved;
        private XRTableCell xrTableCellTotalNotApproved1;
        private XRTableCell xrTableCellTotalNotApproved2;
        private XRTableCell xrTableCellTotalNotApproved3;
        private XRTableCell xrTableCellTotalNotApproved4;
        private XRTableCell xrTableCellTotalNotApproved5;
        private XRTableCell xrTableCellTotalNotApproved6;
        private XRTableCell xrTableCellTotalNotApproved7;
        private XRTableCell xrTableCellTotalNotApproved8;
        private XRTableCell xrTableCellTotalNotApproved9;
        private XRTableCell xrTableCellTotalNotApproved10;
        private XRTableCell xrTableCellTotalNotApproved11;
        private XRTableCell xrTableCellTotalNotApproved12;
        private XRTableCell xrTableCellTotalNotApproved13;
        private XRTableCell xrTableCellTotalNotApproved14;
        private XRTableCell xrTableCellTotalNotApproved15;
        private XRTableCell xrTableCellTotalNotApproved16;
        private XRTableCell xrTableCellTotalNotApproved17;
        private XRTableCell xrTableCellTotalNotApproved18;
        private XRTableCell xrTableCellTotalNotApproved19;
        private XRTableCell xrTableCellTotalNotApproved20;
        private XRTableCell xrTableCellTotalNotApproved21;
        private XRTableCell xrTableCellTotalNotApproved22;
        private XRTableCell xrTableCellTotalNotApproved23;
        private XRTableCell xrTableCellTotalNotApproved24;
        private XRTableCell xrTableCellTotalNotApproved25;
        private XRTableCell xrTableCellTotalNotApproved26;
        private XRTableCell xrTableCellTotalNotApproved27;
        private XRTableCell xrTableCellTotalNotApproved28;
        private XRTableCell xrTableCellTotalNotApproved29;
        private XRTableCell xrTableCellTotalNotApproved30;
        private XRTableCell xrTableCellTotalNotApproved31;

        public XtraReportVacationsOverall(Logic logic)
        {
            // Runs before the localisation step and the number-cell change, which both write to
            // the report's controls.
            InitializeComponent();
            InitializeLanguageResource();
            _logic = logic;

            // When the parameter is set, the bracketed text binds the number cell to the row's
            // rhEmployeeNumber field, replacing what the cell shows by default.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                xrTableCellNumberValue.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Replaces designer texts with localized strings from Resx; the page info takes its format
        /// pattern from Resx.Page0Of1.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabelReportTitle.Text = Resx.VacationByGroup;
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel2.Text = Resx.User + ":";
            xrPageInfo.Format = Resx.Page0Of1;
        }

        /// <summary>
        /// Has to be called before the report renders, since the master data source and the stored
        /// result are only set here.
        /// </summary>
        public void AddData(VacationByGroupReportResult data, bool brandConfig)
        {

            // Enters when brandConfig is true, or otherwise only when the configured logo has at
            // least one byte. With brandConfig false and a missing or empty array, the picture box
            // is left unchanged.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                xrPictureBox1.Image = _logic.Parameters.ParametersDto.CompanyLogoBytes.ToGacImageFromBytes();
            }

            // Fills the user field with the username of the employee held by the logic object.
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;

            // Stored for the row-changed handler, which returns early while this field is null.
            vacationByGroupResult = data;

            // Master band: drives DetailReport (one instance per month)
            DataSource = data.SelectedMonths;

            // With no rows the detail band keeps its existing data source, while the months still
            // come from the master source.
            if (data.Rows.Count > 0)
            {
                // Seed the DetailReport with the first month so it renders immediately
                var firstMonth = data.Rows.First().Month;
                // Filters on Month alone and takes the month from the first row in list order.
                // Once the master moves to a month, the handler replaces this list with one
                // filtered on both month and year.
                var initialRows = data.Rows.Where(x => x.Month == firstMonth).ToList();
                DetailReport.DataSource = initialRows;
            }
        }

        // Called each time the master band advances to a new month
        private void XtraReportVacationsOverall_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Any exception here is logged and swallowed, so a failing month leaves its detail
            // rows or totals as they were instead of stopping the report.
            try
            {
                // The master source is the SelectedMonths list, so the current row is expected to
                // be a SelectedMonthViewModel. Any other row type, or a call before AddData,
                // returns without touching the detail band.
                var currentMonth = GetCurrentRow() as SelectedMonthViewModel;
                if (currentMonth == null || vacationByGroupResult == null) return;

                // Matches both month and year. For a master row of February 2024, only rows with
                // Month 2 and Year 2024 are bound, even when February of another year is also in
                // the data.
                var monthRows = vacationByGroupResult.Rows.Where(x => x.Month == currentMonth.Month && x.Year == currentMonth.Year).ToList();
                DetailReport.DataSource = monthRows;

                // A month without a totals entry keeps the totals cells exactly as the previous
                // month left them.
                var totals = vacationByGroupResult.Totals.FirstOrDefault(x => x.Month == currentMonth.Month && x.Year == currentMonth.Year);
                if (totals != null)
                {
                    // Sets how many total cells receive values. For example, February 2024 gives
                    // 29, so days 1 to 29 are filled and days 30 and 31 are blanked.
                    int numberDays = DateTime.DaysInMonth(currentMonth.Year, currentMonth.Month);
                    ApplyTotalsToCells(totals, numberDays);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("XtraReportVacationsOverallWithDepartment_DataSourceRowChanged (Portal): " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Writes one month's per-day totals into the totals rows in two passes. Real days receive
        /// values, and the trailing days the month lacks, up to 31, are blanked with the configured
        /// colour. The same cells are reused for every month, so each pass also undoes whatever the
        /// other pass set for an earlier month.
        /// </summary>
        private void ApplyTotalsToCells(VacationByGroupTotalsRowViewModel totals, int numberDays)
        {
            for (int i = 1; i <= numberDays; i++)
            {
                // Looked up by name with a nested search; a cell that is not found, or is not an
                // XRTableCell, yields null and that day is skipped.
                var approvedCell = FindControl("xrTableCellTotalApproved" + i, true) as XRTableCell;
                var notApprovedCell = FindControl("xrTableCellTotalNotApproved" + i, true) as XRTableCell;

                // Day i reads index i - 1, so the arrays are zero-based and need at least
                // numberDays entries. The "#0.#" format keeps one optional decimal: 2.5 prints
                // "2.5", 3 prints "3" and 0 prints "0".
                if (approvedCell != null) approvedCell.Text = totals.ApprovedByDay[i - 1].ToString("#0.#");
                if (notApprovedCell != null) notApprovedCell.Text = totals.NotApprovedByDay[i - 1].ToString("#0.#");
                // Clears a blank colour set for a shorter earlier month, such as day 30 after
                // February.
                if (approvedCell != null) approvedCell.BackColor = Color.Empty;
                if (notApprovedCell != null) notApprovedCell.BackColor = Color.Empty;
            }

            // Starts after the last real day; for a 31-day month, numberDays + 1 is 32, so this
            // loop does not run.
            for (int i = numberDays + 1; i <= 31; i++)
            {
                var approvedCell = FindControl("xrTableCellTotalApproved" + i, true) as XRTableCell;
                var notApprovedCell = FindControl("xrTableCellTotalNotApproved" + i, true) as XRTableCell;

                // The configured blank colour marks days the month does not have. The text is
                // emptied so a value from an earlier, longer month does not remain.
                if (approvedCell != null) approvedCell.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                if (notApprovedCell != null) notApprovedCell.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                if (approvedCell != null) approvedCell.Text = string.Empty;
                if (notApprovedCell != null) notApprovedCell.Text = string.Empty;
            }
        }

        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {

        }

        #region Section 1
        /// <summary>
        /// Fills one day cell of the current detail row from that row's entry for the given day,
        /// taking both colours and the text from the view model.
        /// </summary>
        private void PaintCell(XRTableCell xRTableCell, string number, int day)
        {
            // Tries the report's own current row first, then falls back to the detail band's
            // current row when the first one is not a VacationByGroupReportViewModel.
            var currentGroup = GetCurrentRow() as VacationByGroupReportViewModel;

            if (currentGroup == null && DetailReport.GetCurrentRow() != null)
                currentGroup = DetailReport.GetCurrentRow() as VacationByGroupReportViewModel;

            // Takes the first entry whose Day matches. When there is none, the cell is left
            // unchanged and keeps whatever it was last set to.
            var dayEntry = currentGroup.Days.FirstOrDefault(x => x.Day == day);
            if (dayEntry == null) return;

            // BackColor and TextColor are HTML colour strings, such as "#FF0000" or named colours,
            // converted with ColorTranslator.FromHtml.
            xRTableCell.BackColor = ColorTranslator.FromHtml(dayEntry.BackColor);
            xRTableCell.ForeColor = ColorTranslator.FromHtml(dayEntry.TextColor);
            // The day's display value replaces any bound text in the cell.
            xRTableCell.Text = dayEntry.Value;
        }

        #endregion
        /// <summary>
        /// BeforePrint for the day-1 column. Each of the 31 handlers below differs only in the cell
        /// and the day number passed, so a cell's column is fixed by the number in its handler.
        /// </summary>
        private void xrTableCellDayValue1_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue1, xrTableCellNumberValue.Text, 1);
        }

        private void xrTableCellDayValue2_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue2, xrTableCellNumberValue.Text, 2);
        }

        private void xrTableCellDayValue3_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue3, xrTableCellNumberValue.Text, 3);
        }

        private void xrTableCellDayValue4_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue4, xrTableCellNumberValue.Text, 4);
        }

        private void xrTableCellDayValue5_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue5, xrTableCellNumberValue.Text, 5);
        }

        private void xrTableCellDayValue6_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue6, xrTableCellNumberValue.Text, 6);
        }

        private void xrTableCellDayValue7_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue7, xrTableCellNumberValue.Text, 7);
        }

        private void xrTableCellDayValue8_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue8, xrTableCellNumberValue.Text, 8);
        }

        private void xrTableCellDayValue9_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue9, xrTableCellNumberValue.Text, 9);
        }

        private void xrTableCellDayValue10_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue10, xrTableCellNumberValue.Text, 10);
        }

        private void xrTableCellDayValue11_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue11, xrTableCellNumberValue.Text, 11);
        }

        private void xrTableCellDayValue12_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue12, xrTableCellNumberValue.Text, 12);
        }

        private void xrTableCellDayValue13_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue13, xrTableCellNumberValue.Text, 13);
        }

        private void xrTableCellDayValue14_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue14, xrTableCellNumberValue.Text, 14);
        }

        private void xrTableCellDayValue15_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue15, xrTableCellNumberValue.Text, 15);
        }

        private void xrTableCellDayValue16_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue16, xrTableCellNumberValue.Text, 16);
        }

        private void xrTableCellDayValue17_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue17, xrTableCellNumberValue.Text, 17);
        }

        private void xrTableCellDayValue18_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue18, xrTableCellNumberValue.Text, 18);
        }

        private void xrTableCellDayValue19_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue19, xrTableCellNumberValue.Text, 19);
        }

        private void xrTableCellDayValue20_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue20, xrTableCellNumberValue.Text, 20);
        }

        private void xrTableCellDayValue21_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue21, xrTableCellNumberValue.Text, 21);
        }

        private void xrTableCellDayValue22_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue22, xrTableCellNumberValue.Text, 22);
        }

        private void xrTableCellDayValue23_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue23, xrTableCellNumberValue.Text, 23);
        }

        private void xrTableCellDayValue24_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue24, xrTableCellNumberValue.Text, 24);
        }

        private void xrTableCellDayValue25_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue25, xrTableCellNumberValue.Text, 25);
        }

        private void xrTableCellDayValue26_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue26, xrTableCellNumberValue.Text, 26);
        }

        private void xrTableCellDayValue27_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue27, xrTableCellNumberValue.Text, 27);
        }

        private void xrTableCellDayValue28_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue28, xrTableCellNumberValue.Text, 28);
        }

        private void xrTableCellDayValue29_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue29, xrTableCellNumberValue.Text, 29);
        }

        private void xrTableCellDayValue30_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue30, xrTableCellNumberValue.Text, 30);
        }

        /// <summary>
        /// Day 31 is painted like any other day. In shorter months, the row's day entries decide
        /// whether it shows anything, because PaintCell leaves the cell alone when no entry has Day
        /// 31.
        /// </summary>
        private void xrTableCellDayValue31_BeforePrint(object sender, CancelEventArgs e)
        {
            PaintCell(xrTableCellDayValue31, xrTableCellNumberValue.Text, 31);
        }

        /// <summary>
        /// Designer components are released only on explicit disposal; the base report then
        /// disposes its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
