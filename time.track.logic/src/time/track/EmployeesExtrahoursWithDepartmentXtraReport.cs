/*
 * Builds a printable extra-hours grid for employees, grouped by department, with one column per
 * calendar day over a range of at most 31 days. A caller constructs it with a Logic instance and
 * then calls AddData. Logic supplies the parameters: colours, the logo, the current user and
 * whether the RH number is shown. AddData writes day numbers and localized weekday abbreviations
 * into the two header rows, shades weekends, adds a Department group and binds the view models as
 * the data source. As each row is reached, the row-changed handler copies that employee's per-day
 * values and colours into the value cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using DevExpress.XtraReports.UI;
using track.application.ReportViewModel;
using track.domain;
using track.resources;
using Resources = track.resources.Resources;
using time.track.logic;

namespace time.track
{
    public partial class EmployeesExtraHoursWithDepartmentXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Source of report parameters (colours, logo bytes, display flags) and of the logged-in
        /// user's name; it is read by the constructor, AddData and nothing else here.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// This list and the two below hold the 31 day-number, weekday and value cells in day order
        /// (index 0 is day 1), filled once by LoadInitialData.
        /// </summary>
        private readonly ArrayList daysNumbers;
        private readonly ArrayList daysOfWeeks;
        private readonly ArrayList daysValues;
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        /// <summary>
        /// Header row of day numbers; AddData and the row handler address it by column, with day k
        /// of the range (zero-based) at column k + 2.
        /// </summary>
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        /// <summary>
        /// Header row of weekday abbreviations, aligned column for column with xrTableRow6 and
        /// xrTableRow2.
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
        private XRTableCell xrTableCellDay28;
        private XRTableCell xrTableCellDay29;
        private XRTableCell xrTableCellDay30;
        private XRTableCell xrTableCell205;
        private XRTable xrTable1;
        /// <summary>
        /// Per-employee detail row whose day cells are refilled for each data row; it shares the
        /// column layout of the two header rows.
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
        private XRTableCell xrTableCellTotalJustAbsences;
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private PageFooterBand PageFooter;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox3;
        private XRPageInfo xrPageInfo;
        private XRLine xrLine3;
        private XRLabel xrLabel1;
        private XRLine xrLine1;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabelUsername;
        private XRLabel xrLabel_DateHour;
        /// <summary>
        /// Shows the start date of the range passed to AddData.
        /// </summary>
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel12;
        /// <summary>
        /// Shows the stop date of the range passed to AddData.
        /// </summary>
        private XRLabel xrLabelYear;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel7;

        /// <summary>
        /// Sets up the controls and localized captions, then stores the Logic instance. The
        /// RH-number check must come after the assignment because it reads _logic.
        /// </summary>
        public EmployeesExtraHoursWithDepartmentXtraReport(Logic logic)
        {
            InitializeComponent();
            InitializeLanguageResource();
            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();
            LoadInitialData();
            _logic = logic;
            // The bracketed text is a DevExpress expression, so the number cell shows each row's
            // rhEmployeeNumber field in place of its designer-set content.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
        }

        /// <summary>
        /// Overwrites the designer captions with strings from the localized resource set. It is
        /// public, so it can be run again to reapply the captions.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = Resources.Localization.Resx.DateHour;
            xrLabel1.Text = Resources.Localization.Resx.User + ":";
            xrLabelReportTitle.Text = Resources.Localization.Resx.ExtraHoursPlural;
            xrTableCell75.Text = Resources.Localization.Resx.Name + ":";
            xrTableCell199.Text = Resources.Localization.Resx.TotalHours;
            xrTableCell76.Text = Resources.Localization.Resx.Extra;
            xrPageInfo.Format = Resources.Localization.Resx.Page0Of1;
        }

        /// <summary>
        /// Registers the cells in day order, so position n of each list is the cell for day n + 1.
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
        /// Fills the page header and the day columns for the range from startDate to stopDate
        /// inclusive, then binds data. For example, a Saturday start with a stop date two days
        /// later fills columns 2 to 4 as Sat, Sun and Mon. The first two are shaded with the
        /// weekend colour and the third is WhiteSmoke. Every day column after column 4, up to but
        /// not including the last cell, has its text cleared.
        /// </summary>
        public void AddData(List<ExtraHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
        {
            // The logo is loaded when brandConfig is set or when the parameters hold a non-empty
            // byte array.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

            // First resets every day column to the blank colour in all three rows. Columns 0 and 1
            // and the final cell are skipped, so only days the range actually covers are
            // recoloured below.
            for (int i = 2; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            int index = 0;
            int lastColumn = 0;
            // Walks one calendar day at a time. It stops at the stop date or after 31 days,
            // whichever comes first, so a longer range is cut off after its first 31 days.
            for (DateTime i = startDate; i <= stopDate && index < 31; i = i.AddDays(1))
            {
                int columIndex = index + 2;
                // Guards against a table with fewer day columns than the range needs.
                if (columIndex >= xrTableRow6.Cells.Count)
                    break;

                // Only the day of the month is printed, so a range crossing a month end reads, for
                // example, 30, 31, 1, 2.
                xrTableRow6.Cells[columIndex].Text = i.Day.ToString();
                xrTableRow6.Cells[columIndex].BackColor = Color.WhiteSmoke;
                xrTableRow7.Cells[columIndex].BackColor = Color.WhiteSmoke;
                xrTableRow2.Cells[columIndex].BackColor = Color.WhiteSmoke;

                // Weekdays keep WhiteSmoke and get their abbreviation. Saturday and Sunday also
                // take the configured weekend colour, parsed from its HTML colour string, in all
                // three rows.
                switch (i.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        xrTableRow7.Cells[columIndex].Text = Resources.Localization.Resx.Monday3;
                        break;
                    case DayOfWeek.Tuesday:
                        xrTableRow7.Cells[columIndex].Text = Resources.Localization.Resx.Tuesday3;
                        break;
                    case DayOfWeek.Wednesday:
                        xrTableRow7.Cells[columIndex].Text = Resources.Localization.Resx.Wednesday3;
                        break;
                    case DayOfWeek.Thursday:
                        xrTableRow7.Cells[columIndex].Text = Resources.Localization.Resx.Thursday3;
                        break;
                    case DayOfWeek.Friday:
                        xrTableRow7.Cells[columIndex].Text = Resources.Localization.Resx.Friday3;
                        break;
                    case DayOfWeek.Saturday:
                        xrTableRow6.Cells[columIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[columIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[columIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[columIndex].Text = Resources.Localization.Resx.Saturday3;
                        break;
                    case DayOfWeek.Sunday:
                        xrTableRow6.Cells[columIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[columIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[columIndex].BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[columIndex].Text = Resources.Localization.Resx.Sunday3;
                        break;
                }
                index++;
                // Records the rightmost column written so the trailing clear can start right after
                // it.
                lastColumn = columIndex;
            }

            // Clears the header text of unused day columns past the range. The colours were
            // already reset above, and the final cell is not touched.
            for (int i = lastColumn + 1; i < xrTableRow6.Cells.Count - 1; i++)
            {
                xrTableRow6.Cells[i].Text = "";
                xrTableRow7.Cells[i].Text = "";
            }

            // Groups the detail rows by the Department field of each view model, so the group
            // header band is printed once per department.
            GroupField gf = new DevExpress.XtraReports.UI.GroupField();
            gf.FieldName = "Department";
            GroupHeader1.GroupFields.Add(gf);

            // Binding the list here makes each ExtraHoursReportViewModel one detail row, and the
            // row-changed handler reads it through GetCurrentRow.
            DataSource = data;
        }

        /// <summary>
        /// Runs as the report moves to a new data row and fills the day value cells from that row's
        /// Days list. Days[i] goes to the cell named xrTableCellDayValue(i + 1), so the list is
        /// read as starting at the range's first day. At most 31 entries are used, and extra
        /// entries are ignored.
        /// </summary>
        private void EmployeesExtraHoursWithDepartmentXtraReport_DataSourceRowChanged(object sender, DevExpress.XtraReports.UI.DataSourceRowEventArgs e)
        {
            // Any row that is not an ExtraHoursReportViewModel leaves the cells as they were.
            ExtraHoursReportViewModel data = GetCurrentRow() as ExtraHoursReportViewModel;
            if (data == null)
                return;

            for (int i = 0; i < data.Days.Count && i < 31; i++)
            {
                ExtraHoursReportViewModelDaysViewModel day = data.Days[i];
                // Looks the cell up by name, searching nested controls. A missing name just skips
                // that day.
                XRTableCell dayCell = FindControl($"xrTableCellDayValue{(i + 1)}", true) as XRTableCell;
                if (dayCell != null)
                {
                    // A blank or whitespace-only value clears the text, and the cell takes back
                    // its day column's colour.
                    if (!string.IsNullOrWhiteSpace(day.Value))
                    {
                        dayCell.Text = day.Value;
                        // Colours come as HTML colour strings, and an unparsable one throws. The
                        // empty catch keeps the already-set text, but if the background string
                        // fails, the foreground is not applied either.
                        try
                        {
                            dayCell.BackColor = ColorTranslator.FromHtml(day.BackgroundColor);
                            dayCell.ForeColor = ColorTranslator.FromHtml(day.ForegroundColor);
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                    else
                    {
                        dayCell.Text = "";
                        dayCell.BackColor = xrTableRow6.Cells[i + 2].BackColor;
                    }
                }
            }
        }

        /// <summary>
        /// Releases designer-created components before the base report releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
