/*
 * Builds a landscape work-summary report with one detail row per employee-day over a date range.
 * The constructor creates the designer controls and then overwrites their fixed texts with
 * localized resource strings. The caller then calls addData, which fills the logo, user and range
 * labels. addData also turns each input row into display strings, adding notes for absence,
 * vacation or missed days, and binds the result as the data source. The detail cells read that
 * table through bracketed column names, and the shared Logic object supplies parameters, the
 * current user, holiday checks and absence lookups.
 */
using System;
using System.Drawing;
using DevExpress.XtraReports.UI;
using time.track.logic;
using track.domain;
using System.Data;

namespace time.track
{
    /// <summary>
    /// This is a landscape A4 report with one detail row per employee-day, built from the table
    /// passed to addData. Header and footer texts come from localized resources.
    /// </summary>
    public class EmplWorkResumeXtraReport : XtraReport
    {
        #region Initialization

        /// <summary>
        /// Only addData reads this, for parameters, the current user, holiday checks and absence
        /// queries.
        /// </summary>
        private readonly Logic _logic;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Detail row whose nine cells bind, in order, to name, date, expectedHours, efectiveHours,
        /// extraHours, late, expectedBreakHours, breakHours and extraInfo of the table built in
        /// addData.
        /// </summary>
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell14;
        /// <summary>
        /// Header row whose cells match xrTableRow2 position by position and use the same weights,
        /// which add up to 1.0. A 0.1 cell therefore takes about a tenth of the 1139-unit table
        /// width.
        /// </summary>
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell7;
        /// <summary>
        /// Printed once for each row of the bound data source, so its 25-unit height is the height
        /// of every employee-day line.
        /// </summary>
        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private XRTable xrTable1;
        private XRTable xrTable2;
        private BottomMarginBand BottomMargin;
        /// <summary>
        /// Gainsboro shading that the detail table and its cells pick up on odd rows through
        /// OddStyleName.
        /// </summary>
        private XRControlStyle xrControlStyle1;
        /// <summary>
        /// Its image comes from the component resource file and addData does not change it, unlike
        /// the logo in xrPictureBox1.
        /// </summary>
        private XRPictureBox xrPictureBox3;
        private XRLabel xrLabel_report;
        private XRLabel xrLabelReportTitle;
        private XRPictureBox xrPictureBox1;
        /// <summary>
        /// The start label, the connector xrLabel12 and this stop label sit side by side on one
        /// header line, left to right.
        /// </summary>
        private XRLabel xrLabelStopDate;
        private XRLabel xrLabel12;
        private XRLabel xrLabelStartDate;
        private PageFooterBand PageFooter;
        /// <summary>
        /// Prints the generation date and time in a fixed "dddd, dd MMMM yyyy HH:mm:ss" pattern
        /// whose day and month names follow the running culture.
        /// </summary>
        private XRPageInfo xrPageInfo1;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo;
        private XRLine xrLine3;
        /// <summary>
        /// Left as placeholder text until addData runs.
        /// </summary>
        private XRLabel xrLabelUsername;
        private XRLabel xrLabel5;
        private XRLine xrLine2;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logic"></param>
        public EmplWorkResumeXtraReport(Logic logic)
        {
            // The controls must exist before their texts are localized, so InitializeComponent has
            // to run first.
            InitializeComponent();
            InitializeLanguageResource();
            // The field is set only after the texts are localized, so InitializeLanguageResource
            // must not use it.
            _logic = logic;
        }

