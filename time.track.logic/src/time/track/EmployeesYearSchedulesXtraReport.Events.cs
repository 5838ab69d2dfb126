/*
 * Event handlers and helpers for a report that lays out one employee's month of a yearly schedule
 * across a fixed grid of 37 day columns. When the data source moves to a new row, the row handler
 * clears every day cell by name. It then writes each day's value and colors, starting at the
 * column computed for that month. EnsureDayNumbersRow maps the first 37 cells of
 * xrTableRowValuesUp into dayNumberCells, and FillDayNumbersForMonth writes nothing unless that
 * mapping holds exactly 37 cells. The month cell's numeric text is swapped for an entry of months
 * as it prints.
 */
using DevExpress.XtraPrinting;
using System;
using System.Drawing;
using DevExpress.XtraReports.UI;
using track.application.ReportViewModel;
using track.infrastructure.logging;
using track.resources;
using Resources = track.resources.Resources;

namespace time.track
{
    public partial class EmployeesYearSchedulesXtraReport : XtraReport
    {
        /// <summary>
        /// Runs once per data row. If the current row is not a
        /// ScheduleByYearReportEmployeeViewModel, no cell is changed.
        /// </summary>
        private void EmployeesYearSchedulesXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            ScheduleByYearReportEmployeeViewModel currentEmployee = this.GetCurrentRow() as ScheduleByYearReportEmployeeViewModel;
            if (currentEmployee == null)
                return;

            int monthNumber = currentEmployee.Month;

            // The result is used as a 1-based column, matching the cell names that run from 1 to
            // 37.
            int startColumn = GetStartColumnForMonth(year, monthNumber); // position where days start in days of week table
            int daysInMonth = DateTime.DaysInMonth(year, monthNumber);

            // A 31-day month that starts at column 7 ends exactly at column 37.
            int totalCells = 37; // matches design cells: xrTableCellDay1..xrTableCellDay37
            // Takes the smaller of the two counts so indexing stays inside both the calendar month
            // and the Days list. For example, February 2023 has 28 days, so a list of 31 entries
            // fills only 28 columns.
            int daysToFill = Math.Min(daysInMonth, currentEmployee.Days.Count);

            // clear all cells first (in case neighbouring months were visible here before)
            for (int col = 1; col <= totalCells; col++)
            {
                // Cells are looked up by name on every row, searching nested controls. A name that
                // resolves to no XRTableCell gives null, and that cell is skipped.
                XRTableCell dayValueCell = this.FindControl($"xrTableCellDay{col}", true) as XRTableCell;
                XRTableCell dayNumberCell = this.FindControl($"xrTableCellDayValue{col}", true) as XRTableCell;

                if (dayValueCell != null)
                {
                    dayValueCell.Text = string.Empty;
                    dayValueCell.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    dayValueCell.ForeColor = Color.Black;
                }
                if (dayNumberCell != null)
                {
                    dayNumberCell.Text = string.Empty;
                    dayNumberCell.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    dayNumberCell.ForeColor = Color.Black;
                }
            }

