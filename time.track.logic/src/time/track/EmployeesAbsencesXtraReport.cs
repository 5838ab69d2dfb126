/*
 * Builds a printable absence grid with one row per employee and one column per day, using the
 * DevExpress XtraReports engine. The constructor lays out the designer controls, applies localized
 * captions and can switch the number column to a different data field. AddData then fills the
 * header for a date range: it blanks all day columns, writes day numbers and weekday
 * abbreviations, shades weekends, and finally binds the employee list as the data source. As each
 * employee row is bound, the DataSourceRowChanged handler copies that row's per-day values and
 * colours into the matching day cells, falling back to the header column's colour for blank days.
 * AddData must therefore run before rendering, because the row handler reads the header colours it
 * sets.
 */
using track.application;
using track.application.ReportViewModel;
using DevExpress.XtraReports.UI;
using track.infrastructure.logging;
using time.track.logic;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace time.track {
    public partial class EmployeesAbsencesXtraReport : DevExpress.XtraReports.UI.XtraReport {
        /// <summary>
        /// Gives access to the parameters (colours, logo, numbering mode) and to the current user's
        /// details. It is read by the constructor, AddData and the row handler.
        /// </summary>
        private readonly Logic _logic;
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private XRTable xrTableFixed;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell72;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCell76;
        private XRTableCell xrTableCellDayWeek1;
        private XRTableCell xrTableCellDayWeek2;
        private XRTableCell xrTableCellDayWeek3;
        private XRTableCell xrTableCellDayWeek4;
        private XRTableCell xrTableCellDayWeek5;
        private XRTableCell xrTableCellDayWeek6;
        private XRTableCell xrTableCellDayWeek7;
        private XRTableCell xrTableCellDayWeek8;
        private XRTableCell xrTableCellDayWeek16;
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
        private XRTableCell xrTableCell205;
        private XRTable xrTable1;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        /// <summary>
        /// The 31 day value cells are looked up by name ("xrTableCellDayValue" + 1..31) in the row
        /// handler, so renaming them would leave those days blank without any error.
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
        private XRTableCell xrTableCellTotalVacancies;
        private XRTableCell xrTableCellTotalInjustAbsences;
        private XRTableCell xrTableCellTotalJustAbsences;
        private BottomMarginBand BottomMargin;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel10;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private ReportHeaderBand ReportHeader;
        private XRPictureBox xrPictureBox1;
        public XRLabel xrLabel_report;
        public XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox3;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabelUsername;
        private XRLabel xrLabel4;
        private XRLine xrLine1;
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel_DateHour;
        private XRLine xrLine3;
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
        private XRLabel xrLabelMonth;
        private XRLabel xrLabel12;
        private XRLabel xrLabelYear;

        public EmployeesAbsencesXtraReport(Logic logic)
        {
            // The designer controls must exist before InitializeLanguageResource writes their
            // text. The constructor assigns _logic only after that call, so
            // InitializeLanguageResource must not use it.
            InitializeComponent();
            InitializeLanguageResource();
            _logic = logic;

            // The bracketed text is an XtraReports field expression, so the number cell binds to
            // rhEmployeeNumber instead of its designer binding for every detail row.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }
        }

        /// <summary>
        /// Resets every caption from the localization resources. This includes the title, which a
        /// later AddData call may replace. Calling it again after AddData would put the default
        /// title back.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = global::track.resources.Resources.Localization.Resx.Report;
            xrLabel_DateHour.Text = global::track.resources.Resources.Localization.Resx.DateHour;
            xrLabel4.Text = global::track.resources.Resources.Localization.Resx.User + ":";
            xrLabelReportTitle.Text = global::track.resources.Resources.Localization.Resx.Faults; // Title
            xrTableCell75.Text = global::track.resources.Resources.Localization.Resx.Name;
            xrTableCell199.Text = global::track.resources.Resources.Localization.Resx.TotalDays;
            xrTableCell201.Text = global::track.resources.Resources.Localization.Resx.Vacations;
            xrTableCell203.Text = global::track.resources.Resources.Localization.Resx.UnjAbsence;
            xrTableCell76.Text = global::track.resources.Resources.Localization.Resx.JustifiedAbsencesAbrev;
            xrLabel2.Text = global::track.resources.Resources.Localization.Resx.Subtitle; // subtitle
            xrLabel7.Text = "- " + global::track.resources.Resources.Localization.Resx.Vacations;
            xrLabel9.Text = "- " + global::track.resources.Resources.Localization.Resx.JustifiedFaults;
            xrLabel10.Text = "- " + global::track.resources.Resources.Localization.Resx.UnjustifiedAbsences;
            // The Page0Of1 resource is a format string for the page-info control, which fills in
            // the current page and the total page count.
            xrPageInfo.Format = global::track.resources.Resources.Localization.Resx.Page0Of1;
        }

        public void AddData(List<AbsenceReportViewModel> reportEmployeesAbsencesList, DateTime startDate, DateTime stopDate, string title, bool brandConfig)
        {
            // The logo is replaced when brandConfig is set or when the parameters hold a non-empty
            // logo byte array. Otherwise the picture box keeps its designer image.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0)) // Logotipo do cliente ou personalizado
            { xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes); }

            // An empty string keeps the localized Faults title set in InitializeLanguageResource.
            if (title != "") xrLabelReportTitle.Text = title;
            try
            {
                xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
                // The start and end of the range are written with a fixed day-month-year format,
                // regardless of the culture.
                xrLabelMonth.Text = startDate.ToString("dd-MM-yyyy");
                xrLabelYear.Text = stopDate.ToString("dd-MM-yyyy");

                // calendar
                int colIndex = 0;
                // Remembers the last column that received a date, so the clearing loop below
                // starts just after it. If the date loop never runs, for example when startDate is
                // after stopDate, it stays 0 and clearing starts at index 1.
                int lastCellIndex = 0;
                // Paints columns 2 through Count-2 of all three rows with the default blank colour
                // first, so columns left over from an earlier range do not keep weekend shading.
                // The first two cells and the last cell of each row keep their own colour.
                for (int j = 2; j < xrTableRow6.Cells.Count - 1; j++)
                {
                    // Month rows
                    xrTableRow6.Cells[j].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    // Dates rows
                    xrTableRow7.Cells[j].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                    // Resume rows
                    xrTableRow2.Cells[j].BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
                }
                
                // Each date maps to column colIndex + 2. For example, a range from a Saturday the
                // 1st to Monday the 3rd fills columns 2, 3 and 4. A range longer than 31 days
                // shows only its first 31 dates.
                for (DateTime d = startDate; d <= stopDate && colIndex < 31; d = d.AddDays(1))
                {
                    int cellIndex = colIndex + 2;
                    // This guards against a row with fewer cells than the range needs, so indexing
                    // never goes past the end of the row.
                    if (cellIndex >= xrTableRow6.Cells.Count) break; // stop loop when there are no more day columns
                    // Month rows
                    xrTableRow6.Cells[cellIndex].Text = d.Day.ToString();
                    // Every date column is first set to WhiteSmoke. Only the Saturday and Sunday
                    // cases below override that, so weekdays stay WhiteSmoke.
                    xrTableRow6.Cells[cellIndex].BackColor = Color.WhiteSmoke;
                    // Dates rows
                    xrTableRow7.Cells[cellIndex].BackColor = Color.WhiteSmoke;
                    // Resume rows
                    xrTableRow2.Cells[cellIndex].BackColor = Color.WhiteSmoke;
                    switch (d.DayOfWeek) // sábado ou domingo fica com a cor de fim de semana nas 3 linhas
                    {
                        case DayOfWeek.Monday:
                            xrTableRow7.Cells[cellIndex].Text = global::track.resources.Resources.Localization.Resx.Monday3;
                            break;
                        case DayOfWeek.Tuesday:
                            xrTableRow7.Cells[cellIndex].Text = global::track.resources.Resources.Localization.Resx.Tuesday3;
                            break;
                        case DayOfWeek.Wednesday:
                            xrTableRow7.Cells[cellIndex].Text = global::track.resources.Resources.Localization.Resx.Wednesday3;
                            break;
                        case DayOfWeek.Thursday:
                            xrTableRow7.Cells[cellIndex].Text = global::track.resources.Resources.Localization.Resx.Thursday3;
                            break;
                        case DayOfWeek.Friday:
                            xrTableRow7.Cells[cellIndex].Text = global::track.resources.Resources.Localization.Resx.Friday3;
                            break;
                        case DayOfWeek.Saturday:
                            // WeekendsBackColor is an HTML colour string. It is applied to the
                            // header, weekday and detail cells alike, so the detail row's blank
                            // days can copy it back from row 6 later.
                            xrTableRow6.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow2.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[cellIndex].Text = global::track.resources.Resources.Localization.Resx.Saturday3;
                            break;
                        case DayOfWeek.Sunday:
                            xrTableRow6.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow2.Cells[cellIndex].BackColor = ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.WeekendsBackColor);
                            xrTableRow7.Cells[cellIndex].Text = global::track.resources.Resources.Localization.Resx.Sunday3;
                            break;
                    }

                    colIndex++;
                    // After the loop this holds the column of the last date shown. In the example
                    // above it would be 4, so clearing would begin at column 5.
                    lastCellIndex = cellIndex;
                }

                // Blanks the day number and weekday text in the unused columns up to Count-2.
                // Their colour was already reset by the first loop.
                for (int j = lastCellIndex + 1; j < xrTableRow6.Cells.Count - 1; j++)
                {
                    // Month rows
                    xrTableRow6.Cells[j].Text = "";
                    // Dates rows
                    xrTableRow7.Cells[j].Text = "";
                }

                // The list is bound last, after the header cells are ready. Each element becomes
                // one detail row and triggers DataSourceRowChanged as it is bound.
                DataSource = reportEmployeesAbsencesList;
            }
            catch (Exception exc)
            {
                // Any exception is logged and not rethrown. If it happens before the binding line,
                // the report has no data source and prints without detail rows.
                AppLog.Log.Error("AddData: " + exc.Message, exc);
            }
        }

        /// <summary>
        /// Runs as each employee row is bound. It fills that row's day cells from the view model's
        /// Days list, so each detail row can show its own values and colours.
        /// </summary>
        private void EmployeesAbsencesXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            var reportAbsenceViewModel = GetCurrentRow() as AbsenceReportViewModel;
            // Any current row that is not an AbsenceReportViewModel leaves the day cells as they
            // were.
            if (reportAbsenceViewModel == null) return;

            // Days[i] is paired with day value cell i + 1 and header column i + 2, the column
            // AddData gave to startDate plus i days. The limit of 31 matches the number of day
            // value cells, so extra entries are ignored. A shorter list leaves the remaining cells
            // with whatever the previous row set.
            for (int i = 0; i < reportAbsenceViewModel.Days.Count && i < 31; i++)
            {
                var reportDay = reportAbsenceViewModel.Days[i];
                // The recursive search finds the cell by its name anywhere in the report's control
                // tree.
                var cell = FindControl(string.Format("xrTableCellDayValue{0}", i + 1), true) as XRTableCell;
                // Days with a blank value clear the cell's text and take back their day column's
                // colour, so weekend shading still shows through. BackgroundColor and
                // ForegroundColor are HTML colour strings and are only parsed for non-blank days.
                if (cell != null && !string.IsNullOrWhiteSpace(reportDay.Value))
                {
                    cell.Text = reportDay.Value;
                    // Non-blank days take their colours only from the view model, which replaces
                    // any weekend shading for that cell.
                    cell.BackColor = ColorTranslator.FromHtml(reportDay.BackgroundColor);
                    cell.ForeColor = ColorTranslator.FromHtml(reportDay.ForegroundColor);
                }
                else if (cell != null)
                {
                    cell.Text = string.Empty;
                    // For example, Days[0] takes the colour of header cell 2. That is the weekend
                    // colour, WhiteSmoke, or the default blank colour, depending on what AddData
                    // set.
                    cell.BackColor = xrTableRow6.Cells[i + 2].BackColor;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed on an explicit Dispose. The base class
            // then releases the report itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
