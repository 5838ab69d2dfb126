/*
 * Builds a DevExpress monthly schedule report with one row per employee and one column per day of
 * the month, grouped by department. The constructor takes a Logic object, lays out the controls
 * and sets localized captions and legend colours from its parameters. The caller then calls
 * AddData once with a month view model. AddData fills the header, the schedule and reason legends,
 * blanks the day columns past the month's end, adds a Department grouping and binds the employee
 * list. As each employee row is processed, the row handler copies that employee's per-day values
 * and colours into the 31 day value cells.
 */
using DevExpress.XtraReports.UI;
using System;
using System.ComponentModel;
using track.application;
using ReportViewModel = track.application.ReportViewModel;
using track.infrastructure.logging;
using Localization = track.resources.Resources.Localization;
using time.track.logic;

namespace time.track
{
    public partial class EmployeesMonthlySchedulesXtraReport : XtraReport
    {
        #region Private Properties

        /// <summary>
        /// Set once in the constructor; it supplies every display parameter (colours, logo, header
        /// text, number column choice) and the user name printed in the header.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// Container created by the designer code and released in Dispose.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRControlStyle xrControlStyle1;
        private PageFooterBand PageFooter;
        private GroupHeaderBand GroupHeader1;
        private XRPictureBox xrPictureBox3;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        /// <summary>
        /// The 31 value cells are found by name ("xrTableCellDayValue" plus the day number) in
        /// DisableDayCell and the row handler, so renaming any of them silently stops that day from
        /// being filled or blanked.
        /// </summary>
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
        private XRLabel xrLabelYear;
        private XRLabel xrLabel3;
        private XRLabel xrLabel6;
        private XRLabel xrLabelMonth;
        private XRTable xrTable2;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        /// <summary>
        /// Day header cells are looked up by the name "xrTableCellDay" plus the day number in
        /// DisableDayCell, so their names must keep that pattern.
        /// </summary>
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
        private GroupFooterBand GroupFooter1;
        private XRTable xrTableLegend;
        /// <summary>
        /// AddData fills this row's cells in pairs: an abbreviation cell holding the schedule
        /// colours, then a name cell.
        /// </summary>
        private XRTableRow xrTableRowLegend;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCellLegendText1;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCellLegendText2;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCellLegendText3;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCellLegendText4;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCellLegendText5;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCellLegendText6;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCellLegendText7;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCellLegendText8;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCellLegendText9;
        /// <summary>
        /// Lines up with xrTableRowLegend: AddData writes a schedule's entry/exit description into
        /// the cell matching that schedule's name cell.
        /// </summary>
        private XRTableRow xrTableRowHoursLegend;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCellLegendHours1;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCellLegendHours2;
        private XRTableCell xrTableCell52;
        private XRTableCell xrTableCellLegendHours3;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCellLegendHours4;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCellLegendHours5;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCellLegendHours6;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCellLegendHours7;
        private XRTableCell xrTableCell62;
        private XRTableCell xrTableCellLegendHours8;
        private XRTableCell xrTableCell64;
        private XRTableCell xrTableCellLegendHours9;
        private XRTable xrTableLegendFHA;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell67;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell68;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLine xrLine2;
        private XRLabel xrLabel5;
        private XRLine xrLine3;
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabelDepartment;
        private XRLabel xrLabel2;
        private XRRichText xrRichTextCustomText;
        /// <summary>
        /// The first of two reason rows, filled as abbreviation/name pairs; AddData moves to
        /// xrTableRowReasons2 once this row's cells run out.
        /// </summary>
        private XRTableRow xrTableRowReasons1;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell35;
        private XRTableRow xrTableRowReasons2;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell55;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell61;
        private XRTableCell xrTableCell63; 
        #endregion

        #region Public Constructors

        /// <summary>
        /// Controls must exist before captions and colours are assigned, so InitializeComponent has
        /// to run before InitializeLanguageResource, or those assignments would hit null fields.
        /// </summary>
        public EmployeesMonthlySchedulesXtraReport(Logic logic)
        {
            _logic = logic;
            InitializeComponent();
            InitializeLanguageResource();
            // The bracketed text is a field reference that the report resolves per row, so the
            // number column shows the rhEmployeeNumber property instead of the designer's default
            // binding.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                this.xrTableCell3.Text = "[rhEmployeeNumber]";
        } 

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets fixed captions from the localization resources and colours the holiday and vacation
        /// legend swatches. It reads _logic, so _logic must already be set.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabelReportTitle.Text = Localization.Resx.MonthlyScale;
            xrLabel3.Text = Localization.Resx.Year + ":";
            xrLabel6.Text = Localization.Resx.Month + ":";
            xrLabel2.Text = Localization.Resx.Department + ":";

