/*
 * Builds a DevExpress work-hours report that lays out up to 31 day columns, one per date in a
 * chosen range, with one detail row per employee view model. The constructor has the designer code
 * create the controls, puts localized text on the fixed labels, collects the per-day cells in day
 * order, and can swap the employee-number cell to a different bound field. AddData must run before
 * the report is rendered. It fills the header, then writes day numbers and weekday names into the
 * two header rows and shades weekend columns. Last, it binds the list. The row-changed handler
 * then fills each row's value cells and reuses the column colours that AddData left on the
 * day-number row.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using track.application.ReportViewModel;
using System.Collections.Generic;
using track.resources.Resources.Localization;

namespace time.track
{
    public partial class EmployeesWorkHoursXtraReportVh : XtraReport
    {
        /// <summary>
        /// Source of the report parameters (colours, logo bytes, numbering flag) and of the current
        /// user's name. It is assigned in the constructor and read again by AddData and the row
        /// handler.
        /// </summary>
        private readonly track.logic.Logic _logic;
        /// <summary>
        /// The three lists hold the day cells in day order, so index 0 is day 1 and index 30 is day
        /// 31. Position n in each list belongs to the same column.
        /// </summary>
        private readonly ArrayList daysNumbers;
        private readonly ArrayList daysOfWeeks;
        private readonly ArrayList daysValues;

        #region Constructor
        /// <summary>
        /// Order matters here. InitializeComponent creates every control field, and until it runs
        /// those fields are null. So it must come before InitializeLanguageResource, which would
        /// dereference null labels, and before LoadInitialData, which would only store nulls in the
        /// lists.
        /// </summary>
        public EmployeesWorkHoursXtraReportVh(track.logic.Logic logic)
        {
            InitializeComponent();
            InitializeLanguageResource();

            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();
            LoadInitialData();

            // The logic object is stored only after the cell lists are built. The parameter check
            // below must stay after this assignment, because _logic is null before it.
            _logic = logic;

            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                // The bracketed field name replaces the designer text, so the number cell shows
                // each row's rhEmployeeNumber value instead of its default content.
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }

        }

        /// <summary>
        /// This only overwrites control texts with Resx strings, so calling it again simply
        /// reapplies the current resource values. It is public, so callers can rerun it.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            // The colon is added in code and is not part of the resource string. The name label
            // below follows the same pattern.
            xrLabel4.Text = Resx.User + ":";
            xrLabelReportTitle.Text = Resx.WorkHours;
            xrTableCell75.Text = Resx.Name + ":";
            xrTableCell199.Text = Resx.TotalHours;
            xrTableCell201.Text = Resx.Expected;
            xrTableCell203.Text = Resx.Effective;
            // This sets the page-info format string, not its text. The control fills in the page
            // values when it renders.
            this.xrPageInfo.Format = Resx.Page0Of1; 
        }

        /// <summary>
        /// Adds exactly 31 cells to each list, in ascending day order. Keep the three blocks
        /// aligned: inserting or reordering one entry shifts every later day in that list only.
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
        #endregion

        #region methods
        /// <summary>
        /// Sets up the header and the day columns for the range from startDate to stopDate, then
        /// binds data. Call it once before rendering, because the row handler depends on the column
        /// colours it leaves on the day-number row. A range longer than 31 days shows only its
        /// first 31 dates.
        /// </summary>
        public void AddData(List<DaysHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
        {
            // When brandConfig is true, the logo is loaded whatever the stored bytes hold.
            // Otherwise it is loaded only when logo bytes exist and are not empty.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                xrPictureBox1.Image = track.logic.DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The labels get the start and stop dates as two-digit day, two-digit month and
            // four-digit year, separated by hyphens.
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

            //Loop days of month
            for (var a = 2; a < xrTableRow6.Cells.Count - 1; a++)
            {
                // First resets columns 2 through Count-2 in all three rows to the blank colour.
                // Any column the date loop does not reach keeps this colour. The first two cells
                // and the last cell of each row are never touched here.
                xrTableRow6.Cells[a].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[a].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[a].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }
            // i counts the dates placed so far. lastCol remembers the last column written, so the
            // clearing loop below knows where to start.
            var i = 0;
            var lastCol = 0;
            // This stops at whichever comes first: the stop date or 31 dates. For example, a range
            // covering days 1 to 10 fills columns 2 to 11 and leaves lastCol at 11.
            for (var d = startDate; d <= stopDate && i < 31; d = d.AddDays(1))
            {
                // Day columns start at cell index 2, after the two leading cells. So date number i
                // goes to column i+2.
                int col = (i + 2);
                // This guards against a table with fewer cells than the range needs. Extra dates
                // are dropped rather than indexing past the row.
                if (col >= xrTableRow6.Cells.Count)
                {
                    break;
                }
                xrTableRow6.Cells[col].Text = d.Day.ToString();
                // Each column that holds a date is repainted WhiteSmoke over the blank colour, in
                // all three rows. The weekend cases below then override it.
                xrTableRow6.Cells[col].BackColor = Color.WhiteSmoke;
                xrTableRow7.Cells[col].BackColor = Color.WhiteSmoke;
                xrTableRow2.Cells[col].BackColor = Color.WhiteSmoke;
                // Weekdays get their localized name in the weekday row. Saturday and Sunday also
                // get the configured weekend colour, which is parsed from an HTML colour string
                // and applied to the number, weekday and value rows alike.
                switch (d.DayOfWeek)
                {
                    case System.DayOfWeek.Monday:
                        xrTableRow7.Cells[col].Text = Resx.Monday3;
                        break;
                    case System.DayOfWeek.Tuesday:
                        xrTableRow7.Cells[col].Text = Resx.Tuesday3;
                        break;
                    case System.DayOfWeek.Wednesday:
                        xrTableRow7.Cells[col].Text = Resx.Wednesday3;
                        break;
                    case System.DayOfWeek.Thursday:
                        xrTableRow7.Cells[col].Text = Resx.Thursday3;
                        break;
                    case System.DayOfWeek.Friday:
                        xrTableRow7.Cells[col].Text = Resx.Friday3;
                        break;
                    case System.DayOfWeek.Saturday:
                        xrTableRow6.Cells[col].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[col].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[col].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[col].Text = Resx.Saturday3;
                        break;
                    case System.DayOfWeek.Sunday:
                        xrTableRow6.Cells[col].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[col].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[col].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[col].Text = Resx.Sunday3;
                        break;
                }
                // lastCol is updated only after a column is fully written, so it always points at
                // a filled column.
                i++;
                lastCol = col;
            }

            // Clears the text of the columns after the last date, up to the next-to-last cell, so
            // no earlier or designer text remains there. For a 28-day range, lastCol is 29 and
            // columns 30 onward are blanked. Their colour stays the blank colour set above.
            for (int col = (lastCol + 1); col < xrTableRow6.Cells.Count - 1; col++)
            {
                xrTableRow6.Cells[col].Text = "";
                xrTableRow7.Cells[col].Text = "";
            }



            // The list is bound last, after all header cells are prepared. Each element becomes
            // one detail row.
            DataSource = data;

        }


        /// <summary>
        /// Runs per data row. It writes that row's day values into the value cells, in the same
        /// column order that AddData used for dates.
        /// </summary>
        private void EmployeesWorkHoursXtraReportVh_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Rows that are not DaysHoursReportViewModel instances give null here, and the handler
            // does nothing for them.
            var viewModel = GetCurrentRow() as DaysHoursReportViewModel;

            if (viewModel == null)
            {
                return;
            }

            // Days[index] goes to value cell index+1, which is column index+2. So Days must be in
            // date order starting at the same startDate given to AddData. At most 31 entries are
            // used.
            for (var index = 0; index < viewModel.Days.Count && index < 31; index++)
            {
                DaysHoursReportViewModelDaysViewModel day = viewModel.Days[index];

                // The cell is looked up by its control name, with a recursive search through child
                // controls. A name that is not found gives null, and that day is skipped.
                var xrTableCellDayValue = this.FindControl($"xrTableCellDayValue{index + 1}", true) as XRTableCell;

                // A null, empty or whitespace value clears the cell's text and gives it back
                // the colour of its day column. Only non-blank values set their own colours.
                if (xrTableCellDayValue != null && !string.IsNullOrWhiteSpace(day.Value))
                {
                    xrTableCellDayValue.Text = day.Value;
                    // The background and text colours both come from HTML colour strings on the
                    // day entry.
                    xrTableCellDayValue.BackColor = System.Drawing.ColorTranslator.FromHtml(day.BackgroundColor);
                    xrTableCellDayValue.ForeColor = System.Drawing.ColorTranslator.FromHtml(day.ForegroundColor);
                }
                else if (xrTableCellDayValue != null)
                {
                    xrTableCellDayValue.Text = string.Empty;
                    // The column colour is copied from the day-number row, so an empty value cell
                    // still matches its column, for example shaded on weekends. This relies on
                    // AddData having coloured that row first.
                    xrTableCellDayValue.BackColor = xrTableRow6.Cells[index + 2].BackColor;
                }
            }
        }
        #endregion

        #region Variables
        /// <summary>
        /// This is the designer container. Dispose releases it only on a disposing call.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        /// <summary>
        /// This is the day-number header row. Its day-column colours also set the background for
        /// empty value cells.
        /// </summary>
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        /// <summary>
        /// This is the weekday-name header row, filled and coloured by AddData.
        /// </summary>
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
        /// <summary>
        /// This is the detail row whose day cells take per-row values. AddData also gives it the
        /// column colours.
        /// </summary>
        private XRTableRow xrTableRow2;
        /// <summary>
        /// This cell may be rebound to rhEmployeeNumber in the constructor, depending on a
        /// parameter.
        /// </summary>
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
        private ReportHeaderBand ReportHeader;
        private PageFooterBand PageFooter;
        /// <summary>
        /// This picture box receives the logo image in AddData.
        /// </summary>
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabelReportTitle;
        public XRLabel xrLabel_report;
        private XRPictureBox xrPictureBox3;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel_DateHour;
        private XRLine xrLine3;
        private XRLine xrLine1;
        private XRLabel xrLabel4;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        /// <summary>
        /// Despite its name, this label shows the start date of the range. The year label below
        /// shows the stop date.
        /// </summary>
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel12;
        private XRLabel xrLabelYear;
        #endregion

        #region Disposed
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only when Dispose is called with disposing true. The base
            // class is disposed in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
