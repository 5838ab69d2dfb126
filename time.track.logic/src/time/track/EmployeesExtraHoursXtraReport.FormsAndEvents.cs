/*
 * Builds a grid of extra hours per employee over a date range. The constructor localises the
 * labels and gathers the day cells. AddData fills the two header rows with day numbers and weekday
 * abbreviations for up to 31 dates, colours every column, and binds the employee list last. The
 * DataSourceRowChanged handler then writes each employee's per-day values into the detail-row
 * cells as each row is processed. Header and detail rows share one column layout: day cells start
 * at index 2, and the last cell holds the total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraReports.UI;
using time.track.logic;
using track.application.ReportViewModel;
using track.resources.Resources.Localization;

namespace time.track
{
    public partial class EmployeesExtraHoursXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        #region ctor
        /// <summary>
        /// Supplies the parameters (colours, logo, number mode) and the signed-in user. It is
        /// assigned only after LoadInitialData, so nothing called before that point may use it.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// These three lists hold the day-number, weekday and value cells in day order, so index 0
        /// is day 1 and index 30 is day 31.
        /// </summary>
        private readonly ArrayList daysNumbers;
        private readonly ArrayList daysOfWeeks;
        private readonly ArrayList daysValues;

        public EmployeesExtraHoursXtraReport(Logic logic)
        {
            // The controls must exist before the resource texts, the cell lists and the number
            // binding below can touch them.
            InitializeComponent();
            InitializeLanguageResource();
            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();
            LoadInitialData();
            _logic = logic;
            

            // Rebinds the number column to a different field. The bracketed text is a field
            // reference that is resolved for each data row.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                this.xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
            
        }


        /// <summary>
        /// Sets only the static texts. Weekday names are filled in per date by AddData from the
        /// same resources.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel1.Text = Resx.User + ":";
            xrLabelReportTitle.Text = Resx.ExtraHoursPlural;
            xrTableCell75.Text = Resx.Name + ":";
            xrTableCell199.Text = Resx.TotalHours;
            xrTableCell76.Text = Resx.Extra;
            xrPageInfo.Format = @Resx.Page0Of1;
        }

        /// <summary>
        /// Adds exactly 31 cells to each list, one for each possible day column of the grid.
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
        /// Prepares the column headers for the period from startDate to stopDate inclusive, then
        /// binds the data. A true brandConfig forces the logo assignment even when no logo bytes
        /// are stored.
        /// </summary>
        public void AddData(List<ExtraHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
        {


            //Logo
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            //Username and period
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // The two labels on either side of the "-" separator show the start and stop dates,
            // both in day-month-year form.
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

            //Header
            for (int i = 2; i < xrTableRow6.Cells.Count - 1; i++)
            {
                // First resets every day column, indices 2 through Count - 2, to the blank colour
                // in all three rows, so columns beyond the period stay blank. The first two cells
                // and the last cell are skipped.
                xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;

                xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;


            }

            // Offset of the current date from startDate, which is also its position among the day
            // columns.
            var indexDay = 0;
            var maxindexDayWithValue = 0;  //used to hide blank fields


            // Walks one date per column until stopDate, 31 columns or the end of the header row,
            // whichever comes first. For example, a 45-day period shows only its first 31 days.
            for (var date = startDate; date <= stopDate && indexDay < 31; date = date.AddDays(1))
            {
                if ((indexDay + 2) >= xrTableRow6.Cells.Count)
                    break;

                // The day column for offset indexDay sits at cell index indexDay + 2, after the
                // two leading cells.
                xrTableRow6.Cells[indexDay + 2].Text = date.Day.ToString();

                // Days in the period are marked WhiteSmoke in the header and detail rows. The
                // weekend cases below overwrite this with the configured colour.
                xrTableRow6.Cells[indexDay + 2].BackColor = Color.WhiteSmoke;
                xrTableRow7.Cells[indexDay + 2].BackColor = Color.WhiteSmoke;

                xrTableRow2.Cells[indexDay + 2].BackColor = Color.WhiteSmoke;

                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        xrTableRow7.Cells[indexDay + 2].Text = Resx.Monday3;
                        break;

                    case DayOfWeek.Tuesday:
                        xrTableRow7.Cells[indexDay + 2].Text = Resx.Tuesday3;
                        break;

                    case DayOfWeek.Wednesday:
                        xrTableRow7.Cells[indexDay + 2].Text = Resx.Wednesday3;
                        break;

                    case DayOfWeek.Thursday:
                        xrTableRow7.Cells[indexDay + 2].Text = Resx.Thursday3;
                        break;

                    case DayOfWeek.Friday:
                        xrTableRow7.Cells[indexDay + 2].Text = Resx.Friday3;
                        break;

                    case DayOfWeek.Saturday:
                        // The weekend colour is an HTML colour string from the parameters and is
                        // applied to the same column in all three rows.
                        xrTableRow6.Cells[indexDay + 2].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[indexDay + 2].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[indexDay + 2].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);

                        xrTableRow7.Cells[indexDay + 2].Text = Resx.Saturday3;
                        break;

                    case DayOfWeek.Sunday:
                        xrTableRow6.Cells[indexDay + 2].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[indexDay + 2].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[indexDay + 2].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);

                        xrTableRow7.Cells[indexDay + 2].Text = Resx.Sunday3;
                        break;

                }                
                indexDay += 1;
                // After the loop this is one past the index of the last filled cell. A 3-day
                // period fills indices 2, 3 and 4 and leaves the value at 4.
                maxindexDayWithValue = indexDay + 1;
            }


            //Hide blank fields
            for (int i = maxindexDayWithValue + 1; i < xrTableRow6.Cells.Count - 1; i++)
            {
                // Clearing starts at maxindexDayWithValue + 1, the first column past the period.
                // In the 3-day example, indices 5 to Count - 2 lose their text. If stopDate is
                // before startDate, the date loop never runs, the value stays 0 and clearing
                // starts at index 1.
                xrTableRow6.Cells[i].Text = "";
                xrTableRow7.Cells[i].Text = "";
   
            }


            // Bound after the header is ready. Each list element becomes one detail row and raises
            // DataSourceRowChanged.
            DataSource = data;
        }


        /// <summary>
        /// Runs once for each bound row. Days[i] goes into xrTableCellDayValue{i+1}, the column
        /// whose header was built for startDate plus i days, so Days must be ordered from the start
        /// date. Entries after the 31st are ignored.
        /// </summary>
        private void EmployeesExtraHoursXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Any current row that is not an ExtraHoursReportViewModel leaves all the day cells as
            // they were.
            var dataItem = this.GetCurrentRow() as ExtraHoursReportViewModel;
            if (dataItem == null) return;

            for (var i = 0; i < dataItem.Days.Count && i < 31; i++)
            {
                ExtraHoursReportViewModelDaysViewModel day = dataItem.Days[i];

                // Looks the cell up by its control name and searches nested controls, because the
                // cell sits inside the detail table.
                XRTableCell xrTableDay = this.FindControl($"xrTableCellDayValue{i + 1}", true) as XRTableCell;
                if (xrTableDay == null)
                    continue; // If the control is not present in the current report, just skip to assign the value
                // The same cells are reused for every employee row. A blank value must clear the
                // text and the colour, or the previous employee's value would still show.
                if (!string.IsNullOrWhiteSpace(day.Value))
                {
                    xrTableDay.Text = day.Value;
                    try
                    {
                        // Both colours are HTML colour strings. If one fails to parse, the
                        // exception is swallowed, and that colour and any after it keep their
                        // previous values.
                        xrTableDay.BackColor = ColorTranslator.FromHtml(day.BackgroundColor);
                        xrTableDay.ForeColor = ColorTranslator.FromHtml(day.ForegroundColor);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    xrTableDay.Text = "";
                    // Takes the colour from the header cell at i + 2, so a blank day matches its
                    // column: WhiteSmoke, the weekend colour or the blank colour.
                    xrTableDay.BackColor = xrTableRow6.Cells[i + 2].BackColor;
                }

            }

            
        }

        #endregion
    }


}
