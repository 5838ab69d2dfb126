/*
 * Builds a printable absence grid grouped by department, with one row per employee and one column
 * per day of a period of up to 31 days. The constructor creates the designer controls, replaces
 * their texts with localized strings and stores the logic object that supplies parameters and the
 * current user. AddData must be called before the report is rendered. It writes day numbers,
 * weekday abbreviations and column colours into the header rows, adds the Department grouping and
 * sets the data source. As each data row is reached, the row-changed handler copies that row's
 * per-day values and colours into the day value cells found by name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraReports.UI;
using track.application.ReportViewModel;
using DevExpress.XtraPrinting;
using System.Linq;
using track.resources.Resources.Localization;
using track.infrastructure.logging;

namespace time.track
{
    public partial class EmployeesAbsencesWithDepartmentXtraReport : XtraReport
    {
        /// <summary>
        /// Source of the display parameters (colours, logo bytes, number switch) and of the current
        /// user name. It is assigned after InitializeComponent, so the designer setup cannot use
        /// it.
        /// </summary>
        private readonly time.track.logic.Logic _logic;
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCell76;
        private XRTableCell xrTableCellDayWeek1;
        private XRTableCell xrTableCellDayWeek2;
        private XRTableCell xrTableCellDayWeek3;
        private XRTableCell xrTableCellDayWeek4;
        private XRTableCell xrTableCellDayWeek5;
        private XRTableCell xrTableCellDayWeek6;
        private XRTableCell xrTableCellDayWeek7;
        private XRTableCell xrTableCellDayWeek8;
        private XRTableCell xrTableCellDayWeek16;
        private XRTableCell xrTableCell199;
        private XRTableCell xrTableCellDayWeek9;
        private XRTableCell xrTableCellDayWeek10;
        private XRTableCell xrTableCellDayWeek11;
        private XRTableCell xrTableCellDayWeek12;
        private XRTableCell xrTableCellDayWeek13;
        private XRTableCell xrTableCellDayWeek14;
        private XRTableCell xrTableCellDayWeek15;
        private XRTableCell xrTableCellDayWeek17;
        private XRTableCell xrTableCellDayWeek18;
        private XRTableCell xrTableCellDayWeek19;
        private XRTableCell xrTableCellDayWeek20;
        private XRTableCell xrTableCellDayWeek21;
        private XRTableCell xrTableCellDayWeek22;
        private XRTableCell xrTableCellDayWeek23;
        private XRTableCell xrTableCellDayWeek24;
        private XRTableCell xrTableCellDayWeek25;
        private XRTableCell xrTableCellDayWeek26;
        private XRTableCell xrTableCellDayWeek27;
        private XRTableCell xrTableCellDayWeek28;
        private XRTableCell xrTableCellDayWeek29;
        private XRTableCell xrTableCellDayWeek30;
        private XRTableCell xrTableCellDayWeek31;
        private XRTableCell xrTableCell201;
        private XRTableCell xrTableCell203;
        private XRTableCell xrTableCell205;
        private XRTable xrTable1;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellDayValue1;
        private XRTableCell xrTableCellDayValue2;
        private XRTableCell xrTableCellDayValue3;
        private XRTableCell xrTableCellDayValue4;
        private XRTableCell xrTableCellDayValue5;
        private XRTableCell xrTableCellDayValue6;
        private XRTableCell xrTableCellDayValue7;
        private XRTableCell xrTableCellDayValue8;
        private XRTableCell xrTableCellDayValue9;
        private XRTableCell xrTableCellDayValue10;
        private XRTableCell xrTableCellDayValue11;
        private XRTableCell xrTableCellDayValue12;
        private XRTableCell xrTableCellDayValue13;
        private XRTableCell xrTableCellDayValue14;
        private XRTableCell xrTableCellDayValue15;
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
        private XRTableCell xrTableCellTotalVacancies;
        private XRTableCell xrTableCellTotalInjustAbsences;
        private XRTableCell xrTableCellTotalJustAbsences;
        private BottomMarginBand BottomMargin;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private ReportHeaderBand ReportHeader;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox3;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabelUsername;
        private XRLabel xrLabel4;
        private XRLine xrLine1;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel_DateHour;
        private XRLine xrLine3;
        private XRTableCell xrTableCellDay1;
        private XRTableCell xrTableCellDay2;
        private XRTableCell xrTableCellDay3;
        private XRTableCell xrTableCellDay4;
        private XRTableCell xrTableCellDay5;
        private XRTableCell xrTableCellDay6;
        private XRTableCell xrTableCellDay7;
        private XRTableCell xrTableCellDay8;
        private XRTableCell xrTableCellDay9;
        private XRTableCell xrTableCellDay10;
        private XRTableCell xrTableCellDay11;
        private XRTableCell xrTableCellDay12;
        private XRTableCell xrTableCellDay13;
        private XRTableCell xrTableCellDay14;
        private XRTableCell xrTableCellDay15;
        private XRTableCell xrTableCellDay16;
        private XRTableCell xrTableCellDay17;
        private XRTableCell xrTableCellDay18;
        private XRTableCell xrTableCellDay19;
        private XRTableCell xrTableCellDay20;
        private XRTableCell xrTableCellDay21;
        private XRTableCell xrTableCellDay22;
        private XRTableCell xrTableCellDay23;
        private XRTableCell xrTableCellDay24;
        private XRTableCell xrTableCellDay25;
        private XRTableCell xrTableCellDay26;
        private XRTableCell xrTableCellDay27;
        private XRTableCell xrTableCellDay28;
        private XRTableCell xrTableCellDay29;
        private XRTableCell xrTableCellDay30;
        private XRTableCell xrTableCellDay31;
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel12;
        private XRLabel xrLabelYear;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel5;

        /// <summary>
        /// Takes the application logic object, which supplies parameters and the current user to
        /// this report.
        /// </summary>
        public EmployeesAbsencesWithDepartmentXtraReport(time.track.logic.Logic logic)
        {
            InitializeComponent();
            // This must come after InitializeComponent, because it writes to controls that the
            // designer code creates.
            InitializeLanguageResource();
            _logic = logic;

            // When set, the bracketed field name makes the number cell show each row's
            // rhEmployeeNumber field in place of its designed content.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";

        }
        /// <summary>
        /// Overwrites the design-time texts of the labels, the header cells and the page counter
        /// with localized strings. AddData can later replace the title with a caller-supplied one.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel4.Text = Resx.User + ":";
            xrLabelReportTitle.Text = Resx.Faults;
            xrTableCell75.Text = Resx.Name;
            xrTableCell199.Text = Resx.TotalDays;
            xrTableCell201.Text = Resx.Vacations;
            xrTableCell203.Text = Resx.UnjAbsence;
            xrTableCell76.Text = Resx.JustifiedAbsencesAbrev;
            xrLabel2.Text = Resx.Subtitle;
            xrLabel7.Text = "- " + Resx.Vacations;
            xrLabel9.Text = "- " + Resx.JustifiedFaults;
            xrLabel10.Text = "- " + Resx.UnjustifiedAbsences;
            xrPageInfo.Format = Resx.Page0Of1;
        }

        /// <summary>
        /// Fills the header for the date range and then binds the employee list. The header cells
        /// are changed in place, so the range shown is whatever the latest call wrote. Any
        /// exception inside the try block is logged and swallowed, which can leave the report
        /// partly set up and without a data source.
        /// </summary>
        public void AddData(List<AbsenceReportViewModel> reportEmployeesAbsencesList, DateTime startDate, DateTime stopDate, string title, bool brandConfig)
        {

            // The image is built from the parameter's logo bytes even when only brandConfig is
            // true.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = time.track.logic.DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // Only a non-empty title replaces the localized default set by
            // InitializeLanguageResource.
            if (title != "")
                xrLabelReportTitle.Text = title;

            try
            {
                xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
                // The label named for the month shows the start date and the one named for the
                // year shows the stop date, both as day-month-year.
                xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
                xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");
                int dayCount = 0;
                int lastCellIndex = 0;
                // Every day column starts with the default blank colour, so columns past the range
                // keep it. Index 0 and 1 are skipped, and so is the last cell of the header row,
                // as the bound Count - 1 shows.
                for (int i = 2; i < xrTableRow6.Cells.Count - 1; i++)
                {
                    xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                }
                // The loop stops at stopDate or after 31 days, whichever comes first. If startDate
                // is after stopDate, no column is filled and lastCellIndex stays 0.
                for (DateTime countDay = startDate; (countDay <= stopDate) && (dayCount < 31); countDay = countDay.AddDays(1.0))
                {
                    // Day columns start at cell index 2, so the n-th day of the range (counting
                    // from 0) lands in cell n + 2. For example, a 10-day range fills cells 2 to
                    // 11.
                    var calculatedCellIndex = dayCount + 2;
                    // This guards against a range longer than the header row has cells, which
                    // would otherwise index out of range.
                    if (calculatedCellIndex >= xrTableRow6.Cells.Count)
                        break;

                    // Only the day of the month is shown, so a range that crosses a month boundary
                    // goes from the last day straight back to 1.
                    xrTableRow6.Cells[calculatedCellIndex].Text = countDay.Day.ToString();
                    xrTableRow6.Cells[calculatedCellIndex].BackColor = Color.WhiteSmoke;
                    xrTableRow7.Cells[calculatedCellIndex].BackColor = Color.WhiteSmoke;
                    xrTableRow2.Cells[calculatedCellIndex].BackColor = Color.WhiteSmoke;

                    // Weekdays keep the WhiteSmoke set just above. Saturday and Sunday override
                    // all three rows with the weekend colour, which is parsed from an HTML colour
                    // string in the parameters.
                    switch (countDay.DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            xrTableRow7.Cells[calculatedCellIndex].Text = Resx.Monday3;
                            break;
                        case DayOfWeek.Tuesday:
                            xrTableRow7.Cells[calculatedCellIndex].Text = Resx.Tuesday3;
                            break;
                        case DayOfWeek.Wednesday:
                            xrTableRow7.Cells[calculatedCellIndex].Text = Resx.Wednesday3;
                            break;
                        case DayOfWeek.Thursday:
                            xrTableRow7.Cells[calculatedCellIndex].Text = Resx.Thursday3;
                            break;
                        case DayOfWeek.Friday:
                            xrTableRow7.Cells[calculatedCellIndex].Text = Resx.Friday3;
                            break;
                        case DayOfWeek.Saturday:
                            xrTableRow6.Cells[calculatedCellIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[calculatedCellIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow2.Cells[calculatedCellIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[calculatedCellIndex].Text = Resx.Saturday3;
                            break;
                        case DayOfWeek.Sunday:
                            xrTableRow6.Cells[calculatedCellIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[calculatedCellIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow2.Cells[calculatedCellIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[calculatedCellIndex].Text = Resx.Sunday3;
                            break;
                    }
                    dayCount++;

                    // This records the last column written, so that the next loop knows where the
                    // unused columns begin.
                    lastCellIndex = calculatedCellIndex;
                }
                // This blanks the text of the header columns after the range. In the 10-day
                // example it clears cells 12 up to the second-last cell, which keeps their default
                // blank colour from the reset loop.
                for (int i = lastCellIndex + 1; i < xrTableRow6.Cells.Count - 1; i++)
                {
                    xrTableRow6.Cells[i].Text = "";
                    xrTableRow7.Cells[i].Text = "";
                }

                // Each call appends a group field, so calling AddData again on the same instance
                // would add a second Department grouping.
                GroupHeader1.GroupFields.Add(new GroupField("Department"));

                // Setting the data source last means the rows are bound only after the header and
                // grouping are ready.
                DataSource = reportEmployeesAbsencesList;
            }
            catch (Exception ex)
            {
                // The error is logged with its message and exception and is not rethrown, so the
                // caller gets no signal that setup failed.
                AppLog.Log.Error($"AddData: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// This runs for each data row and fills the day value cells from that row's Days list.
        /// Cell text and colours are set per row, so every day cell that is found is written on
        /// every row.
        /// </summary>
        private void EmployeesAbsencesWithDepartmentXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            var absenceReportViewModel = GetCurrentRow() as AbsenceReportViewModel;
            if (absenceReportViewModel == null)
                return;

            // At most 31 entries are read, one per day value cell. Days[0] corresponds to the
            // first day of the range written by AddData.
            for (int dayNumber = 0; dayNumber < absenceReportViewModel.Days.Count && dayNumber < 31; dayNumber++)
            {
                var absenceReportDaysViewModel = absenceReportViewModel.Days[dayNumber];
                // The cell is looked up by name, so the n-th entry goes to
                // xrTableCellDayValue{n+1}. If a cell with that name is missing, that day is
                // skipped.
                var xrTableCellDay = FindControl($"xrTableCellDayValue{dayNumber + 1}", true) as XRTableCell;
                // Only days with a non-blank value are written. Other cells get an empty text and
                // the colour of their day column.
                if (xrTableCellDay != null && !string.IsNullOrWhiteSpace(absenceReportDaysViewModel.Value))
                {
                    xrTableCellDay.Text = absenceReportDaysViewModel.Value;
                    xrTableCellDay.BackColor = System.Drawing.ColorTranslator.FromHtml(absenceReportDaysViewModel.BackgroundColor);
                    xrTableCellDay.ForeColor = System.Drawing.ColorTranslator.FromHtml(absenceReportDaysViewModel.ForegroundColor);
                }
                else if (xrTableCellDay != null)
                {
                    xrTableCellDay.Text = string.Empty;
                    // The cell takes the colour of header column dayNumber + 2, so weekend and
                    // blank-column shading carries down through empty cells. Its ForeColor is left
                    // unchanged.
                    xrTableCellDay.BackColor = xrTableRow6.Cells[dayNumber + 2].BackColor;
                }
            }
        }

        /// <summary>
        /// This is the designer dispose pattern: the component container is released only on an
        /// explicit dispose, and the base report is disposed in every case.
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
