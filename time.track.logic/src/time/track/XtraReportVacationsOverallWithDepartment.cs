/*
 * Builds a DevExpress report that lists vacation data by group, one master record per selected
 * month, with one detail row per group row and a per-day grid of up to 31 columns. After
 * construction, AddData must be called first. It stores the full result in vacationByGroupResult,
 * makes the selected months the master data source, and seeds the detail band with the rows of the
 * first row's month. As the master row moves, the row-changed handler swaps the detail source to
 * that month's rows and writes the per-day approved and not-approved totals. The per-day
 * BeforePrint handlers pass through PaintCell, which colours and fills each day cell from the
 * current detail row's day entries.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Linq;
using time.track.logic;
using track.application.ReportViewModel;
using track.infrastructure.logging;

namespace time.track
{
    public partial class XtraReportVacationsOverallWithDepartment : XtraReport
    {
        /// <summary>
        /// Set once in the constructor and read for display parameters (row-number field, logo
        /// bytes, blank colour) and for the current user's name.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// Holds the data passed to AddData, so the row-changed handler can filter rows and totals
        /// per month; it stays null until AddData runs, and the handler returns early in that case.
        /// </summary>
        private VacationByGroupReportResult vacationByGroupResult;
        /// <summary>
        /// Container for designer components; it is disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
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
        /// <summary>
        /// The number cell in the detail row; the constructor may rebind its text to a different
        /// data field.
        /// </summary>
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
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private GroupFooterBand GroupFooter1;
        private XRControlStyle xrControlStyle1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCellTotalApproved;
        /// <summary>
        /// Its BackColor is the reference colour that ApplyTotalsToCells copies back onto the
        /// approved total cells of in-range days.
        /// </summary>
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
        /// <summary>
        /// Its BackColor is the reference colour that ApplyTotalsToCells copies back onto the
        /// not-approved total cells of in-range days.
        /// </summary>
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
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell6;

        public XtraReportVacationsOverallWithDepartment(Logic logic)
        {
            // Controls must exist before InitializeLanguageResource sets their text, so this call
            // has to come first.
            InitializeComponent();
            InitializeLanguageResource();
            _logic = logic;
            // When this parameter is on, the number column is bound to the rhEmployeeNumber field
            // through the bracketed expression, instead of its designer binding.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                xrTableCellNumberValue.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Replaces the static label texts and the page-number format with localized resource
        /// strings; it is called from the constructor after the controls are created.
        /// </summary>
        public void InitializeLanguageResource()
        {
            this.xrLabelReportTitle.Text = global::track.resources.Resources.Localization.Resx.VacationByGroup;
            this.xrLabel_report.Text = global::track.resources.Resources.Localization.Resx.Report;
            this.xrLabel_DateHour.Text = global::track.resources.Resources.Localization.Resx.DateHour;
            this.xrLabel2.Text = global::track.resources.Resources.Localization.Resx.User + ":";
            this.xrPageInfo.Format = global::track.resources.Resources.Localization.Resx.Page0Of1;
        }

        /// <summary>
        /// Prepares the report for printing. It must run before the report is generated, because
        /// the row-changed handler depends on the stored result. brandConfig forces the logo
        /// assignment even when no logo bytes are configured.
        /// </summary>
        public void AddData(VacationByGroupReportResult data, bool brandConfig)
        {
            // A logo is loaded when branding is requested or when the configured logo bytes are
            // non-empty; otherwise the picture box keeps its designer image.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            vacationByGroupResult = data;
            // Each SelectedMonths entry becomes one master record, so the report produces one
            // section per selected month.
            DataSource = data.SelectedMonths;
            // With no rows the detail source is left unset, so the detail band has nothing to list
            // until a month change supplies rows.
            if (data.Rows.Any())
            {
                // The seed selects rows by the Month of the first row only, ignoring Year; the
                // row-changed handler later replaces this list with a Month-and-Year match.
                int firstMonth = data.Rows.First().Month;
                var monthRows = data.Rows.Where(x => x.Month == firstMonth).ToList();
                DetailReport.DataSource = monthRows;
            }
        }

        /// <summary>
        /// Runs when the master record changes. It looks up the current SelectedMonthViewModel,
        /// rebinds the detail band to that month's rows and fills the totals cells. If no totals
        /// entry matches, the totals cells keep the values and colours from the previous month.
        /// </summary>
        private void XtraReportVacationsOverallWithDepartment_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Any exception, such as an invalid month reaching DaysInMonth or a short per-day
            // array, is logged and swallowed, so generation continues with whatever the cells last
            // held.
            try
            {
                var currentMonth = GetCurrentRow() as SelectedMonthViewModel;
                // Returns when the current record is not a month view model or AddData has not
                // stored a result yet.
                if (currentMonth == null || vacationByGroupResult == null) return;

                // Matches on both Month and Year, so the same month number from different years
                // stays separate.
                var monthRows = vacationByGroupResult.Rows
                    .Where(x => x.Month == currentMonth.Month && x.Year == currentMonth.Year)
                    .ToList();
                DetailReport.DataSource = monthRows;

                var totals = vacationByGroupResult.Totals.FirstOrDefault(x => x.Month == currentMonth.Month && x.Year == currentMonth.Year);
                if (totals != null)
                {
                    // The day count decides how many total cells are filled; for example, February
                    // in a leap year gives 29, so cells 30 and 31 are blanked.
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
        /// Fills the two totals rows by looking up cells through their names with a numeric suffix,
        /// for days 1 to numberDays, then blanks the remaining cells up to 31. A name that resolves
        /// to no XRTableCell is skipped through the null checks.
        /// </summary>
        private void ApplyTotalsToCells(VacationByGroupTotalsRowViewModel totals, int numberDays)
        {
            // For each in-range day, the colour is reset to the reference colour of cell 1,
            // because a shorter previous month may have painted this cell with the blank colour.
            // Cell 1 is always in range, so its own colour is never blanked.
            for (int i = 1; i <= numberDays; i++)
            {
                var cellApproved = this.FindControl("xrTableCellTotalApproved" + i.ToString(), true) as XRTableCell;
                var cellNotApproved = this.FindControl("xrTableCellTotalNotApproved" + i.ToString(), true) as XRTableCell;
                if (cellApproved != null) cellApproved.BackColor = xrTableCellTotalApproved1.BackColor;
                if (cellNotApproved != null) cellNotApproved.BackColor = xrTableCellTotalNotApproved1.BackColor;
                // The per-day arrays are zero-based, so day i reads index i - 1: day 1 reads index
                // 0, and day 31 needs an array of at least 31 entries. The format "#0.#" prints at
                // most one decimal and no trailing zero, so 3 shows as "3" and 1.5 as "1.5".
                if (cellApproved != null) cellApproved.Text = totals.ApprovedByDay[i - 1].ToString("#0.#");
                if (cellNotApproved != null) cellNotApproved.Text = totals.NotApprovedByDay[i - 1].ToString("#0.#");
            }
            // Days that do not exist in the month, such as 31 in a 30-day month, get the
            // configured blank colour and empty text, so values from a longer month do not remain.
            for (int i = numberDays + 1; i <= 31; i++)
            {
                var cellApproved = this.FindControl("xrTableCellTotalApproved" + i.ToString(), true) as XRTableCell;
                var cellNotApproved = this.FindControl("xrTableCellTotalNotApproved" + i.ToString(), true) as XRTableCell;
                if (cellApproved != null) cellApproved.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                if (cellNotApproved != null) cellNotApproved.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                if (cellApproved != null) cellApproved.Text = string.Empty;
                if (cellNotApproved != null) cellNotApproved.Text = string.Empty;
            }
        }

        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
        }

        /// <summary>
        /// Styles one day cell from the day entries of the current group row. The report's own
        /// current record is a month, so the cast usually yields null and the row is taken from the
        /// detail band's current record instead. If no entry exists for the day, the cell keeps its
        /// existing colours and text.
        /// </summary>
        private void PaintCell(XRTableCell xRTableCell, string number, int day)
        {
            var row = GetCurrentRow() as VacationByGroupReportViewModel;
            if (row == null && DetailReport.GetCurrentRow() != null)
                row = DetailReport.GetCurrentRow() as VacationByGroupReportViewModel;
            // Looks up the entry by its Day value rather than by position, so the Days list may be
            // sparse or unordered; with duplicate Day values, the first one wins.
            var dayEntry = row.Days.FirstOrDefault(x => x.Day == day);
            if (dayEntry == null) return;
            // ColorTranslator.FromHtml accepts HTML colour strings such as "#RRGGBB" or named
            // colours; text it cannot parse raises an exception.
            xRTableCell.BackColor = System.Drawing.ColorTranslator.FromHtml(dayEntry.BackColor);
            xRTableCell.ForeColor = System.Drawing.ColorTranslator.FromHtml(dayEntry.TextColor);
            xRTableCell.Text = dayEntry.Value;
        }

        /// <summary>
        /// Each day column has its own BeforePrint handler that only passes its cell and fixed day
        /// number (1 to 31) to PaintCell, so a cell and its number must stay paired when columns
        /// are changed.
        /// </summary>
        private void xrTableCellDayValue1_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue1, xrTableCellNumberValue.Text, 1); }
        private void xrTableCellDayValue2_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue2, xrTableCellNumberValue.Text, 2); }
        private void xrTableCellDayValue3_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue3, xrTableCellNumberValue.Text, 3); }
        private void xrTableCellDayValue4_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue4, xrTableCellNumberValue.Text, 4); }
        private void xrTableCellDayValue5_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue5, xrTableCellNumberValue.Text, 5); }
        private void xrTableCellDayValue6_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue6, xrTableCellNumberValue.Text, 6); }
        private void xrTableCellDayValue7_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue7, xrTableCellNumberValue.Text, 7); }
        private void xrTableCellDayValue8_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue8, xrTableCellNumberValue.Text, 8); }
        private void xrTableCellDayValue9_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue9, xrTableCellNumberValue.Text, 9); }
        private void xrTableCellDayValue10_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue10, xrTableCellNumberValue.Text, 10); }
        private void xrTableCellDayValue11_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue11, xrTableCellNumberValue.Text, 11); }
        private void xrTableCellDayValue12_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue12, xrTableCellNumberValue.Text, 12); }
        private void xrTableCellDayValue13_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue13, xrTableCellNumberValue.Text, 13); }
        private void xrTableCellDayValue14_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue14, xrTableCellNumberValue.Text, 14); }
        private void xrTableCellDayValue15_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue15, xrTableCellNumberValue.Text, 15); }
        private void xrTableCellDayValue16_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue16, xrTableCellNumberValue.Text, 16); }
        private void xrTableCellDayValue17_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue17, xrTableCellNumberValue.Text, 17); }
        private void xrTableCellDayValue18_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue18, xrTableCellNumberValue.Text, 18); }
        private void xrTableCellDayValue19_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue19, xrTableCellNumberValue.Text, 19); }
        private void xrTableCellDayValue20_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue20, xrTableCellNumberValue.Text, 20); }
        private void xrTableCellDayValue21_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue21, xrTableCellNumberValue.Text, 21); }
        private void xrTableCellDayValue22_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue22, xrTableCellNumberValue.Text, 22); }
        private void xrTableCellDayValue23_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue23, xrTableCellNumberValue.Text, 23); }
        private void xrTableCellDayValue24_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue24, xrTableCellNumberValue.Text, 24); }
        private void xrTableCellDayValue25_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue25, xrTableCellNumberValue.Text, 25); }
        private void xrTableCellDayValue26_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue26, xrTableCellNumberValue.Text, 26); }
        private void xrTableCellDayValue27_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue27, xrTableCellNumberValue.Text, 27); }
        private void xrTableCellDayValue28_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue28, xrTableCellNumberValue.Text, 28); }
        private void xrTableCellDayValue29_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue29, xrTableCellNumberValue.Text, 29); }
        private void xrTableCellDayValue30_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue30, xrTableCellNumberValue.Text, 30); }
        private void xrTableCellDayValue31_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e) { PaintCell(xrTableCellDayValue31, xrTableCellNumberValue.Text, 31); }

        /// <summary>
        /// Standard component disposal: the designer container is released only on explicit
        /// disposal, and then the base report is always disposed.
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
