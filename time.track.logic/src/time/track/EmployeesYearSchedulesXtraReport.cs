/*
 * Fills a DevExpress yearly schedule report with one group per employee. The constructor sets
 * localized captions, and AddData then applies the logo, parameter colors, custom header text, the
 * schedule and reason legends and the weekday header row, and last binds the employee rows. The
 * weekday header is a grid in which column 1 is the weekday of January 1 and each later column
 * moves one day on. GetStartColumnForMonth places the first day of any month on that same grid.
 * The `year` field is written in AddData before the header loop reads it, and `_logic` supplies
 * every parameter, color and the user name.
 */
using System;
using System.Collections;
using System.Drawing;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using time.track.logic;

namespace time.track
{
    public partial class EmployeesYearSchedulesXtraReport : DevExpress.XtraReports.UI.XtraReport //XtraReport
    {
        /// <summary>
        /// Source of the parameters DTO (colors, logo bytes, custom header text) and of the current
        /// user. It is only read in AddData, so AddData must run after construction.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// Year being reported. AddData sets it from `result.Year` just before the weekday header
        /// loop uses it to align columns.
        /// </summary>
        private int year;
        /// <summary>
        /// Localized month names filled in AddData, in calendar order, so index 0 is January and
        /// index 11 is December.
        /// </summary>
        private ArrayList months;
        private DevExpress.XtraReports.UI.XRTableCell[] dayNumberCells;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell46;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell48;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell42;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek18;
        private DevExpress.XtraReports.UI.XRLabel xrLabel_report;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell52;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell67;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell58;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell62;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue18;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek36;
        private DevExpress.XtraReports.UI.XRLabel xrLabelEmployee;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay31;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox3;
        private DevExpress.XtraReports.UI.XRLabel xrLabelReportTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue21;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowValueMonth;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell44;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue13;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowValuesUp;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayValue36;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowValuesDown;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDay37;
        /// <summary>
        /// Header row of the year grid. AddData leaves column 0 alone and writes a localized
        /// weekday into each cell from column 1 on.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowHeader;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellHeaderMonth;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek24;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellDayWeek37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText9;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo;
        /// <summary>
        /// Hours row under the schedule legend. It is indexed at the same odd positions as the name
        /// cells of `xrTableRowLegend`, so it needs at least as many cells as that row.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowHoursLegend;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell50;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell54;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell56;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell60;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell64;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendHours9;
        /// <summary>
        /// Schedule legend row, used in pairs: an even cell holds the colored abbreviation and the
        /// next odd cell holds the schedule name.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowLegend;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell43;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell45;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellLegendText7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell47;
        private DevExpress.XtraReports.UI.XRTable xrTableLegendFHA;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowHeaderLegend;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell66;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell68;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRTable xrTableLegend;
        private DevExpress.XtraReports.UI.XRLabel xrLabelYear;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel_DateHour;
        private DevExpress.XtraReports.UI.XRLabel xrLabelUsername;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellMonth;
        private DevExpress.XtraReports.UI.XRRichText xrRichTextCustomText;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        /// <summary>
        /// First reason legend row, filled in abbreviation/name pairs until its cell count is
        /// reached. Later reasons spill into `xrTableRowReasons2`.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowReasons1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        /// <summary>
        /// Second reason legend row. It is addressed with the running pair index minus 18, so its
        /// cell 0 holds the first reason that did not fit in row one, provided row one has 18
        /// cells.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTableRow xrTableRowReasons2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell30;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell32;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell34;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell49;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell51;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell53;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell55;

        /// <summary>
        /// Builds the report from the designer layout and applies localized captions before storing
        /// the logic object. Data and colors are applied later by AddData.
        /// </summary>
        public EmployeesYearSchedulesXtraReport(Logic logic)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it writes Text and Format on the control
            // fields and so needs them created first. It does not use `_logic`, so it can run
            // before that field is assigned.
            InitializeLanguageResource();
            _logic = logic;
        }

        /// <summary>
        /// Writes every static caption from the localization resources. Calling it again after the
        /// culture changes refreshes these texts only, not the data-driven cells filled by AddData.
        /// </summary>
        public void InitializeLanguageResource()
        {
            this.xrLabelReportTitle.Text = Resx.AnnualScale;
            this.xrTableCellDay2.Text = Resx.Year + ":";
            this.xrLabel6.Text = Resx.Employee + ":";
            this.xrTableCell5.Text = Resx.Subtitle + ":";
            this.xrTableCell66.Text = Resx.Holiday;
            this.xrTableCell67.Text = Resx.OnVacation;
            this.xrTableCell68.Text = Resx.InAbsence;
            this.xrLabel_report.Text = Resx.Report;
            this.xrLabel_DateHour.Text = Resx.DateHour;
            this.xrLabel5.Text = Resx.User + ":";
            // The month column caption is upper-cased with the current culture's rules, unlike the
            // other captions, which are used as stored.
            this.xrTableCellHeaderMonth.Text = Resx.Month.ToUpper();
            // The page info control shows page numbers using this localized format string, not a
            // literal text.
            this.xrPageInfo.Format = Resx.Page0Of1;
        }