            xrTableCell5.Text = Localization.Resx.Subtitle + ":";
            xrTableCell66.Text = Localization.Resx.Holiday;
            xrTableCell67.Text = Localization.Resx.OnVacation;
            xrTableCell68.Text = Localization.Resx.InAbsence;

            xrLabel5.Text = Localization.Resx.User + ":";
            xrLabel_report.Text = Localization.Resx.Report;
            xrLabel_DateHour.Text = Localization.Resx.DateHour + ":";
            xrTableCell2.Text = Localization.Resx.Name;
            // The format string is passed to the page info control, which substitutes the current
            // page and page count into its placeholders.
            xrPageInfo.Format = Localization.Resx.Page0Of1;

            // Colours are stored as HTML colour strings, such as "#FF0000" or a colour name, and
            // parsed with ColorTranslator.FromHtml. An unparsable string throws here, outside any
            // try block, so the constructor fails.
            xrTableCell6.BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysBackColor);
            xrTableCell6.ForeColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysTextColor);
            xrTableCell7.BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            xrTableCell7.ForeColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
            // Gets the vacation colours; AddData overwrites them only if a reason legend entry is
            // written into this cell.
            xrTableCell61.BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            xrTableCell61.ForeColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
        }

        /// <summary>
        /// Fills header labels and legends from result, then binds result.Employees as the report's
        /// data source. Each call adds another Department group field, so one call per report
        /// instance gives a single grouping level.
        /// </summary>
        public void AddData(ReportViewModel.ScheduleByMonthReportViewModel result, bool brandConfig)
        {
            //Images
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            // Converts the configured header text's placeholder markers to HTML tags, so
            // "%b%Total%b2%" becomes "<b>Total</b>" and each newline becomes "<br>".
            this.xrRichTextCustomText.Html = _logic.Parameters.ParametersDto.CustomReportHeaderText.Replace("\n", "<br>").Replace("%br%", "<br>").Replace("%b%", "<b>").Replace("%b2%", "</b>").Replace("%i%", "<i>").Replace("%i2%", "</i>").Replace("%u%", "<u>").Replace("%u2%", "</u>");
            // Rebuilds the font at size 10 and keeps the existing name and style, since DXFont is
            // built through its constructor here and not changed in place.
            this.xrRichTextCustomText.Font = new DevExpress.Drawing.DXFont(this.xrRichTextCustomText.Font.Name, 10, this.xrRichTextCustomText.Font.Style);
         
            // Any failure from here on is logged and swallowed. The remaining steps, including
            // setting DataSource, are then skipped, and the report renders without employee rows.
            try
            {
                xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
                xrLabelYear.Text = result.Year.ToString();
                xrLabelMonth.Text = Utils.GetMonthText(result.Month);

                // Cell cursor shared by both legend loops. It advances by two per entry because
                // each entry uses an abbreviation cell followed by a name cell.
                int i = 0;

                //Schedules Legend

                for (int a = 0; a < result.Schedules.Count && a < 9; a++)
                {
                    // At most 9 schedules are shown. For example, the third schedule (a = 2) has i
                    // = 4: cell 4 gets the abbreviation and colours, cell 5 gets the name, and
                    // hours row cell 5 gets the entry/exit description.
                    if (i < xrTableRowLegend.Cells.Count)
                    {
                        ReportViewModel.SchedulesReportScheduleViewModel schedule = result.Schedules[a];
                        xrTableRowLegend.Cells[i].Text = schedule.Abbreviation;
                        xrTableRowLegend.Cells[i].BackColor = System.Drawing.ColorTranslator.FromHtml(schedule.BackgroundColor);
                        xrTableRowLegend.Cells[i].ForeColor = System.Drawing.ColorTranslator.FromHtml(schedule.ForegroundColor);
                        xrTableRowLegend.Cells[i + 1].Text = schedule.Name;
                        xrTableRowHoursLegend.Cells[i + 1].Text = schedule.EntryExitDescription;
                        i += 2;
                    }
                }

                //Schedules Reasons

                i = 0;
                // Up to 18 reasons are placed: first in xrTableRowReasons1, then in
                // xrTableRowReasons2 at index i - 18. With 18 cells in the first row, the tenth
                // reason arrives with i = 18 and fills cells 0 and 1 of the second row.
                for (int a = 0; a < result.Reasons.Count && a < 18; a++)
                {
                    ReportViewModel.SchedulesReportReasonViewModel reason = result.Reasons[a];
                    if (i < xrTableRowReasons1.Cells.Count)
                    {
                        xrTableRowReasons1.Cells[i].Text = reason.Abbreviation;
                        xrTableRowReasons1.Cells[i].BackColor = System.Drawing.ColorTranslator.FromHtml(reason.BackgroundColor);
                        xrTableRowReasons1.Cells[i].ForeColor = System.Drawing.ColorTranslator.FromHtml(reason.ForegroundColor);
                        xrTableRowReasons1.Cells[i + 1].Text = reason.Name;
                        i += 2;
                    }
                    else if (i - 18 < xrTableRowReasons2.Cells.Count)
                    {
                        xrTableRowReasons2.Cells[i - 18].Text = reason.Abbreviation;
                        xrTableRowReasons2.Cells[i - 18].BackColor = System.Drawing.ColorTranslator.FromHtml(reason.BackgroundColor);
                        xrTableRowReasons2.Cells[i - 18].ForeColor = System.Drawing.ColorTranslator.FromHtml(reason.ForegroundColor);
                        xrTableRowReasons2.Cells[i - 18 + 1].Text = reason.Name;
                        i += 2;
                    }
                }

                //Days of Month

                for (int day = DateTime.DaysInMonth(result.Year, result.Month) + 1; day <= 31; day++)
                {
                    // Only days past the month's length are blanked. For example, a 28-day
                    // February runs this for days 29, 30 and 31, while a 31-day month skips the
                    // loop.
                    DisableDayCell(day);
                }

                // Groups detail rows by the employees' Department property, which the department
                // label in the group header can then show.
                GroupField gFieldDepartment = new GroupField();
                gFieldDepartment.FieldName = "Department";
                this.GroupHeader1.GroupFields.Add(gFieldDepartment);

                // Binding comes last, after legends and grouping are set. Each element of
                // Employees becomes one detail row and is passed to the row handler.
                this.DataSource = result.Employees;
            }
            catch (Exception ex)
            {
                // Logged with an empty message; the caller receives no exception and no return
                // value showing the failure.
                AppLog.Log.Error("", ex);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clears the header and value cell for one day and paints both with the configured blank
        /// colour. A cell that cannot be found by name is skipped. DefaultBlankColor is used as a
        /// colour directly, unlike the HTML strings parsed elsewhere.
        /// </summary>
        private void DisableDayCell(int day)
        {
            XRTableCell cellDay = (XRTableCell)FindControl(string.Format("xrTableCellDay{0}", day), true);
            XRTableCell cellDayValue = (XRTableCell)FindControl(string.Format("xrTableCellDayValue{0}", day), true);
            if (cellDay != null)
            {
                cellDay.Text = string.Empty;
                cellDay.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }
            if (cellDayValue != null)
            {
                cellDayValue.Text = string.Empty;
                cellDayValue.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

        }

        /// <summary>
        /// Runs per data-source row. Rows that are not ScheduleByMonthReportEmployeeViewModel are
        /// ignored.
        /// </summary>
        private void EmployeesMonthlySchedulesXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            ReportViewModel.ScheduleByMonthReportEmployeeViewModel employee = GetCurrentRow() as ReportViewModel.ScheduleByMonthReportEmployeeViewModel;
            if (employee == null)
                return;

            // Days is zero-based and cell names are one-based, so Days[0] fills
            // xrTableCellDayValue1. At most 31 entries are used. Cells past Days.Count are not
            // touched here and keep the text and colours they last had.
            for (int day = 0; day < employee.Days.Count && day < 31; day++)
            {
                ReportViewModel.ScheduleByMonthReportDaysViewModel column = employee.Days[day];
                // Days beyond the month's length still have cells, so a Days list longer than the
                // month overwrites the blanking done by DisableDayCell.
                if (FindControl($"xrTableCellDayValue{day + 1}", true) is XRTableCell cell)
                {
                    cell.Text = column.Value;
                    cell.BackColor = System.Drawing.ColorTranslator.FromHtml(column.BackgroundColor);
                    cell.ForeColor = System.Drawing.ColorTranslator.FromHtml(column.ForegroundColor);
                }
            }
        }

        /// <summary>
        /// Releases the designer container's components when disposing is true, then lets the base
        /// report release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } 

        #endregion
    }
}
