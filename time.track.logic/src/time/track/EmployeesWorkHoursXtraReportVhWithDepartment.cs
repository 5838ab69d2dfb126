/*
 * Lays out a DevExpress XtraReport of employees' per-day work-hour values over a period of up to
 * 31 days, with rows grouped by department. The constructor builds the designer controls, sets
 * localized captions and collects the 31 day-number, weekday and day-value cells into lists. It
 * then reads a profile option that can rebind the number column. AddData is called next with the
 * rows and the period: it fills the header, writes a day number and weekday into one column per
 * date, colours weekend and unused columns from profile parameters, groups by department and binds
 * the rows. The DataSourceRowChanged handler then copies each row's per-day values and colours
 * into the day-value cells, falling back to the colour AddData left in that day's header column.
 */
namespace time.track
{
    using DevExpress.XtraReports.UI;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using Resources = global::track.resources.Resources.Localization.Resx;
    using time.track.logic;
    using global::track.application.ReportViewModel;

    public partial class EmployeesWorkHoursXtraReportVhWithDepartment : XtraReport
    {
        /// <summary>
        /// Source of the profile parameters (colours, logo bytes, the number-column option) and of
        /// the current user's name; AddData and the constructor read it.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// Day-number header cells in day order, so index 0 holds the cell for day 1;
        /// LoadInitialData fills it.
        /// </summary>
        private readonly ArrayList daysNumbers;
        /// <summary>
        /// Weekday header cells, in the same day order as daysNumbers.
        /// </summary>
        private readonly ArrayList daysOfWeeks;
        /// <summary>
        /// Per-employee day-value cells, in the same day order as the two header lists.
        /// </summary>
        private readonly ArrayList daysValues;

        /// <summary>
        /// Designer component container; Dispose releases it when it is not null.
        /// </summary>
        private IContainer components;

        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        /// <summary>
        /// AddData and the row handler use one column index across xrTableRow6, xrTableRow7 and
        /// xrTableRow2: index 0 and 1 are the number and name columns, day columns start at index
        /// 2, and the last cell is excluded from the day loops. The three rows must keep that cell
        /// order.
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
        /// <summary>
        /// The detail row whose day-value cells the row handler fills; its cells are reused for
        /// every data row.
        /// </summary>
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
        private ReportHeaderBand ReportHeader;
        private PageFooterBand PageFooter;
        private XRPictureBox xrPictureBox1;
        /// <summary>
        /// Public, so code outside the class can change the report title after the localized text
        /// is set.
        /// </summary>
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
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel12;
        private XRLabel xrLabelYear;
        /// <summary>
        /// The band AddData groups by the department field.
        /// </summary>
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel7;