        /// <summary>
        /// Fills the report for one year. It first applies the logo, colors and header HTML outside
        /// the try block, then fills the legends and weekday header and sets the data source inside
        /// it. Any exception in the try part is logged and swallowed, so the caller gets a partly
        /// filled report, possibly with no data source set.
        /// </summary>
        public void AddData(global::track.application.ReportViewModel.ScheduleByYearReportViewModel result, bool brandConfig)
        {
            // The logo is loaded either when `brandConfig` is set or when the stored logo bytes
            // are non-empty. With `brandConfig` false and no bytes, the picture box keeps its
            // designer image.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                this.xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(
                    _logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            // Legend sample cells take their colors from the parameters. Cell 6 uses the holiday
            // colors, while cells 7 and 1 both use the vacation colors. These FromHtml calls sit
            // outside the try, so a color string it cannot parse throws to the caller instead of
            // being logged.
            this.xrTableCell6.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysBackColor);
            this.xrTableCell6.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysTextColor);

            this.xrTableCell7.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            this.xrTableCell7.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);

            this.xrTableCell1.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
            this.xrTableCell1.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);

            // Turns the stored header text into HTML. Newlines and %br% become line breaks, and
            // %b%/%b2%, %i%/%i2% and %u%/%u2% become opening and closing tags. The tokens do not
            // overlap, so the order of the Replace calls does not change the result. For example,
            // "Hi\n%b%Team%b2%" becomes "Hi<br><b>Team</b>".
            this.xrRichTextCustomText.Html = _logic.Parameters.ParametersDto.CustomReportHeaderText
                    .Replace("\n", "<br>")
                    .Replace("%br%", "<br>")
                    .Replace("%b%", "<b>")
                    .Replace("%b2%", "</b>")
                    .Replace("%i%", "<i>")
                    .Replace("%i2%", "</i>")
                    .Replace("%u%", "<u>")
                    .Replace("%u2%", "</u>");

            // Rebuilds the font with size 10 while keeping its current name and style, so the rich
            // text renders at a fixed size whatever the designer set.
            this.xrRichTextCustomText.Font = new DevExpress.Drawing.DXFont(this.xrRichTextCustomText.Font.Name,
                10,
                this.xrRichTextCustomText.Font.Style);

            try
            {
                // Month names are loaded here, inside the try, so a failing resource lookup is
                // logged rather than thrown.
                months = new ArrayList { Resx.January, Resx.February, Resx.March, Resx.April, Resx.May, Resx.June, Resx.July, Resx.August, Resx.September, Resx.October, Resx.November, Resx.December };

                this.xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
                this.xrLabelYear.Text = result.Year.ToString();
                // The year is stored before the header loop below, because GetDayOfWeekForColumn
                // and the weekend coloring depend on it.
                year = result.Year;


                #region Legend Schedule Header
                // `i` is the cell index of the next free abbreviation cell. It advances by two per
                // schedule placed, so schedules 0, 1 and 2 land in cells 0/1, 2/3 and 4/5.
                int i = 0;
                // At most nine schedules are shown, so the ninth uses cells 16/17. Extra schedules
                // are ignored.
                for (int l = 0; l < result.Schedules.Count && l < 9; l++)
                {
                    // Only `i` is checked against the row size, so the row must have an even cell
                    // count for `i + 1` to exist. A schedule that does not fit is skipped without
                    // advancing `i`.
                    if (i < this.xrTableRowLegend.Cells.Count)
                    {
                        var schedule = result.Schedules[l];
                        this.xrTableRowLegend.Cells[i].Text = schedule.Abbreviation;
                        this.xrTableRowLegend.Cells[i].BackColor = ColorTranslator.FromHtml(schedule.BackgroundColor);
                        this.xrTableRowLegend.Cells[i].ForeColor = ColorTranslator.FromHtml(schedule.ForegroundColor);

                        this.xrTableRowLegend.Cells[i + 1].Text = schedule.Name;
                        // The entry/exit text goes under the name cell, not under the
                        // abbreviation, so each hours cell lines up with its schedule name.
                        this.xrTableRowHoursLegend.Cells[i + 1].Text = schedule.EntryExitDescription;
                        i += 2;
                    }
                }
                #endregion

                #region Legend Reason Header
                // `i` restarts at 0 and counts cell positions across both reason rows as if they
                // were one row, so reasons 1 to 9 use positions 0 to 17 and reasons 10 to 18 use
                // 18 to 35.
                i = 0;
                // At most 18 reasons are shown, which is nine pairs in each of the two rows.
                // Further reasons are ignored.
                for (int l = 0; l < result.Reasons.Count && l < 18; l++)
                {
                    var reason = result.Reasons[l];
                    if (i < this.xrTableRowReasons1.Cells.Count)
                    {
                        this.xrTableRowReasons1.Cells[i].Text = reason.Abbreviation;
                        this.xrTableRowReasons1.Cells[i].BackColor = ColorTranslator.FromHtml(reason.BackgroundColor);
                        this.xrTableRowReasons1.Cells[i].ForeColor = ColorTranslator.FromHtml(reason.ForegroundColor);

                        this.xrTableRowReasons1.Cells[i + 1].Text = reason.Name;
                        i += 2;
                    }
                    else if (i - 18 < this.xrTableRowReasons2.Cells.Count)
                    {
                        this.xrTableRowReasons2.Cells[i-18].Text = reason.Abbreviation;
                        this.xrTableRowReasons2.Cells[i - 18].BackColor = ColorTranslator.FromHtml(reason.BackgroundColor);
                        this.xrTableRowReasons2.Cells[i - 18].ForeColor = ColorTranslator.FromHtml(reason.ForegroundColor);

                        this.xrTableRowReasons2.Cells[i -18+ 1].Text = reason.Name;
                        i += 2;
                    }
                }
                #endregion

                #region Year Header Day of Week
                // Column 0 is skipped, and every later header cell gets the weekday that column
                // stands for in the grid aligned to January 1.
                for (int col = 1; col < xrTableRowHeader.Cells.Count; col++)
                {
                    var cell = xrTableRowHeader.Cells[col];
                    var dayOfWeek = GetDayOfWeekForColumn(year, col);
                    cell.Text = GetResxForDayOfWeek(dayOfWeek);

                    // Weekend columns are recolored from the parameters. Weekday columns are not
                    // reset, so they keep their designer colors.
                    if (dayOfWeek == DayOfWeek.Saturday || dayOfWeek == DayOfWeek.Sunday)
                    {
                        cell.BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        cell.ForeColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsTextColor);
                    }
                }
                #endregion

                // Groups the bound rows by the IdEmployee field, so GroupHeader1 and GroupFooter1
                // repeat once per employee.
                this.GroupHeader1.GroupFields.Add(new DevExpress.XtraReports.UI.GroupField { FieldName = "IdEmployee" });

                // The data source is assigned last, after all header and legend cells are filled.
                // If an earlier step in the try throws, it is never set.
                this.DataSource = result.Employees;
            }
            catch (Exception ex)
            {
                // The exception is logged with an empty message and not rethrown.
                AppLog.Log.Error(String.Empty, ex);
            }
        }

        /// <summary>
        /// Maps a 1-based grid column to its weekday. Column 1 is the weekday of January 1, and
        /// every seven columns the cycle repeats. For example, if January 1 is a Wednesday (3),
        /// column 5 gives (3 + 4) % 7 = 0, which is Sunday. Both terms are non-negative for column
        /// 1 and up, so the modulo never goes negative. A year outside the range DateTime accepts
        /// throws here.
        /// </summary>
        private DayOfWeek GetDayOfWeekForColumn(int year, int columnIndex)
        {
            var startOfYear = new DateTime(year, 1, 1);
            int dayOfWeekStart = (int)startOfYear.DayOfWeek;
            return (DayOfWeek)((dayOfWeekStart + (columnIndex - 1)) % 7);
        }

        /// <summary>
        /// Returns the localized short name for a weekday. The default branch only catches a value
        /// outside the seven enum members, and GetDayOfWeekForColumn never produces one because its
        /// result is always in 0–6.
        /// </summary>
        private string GetResxForDayOfWeek(DayOfWeek dow)
        {
            switch (dow)
            {
                case DayOfWeek.Monday: return Resx.Monday3;
                case DayOfWeek.Tuesday: return Resx.Tuesday3;
                case DayOfWeek.Wednesday: return Resx.Wednesday3;
                case DayOfWeek.Thursday: return Resx.Thursday3;
                case DayOfWeek.Friday: return Resx.Friday3;
                case DayOfWeek.Saturday: return Resx.Saturday3;
                case DayOfWeek.Sunday: return Resx.Sunday3;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Gives the 1-based column where day 1 of the month falls in the grid that starts at
        /// January 1's weekday. The +7 keeps the difference non-negative before the modulo. For
        /// example, if the year starts on a Wednesday (3) and the month starts on a Saturday (6),
        /// the result is (6 − 3 + 7) % 7 + 1 = 4, because columns 1 to 4 are Wed, Thu, Fri, Sat.
        /// The result always lies in 1–7, so a 31-day month can reach column 7 + 30 = 37. A month
        /// outside 1–12 throws from the DateTime constructor.
        /// </summary>
        private int GetStartColumnForMonth(int year, int month)
        {
            var firstDay = new DateTime(year, 1, 1);
            var firstDayOfMonth = new DateTime(year, month, 1);

            int colOffset = (int)firstDay.DayOfWeek;
            int colMonth = (int)firstDayOfMonth.DayOfWeek;

            return ((colMonth - colOffset + 7) % 7) + 1; // +1 if column 1 = first column header
        }


    }
}
