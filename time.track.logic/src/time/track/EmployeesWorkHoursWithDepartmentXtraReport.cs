/*
 * Builds a DevExpress report with one column per day of a date range, up to 31 days, and one row
 * of per-day values per employee, grouped by department. The constructor runs the designer setup,
 * applies localized captions, collects the day cells and reads display options from the injected
 * Logic. AddData writes the day numbers, weekday abbreviations and column colours into the header
 * rows, adds the department grouping and then assigns the data source. When the
 * DataSourceRowChanged handler runs for a row, it copies that employee's per-day values and
 * colours into the value cells. Days with no value fall back to the colour of their header column.
 */
using System.Collections;
using System.Linq;
using time.track.logic;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using track.application.ReportViewModel;

namespace time.track
{
    public partial class EmployeesWorkHoursWithDepartmentXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Supplies the display options read here (number column choice, logo bytes, blank and
        /// weekend colours) and the user name shown in the header.
        /// </summary>
        private readonly Logic _logic;

        /// <summary>
        /// The three lists hold the day-number, weekday and day-value cells in day order, so
        /// position 0 is the first day column and position 30 the 31st; LoadInitialData fills them.
        /// </summary>
        private readonly ArrayList daysNumbers;
        private readonly ArrayList daysOfWeeks;
        private readonly ArrayList daysValues;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        /// <summary>
        /// In AddData, xrTableRow6 carries the day numbers, xrTableRow7 the weekday abbreviations
        /// and xrTableRow2 the employee values, all addressed by the same cell index.
        /// </summary>
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCell76;
        private XRTableCell xrTableCellDay1;
        private XRTableCell xrTableCellDay2;
        private XRTableCell xrTableCellDay3;
        private XRTableCell xrTableCellDay4;
        private XRTableCell xrTableCellDay5;
        private XRTableCell xrTableCellDay6;
        private XRTableCell xrTableCellDay7;
        private XRTableCell xrTableCellDay8;
        private XRTableCell xrTableCellDay16;
        private XRTableCell xrTableCellDayWeek1;
        private XRTableCell xrTableCellDayWeek2;
        private XRTableCell xrTableCellDayWeek3;
        private XRTableCell xrTableCellDayWeek4;
        private XRTableCell xrTableCellDayWeek5;
        private XRTableCell xrTableCellDayWeek6;
        private XRTableCell xrTableCellDayWeek7;
        private XRTableCell xrTableCellDayWeek8;
        private XRTableCell xrTableCellDayWeek16;
        private XRTableCell xrTableCellDay9;
        private XRTableCell xrTableCellDay10;
        private XRTableCell xrTableCellDay11;
        private XRTableCell xrTableCellDay12;
        private XRTableCell xrTableCellDay13;
        private XRTableCell xrTableCellDay14;
        private XRTableCell xrTableCellDay15;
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
        private XRTableCell xrTableCellDay31;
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
        private XRTableCell xrTableCellDay28;
        private XRTableCell xrTableCellDay29;
        private XRTableCell xrTableCellDay30;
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
        private XRLabel xrLabel7;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel8;
        private XRLabel xrLabel6;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox3;
        private XRPageInfo xrPageInfo;
        private XRLine xrLine3;
        private XRLabel xrLabel5;
        private XRLine xrLine1;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel_DateHour;
        private XRLabel xrLabelUsername;
        private XRLabel xrLabelYear;
        private XRLabel xrLabel12;
        private XRLabel xrLabelMonth;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel1;

        /// <summary>
        /// Order matters: InitializeComponent creates the cells that InitializeLanguageResource and
        /// LoadInitialData write to or collect, so both must run after it.
        /// </summary>
        public EmployeesWorkHoursWithDepartmentXtraReport(Logic logic)
        {
            InitializeComponent();

            InitializeLanguageResource();

            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();
            LoadInitialData();
            _logic = logic;
            
            // When the option is on, the number cell's text becomes a bracketed field reference,
            // so each detail row shows that row's rhEmployeeNumber; otherwise the cell keeps what
            // InitializeComponent gave it.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Replaces captions with localized resource strings and must run after
        /// InitializeComponent; Page0Of1 is used as the page-info format pattern rather than as
        /// plain display text.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = global::track.resources.Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = global::track.resources.Resources.Localization.Resx.DateHour;
            xrLabel5.Text = global::track.resources.Resources.Localization.Resx.User + ":";
            xrPageInfo.Format = global::track.resources.Resources.Localization.Resx.Page0Of1;
            xrLabelReportTitle.Text = global::track.resources.Resources.Localization.Resx.ReportWorkingDays;
            xrTableCell75.Text = global::track.resources.Resources.Localization.Resx.Name + ":";
            xrTableCell199.Text = global::track.resources.Resources.Localization.Resx.TotalHours;
            xrTableCell201.Text = global::track.resources.Resources.Localization.Resx.Expected;
            xrTableCell203.Text = global::track.resources.Resources.Localization.Resx.Effective;
            xrLabel2.Text = global::track.resources.Resources.Localization.Resx.Subtitle + ":";
            xrLabel7.Text = "- " + global::track.resources.Resources.Localization.Resx.WorkingDays;
            xrLabel8.Text = "- " + global::track.resources.Resources.Localization.Resx.DaysExtra;
        }

        /// <summary>
        /// Adds the cells by their name suffix 1 to 31, so each list's position i matches the
        /// (i+1)th day column regardless of the order in which the fields are declared.
        /// </summary>
        private void LoadInitialData()
        {
            daysNumbers.Add(xrTableCellDay1);
            daysNumbers.Add(xrTableCellDay2);
            daysNumbers.Add(xrTableCellDay3);
            daysNumbers.Add(xrTableCellDay4);
            daysNumbers.Add(xrTableCellDay5);
            daysNumbers.Add(xrTableCellDay6);
            daysNumbers.Add(xrTableCellDay7);
            daysNumbers.Add(xrTableCellDay8);
            daysNumbers.Add(xrTableCellDay9);
            daysNumbers.Add(xrTableCellDay10);
            daysNumbers.Add(xrTableCellDay11);
            daysNumbers.Add(xrTableCellDay12);
            daysNumbers.Add(xrTableCellDay13);
            daysNumbers.Add(xrTableCellDay14);
            daysNumbers.Add(xrTableCellDay15);
            daysNumbers.Add(xrTableCellDay16);
            daysNumbers.Add(xrTableCellDay17);
            daysNumbers.Add(xrTableCellDay18);
            daysNumbers.Add(xrTableCellDay19);
            daysNumbers.Add(xrTableCellDay20);
            daysNumbers.Add(xrTableCellDay21);
            daysNumbers.Add(xrTableCellDay22);
            daysNumbers.Add(xrTableCellDay23);
            daysNumbers.Add(xrTableCellDay24);
            daysNumbers.Add(xrTableCellDay25);
            daysNumbers.Add(xrTableCellDay26);
            daysNumbers.Add(xrTableCellDay27);
            daysNumbers.Add(xrTableCellDay28);
            daysNumbers.Add(xrTableCellDay29);
            daysNumbers.Add(xrTableCellDay30);
            daysNumbers.Add(xrTableCellDay31);

            daysOfWeeks.Add(xrTableCellDayWeek1);
            daysOfWeeks.Add(xrTableCellDayWeek2);
            daysOfWeeks.Add(xrTableCellDayWeek3);
            daysOfWeeks.Add(xrTableCellDayWeek4);
            daysOfWeeks.Add(xrTableCellDayWeek5);
            daysOfWeeks.Add(xrTableCellDayWeek6);
            daysOfWeeks.Add(xrTableCellDayWeek7);
            daysOfWeeks.Add(xrTableCellDayWeek8);
            daysOfWeeks.Add(xrTableCellDayWeek9);
            daysOfWeeks.Add(xrTableCellDayWeek10);
            daysOfWeeks.Add(xrTableCellDayWeek11);
            daysOfWeeks.Add(xrTableCellDayWeek12);
            daysOfWeeks.Add(xrTableCellDayWeek13);
            daysOfWeeks.Add(xrTableCellDayWeek14);
            daysOfWeeks.Add(xrTableCellDayWeek15);
            daysOfWeeks.Add(xrTableCellDayWeek16);
            daysOfWeeks.Add(xrTableCellDayWeek17);
            daysOfWeeks.Add(xrTableCellDayWeek18);
            daysOfWeeks.Add(xrTableCellDayWeek19);
            daysOfWeeks.Add(xrTableCellDayWeek20);
            daysOfWeeks.Add(xrTableCellDayWeek21);
            daysOfWeeks.Add(xrTableCellDayWeek22);
            daysOfWeeks.Add(xrTableCellDayWeek23);
            daysOfWeeks.Add(xrTableCellDayWeek24);
            daysOfWeeks.Add(xrTableCellDayWeek25);
            daysOfWeeks.Add(xrTableCellDayWeek26);
            daysOfWeeks.Add(xrTableCellDayWeek27);
            daysOfWeeks.Add(xrTableCellDayWeek28);
            daysOfWeeks.Add(xrTableCellDayWeek29);
            daysOfWeeks.Add(xrTableCellDayWeek30);
            daysOfWeeks.Add(xrTableCellDayWeek31);

            daysValues.Add(xrTableCellDayValue1);
            daysValues.Add(xrTableCellDayValue2);
            daysValues.Add(xrTableCellDayValue3);
            daysValues.Add(xrTableCellDayValue4);
            daysValues.Add(xrTableCellDayValue5);
            daysValues.Add(xrTableCellDayValue6);
            daysValues.Add(xrTableCellDayValue7);
            daysValues.Add(xrTableCellDayValue8);
            daysValues.Add(xrTableCellDayValue9);
            daysValues.Add(xrTableCellDayValue10);
            daysValues.Add(xrTableCellDayValue11);
            daysValues.Add(xrTableCellDayValue12);
            daysValues.Add(xrTableCellDayValue13);
            daysValues.Add(xrTableCellDayValue14);
            daysValues.Add(xrTableCellDayValue15);
            daysValues.Add(xrTableCellDayValue16);
            daysValues.Add(xrTableCellDayValue17);
            daysValues.Add(xrTableCellDayValue18);
            daysValues.Add(xrTableCellDayValue19);
            daysValues.Add(xrTableCellDayValue20);
            daysValues.Add(xrTableCellDayValue21);
            daysValues.Add(xrTableCellDayValue22);
            daysValues.Add(xrTableCellDayValue23);
            daysValues.Add(xrTableCellDayValue24);
            daysValues.Add(xrTableCellDayValue25);
            daysValues.Add(xrTableCellDayValue26);
            daysValues.Add(xrTableCellDayValue27);
            daysValues.Add(xrTableCellDayValue28);
            daysValues.Add(xrTableCellDayValue29);
            daysValues.Add(xrTableCellDayValue30);
            daysValues.Add(xrTableCellDayValue31);
        }


        /// <summary>
        /// Columns are positional: the first day column is startDate whatever its day of month, the
        /// range is inclusive at both ends, and a range longer than 31 days shows only its first 31
        /// days.
        /// </summary>
        public void AddData(List<DaysHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
        {

            // brandConfig alone is enough to enter this branch; without it, a non-empty logo byte
            // array is needed.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            // The header shows the user name from the logic's employee details, not a value from
            // the data rows.
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Despite their names, xrLabelMonth shows the range start and xrLabelYear the range
            // end, both as day-month-year.
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

            // Every loop here starts at index 2, so the first two cells of each row are never
            // written by AddData.
            const int startIndex = 2;

            // Resets the day columns to the blank colour before the range is painted, so columns
            // past the range stay blank; the last cell of each row is excluded. xrTableRow7 and
            // xrTableRow2 are indexed by xrTableRow6's count, so each needs at least that many
            // cells minus one.
            for (int i = startIndex; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            int currentDay = 0;
            int last_index = startIndex;
            // The comparison includes the time of day, so a startDate with a later time than
            // stopDate drops the final day, e.g. a 09:00 start and a 00:00 stop end the loop one
            // day early; if startDate is after stopDate no column is filled.
            for (DateTime date = startDate; date <= stopDate && currentDay < 31; date = date.AddDays(1))
            {
                int index = currentDay + startIndex;
                // Unlike the reset and clearing loops, this guard lets the last cell of
                // xrTableRow6 be written.
                if (index >= xrTableRow6.Cells.Count) break;

                // Each day in range gets its day of month and a WhiteSmoke background in all three
                // rows, replacing the blank colour; weekend days override it below.
                xrTableRow6.Cells[index].Text = date.Day.ToString();
                xrTableRow6.Cells[index].BackColor = System.Drawing.Color.WhiteSmoke;
                xrTableRow7.Cells[index].BackColor = System.Drawing.Color.WhiteSmoke;
                xrTableRow2.Cells[index].BackColor = System.Drawing.Color.WhiteSmoke;

                // Weekdays only get their localized three-letter name; Saturday and Sunday also
                // repaint all three rows with WeekendsBackColor, parsed as an HTML colour string.
                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        xrTableRow7.Cells[index].Text = global::track.resources.Resources.Localization.Resx.Monday3;
                        break;
                    case DayOfWeek.Tuesday:
                        xrTableRow7.Cells[index].Text = global::track.resources.Resources.Localization.Resx.Tuesday3;
                        break;
                    case DayOfWeek.Wednesday:
                        xrTableRow7.Cells[index].Text = global::track.resources.Resources.Localization.Resx.Wednesday3;
                        break;
                    case DayOfWeek.Thursday:
                        xrTableRow7.Cells[index].Text = global::track.resources.Resources.Localization.Resx.Thursday3;
                        break;
                    case DayOfWeek.Friday:
                        xrTableRow7.Cells[index].Text = global::track.resources.Resources.Localization.Resx.Friday3;
                        break;
                    case DayOfWeek.Saturday:
                        xrTableRow6.Cells[index].BackColor =
                            System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[index].BackColor =
                            System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[index].BackColor =
                            System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[index].Text = global::track.resources.Resources.Localization.Resx.Saturday3;
                        break;
                    case DayOfWeek.Sunday:
                        xrTableRow6.Cells[index].BackColor =
                            System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[index].BackColor =
                            System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[index].BackColor =
                            System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[index].Text = global::track.resources.Resources.Localization.Resx.Sunday3;
                        break;
                }
                currentDay++;
                // last_index ends on the last filled column; e.g. a 28-day range fills indexes 2
                // to 29 and leaves last_index at 29.
                last_index = index;
            }

            // remove from text field to not confuse the user with weekday also
            for (int i = last_index + 1; i < xrTableRow6.Cells.Count - 1; i++)
            {
                // With the 28-day example, clearing starts at index 30; with an empty range
                // last_index stays 2, so clearing starts at 3 and cell 2 keeps its earlier text.
                xrTableRow6.Cells[i].Text = "";
                xrTableRow7.Cells[i].Text = "";
            }

            // Each call adds one more group field, so the data items need a department member, and
            // a second call on the same report instance adds a second department level.
            GroupField groupField_department = new GroupField
            {
                FieldName = "department"
            };
            GroupHeader1.GroupFields.Add(groupField_department);

            // The data source is set last, once the header layout and grouping are in place.
            DataSource = data;
        }

        /// <summary>
        /// Days[i] goes to the (i+1)th value column, which lines up with xrTableRow6 cell i+2; a
        /// range starting on the 15th puts Days[0] under the header 15. Value cells past
        /// row.Days.Count, or past 31, are not touched here.
        /// </summary>
        private void EmployeesWorkHoursWithDepartmentXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Rows of any other type leave every value cell as it is.
            if (GetCurrentRow() is not DaysHoursReportViewModel row) return;

            for (int i = 0; i < row.Days.Count && i < 31; i++)
            {
                var dayData = row.Days[i];
                // The cell is looked up by name, so renaming a DayValue cell in the designer
                // silently drops that day. A day with a blank value clears the cell's text and
                // takes back the colour of its day column.
                var cell = FindControl($"xrTableCellDayValue{i + 1}", true) as XRTableCell;
                if (cell != null && !string.IsNullOrWhiteSpace(dayData.Value))
                {
                    cell.Text = dayData.Value;
                    // Both colours come from the view model as HTML colour strings.
                    cell.BackColor = System.Drawing.ColorTranslator.FromHtml(dayData.BackgroundColor);
                    cell.ForeColor = System.Drawing.ColorTranslator.FromHtml(dayData.ForegroundColor);
                }
                else if (cell != null)
                {
                    cell.Text = string.Empty;
                    // xrTableRow6.Cells[i + 2] is the header cell of the same day, so the blank
                    // value shows the WhiteSmoke, weekend or blank colour that AddData set for
                    // that day.
                    cell.BackColor = xrTableRow6.Cells[i + 2].BackColor;
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose, then lets the
        /// base report release its own resources.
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