        public EmployeesWorkHoursXtraReportVhWithDepartment(Logic logic)
        {
            // InitializeComponent creates every control field declared above; they are null until
            // it runs, so InitializeLanguageResource and LoadInitialData must follow it.
            InitializeComponent();
            this.InitializeLanguageResource();

            // The lists must exist before LoadInitialData, which only adds to them.
            this.daysNumbers = new ArrayList();
            this.daysOfWeeks = new ArrayList();
            this.daysValues = new ArrayList();
            //
            // Load initial data
            //
            this.LoadInitialData();
            // _logic is assigned after LoadInitialData. Nothing called before this line may use
            // _logic.
            this._logic = logic;

            // With this option the number column binds to rhEmployeeNumber instead of the field
            // set in the designer.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                this.xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Sets the fixed captions from the localized Resx strings. The strings are read once,
        /// here, so a culture change after construction does not relabel this instance.
        /// </summary>
        public void InitializeLanguageResource()
        {
            this.xrLabel_report.Text = Resources.Report;
            this.xrLabel_DateHour.Text = Resources.DateHour;
            this.xrLabel4.Text = Resources.User + ":";
            this.xrLabelReportTitle.Text = Resources.WorkHours;
            this.xrTableCell75.Text = Resources.Name + ":";
            this.xrTableCell199.Text = Resources.TotalHours;
            this.xrTableCell201.Text = Resources.Expected;
            this.xrTableCell203.Text = Resources.Effective;
            // Page0Of1 is the localized format string that xrPageInfo uses for its page text.
            this.xrPageInfo.Format = Resources.Page0Of1;
        }

        /// <summary>
        /// This builds three parallel lists, each with one cell for days 1 to 31 in order, so one
        /// index addresses the same day in each list.
        /// </summary>
        private void LoadInitialData()
        {
            // The order of these Add calls defines the index, so keep day 1 first and day 31 last
            // in each of the three blocks.
            this.daysNumbers.Add(this.xrTableCellDay1);
            this.daysNumbers.Add(this.xrTableCellDay2);
            this.daysNumbers.Add(this.xrTableCellDay3);
            this.daysNumbers.Add(this.xrTableCellDay4);
            this.daysNumbers.Add(this.xrTableCellDay5);
            this.daysNumbers.Add(this.xrTableCellDay6);
            this.daysNumbers.Add(this.xrTableCellDay7);
            this.daysNumbers.Add(this.xrTableCellDay8);
            this.daysNumbers.Add(this.xrTableCellDay9);
            this.daysNumbers.Add(this.xrTableCellDay10);
            this.daysNumbers.Add(this.xrTableCellDay11);
            this.daysNumbers.Add(this.xrTableCellDay12);
            this.daysNumbers.Add(this.xrTableCellDay13);
            this.daysNumbers.Add(this.xrTableCellDay14);
            this.daysNumbers.Add(this.xrTableCellDay15);
            this.daysNumbers.Add(this.xrTableCellDay16);
            this.daysNumbers.Add(this.xrTableCellDay17);
            this.daysNumbers.Add(this.xrTableCellDay18);
            this.daysNumbers.Add(this.xrTableCellDay19);
            this.daysNumbers.Add(this.xrTableCellDay20);
            this.daysNumbers.Add(this.xrTableCellDay21);
            this.daysNumbers.Add(this.xrTableCellDay22);
            this.daysNumbers.Add(this.xrTableCellDay23);
            this.daysNumbers.Add(this.xrTableCellDay24);
            this.daysNumbers.Add(this.xrTableCellDay25);
            this.daysNumbers.Add(this.xrTableCellDay26);
            this.daysNumbers.Add(this.xrTableCellDay27);
            this.daysNumbers.Add(this.xrTableCellDay28);
            this.daysNumbers.Add(this.xrTableCellDay29);
            this.daysNumbers.Add(this.xrTableCellDay30);
            this.daysNumbers.Add(this.xrTableCellDay31);

            // Same ordering rule as daysNumbers: index n is the weekday cell for day n+1.
            this.daysOfWeeks.Add(this.xrTableCellDayWeek1);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek2);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek3);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek4);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek5);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek6);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek7);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek8);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek9);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek10);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek11);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek12);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek13);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek14);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek15);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek16);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek17);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek18);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek19);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek20);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek21);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek22);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek23);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek24);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek25);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek26);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek27);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek28);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek29);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek30);
            this.daysOfWeeks.Add(this.xrTableCellDayWeek31);

            // Same ordering rule: index n is the value cell for day n+1.
            this.daysValues.Add(this.xrTableCellDayValue1);
            this.daysValues.Add(this.xrTableCellDayValue2);
            this.daysValues.Add(this.xrTableCellDayValue3);
            this.daysValues.Add(this.xrTableCellDayValue4);
            this.daysValues.Add(this.xrTableCellDayValue5);
            this.daysValues.Add(this.xrTableCellDayValue6);
            this.daysValues.Add(this.xrTableCellDayValue7);
            this.daysValues.Add(this.xrTableCellDayValue8);
            this.daysValues.Add(this.xrTableCellDayValue9);
            this.daysValues.Add(this.xrTableCellDayValue10);
            this.daysValues.Add(this.xrTableCellDayValue11);
            this.daysValues.Add(this.xrTableCellDayValue12);
            this.daysValues.Add(this.xrTableCellDayValue13);
            this.daysValues.Add(this.xrTableCellDayValue14);
            this.daysValues.Add(this.xrTableCellDayValue15);
            this.daysValues.Add(this.xrTableCellDayValue16);
            this.daysValues.Add(this.xrTableCellDayValue17);
            this.daysValues.Add(this.xrTableCellDayValue18);
            this.daysValues.Add(this.xrTableCellDayValue19);
            this.daysValues.Add(this.xrTableCellDayValue20);
            this.daysValues.Add(this.xrTableCellDayValue21);
            this.daysValues.Add(this.xrTableCellDayValue22);
            this.daysValues.Add(this.xrTableCellDayValue23);
            this.daysValues.Add(this.xrTableCellDayValue24);
            this.daysValues.Add(this.xrTableCellDayValue25);
            this.daysValues.Add(this.xrTableCellDayValue26);
            this.daysValues.Add(this.xrTableCellDayValue27);
            this.daysValues.Add(this.xrTableCellDayValue28);
            this.daysValues.Add(this.xrTableCellDayValue29);
            this.daysValues.Add(this.xrTableCellDayValue30);
            this.daysValues.Add(this.xrTableCellDayValue31);
        }

        /// <summary>
        /// Prepares the layout for one period and binds the rows. Call it before the report
        /// renders, because the row handler reads the header colours set here. For a period from
        /// the 16th of one month to the 15th of the next, the columns read 16, 17, up to the
        /// month's last day, then 1 to 15.
        /// </summary>
        public void AddData(List<DaysHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
        {
            // Set Company Logo (con Parámetros de Perfil)
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length != 0))
            {
                // The logo is set when brandConfig is true or when the profile holds non-empty
                // logo bytes; in both cases the bytes come from CompanyLogoBytes. When neither
                // holds, xrPictureBox1 keeps the image it already has.
                this.xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            // Set Username
            this.xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // xrLabelMonth and xrLabelYear hold the period start and end dates, both in
            // day-month-year format.
            this.xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            this.xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

            //
            // Set default days columns colors
            //
            for (var i = 2; i < this.xrTableRow6.Cells.Count - 1; i++)
            {
                // Blank color from profile parameters
                this.xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                // Index 2 onward skips the number and name cells, and stopping at Count - 1 leaves
                // the final cell's colour alone. Columns that later receive a date are repainted
                // in the loop below, so only columns past the period keep this blank colour.
                this.xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                this.xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;                
            }

            // Zero-based count of dates written so far. With the < 31 test it caps the output, so
            // a 40-day period prints only its first 31 dates.
            var currentDayNumber = 0;
            // Cell index of the last column that received a date; the clean-up loop starts after
            // it.
            var lastIndex = 0;
            // Fills at most 31 day columns, one per date from startDate to stopDate inclusive. If
            // stopDate is before startDate the loop never runs, lastIndex stays 0, and the
            // clean-up loop below blanks every header column from index 1 on.
            for (var currentDay = startDate; currentDay <= stopDate && currentDayNumber < 31; currentDay = currentDay.AddDays(1), currentDayNumber++)
            {
                // Day columns start at cell index 2 in the header rows, after the number and name
                // columns. So the first date goes to cell 2 and the 31st to cell 32.
                int j = currentDayNumber + 2;
                // This guards against a header row with fewer cells than the period needs. Without
                // it a short layout would throw on the indexer instead of printing a truncated
                // period.
                if (j >= this.xrTableRow6.Cells.Count)
                {
                    // Avoid out of bounds index.
                    break;
                }

                // Only the day of the month is printed, without the month, so a period that
                // crosses a month end reads, for example, 30, 31, 1, 2.
                this.xrTableRow6.Cells[j].Text = currentDay.Day.ToString();
                


                //
                // Set days of week
                //
                this.xrTableRow6.Cells[j].BackColor = Color.WhiteSmoke;
                // WhiteSmoke marks a column as inside the period, as opposed to the profile blank
                // colour left on columns past stopDate. The weekend cases below overwrite it in
                // all three rows.
                this.xrTableRow7.Cells[j].BackColor = Color.WhiteSmoke;
                this.xrTableRow2.Cells[j].BackColor = Color.WhiteSmoke;
                // Monday to Friday only set the weekday text from the Resources ...3 strings and
                // keep WhiteSmoke. Saturday and Sunday also replace WhiteSmoke with the weekend
                // colour.
                switch (currentDay.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        {
                            this.xrTableRow7.Cells[j].Text = Resources.Monday3;

                            break;
                        }
                    case DayOfWeek.Tuesday:
                        {
                            this.xrTableRow7.Cells[j].Text = Resources.Tuesday3;

                            break;
                        }
                    case DayOfWeek.Wednesday:
                        {
                            this.xrTableRow7.Cells[j].Text = Resources.Wednesday3;

                            break;
                        }
                    case DayOfWeek.Thursday:
                        {
                            this.xrTableRow7.Cells[j].Text = Resources.Thursday3;

                            break;
                        }
                    case DayOfWeek.Friday:
                        {
                            this.xrTableRow7.Cells[j].Text = Resources.Friday3;

                            break;
                        }
                    case DayOfWeek.Saturday:
                        {
                            // WeekendsBackColor is an HTML colour string. ColorTranslator.FromHtml
                            // throws on text it cannot parse, which stops the whole report.
                            this.xrTableRow6.Cells[j].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            this.xrTableRow7.Cells[j].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            this.xrTableRow2.Cells[j].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            // The Saturday text is set after the colours, so a parse failure in
                            // WeekendsBackColor leaves this cell's text unset.
                            this.xrTableRow7.Cells[j].Text = Resources.Saturday3;

                            break;
                        }
                    case DayOfWeek.Sunday:
                        {
                            this.xrTableRow6.Cells[j].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            this.xrTableRow7.Cells[j].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            this.xrTableRow2.Cells[j].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            this.xrTableRow7.Cells[j].Text = Resources.Sunday3;

                            break;
                        }
                }

                // lastIndex is updated only after a column is fully written, so a break at the
                // bounds guard leaves it on the previous column.
                lastIndex = j;
            }

            // This blanks the day-number and weekday text of columns past the last date printed,
            // so a 28-day period leaves columns 30 to 32 empty. It stops before the final cell,
            // which holds a non-day column. These cells keep the default blank colour set above.
            for (int i = lastIndex + 1; i < this.xrTableRow6.Cells.Count-1; i++)
            {
                this.xrTableRow6.Cells[i].Text = "";
                this.xrTableRow7.Cells[i].Text = "";
            }

            //
            // Set group by department type
            //
            GroupField gField = new GroupField
            {
                FieldName = "department",
            };
            // Each call to AddData appends one more department group field to GroupHeader1.
            this.GroupHeader1.GroupFields.Add(gField);

            // The data source is set last, after the headers and grouping are ready, so the rows
            // bind against the final layout.
            this.DataSource = data;
        }

        /// <summary>
        /// Fills the shared day-value cells for the row now being printed. For each entry in Days
        /// it either writes the value and its colours or clears the cell and restores the header
        /// column's colour. This is why AddData's colouring has to be done first.
        /// </summary>
        private void EmployeesWorkHoursXtraReportVhWithDepartment_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // This skips rows that are not DaysHoursReportViewModel, which leaves the cells as
            // they were.
            DaysHoursReportViewModel currentRow = GetCurrentRow() as DaysHoursReportViewModel;
            if (currentRow == null)
            {
                return;
            }

            // Day i of the row maps to the cell named xrTableCellDayValue(i+1), so Days must be
            // ordered from the period start. Entries past 31 are ignored.
            for (int i = 0; i < currentRow.Days.Count && i < 31; i++)
            {
                // Entry i belongs to day i+1 of the period, not to day i+1 of the calendar month.
                DaysHoursReportViewModelDaysViewModel day = currentRow.Days[i];
                // This looks the cell up by name on every row, so renaming a day-value cell in the
                // designer makes that day silently stay empty.
                var currentCell = FindControl($"xrTableCellDayValue{i + 1}", true) as XRTableCell;
                // A day with an empty or blank Value clears the cell's text: cells are shared
                // across rows, so the text written for an earlier employee would otherwise carry
                // over. Its background goes back to its day column's colour.
                if (currentCell != null && !string.IsNullOrWhiteSpace(day.Value))
                {
                    // A non-blank value replaces the text together with both colours, so nothing
                    // from the previous employee's cell remains.
                    currentCell.Text = day.Value;
                    // BackgroundColor and ForegroundColor must be HTML colour strings that
                    // ColorTranslator.FromHtml accepts, or rendering throws for this row.
                    currentCell.BackColor = ColorTranslator.FromHtml(day.BackgroundColor);
                    currentCell.ForeColor = ColorTranslator.FromHtml(day.ForegroundColor);
                }
                else if (currentCell != null)
                {
                    currentCell.Text = string.Empty;
                    // The header cell sits two columns to the right: for i = 5 (the sixth day),
                    // the colour comes from xrTableRow6.Cells[7], which is WhiteSmoke, the weekend
                    // colour or the blank colour, depending on how AddData painted that column.
                    currentCell.BackColor = xrTableRow6.Cells[i + 2].BackColor;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not during finalization;
            // the base class then releases the report's own resources.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