        /// <summary>
        /// This overwrites the designer's default Portuguese texts with the current resource
        /// culture. Call it again after a culture change for the labels to follow.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabelReportTitle.Text = global::track.resources.Resources.Localization.Resx.WorkSummary;
            // The connector between the two range dates is lower-cased so it reads as part of the
            // "start to stop" line.
            xrLabel12.Text = global::track.resources.Resources.Localization.Resx.To.ToLower();
            // Each header cell labels the detail cell at the same position, so xrTableCell2 heads
            // [name] and xrTableCell4 heads [date]. Reordering one row without the other misaligns
            // the headings.
            xrTableCell2.Text = global::track.resources.Resources.Localization.Resx.Name;
            xrTableCell4.Text = global::track.resources.Resources.Localization.Resx.Date;
            xrTableCell5.Text = global::track.resources.Resources.Localization.Resx.ExpectedHours;
            xrTableCell1.Text = global::track.resources.Resources.Localization.Resx.EffectiveHours;
            xrTableCell6.Text = global::track.resources.Resources.Localization.Resx.ExtraHours;
            xrTableCell10.Text = global::track.resources.Resources.Localization.Resx.Delay;
            xrTableCell15.Text = global::track.resources.Resources.Localization.Resx.HoursPausePredicted;
            xrTableCell16.Text = global::track.resources.Resources.Localization.Resx.BreakHours;
            xrTableCell7.Text = global::track.resources.Resources.Localization.Resx.Details;
            xrLabel_report.Text = global::track.resources.Resources.Localization.Resx.Report;
            // The colon is appended in code, so a resource value that already ends in a colon
            // prints two.
            xrLabel_DateHour.Text = global::track.resources.Resources.Localization.Resx.DateHour + ":";
            xrLabel5.Text = global::track.resources.Resources.Localization.Resx.User + ":";
            // The resource string replaces the designer's page format, so it must keep the
            // page-number and page-count placeholders.
            xrPageInfo.Format = global::track.resources.Resources.Localization.Resx.Page0Of1;
        }

