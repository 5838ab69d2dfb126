/*
 * Builds a printed monthly roster with one detail row per data row and up to 31 day columns, each
 * showing a schedule code for that date. The constructor creates the layout, sets the localized
 * captions and collects the day-number, weekday and day-value cells into three lists kept in the
 * same order. addData must run before printing. It fills the header labels, stores the schedule
 * table, labels each column with its date, caps the range at one month, removes the columns left
 * empty and binds the data. While printing, each day-value cell that raises PrintOnPage is
 * coloured by PaintCells. PaintCells uses the cell's text, the schedule table, holiday checks and
 * weekends, and reads the start date back from its header label.
 */
namespace time.track
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using DevExpress.XtraReports.UI;
    using time.track.logic;

    /// <summary>Descrição resumida de EmployeesScaleXtraReport.</summary>
    public partial class EmployeesScaleXtraReport : XtraReport
    {
        /// <summary>
        /// Supplies the parameter values (logo bytes, weekend and holiday colours, the
        /// number-column flag), the user name shown in the header, and the Core lookups for
        /// holidays and cell colours.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// Day-number header cells in column order: index k holds the cell for column k + 1,
        /// matching the same index in daysOfWeeks and daysValues. addData fills and removes columns
        /// by this index, and PaintCells reads it back.
        /// </summary>
        private readonly System.Collections.ArrayList daysNumbers;
        /// <summary>
        /// Weekday header cells in column order. PaintCells compares their text with the weekend
        /// resource strings when no data row is current.
        /// </summary>
        private readonly System.Collections.ArrayList daysOfWeeks;
        /// <summary>
        /// Per-row day cells in column order. Their names end in the column number, which
        /// PaintCells parses back into an index.
        /// </summary>
        private readonly System.Collections.ArrayList daysValues;
        /// <summary>
        /// Schedule lookup filtered by PaintCells, which expects abbreviationSchedule, color and
        /// textColor columns. It starts as an empty table and is replaced in addData, so printing
        /// without addData leaves Select with an unknown column, and the filter throws.
        /// </summary>
        private DataTable dtSchedules;
        /// <summary>
        /// Holds the same table that addData sets as the report's DataSource.
        /// </summary>
        private DataTable dtResult;
        private System.ComponentModel.IContainer components;

        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;

        /// <summary>
        /// Two-row header: addData removes day-number cells from row 0 and weekday cells from row
        /// 1.
        /// </summary>
        private XRTable xrTableFixed;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell75;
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
        private XRTableCell xrTableCellDay28;
        private XRTableCell xrTableCellDay29;
        private XRTableCell xrTableCellDay30;
        private XRTableCell xrTableCell205;
        /// <summary>
        /// Row 0 holds the day-value cells that addData trims together with the header columns.
        /// </summary>
        private XRTable xrTable1;
        private XRTableRow xrTableRow2;
        /// <summary>
        /// When the parameter flag is set, its text becomes an expression bound to the
        /// rhEmployeeNumber field.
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
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private XRControlStyle xrControlStyle1;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox3;
        /// <summary>
        /// Holds the start date as dd-MM-yyyy. PaintCells parses this text back with the same
        /// format, so the two must stay identical.
        /// </summary>
        private XRLabel xrLabelStartDate;
        private XRLabel xrLabel12;
        private XRLabel xrLabelStopDate;
        private XRPageInfo xrPageInfo;
        private XRLine xrLine3;
        private XRLabel xrLabel2;
        private XRLine xrLine2;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabelUsername;
        private XRLabel xrLabel_DateHour;
        private ReportFooterBand ReportFooter;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCellExpectedHours;
        private XRTableCell xrTableCellTurnos;
        private XRTableCell xrTableCellHours;
        private XRTableCell xrTableCellVacations;
        private XRTableCell xrTableCellBalance;
        private XRTableCell xrTableCellCompensationHours;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell16;
        private XRLabel xrLabel3;
        private XRLabel xrLabelService;
        private XRLabel xrLabelObservations;
        private XRLabel xrLabel1;
        private PageFooterBand PageFooter;

        /// <summary>Inicializa nova instância da classe EmployeesScaleXtraReport.</summary>
        public EmployeesScaleXtraReport(Logic logic)
        {
            // InitializeComponent must come first, because it creates the cells whose texts
            // InitializeLanguageResource sets and which LoadInitialData collects.
            this.InitializeComponent();
            this.InitializeLanguageResource();

            // The lists must exist before LoadInitialData adds the cells to them.
            this.daysNumbers = new System.Collections.ArrayList();
            this.daysOfWeeks = new System.Collections.ArrayList();
            this.daysValues = new System.Collections.ArrayList();
            this.LoadInitialData();

            this._logic = logic;
            // An empty table until addData supplies the real schedule table.
            this.dtSchedules = new DataTable();

            // The square-bracket text is a DevExpress expression, so each printed row shows its
            // rhEmployeeNumber field in the number column instead of the cell's designed content.
            if (this._logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                this.xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Writes the localized resource strings into the name, title and total captions. The "
        /// (+)" and " (-)" suffixes tell apart the two captions that both use the Hours text.
        /// </summary>
        public void InitializeLanguageResource()
        {
            this.xrTableCell75.Text = global::track.resources.Resources.Localization.Resx.Name;
            this.xrLabelReportTitle.Text = global::track.resources.Resources.Localization.Resx.ServiceScales;

            this.xrTableCell1.Text = global::track.resources.Resources.Localization.Resx.HExpected;
            this.xrTableCell3.Text = global::track.resources.Resources.Localization.Resx.Shifts;
            this.xrTableCell5.Text = global::track.resources.Resources.Localization.Resx.Hours;
            this.xrTableCell7.Text = global::track.resources.Resources.Localization.Resx.Vacations;
            this.xrTableCell9.Text = global::track.resources.Resources.Localization.Resx.Balance;
            this.xrTableCell11.Text = global::track.resources.Resources.Localization.Resx.Hours + " (+)";
            this.xrTableCell13.Text = global::track.resources.Resources.Localization.Resx.Hours + " (-)";
            this.xrTableCell15.Text = global::track.resources.Resources.Localization.Resx.Total;
        }

        /// <summary>
        /// Adds the 31 cells of each kind in day order, so list index 0 is column 1 and index 30 is
        /// column 31. The three lists must keep this shared order, because addData removes a column
        /// from all of them by one index.
        /// </summary>
        private void LoadInitialData()
        {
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
        /// Prepares the report for one service and date range and must run before printing. The
        /// range is capped to the length of the start month. Each filled column gets its day number
        /// and weekday, and unused columns are removed before the data is bound.
        /// </summary>
        public void addData(string serviceName, string observations, DataTable data, DataTable dtSchedules, DateTime startDate, DateTime stopDate, bool brandConfig)
        {
            // The logo is assigned when brandConfig is true or when the parameter holds a
            // non-empty byte array.
            if (brandConfig || (this._logic.Parameters.ParametersDto.CompanyLogoBytes != null && this._logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                // The image always comes from the parameter bytes; brandConfig only decides
                // whether the assignment runs.
                this.xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(this._logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            this.xrLabelService.Text = serviceName;
            this.xrLabelObservations.Text = observations;
            // PaintCells filters this table once for every printed day cell that has text.
            this.dtSchedules = dtSchedules;
            this.dtResult = data;
            // Shown in the header as the user name from the Logic's EmployeeDetails.
            this.xrLabelUsername.Text = this._logic.EmployeeDetails.User.Username;

            // Uses the same dd-MM-yyyy pattern that PaintCells later passes to ParseExact.
            this.xrLabelStartDate.Text = startDate.ToString("dd-MM-yyyy");
            this.xrLabelStopDate.Text = stopDate.ToString("dd-MM-yyyy");

            var dateTime = startDate;
            var i = 0;
            // Days in the start month minus one, added to the start to get the last allowed date.
            // Example: start 15 Feb 2023 gives 28 - 1 = 27, so the range ends no later than 14 Mar
            // 2023, filling 28 columns.
            var daysCount = DateTime.DaysInMonth(dateTime.Year, dateTime.Month) - 1;

            // A stop date earlier than the start is replaced by the month-long span. Example:
            // start 10 Jan with stop 5 Jan gives stop 9 Feb.
            if (dateTime.CompareTo(stopDate) > 0)
            {
                stopDate = dateTime.AddDays(daysCount);
            }
            else
            {
                // A stop beyond the span is cut back to it, so no more than 31 dates reach the
                // loop and i stays inside the 31-entry lists. Example: start 1 Jan, stop 15 Mar
                // gives stop 31 Jan.
                var aux = dateTime.AddDays(daysCount);
                if (aux.CompareTo(stopDate) < 0)
                {
                    stopDate = dateTime.AddDays(daysCount);
                }
            }

            while (dateTime <= stopDate) // This condition gets correct days numbers of the Month.
            {
                // Column i shows only the day of month, so a range that crosses a month end shows
                // "31" followed by "1". PaintCells rebuilds the full date from this text.
                var xrTableCellNumDay = (XRTableCell)this.daysNumbers[i];
                xrTableCellNumDay.Text = Convert.ToString(dateTime.Day);

                var xrTableCellWeekDay = (XRTableCell)this.daysOfWeeks[i];

                // Each weekday cell gets the Resx text for its day. PaintCells later compares that
                // text with the Saturday3 and Sunday3 strings.
                switch (dateTime.DayOfWeek)
                {
                    case DayOfWeek.Friday:
                        xrTableCellWeekDay.Text = global::track.resources.Resources.Localization.Resx.Friday3;
                        break;
                    case DayOfWeek.Monday:
                        xrTableCellWeekDay.Text = global::track.resources.Resources.Localization.Resx.Monday3;
                        break;
                    case DayOfWeek.Saturday:
                        xrTableCellWeekDay.Text = global::track.resources.Resources.Localization.Resx.Saturday3;

                        // Weekend columns get the weekend colours in both header rows. The
                        // day-value cells below them are coloured separately by PaintCells.
                        xrTableCellNumDay.BackColor = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableCellNumDay.ForeColor = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.WeekendsTextColor);
                        xrTableCellWeekDay.BackColor = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableCellWeekDay.ForeColor = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.WeekendsTextColor);
                        break;
                    case DayOfWeek.Sunday:
                        xrTableCellWeekDay.Text = global::track.resources.Resources.Localization.Resx.Sunday3;

                        xrTableCellNumDay.BackColor = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableCellNumDay.ForeColor = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.WeekendsTextColor);
                        xrTableCellWeekDay.BackColor = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableCellWeekDay.ForeColor = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.WeekendsTextColor);
                        break;
                    case DayOfWeek.Thursday:
                        xrTableCellWeekDay.Text = global::track.resources.Resources.Localization.Resx.Thursday3;
                        break;
                    case DayOfWeek.Tuesday:
                        xrTableCellWeekDay.Text = global::track.resources.Resources.Localization.Resx.Tuesday3;
                        break;
                    case DayOfWeek.Wednesday:
                        xrTableCellWeekDay.Text = global::track.resources.Resources.Localization.Resx.Wednesday3;
                        break;
                    default:
                        xrTableCellWeekDay.Text = string.Empty;
                        return;
                }

                // When the loop ends, i equals the number of filled columns.
                i++;
                dateTime = dateTime.AddDays(1);
            }

            dateTime = dateTime.AddDays(-1);

            // After the loop steps back one day, dateTime is the last day printed. Trimming runs
            // only when fewer than 31 columns were filled. A range of 31 days fills every column,
            // so nothing is removed.
            if (i < 31)
            {
                // ts.Days is the inclusive day count of the possibly adjusted range. Example: 1
                // Feb to 28 Feb 2023 gives 28, so the loop below removes columns 29 to 31.
                TimeSpan ts = stopDate.Subtract(startDate.AddDays(-1));
                // j is a 1-based column number, hence the j - 1 indexes. The same column is
                // removed from the day-number row, the weekday row and the value row, so the
                // headers stay aligned with the values.
                for (int j = ts.Days + 1; j < 32; j++)
                {
                    var xrTableCellNumDay = (XRTableCell)this.daysNumbers[j - 1];
                    this.xrTableFixed.Rows[0].Cells.Remove(xrTableCellNumDay);

                    var xrTableCellWeekDay = (XRTableCell)this.daysOfWeeks[j - 1];
                    this.xrTableFixed.Rows[1].Cells.Remove(xrTableCellWeekDay);

                    var xrTableCellDayValue = (XRTableCell)this.daysValues[j - 1];
                    this.xrTable1.Rows[0].Cells.Remove(xrTableCellDayValue);
                }

                // CanGrow lets the name cell grow to fit its content.
                this.xrTableCellName.CanGrow = true;
            }

            // Bound last, after the layout is final. The detail band then prints once per row of
            // data, and each day cell raises PrintOnPage.
            this.DataSource = data;
        }

        /// <summary>
        /// Colours one day-value cell from its printed text. Non-empty text is first looked up as a
        /// schedule abbreviation. Failing that, certain prefixes get a foreground colour from Core,
        /// and text containing '|' is split into a code and a colour word. Empty text gets the
        /// holiday or weekend background of the column's date.
        /// </summary>
        private void PaintCells(XRTableCell cell)
        {
            var type = cell.Text;

            if (type != string.Empty)
            {
                // Single quotes are doubled, so a code containing ' stays one string literal in
                // the DataTable.Select filter.
                var result = this.dtSchedules.Select("abbreviationSchedule = '" + type.Replace("'", "''") + "'");
                if (result.Length > 0)
                {
                    // Every matching row overwrites both colours, so with duplicate abbreviations
                    // the last match wins.
                    for (int i = 0; i < result.Length; i++)
                    {
                        // ColorTranslator.FromHtml turns the stored colour strings, such as
                        // "#FF0000" or a named colour, into Color values.
                        cell.BackColor = ColorTranslator.FromHtml(result[i]["color"].ToString());
                        cell.ForeColor = ColorTranslator.FromHtml(result[i]["textColor"].ToString());
                    }
                }
                else
                {
                    // Text with one of these prefixes gets only a foreground colour from
                    // Core.GetColorForCell, and the background is left unchanged.
                    if (type.StartsWith("H- ") || type.StartsWith("F- ") || type.StartsWith("A- "))
                    {
                        cell.ForeColor = this._logic.Core.GetColorForCell(type, false);
                    }
                    else
                    {
                        // Text such as "M|GREEN" prints as "M" on green. The word after the first
                        // '|' picks the background: "RED" gives red, "GREEN" gives green, and any
                        // other word gives light gray. Text that matches no branch keeps its
                        // existing colours.
                        if (type.Contains("|"))
                        {
                            var calendarDaySchedule = type.Split(new[] { '|' });
                            cell.Text = calendarDaySchedule[0];

                            if (calendarDaySchedule[1] == "RED")
                            {
                                cell.BackColor = Color.Red;
                            }
                            else if (calendarDaySchedule[1] == "GREEN")
                            {
                                cell.BackColor = Color.Green;
                            }
                            else
                            {
                                cell.BackColor = Color.LightGray;
                            }
                        }
                    }
                }
            }
            else
            {
                // The column number comes from the cell name suffix: "xrTableCellDayValue12" gives
                // 12. Renaming these cells breaks this parse.
                var day = Convert.ToInt32(cell.Name.Replace("xrTableCellDayValue", string.Empty));
                var cellData = (XRTableCell)this.daysNumbers[day - 1];
                var startDate = DateTime.ParseExact(this.xrLabelStartDate.Text, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                // Rebuilds the date from the start label's month and the column's day text. A date
                // earlier than the start belongs to the next month. Example: with start
                // 22-01-2024, column text "3" gives 3 Jan, which is before the start, so it
                // becomes 3 Feb.
                var currday = new DateTime(startDate.Year, startDate.Month, Convert.ToInt32(cellData.Text));
                if (currday < startDate)
                {
                    currday = currday.AddMonths(1);
                }

                // The employee row being printed gives the employee. Outside printing there is no
                // current row, and the weekday header text decides the colour instead.
                var currentRow = this.GetCurrentRow() as DataRowView;
                if (currentRow != null)
                {
                    var userId = currentRow["idEmployee"].ToString();
                    // An idEmployee of "0" skips the holiday check. A holiday takes precedence
                    // over the weekend colour, both set only the background, and each return stops
                    // after one colour is applied.
                    if (userId != "0" && this._logic.Core.VerifyHolidays(currday, userId))
                    {
                        cell.BackColor = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.HolidaysBackColor);
                        return;
                    }
                    else
                    {
                        if (currday.DayOfWeek == DayOfWeek.Saturday || currday.DayOfWeek == DayOfWeek.Sunday)
                        {
                            cell.BackColor = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.WeekendsBackColor);
                            return;
                        }
                    }
                }
                else
                {
                    // Uses the weekday header text of the same column, compared with the same
                    // resource strings that addData wrote there, and sets both weekend colours.
                    var dayOfWeek = (XRTableCell)this.daysOfWeeks[day - 1];

                    if (dayOfWeek.Text == global::track.resources.Resources.Localization.Resx.Saturday3 || dayOfWeek.Text == global::track.resources.Resources.Localization.Resx.Sunday3)
                    {
                        cell.BackColor = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.WeekendsBackColor);
                        cell.ForeColor = ColorTranslator.FromHtml(this._logic.Parameters.ParametersDto.WeekendsTextColor);
                    }
                }
            }

            return;
        }

        private void xrTableCellDayValue_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            // The sender is the cell being printed, and the cast expects the handler to be
            // attached only to XRTableCell controls. PaintCells tests the text the cell carries at
            // this point.
            var cell = (XRTableCell)sender;
            this.PaintCells(cell);
        }

        private void xrTableCellNumber_BeforePrint(object sender, CancelEventArgs e)
        {
            // Only casts the current row to DataRowView and discards it, leaving the cell
            // unchanged. A null row passes the cast.
            _ = (DataRowView)this.GetCurrentRow();
        }

    }
}
