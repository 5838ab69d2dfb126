/*
 * Builds a DevExpress report that shows one table row per employee across a period of up to 31
 * consecutive days. The constructor sets the localized captions and collects the per-day cells
 * into lists. AddData then fills the two header rows with day numbers and weekday abbreviations,
 * colours each column as in-period, weekend or unused, and hands the row list to the report as its
 * data source. As each data row becomes current, the row-changed handler writes that employee's
 * per-day values and colours into the value cells. AddData must run before rendering because the
 * handler copies colours that AddData sets on the header row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraReports.UI;
using time.track.logic;
using track.application.ReportViewModel;
using Resources = track.resources.Resources.Localization.Resx;

namespace time.track
{
    public partial class EmployeesWorkHoursXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Supplies the parameter settings (colours, logo, number display) and the current user's
        /// name. It is assigned once in the constructor, which reads it straight away, so a null
        /// logic throws during construction.
        /// </summary>
        private readonly Logic _logic;

        /// <summary>
        /// Each list holds 31 cells in day order, with index 0 for day 1: header day numbers,
        /// header weekday names, and per-employee value cells. LoadInitialData fills them once.
        /// </summary>
        private readonly ArrayList daysNumbers;
        private readonly ArrayList daysOfWeeks;
        private readonly ArrayList daysValues;

        /// <summary>
        /// Holds designer-created components so that Dispose can release them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        /// <summary>
        /// Header row whose day columns receive the day-of-month numbers; the data handler reads
        /// the background colours of its cells as the fallback colour for empty values.
        /// </summary>
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        /// <summary>
        /// Second header row, which receives the three-letter weekday names for the same columns as
        /// xrTableRow6.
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
        /// Per-employee data row. Its day columns start at index 2, like the header rows, so the
        /// value cell for day n sits at index n + 1.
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

        public EmployeesWorkHoursXtraReport(Logic logic)
        {
            // Must run first, because every following step reads or sets cells that it creates;
            // the fields are null before it runs.
            InitializeComponent();

            InitializeLanguageResource();

            // The lists are created before LoadInitialData, which only appends to them.
            daysNumbers = new ArrayList();
            daysOfWeeks = new ArrayList();
            daysValues = new ArrayList();

            LoadInitialData();
            _logic = logic;

            // When the parameter is set, the number cell shows a different employee number instead
            // of its designer text.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                // A bracketed name in the text is a DevExpress field expression, so each printed
                // row shows its own rhEmployeeNumber value rather than this literal.
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        ///     Sets the text that is based in the language resource
        /// </summary>
        public void InitializeLanguageResource()
        {
            // Overwrites the caption texts each time it is called and touches nothing else, so
            // calling it again is harmless.
            xrLabel_report.Text = Resources.Report;
            xrLabel_DateHour.Text = Resources.DateHour;
            xrLabel5.Text = Resources.User + ":";
            xrPageInfo.Format = Resources.Page0Of1;
            xrLabelReportTitle.Text = Resources.ReportWorkingDays;
            xrTableCell75.Text = Resources.Name + ":";
            xrTableCell199.Text = Resources.TotalHours; //Horas Totais
            xrTableCell201.Text = Resources.Expected;
            xrTableCell203.Text= Resources.Effective;//Efetivo

            xrLabel2.Text = Resources.Subtitle + ":";

            xrLabel7.Text = "- " + Resources.WorkingDays;

            xrLabel8.Text = "- " + Resources.DaysExtra;
        }

        /// <summary>
        /// Registers the 31 cells of each kind in day order; the position in each list is the day
        /// number minus one.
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
        /// Prepares the header for the inclusive period from startDate to stopDate, and then binds
        /// the rows. A true brandConfig loads the logo even when no logo bytes are configured.
        /// </summary>
        public void AddData(List<DaysHoursReportViewModel> data, DateTime startDate, DateTime stopDate, bool brandConfig)
        {
            var logoBytes = _logic.Parameters.ParametersDto.CompanyLogoBytes;
            // The logo is replaced only when branding is requested or bytes are present; otherwise
            // the picture box keeps its designer image.
            if (brandConfig || (logoBytes != null && logoBytes.Length != 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(logoBytes);
            }

            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // xrLabelMonth receives the start date and xrLabelYear the stop date, both as
            // day-month-year.
            xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
            xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

            //Configure the report cells to start with blank
            for (int i = 2; i < xrTableRow6.Cells.Count - 1; i++)
            {
                // Indices run from 2 to Count - 2, so the first two cells and the last cell are
                // left alone. Every day column starts in DefaultBlankColor, and columns past the
                // period keep that colour.
                xrTableRow6.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow7.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                xrTableRow2.Cells[i].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
            }

            //add the Dates as the number of each the of the period
            //Fill the Report spreadsheet header cells (Days of the month) with the Day of month in a row
            var pos = 0;
            // Records the index of the last column filled, so the clearing loop below knows where
            // the unused columns begin.
            var lastPos = 0;
            // Steps one day at a time. The comparison includes the time of day, so the stop day is
            // reached only when startDate's time of day is not later than stopDate's.
            for (var date = startDate; date <= stopDate; date = date.AddDays(1))
            {
                // Caps the header at 31 columns, even for longer periods.
                if (pos >= 31)
                {
                    break;
                }

                // Day columns start after the first two cells. For a 10-day period, pos runs 0 to
                // 9, keyCell runs 2 to 11, and lastPos ends at 11.
                var keyCell = pos + 2;
                // Stops early if the table has fewer cells than the period needs, which prevents
                // an out-of-range index.
                if(keyCell >= xrTableRow6.Cells.Count)
                {
                    break;
                }

                xrTableRow6.Cells[keyCell].Text = date.Day.ToString();
                // In-period days are recoloured from the blank colour to WhiteSmoke in all three
                // rows; weekends override this below.
                xrTableRow6.Cells[keyCell].BackColor = Color.WhiteSmoke;
                xrTableRow7.Cells[keyCell].BackColor = Color.WhiteSmoke;
                xrTableRow2.Cells[keyCell].BackColor = Color.WhiteSmoke;

                // The weekday name goes into row 7. Saturday and Sunday also repaint all three
                // rows of the column.
                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        xrTableRow7.Cells[keyCell].Text = Resources.Monday3;
                        break;
                    case DayOfWeek.Tuesday:
                        xrTableRow7.Cells[keyCell].Text = Resources.Tuesday3;
                        break;
                    case DayOfWeek.Wednesday:
                        xrTableRow7.Cells[keyCell].Text = Resources.Wednesday3;
                        break;
                    case DayOfWeek.Thursday:
                        xrTableRow7.Cells[keyCell].Text = Resources.Thursday3;
                        break;
                    case DayOfWeek.Friday:
                        xrTableRow7.Cells[keyCell].Text = Resources.Friday3;
                        break;
                    case DayOfWeek.Saturday:
                        // WeekendsBackColor is an HTML colour string, such as "#RRGGBB" or a named
                        // colour, and it is parsed again on each use.
                        xrTableRow6.Cells[keyCell].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[keyCell].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[keyCell].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[keyCell].Text = Resources.Saturday3;
                        break;
                    case DayOfWeek.Sunday:
                        xrTableRow6.Cells[keyCell].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[keyCell].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow2.Cells[keyCell].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                        xrTableRow7.Cells[keyCell].Text = Resources.Sunday3;
                        break;
                }

                // pos counts the days placed, and lastPos keeps the column of the last day placed.
                pos++;
                lastPos = keyCell;
            }

            // Blanks the header texts of the columns after the period, up to the cell before the
            // last. For a 28-day period, lastPos is 29, so indices 30 to Count - 2 are cleared,
            // and their colour stays DefaultBlankColor.
            for(int i= lastPos+1; i<xrTableRow6.Cells.Count-1; i++)
            {
                xrTableRow6.Cells[i].Text = "";
                xrTableRow7.Cells[i].Text = "";
            }



            // The data source is assigned after the header is prepared, so rendering produces one
            // detail row per list item, each filled by the row-changed handler.
            DataSource = data;
        }

        /// <summary>
        /// Runs as each data row becomes current and rewrites the shared value cells for that
        /// employee, because the same cells are reused for every row.
        /// </summary>
        private void EmployeesWorkHoursXtraReport_DataSourceRowChanged(object sender, DevExpress.XtraReports.UI.DataSourceRowEventArgs e)
        {
            // Rows that are not DaysHoursReportViewModel are skipped, and the cells keep their
            // current contents.
            var data = GetCurrentRow() as DaysHoursReportViewModel;
            if (data == null)
            {
                return;
            }

            // Walks the employee's days in order, up to 31, so day i of the list maps to value
            // cell i + 1. Days beyond 31 are ignored.
            for (int i = 0; i < data.Days.Count && i < 31; i++)
            {
                var day = data.Days[i];
                // Looks the cell up by name through the whole control tree, so renaming a designer
                // cell makes the lookup return null and that day is skipped.
                var valueCell = FindControl($"xrTableCellDayValue{i + 1}", true) as DevExpress.XtraReports.UI.XRTableCell;
                // A day with an empty or whitespace value clears the cell's text and takes back
                // the colour of its day column.
                if (valueCell != null && !string.IsNullOrWhiteSpace(day.Value))
                {
                    valueCell.Text = day.Value;
                    // The day model carries its colours as HTML colour strings, which
                    // ColorTranslator parses on every row.
                    valueCell.BackColor = ColorTranslator.FromHtml(day.BackgroundColor);
                    valueCell.ForeColor = ColorTranslator.FromHtml(day.ForegroundColor);
                }
                else if (valueCell != null)
                {
                    valueCell.Text = string.Empty;
                    // Index i + 2 is the header column of the same day, so an empty value shows
                    // WhiteSmoke, the weekend colour or the blank colour that AddData set there.
                    valueCell.BackColor = xrTableRow6.Cells[i + 2].BackColor;
                }
            }
        }

        /// <summary>
        /// Releases the designer components only on explicit disposal, then lets the base report
        /// release its own resources.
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