        /// <summary>
        /// Call this after construction and before the report is shown or exported. It sets the
        /// header values and the data source in one pass.
        /// </summary>
        public void addData(DataTable resumeInfo, DateTime start, DateTime stop, bool brandConfig)
        {
            // The designer's default logo is replaced when branding is requested or when the
            // parameters hold non-empty logo bytes. Otherwise the default logo from resources
            // stays.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length != 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            // The footer shows the user who generated the report, not the employees listed in it.
            this.xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Range dates use a fixed day-month-year format regardless of culture. Row dates
            // instead go through Utils formatting.
            this.xrLabelStartDate.Text = start.ToString("dd-MM-yyyy");
            // The stop date is written without a time part, so a stop value at midnight still
            // shows that same day.
            this.xrLabelStopDate.Text = stop.ToString("dd-MM-yyyy");

            // An empty but non-null table still goes through the rebuild and binds an empty table,
            // so no detail rows print.
            if (resumeInfo != null)
            {
                // The rows are rebuilt into a local table of display strings so that formatting
                // and localized notes are fixed before binding. The input table is never modified.
                DataTable dt = new DataTable();
                // The number column is typed int and every other column holds preformatted text,
                // so the cells do no further type conversion.
                dt.Columns.Add("number", typeof(int));
                dt.Columns.Add("name", typeof(string));
                dt.Columns.Add("depName", typeof(string));
                dt.Columns.Add("date", typeof(string));
                dt.Columns.Add("expectedHours", typeof(string));
                dt.Columns.Add("efectiveHours", typeof(string));
                dt.Columns.Add("extraHours", typeof(string));
                dt.Columns.Add("late", typeof(string));
                dt.Columns.Add("expectedBreakHours", typeof(string));
                dt.Columns.Add("breakHours", typeof(string));
                dt.Columns.Add("extraInfo", typeof(string));

                // Every input row must carry the columns read below, including
                // workInformationName, date, idEmployee, idSchedule, isOnAbsences, isOnVacancies,
                // fault, idWorkInformation, extraHours and the time columns. Otherwise the DataRow
                // indexer throws.
                for (int i = 0; i < resumeInfo.Rows.Count; i++)
                {
                    // A DBNull value gives an empty string here, and that empty string is the "no
                    // name yet" case the note branches below test for.
                    string workInformationName = resumeInfo.Rows[i]["workInformationName"].ToString();
                    // The data source may carry this fixed label, so it is swapped for the
                    // localized extra-hours text before any later step compares or extends the
                    // name.
                    if (workInformationName == "Horas Extra")
                    {
                        workInformationName = global::track.resources.Resources.Localization.Resx.ExtraHours;
                    }

                    // The holiday check runs for every row, even when its result is not needed,
                    // because it feeds the extra-hours rule below.
                    bool isHoliday = _logic.Core.VerifyHolidays(System.Convert.ToDateTime(resumeInfo.Rows[i]["date"]), resumeInfo.Rows[i]["idEmployee"].ToString());

                    // Atualizar campo de horas extra
                    string extraHours = "0:00";
                    // Extra hours are kept only for rows on the AppIdentifiers.idSchedules
                    // schedule, or on absence, vacation or holiday days, whenever either parameter
                    // hides them. In every other case the column keeps "0:00" and an extra-hours
                    // work-information label is relabelled as normal work.
                    if (_logic.Parameters.ParametersDto.HiddeExtraHoursOnDayWithSchedule || (!_logic.Parameters.ParametersDto.HourPackageShowExtraHours))
                    {
                        // Both identifiers are compared as strings. For example, a row on another
                        // schedule with all three day flags false gets "0:00" when either
                        // parameter hides extra hours.
                        if (resumeInfo.Rows[i]["idSchedule"].ToString() != AppIdentifiers.idSchedules.ToString()
                            && !System.Convert.ToBoolean(resumeInfo.Rows[i]["isOnAbsences"])
                            && !System.Convert.ToBoolean(resumeInfo.Rows[i]["isOnVacancies"])
                            && !isHoliday)
                        {
                            // This only changes the label. The extraHours value stays "0:00" from
                            // its initial assignment.
                            if (resumeInfo.Rows[i]["idWorkInformation"].ToString() == AppIdentifiers.idWorkInformationExtraHours.ToString())
                            {
                                workInformationName = global::track.resources.Resources.Localization.Resx.Normal;
                            }
                        }
                        else
                        {
                            // The value is copied as its ToString text and does not pass through
                            // the Utils hour formatting used for the other time columns.
                            extraHours = resumeInfo.Rows[i]["extraHours"].ToString();
                        }
                    }
                    else
                    {
                        // With extra hours not hidden, every row shows its own value whatever its
                        // schedule or day type.
                        extraHours = resumeInfo.Rows[i]["extraHours"].ToString();
                    }

                    // The date is parsed again here for the absence query. The row's displayed
                    // date is formatted separately when the row is added.
                    DateTime date = System.Convert.ToDateTime(resumeInfo.Rows[i]["date"]);
                    // This stays false in this method and only feeds the absence query arguments.
                    bool isento = false;

                    // Absence, vacation and missed-day notes are exclusive and checked in this
                    // order. A row flagged as both absent and on vacation only gets the absence
                    // reasons.
                    if (System.Convert.ToBoolean(resumeInfo.Rows[i]["isOnAbsences"]))
                    {
                        // With no existing name, the reasons are joined without a leading
                        // separator. For example, reasons X and Y give "X | Y".
                        if (workInformationName == string.Empty)
                        {
                            // This queries once per absent row, so a long range with many absences
                            // costs one lookup per such day.
                            DataTable dtAbsObs = _logic.DbMethods.GetEmployeeAbsencesFromDate(resumeInfo.Rows[i]["idEmployee"].ToString(), start, stop, date, isento, false, true);
                            // A null or empty result leaves the name empty, so the details cell
                            // prints blank for that day.
                            if (dtAbsObs != null && dtAbsObs.Rows.Count > 0)
                            {
                                workInformationName = "";
                                // Each reason is prefixed with the separator except the first, so
                                // the text never starts with " | ".
                                for (int j = 0; j < dtAbsObs.Rows.Count; j++)
                                {
                                    if (j != 0)
                                    {
                                        workInformationName += " | ";
                                    }
                                    workInformationName += dtAbsObs.Rows[j]["reasonName"].ToString();

                                }

                            }
                        }
                        else
                        {
                            // With an existing name, each reason is appended with its own
                            // separator. For example, "A" with reasons X and Y gives "A | X | Y".
                            DataTable dtAbsObs = _logic.DbMethods.GetEmployeeAbsencesFromDate(resumeInfo.Rows[i]["idEmployee"].ToString(), start, stop, date, isento, false, true);
                            // Here too, no reasons leave the existing name untouched.
                            if (dtAbsObs != null && dtAbsObs.Rows.Count > 0)
                            {
                                for (int j = 0; j < dtAbsObs.Rows.Count; j++)
                                {
                                    // Each iteration builds a new string, so the cost grows with
                                    // the number of reasons for the day.
                                    workInformationName += " | " + dtAbsObs.Rows[j]["reasonName"].ToString();
                                }
                            }
                        }
                    }
                    else if (System.Convert.ToBoolean(resumeInfo.Rows[i]["isOnVacancies"]))
                    {
                        // A vacation day with no name shows only the vacation text. A named day,
                        // such as a relabelled "Normal", becomes "Normal | " followed by that
                        // text.
                        if (workInformationName == string.Empty)
                        {
                            workInformationName = global::track.resources.Resources.Localization.Resx.Vacations;
                        }
                        else
                        {
                            workInformationName += " | " + global::track.resources.Resources.Localization.Resx.Vacations;
                        }
                    }
                    else if (System.Convert.ToBoolean(resumeInfo.Rows[i]["fault"]))
                    {
                        // Reached only when the row is neither absent nor on vacation, so a
                        // missed-day note never follows an absence or vacation note.
                        if (workInformationName == string.Empty)
                        {
                            workInformationName = global::track.resources.Resources.Localization.Resx.MissedWork;
                        }
                        else
                        {
                            workInformationName += " | " + global::track.resources.Resources.Localization.Resx.MissedWork;
                        }
                    }

                    // The values must follow the column order declared above. The column names are
                    // what the detail cells bind to through expressions such as "[efectiveHours]",
                    // so renaming a column without updating its cell leaves that cell blank.
                    dt.Rows.Add(Convert.ToInt32(resumeInfo.Rows[i]["number"]),
                                        resumeInfo.Rows[i]["emplName"],
                                         resumeInfo.Rows[i]["depName"],
                                            Utils.DateTimeToStringToShowToUser(Convert.ToDateTime(resumeInfo.Rows[i]["date"])),
                                            Utils.DateTimeToStringOnlyHourAbbreviated(Convert.ToDateTime(resumeInfo.Rows[i]["minWorkHours"])),
                                              Utils.DateTimeToStringOnlyHourAbbreviated(Convert.ToDateTime(resumeInfo.Rows[i]["efectiveWorkHours"])),
                                              extraHours,
                                              Utils.DateTimeToStringOnlyHourAbbreviated(Convert.ToDateTime(resumeInfo.Rows[i]["lateTime"])),
                                              Utils.DateTimeToStringOnlyHourAbbreviated(Convert.ToDateTime(resumeInfo.Rows[i]["expectedBreakHours"])),
                                              Utils.DateTimeToStringOnlyHourAbbreviated(Convert.ToDateTime(resumeInfo.Rows[i]["breakHours"])),
                                              workInformationName);


                }

                // Each call replaces the data source and the header values, so calling addData
                // again rebinds the report to the new rows.
                this.DataSource = dt;
            }
            else
            {
                // A null input leaves the report with no data source, so only the header, page
                // header and footer render.
                this.DataSource = resumeInfo;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // This disposes only the designer container when one exists.
                components.Dispose();
            }
            // The base cleanup runs whether or not disposing is true.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmplWorkResumeXtraReport));
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell17 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell18 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell14 = new DevExpress.XtraReports.UI.XRTableCell();
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell15 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            xrPictureBox3 = new DevExpress.XtraReports.UI.XRPictureBox();
            xrLabel_report = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            xrPictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            xrLabelStopDate = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelStartDate = new DevExpress.XtraReports.UI.XRLabel();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            xrLabel_DateHour = new DevExpress.XtraReports.UI.XRLabel();
            xrPageInfo = new DevExpress.XtraReports.UI.XRPageInfo();
            xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            xrLabelUsername = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // Detail
            //
            Detail.Controls.AddRange(new XRControl[] { xrTable2 });
            Detail.HeightF = 25F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrTable2
            //
            xrTable2.Font = new Font("Arial", 8F);
            xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable2.Name = "xrTable2";
            xrTable2.OddStyleName = "xrControlStyle1";
            xrTable2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrTable2.Rows.AddRange(new XRTableRow[] { xrTableRow2 });
            xrTable2.SizeF = new System.Drawing.SizeF(1139F, 25F);
            xrTable2.StylePriority.UseFont = false;
            xrTable2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrTableRow2
            //
            xrTableRow2.Cells.AddRange(new XRTableCell[] { xrTableCell9, xrTableCell11, xrTableCell12, xrTableCell3, xrTableCell8, xrTableCell13, xrTableCell17, xrTableCell18, xrTableCell14 });
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrTableRow2.StylePriority.UseBorders = false;
            xrTableRow2.StylePriority.UseFont = false;
            xrTableRow2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrTableRow2.Weight = 1D;
            //
            // xrTableCell9
            //
            xrTableCell9.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell9.Font = new Font("Arial", 8F);
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.OddStyleName = "xrControlStyle1";
            xrTableCell9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell9.StylePriority.UseFont = false;
            xrTableCell9.StylePriority.UsePadding = false;
            xrTableCell9.StylePriority.UseTextAlignment = false;
            xrTableCell9.Text = "[name]";
            xrTableCell9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrTableCell9.Weight = 0.17555555555555555D;
            //
            // xrTableCell11
            //
            xrTableCell11.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell11.Font = new Font("Arial", 8F);
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.OddStyleName = "xrControlStyle1";
            xrTableCell11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell11.StylePriority.UseBorders = false;
            xrTableCell11.StylePriority.UseFont = false;
            xrTableCell11.StylePriority.UseTextAlignment = false;
            xrTableCell11.Text = "[date!dd-MM-yyyy]";
            xrTableCell11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell11.TextFormatString = "{0:dd-MM-yyyy}";
            xrTableCell11.Weight = 0.1D;

            //
            // xrTableCell12
            //
            xrTableCell12.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell12.Font = new Font("Arial", 8F);
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.OddStyleName = "xrControlStyle1";
            xrTableCell12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell12.StylePriority.UseBorders = false;
            xrTableCell12.StylePriority.UseFont = false;
            xrTableCell12.StylePriority.UseTextAlignment = false;
            xrTableCell12.Text = "[expectedHours]";
            xrTableCell12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell12.Weight = 0.1D;
            //
            // xrTableCell3
            //
            xrTableCell3.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell3.Font = new Font("Arial", 8F);
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.OddStyleName = "xrControlStyle1";
            xrTableCell3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell3.StylePriority.UseBorders = false;
            xrTableCell3.StylePriority.UseFont = false;
            xrTableCell3.StylePriority.UseTextAlignment = false;
            xrTableCell3.Text = "[efectiveHours]";
            xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell3.Weight = 0.1D;
            //
            // xrTableCell8
            //
            xrTableCell8.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell8.Font = new Font("Arial", 8F);
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.OddStyleName = "xrControlStyle1";
            xrTableCell8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell8.StylePriority.UseBorders = false;
            xrTableCell8.StylePriority.UseFont = false;
            xrTableCell8.StylePriority.UseTextAlignment = false;
            xrTableCell8.Text = "[extraHours]";
            xrTableCell8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell8.Weight = 0.1D;
            //
            // xrTableCell13
            //
            xrTableCell13.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell13.Font = new Font("Arial", 8F);
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.OddStyleName = "xrControlStyle1";
            xrTableCell13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell13.StylePriority.UseBorders = false;
            xrTableCell13.StylePriority.UseFont = false;
            xrTableCell13.StylePriority.UseTextAlignment = false;
            xrTableCell13.Text = "[late]";
            xrTableCell13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell13.Weight = 0.1D;
            //
            // xrTableCell17
            //
            xrTableCell17.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell17.Font = new Font("Arial", 8F);
            xrTableCell17.Name = "xrTableCell17";
            xrTableCell17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell17.StylePriority.UseBorders = false;
            xrTableCell17.StylePriority.UseFont = false;
            xrTableCell17.StylePriority.UseTextAlignment = false;
            xrTableCell17.Text = "[expectedBreakHours]";
            xrTableCell17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell17.Weight = 0.1D;
            //
            // xrTableCell18
            //
            xrTableCell18.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell18.Font = new Font("Arial", 8F);
            xrTableCell18.Name = "xrTableCell18";
            xrTableCell18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell18.StylePriority.UseBorders = false;
            xrTableCell18.StylePriority.UseFont = false;
            xrTableCell18.StylePriority.UseTextAlignment = false;
            xrTableCell18.Text = "[breakHours]";
            xrTableCell18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell18.Weight = 0.1D;
            //
            // xrTableCell14
            //
            xrTableCell14.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell14.Font = new Font("Arial", 8F);
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.OddStyleName = "xrControlStyle1";
            xrTableCell14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell14.StylePriority.UseBorders = false;
            xrTableCell14.StylePriority.UseFont = false;
            xrTableCell14.StylePriority.UsePadding = false;
            xrTableCell14.StylePriority.UseTextAlignment = false;
            xrTableCell14.Text = "[extraInfo]";
            xrTableCell14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrTableCell14.Weight = 0.12444444444444444D;
            //
            // PageHeader
            //
            PageHeader.Controls.AddRange(new XRControl[] { xrTable1 });
            PageHeader.HeightF = 54.875F;
            PageHeader.Name = "PageHeader";
            PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            PageHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrTable1
            //
            xrTable1.BackColor = Color.WhiteSmoke;
            xrTable1.Font = new Font("Arial", 9.75F);
            xrTable1.ForeColor = Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable1.Name = "xrTable1";
            xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrTable1.Rows.AddRange(new XRTableRow[] { xrTableRow1 });
            xrTable1.SizeF = new System.Drawing.SizeF(1139F, 54.875F);
            xrTable1.StylePriority.UseBackColor = false;
            xrTable1.StylePriority.UseFont = false;
            xrTable1.StylePriority.UseForeColor = false;
            xrTable1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrTableRow1
            //
            xrTableRow1.Cells.AddRange(new XRTableCell[] { xrTableCell2, xrTableCell4, xrTableCell5, xrTableCell1, xrTableCell6, xrTableCell10, xrTableCell15, xrTableCell16, xrTableCell7 });
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrTableRow1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrTableRow1.Weight = 1D;
            //
            // xrTableCell2
            //
            xrTableCell2.BackColor = Color.WhiteSmoke;
            xrTableCell2.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell2.Font = new Font("Arial", 10F, FontStyle.Bold);
            xrTableCell2.ForeColor = Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell2.StylePriority.UseBackColor = false;
            xrTableCell2.StylePriority.UseFont = false;
            xrTableCell2.StylePriority.UseForeColor = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            xrTableCell2.Text = "Nome";
            xrTableCell2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell2.Weight = 0.17555555555555555D;
            //
            // xrTableCell4
            //
            xrTableCell4.BackColor = Color.WhiteSmoke;
            xrTableCell4.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell4.Font = new Font("Arial", 10F, FontStyle.Bold);
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell4.StylePriority.UseBackColor = false;
            xrTableCell4.StylePriority.UseFont = false;
            xrTableCell4.StylePriority.UseTextAlignment = false;
            xrTableCell4.Text = "Data";
            xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell4.Weight = 0.1D;
            //
            // xrTableCell5
            //
            xrTableCell5.BackColor = Color.WhiteSmoke;
            xrTableCell5.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell5.Font = new Font("Arial", 10F, FontStyle.Bold);
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell5.StylePriority.UseBackColor = false;
            xrTableCell5.StylePriority.UseFont = false;
            xrTableCell5.StylePriority.UseTextAlignment = false;
            xrTableCell5.Text = "Horas Previstas";
            xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell5.Weight = 0.1D;
            //
            // xrTableCell1
            //
            xrTableCell1.BackColor = Color.WhiteSmoke;
            xrTableCell1.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell1.Font = new Font("Arial", 10F, FontStyle.Bold);
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell1.StylePriority.UseBackColor = false;
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrTableCell1.Text = "Horas Efectivas";
            xrTableCell1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell1.Weight = 0.1D;
            //
            // xrTableCell6
            //
            xrTableCell6.BackColor = Color.WhiteSmoke;
            xrTableCell6.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell6.Font = new Font("Arial", 10F, FontStyle.Bold);
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell6.StylePriority.UseBackColor = false;
            xrTableCell6.StylePriority.UseFont = false;
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.Text = "Horas Extra";
            xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell6.Weight = 0.1D;
            //
            // xrTableCell10
            //
            xrTableCell10.BackColor = Color.WhiteSmoke;
            xrTableCell10.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell10.Font = new Font("Arial", 10F, FontStyle.Bold);
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell10.StylePriority.UseBackColor = false;
            xrTableCell10.StylePriority.UseFont = false;
            xrTableCell10.StylePriority.UseTextAlignment = false;
            xrTableCell10.Text = "Atraso";
            xrTableCell10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell10.Weight = 0.1D;
            //
            // xrTableCell15
            //
            xrTableCell15.BackColor = Color.WhiteSmoke;
            xrTableCell15.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell15.Font = new Font("Arial", 10F, FontStyle.Bold);
            xrTableCell15.Name = "xrTableCell15";
            xrTableCell15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell15.StylePriority.UseBackColor = false;
            xrTableCell15.StylePriority.UseBorders = false;
            xrTableCell15.StylePriority.UseFont = false;
            xrTableCell15.StylePriority.UseTextAlignment = false;
            xrTableCell15.Text = "Horas de Pausa Previstas";
            xrTableCell15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell15.Weight = 0.1D;
            //
            // xrTableCell16
            //
            xrTableCell16.BackColor = Color.WhiteSmoke;
            xrTableCell16.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell16.Font = new Font("Arial", 10F, FontStyle.Bold);
            xrTableCell16.Name = "xrTableCell16";
            xrTableCell16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell16.StylePriority.UseBackColor = false;
            xrTableCell16.StylePriority.UseBorders = false;
            xrTableCell16.StylePriority.UseFont = false;
            xrTableCell16.StylePriority.UseTextAlignment = false;
            xrTableCell16.Text = "Horas de Pausa";
            xrTableCell16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell16.Weight = 0.1D;
            //
            // xrTableCell7
            //
            xrTableCell7.BackColor = Color.WhiteSmoke;
            xrTableCell7.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell7.Font = new Font("Arial", 10F, FontStyle.Bold);
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell7.StylePriority.UseBackColor = false;
            xrTableCell7.StylePriority.UseFont = false;
            xrTableCell7.StylePriority.UseTextAlignment = false;
            xrTableCell7.Text = "Detalhes";
            xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            xrTableCell7.Weight = 0.12444444444444444D;
            //
            // TopMargin
            //
            TopMargin.HeightF = 10F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // ReportHeader
            //
            ReportHeader.Controls.AddRange(new XRControl[] { xrPictureBox3, xrLabel_report, xrLabelReportTitle, xrPictureBox1, xrLabelStopDate, xrLabel12, xrLabelStartDate });
            ReportHeader.HeightF = 116.1041F;
            ReportHeader.Name = "ReportHeader";
            ReportHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            ReportHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrPictureBox3
            //
            xrPictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("xrPictureBox3.ImageSource"));
            xrPictureBox3.LocationFloat = new DevExpress.Utils.PointFloat(1081.083F, 10.00001F);
            xrPictureBox3.Name = "xrPictureBox3";
            xrPictureBox3.SizeF = new System.Drawing.SizeF(47.91663F, 54.2084F);
            xrPictureBox3.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            //
            // xrLabel_report
            //
            xrLabel_report.Font = new Font("Arial", 14.25F, FontStyle.Italic);
            xrLabel_report.LocationFloat = new DevExpress.Utils.PointFloat(659.6249F, 10.00001F);
            xrLabel_report.Name = "xrLabel_report";
            xrLabel_report.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel_report.SizeF = new System.Drawing.SizeF(397.9167F, 27.08333F);
            xrLabel_report.StylePriority.UseFont = false;
            xrLabel_report.StylePriority.UseTextAlignment = false;
            xrLabel_report.Text = "Relatório";
            xrLabel_report.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            //
            // xrLabelReportTitle
            //
            xrLabelReportTitle.Font = new Font("Arial", 14.25F, FontStyle.Bold);
            xrLabelReportTitle.LocationFloat = new DevExpress.Utils.PointFloat(659.6249F, 37.08334F);
            xrLabelReportTitle.Name = "xrLabelReportTitle";
            xrLabelReportTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelReportTitle.SizeF = new System.Drawing.SizeF(397.9166F, 37.49997F);
            xrLabelReportTitle.StylePriority.UseFont = false;
            xrLabelReportTitle.StylePriority.UsePadding = false;
            xrLabelReportTitle.StylePriority.UseTextAlignment = false;
            xrLabelReportTitle.Text = "Resumo de trabalho";
            xrLabelReportTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            //
            // xrPictureBox1
            //
            xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(time.track.logic.Properties.Resources.report_logo, true);
            xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10.00001F);
            xrPictureBox1.Name = "xrPictureBox1";
            xrPictureBox1.SizeF = new System.Drawing.SizeF(225F, 75F);
            xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            //
            // xrLabelStopDate
            //
            xrLabelStopDate.BackColor = Color.WhiteSmoke;
            xrLabelStopDate.Font = new Font("Arial", 9.75F);
            xrLabelStopDate.LocationFloat = new DevExpress.Utils.PointFloat(123.9586F, 99.06248F);
            xrLabelStopDate.Name = "xrLabelStopDate";
            xrLabelStopDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelStopDate.SizeF = new System.Drawing.SizeF(1015.042F, 17.04167F);
            xrLabelStopDate.StylePriority.UseBackColor = false;
            xrLabelStopDate.StylePriority.UseFont = false;
            xrLabelStopDate.Text = "xrLabelStopDate";
            xrLabelStopDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            //
            // xrLabel12
            //
            xrLabel12.BackColor = Color.WhiteSmoke;
            xrLabel12.Font = new Font("Arial", 9.75F);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(99.99997F, 99.10415F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel12.SizeF = new System.Drawing.SizeF(23.95854F, 17F);
            xrLabel12.StylePriority.UseBackColor = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.Text = "a";
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            //
            // xrLabelStartDate
            //
            xrLabelStartDate.BackColor = Color.WhiteSmoke;
            xrLabelStartDate.Font = new Font("Arial", 9.75F);
            xrLabelStartDate.LocationFloat = new DevExpress.Utils.PointFloat(0F, 99.06248F);
            xrLabelStartDate.Name = "xrLabelStartDate";
            xrLabelStartDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelStartDate.SizeF = new System.Drawing.SizeF(100F, 17F);
            xrLabelStartDate.StylePriority.UseBackColor = false;
            xrLabelStartDate.StylePriority.UseFont = false;
            xrLabelStartDate.StylePriority.UseTextAlignment = false;
            xrLabelStartDate.Text = "xrLabelStartDate";
            xrLabelStartDate.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            //
            // BottomMargin
            //
            BottomMargin.HeightF = 13F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrControlStyle1
            //
            xrControlStyle1.BackColor = Color.Gainsboro;
            xrControlStyle1.Name = "xrControlStyle1";
            xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            //
            // PageFooter
            //
            PageFooter.Controls.AddRange(new XRControl[] { xrPageInfo1, xrLabel_DateHour, xrPageInfo, xrLine3, xrLabelUsername, xrLabel5, xrLine2 });
            PageFooter.HeightF = 31.25F;
            PageFooter.Name = "PageFooter";
            //
            // xrPageInfo1
            //
            xrPageInfo1.Font = new Font("Arial", 9.75F);
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(88.54192F, 7.999992F);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            xrPageInfo1.SizeF = new System.Drawing.SizeF(275.3106F, 21.45835F);
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm:ss}";
            //
            // xrLabel_DateHour
            //
            xrLabel_DateHour.Font = new Font("Arial", 9.75F, FontStyle.Bold);
            xrLabel_DateHour.LocationFloat = new DevExpress.Utils.PointFloat(0F, 7.999992F);
            xrLabel_DateHour.Name = "xrLabel_DateHour";
            xrLabel_DateHour.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel_DateHour.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            xrLabel_DateHour.StylePriority.UseFont = false;
            xrLabel_DateHour.StylePriority.UseTextAlignment = false;
            xrLabel_DateHour.Text = "Data / Hora:";
            xrLabel_DateHour.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            //
            // xrPageInfo
            //
            xrPageInfo.Font = new Font("Arial", 9.75F);
            xrPageInfo.LocationFloat = new DevExpress.Utils.PointFloat(1016.083F, 7.999992F);
            xrPageInfo.Name = "xrPageInfo";
            xrPageInfo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo.SizeF = new System.Drawing.SizeF(122.9168F, 23F);
            xrPageInfo.StylePriority.UseFont = false;
            xrPageInfo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrPageInfo.TextFormatString = "Página {0 } de {1}";
            //
            // xrLine3
            //
            xrLine3.BorderColor = Color.Black;
            xrLine3.ForeColor = Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(60)))), ((int)(((byte)(49)))));
            xrLine3.LineStyle = DevExpress.Drawing.DXDashStyle.Dash;
            xrLine3.LineWidth = 2F;
            xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(1.000086F, 0F);
            xrLine3.Name = "xrLine3";
            xrLine3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrLine3.SizeF = new System.Drawing.SizeF(1138F, 8.000001F);
            xrLine3.StylePriority.UseBorderColor = false;
            xrLine3.StylePriority.UseForeColor = false;
            //
            // xrLabelUsername
            //
            xrLabelUsername.Font = new Font("Arial", 9.75F);
            xrLabelUsername.LocationFloat = new DevExpress.Utils.PointFloat(704.6243F, 7.999992F);
            xrLabelUsername.Name = "xrLabelUsername";
            xrLabelUsername.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelUsername.SizeF = new System.Drawing.SizeF(311.4582F, 23F);
            xrLabelUsername.StylePriority.UseFont = false;
            xrLabelUsername.Text = "xrLabelUsername";
            //
            // xrLabel5
            //
            xrLabel5.Font = new Font("Arial", 9.75F, FontStyle.Bold);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(616.0824F, 7.999992F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel5.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Utilizador:";
            //
            // xrLine2
            //
            xrLine2.LineDirection = DevExpress.XtraReports.UI.LineDirection.BackSlant;
            xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(582.749F, 7.999992F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new System.Drawing.SizeF(33.33331F, 23F);
            //
            // EmplWorkResumeXtraReport
            //
            Bands.AddRange(new Band[] { Detail, PageHeader, TopMargin, ReportHeader, BottomMargin, PageFooter });
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(15, 15, 10, 13);
            PageHeight = 827;
            PageWidth = 1169;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] { xrControlStyle1 });
            Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