            // Fill days of this month starting at startColumn
            int col2 = startColumn; // iterate columns 1..totalCells
            // Stops at whichever runs out first, the days or the columns, so days that would go
            // past column 37 are not shown.
            for (int i = 0; i < daysToFill && col2 <= totalCells; i++, col2++)
            {
                var dayViewModel = currentEmployee.Days[i];

                XRTableCell dayValueCell = this.FindControl($"xrTableCellDay{col2}", true) as XRTableCell;
                XRTableCell dayNumberCell = this.FindControl($"xrTableCellDayValue{col2}", true) as XRTableCell;

                if (dayValueCell != null)
                {
                    dayValueCell.Text = dayViewModel.Value;
                    // The colors are HTML-style strings, such as "#RRGGBB" or a color name, parsed
                    // by ColorTranslator.FromHtml.
                    dayValueCell.BackColor = ColorTranslator.FromHtml(dayViewModel.BackgroundColor);
                    dayValueCell.ForeColor = ColorTranslator.FromHtml(dayViewModel.ForegroundColor);
                }

                if (dayNumberCell != null)
                {
                    // The number shown comes from the view model's Day, not from the column
                    // position.
                    dayNumberCell.Text = dayViewModel.Day.ToString();
                    // Day number row uses a neutral grey background and dark text (independent of weekend/work colors)
                    dayNumberCell.BackColor = Color.FromArgb(242, 242, 242);
                    dayNumberCell.ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Ensures that the day-number header row of the template
        /// is mapped on the dayNumberCells array.
        /// </summary>
        private void EnsureDayNumbersRow()
        {
            try
            {
                // Returns early once the mapping exists, so repeated calls do no work. Exceptions
                // are logged rather than passed to the caller.
                if (dayNumberCells != null && dayNumberCells.Length == 37)
                    return;

                // Takes the cells from xrTableRowValuesUp when it has at least 37 cells.
                if (xrTableRowValuesUp != null && xrTableRowValuesUp.Cells != null && xrTableRowValuesUp.Cells.Count >= 37)
                {
                    // When the row has fewer than 37 cells, dayNumberCells keeps its earlier
                    // value, and FillDayNumbersForMonth then returns without writing.
                    dayNumberCells = new XRTableCell[37];
                    for (int i = 0; i < 37; i++)
                    {
                        dayNumberCells[i] = xrTableRowValuesUp.Cells[i];
                        dayNumberCells[i].TextAlignment = TextAlignment.MiddleCenter;
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("EnsureDayNumbersRow: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Fills the header row with the day numbers of the month,
        /// respecting the week start and highlighting weekends.
        /// Cells belonging to other months at the start/end of the table
        /// are left blank.
        /// </summary>
        private void FillDayNumbersForMonth(int monthNumber)
        {
            if (dayNumberCells == null || dayNumberCells.Length != 37)
                return;

            DateTime firstOfYear = new DateTime(year, 1, 1);
            DateTime firstOfMonth = new DateTime(year, monthNumber, 1);
            int daysInMonth = DateTime.DaysInMonth(year, monthNumber);
            // Column 0 stands for the weekday of 1 January of year. For March in a non-leap year,
            // 59 days have passed and 59 % 7 = 3, so day 1 goes in column 3. In a leap year, 60 %
            // 7 = 4.
            int offsetDays = (int)(firstOfMonth - firstOfYear).TotalDays % 7;
            if (offsetDays < 0)
                offsetDays += 7;

            // The weekend colors are parsed from strings in the parameters, while the blank color
            // is already a Color.
            Color weekendBackground = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
            Color weekendForeground = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
            Color dayNumberBackground = Color.FromArgb(242, 242, 242); // light grey
            Color blankBackground = _logic.Parameters.ParametersDto.DefaultBlankColor;

            // First clear all the header cells
            for (int col = 0; col < 37; col++)
            {
                // Clearing first ensures leading and trailing cells that belong to no day of this
                // month stay blank.
                dayNumberCells[col].Text = "";
                dayNumberCells[col].BackColor = blankBackground;
                dayNumberCells[col].ForeColor = Color.Black;
            }

            // Then fill the header cells with the days of the month,
            // respecting the week start and highlighting weekends.
            for (int dayOfMonth = 1, col = offsetDays; dayOfMonth <= daysInMonth && col < 37; dayOfMonth++, col++)
            {
                XRTableCell cell = dayNumberCells[col];
                cell.Text = dayOfMonth.ToString();

                DateTime currentDay = new DateTime(year, monthNumber, dayOfMonth);
                // Weekends are decided from the real calendar date, not from the column, so the
                // highlight stays correct whatever weekday column 0 is.
                bool isWeekend = currentDay.DayOfWeek == DayOfWeek.Saturday || currentDay.DayOfWeek == DayOfWeek.Sunday;

                if (isWeekend)
                {
                    // Highlight weekend days in the day-number row as well
                    cell.BackColor = weekendBackground;
                    cell.ForeColor = weekendForeground;
                }
                else
                {
                    cell.BackColor = dayNumberBackground;
                    cell.ForeColor = Color.Black;
                }
            }
        }

        #region Utils
        /// <summary>
        /// Maps 1 to 7, starting with Sunday, to localized three-letter day names. Any other value
        /// gives an empty string.
        /// </summary>
        private string getTextOfWeekDay(int dayWeek)
        {
            string textDayWeek = "";
            switch (dayWeek)
            {
                case 1:
                    textDayWeek = Resources.Localization.Resx.Sunday3;
                    break;
                case  2:
                    textDayWeek = Resources.Localization.Resx.Monday3;
                    break;
                case 3:
                    textDayWeek = Resources.Localization.Resx.Tuesday3;
                    break;
                case 4:
                    textDayWeek = Resources.Localization.Resx.Wednesday3;
                    break;
                case 5:
                    textDayWeek = Resources.Localization.Resx.Thursday3;
                    break;
                case 6:
                    textDayWeek = Resources.Localization.Resx.Friday3;
                    break;
                case 7:
                    textDayWeek = Resources.Localization.Resx.Saturday3;
                    break;
            }
            return textDayWeek;
        }

        #endregion

        private void xrTableCellMonth_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            try
            {
                // Reads the cell text as a month number from 1 to 12 and replaces it with the
                // matching months entry. A parse failure or an out-of-range index is swallowed,
                // and the text stays as it was.
                this.xrTableCellMonth.Text = months[Convert.ToInt16(this.xrTableCellMonth.Text) - 1].ToString();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Disposes the designer-created components before the base report releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
