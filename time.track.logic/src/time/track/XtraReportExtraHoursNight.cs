/*
 * Builds a master-detail report in which each row of an employee table is one main-report record,
 * and the detail band shows only that employee's rows from a separate data table. The constructor
 * applies localized label text and subscribes a DataSourceRowChanged handler that refilters the
 * detail band whenever the current employee row changes. addData must then be called before
 * output; it fills the header labels and logo, stores both tables and binds the first detail set.
 * The handler and addData share the result field, so the handler does nothing until addData
 * supplies a table with rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace time.track
{
    /// <summary>
    /// XtraReportExtraHoursNight is the report class for extra hours daytime and night.
    /// </summary>
    public partial class XtraReportExtraHoursNight : DevExpress.XtraReports.UI.XtraReport
    {

        /// <summary>
        /// Supplies the report parameters (logo bytes, number-display flag) and the current user
        /// name; it is read in the constructor and in addData, so a null logic throws a
        /// NullReferenceException in the constructor.
        /// </summary>
        private readonly time.track.logic.Logic _logic;
        
        /// <summary>
        /// Holds every detail row for all employees; it is only ever filtered, never bound whole,
        /// except when it has no rows.
        /// </summary>
        private DataTable result;
        /// <summary>
        /// Main-report data source; one record per employee, each carrying idEmployees and the
        /// fields the header labels bind to.
        /// </summary>
        private DataTable employeeDetails;
        

        public XtraReportExtraHoursNight(time.track.logic.Logic logic)
        {

            // Controls are created here, so the localized text below must come after this call or
            // it would be overwritten by designer values.
            InitializeComponent();
            InitializeLanguageResource();

            // Start as empty tables so the row-changed handler can test Rows.Count without a null
            // check before addData runs.
            this.result = new DataTable();
            this.employeeDetails = new DataTable();
            
            this._logic = logic;

            // Each employee row of the main report gets its own days in the detail band. The
            // employee table keys employees by idEmployees, the data table by idEmployee.
            this.DataSourceRowChanged += (sender, e) =>
            {
                // The pattern match skips the refilter when the current row is not a DataRowView,
                // for example when there is no current row.
                if (result.Rows.Count > 0 && this.GetCurrentRow() is DataRowView employee)
                {
                    // For an employee with idEmployees 42 the filter text is idEmployee = '42',
                    // matching the detail rows of that employee only.
                    String rowFilter = String.Format("idEmployee = '{0}'", employee["idEmployees"]);
                    this.DetailReport.DataSource = time.track.logic.Utils.FilterTable(result, rowFilter);
                }
            };
                        
            // The flag is read once at construction, so changing the parameter later does not
            // affect an existing report instance.
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)  
            {
                // Replaces the designer text with a bracketed field expression, so the label shows
                // the rhEmployeeNumber field of the current employee row; the employees table then
                // needs that column.
                xrLabel8.Text = "[rhEmployeeNumber]";
            }
        }

        #region Language
        /// <summary>
        /// Public so it can be called again to reapply the language; doing so also resets the
        /// report title to the localized default, replacing any title set by addData.
        /// </summary>
        public void InitializeLanguageResource()
        {
            this.xrLabel_report.Text = global::track.resources.Resources.Localization.Resx.Report;
            this.xrLabel_DateHour.Text = global::track.resources.Resources.Localization.Resx.DateHour;
            this.xrLabel2.Text = global::track.resources.Resources.Localization.Resx.User + ":";

            // Default title only; addData overrides it when a non-empty title is passed.
            this.xrLabelReportTitle.Text = global::track.resources.Resources.Localization.Resx.OvertimeDaytimeNight;
            
            this.xrLabel3.Text = global::track.resources.Resources.Localization.Resx.Number + ":";
            this.xrLabel6.Text = global::track.resources.Resources.Localization.Resx.Name + ":";
            this.xrLabel7.Text  = global::track.resources.Resources.Localization.Resx.Department + ":";
            // Lowercased because the text sits between two values rather than starting a line.
            this.xrLabel5.Text = global::track.resources.Resources.Localization.Resx.Of.ToLower();
            this.xrPageInfo.Format = global::track.resources.Resources.Localization.Resx.Page0Of1;
        }
        #endregion

        /// <summary>
        /// companyName is accepted but not used here. Call once per output; the handler uses the
        /// data table set here for every employee row.
        /// </summary>
        public void addData(DataTable employees, DataTable data, DateTime start, DateTime stop, string companyName, string title, bool brandConfig)
        {

            // With brandConfig true the logo bytes are passed on even when they are null or empty;
            // with it false they must be non-empty.
            if ( brandConfig == true || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0 ))
            {
                xrPictureBox1.Image = time.track.logic.DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            // An empty title keeps the localized title; a null title is not equal to "" and so is
            // assigned as the label text.
            if(title != "")
            {
                xrLabelReportTitle.Text = title;
            }

            // Requires the logic's EmployeeDetails and its User to be set.
            xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
            // Day, month and year as two, two and four digits separated by hyphens, independent of
            // the start time of day.
            xrLabelStartDate.Text = start.ToString("dd-MM-yyyy");
            xrLabelStopDate.Text = stop.ToString("dd-MM-yyyy");
            // Stores the caller's table reference, so later changes to that table are seen by the
            // row-changed handler; a null table throws at the Rows.Count check below.
            result = data;

            this.employeeDetails = employees;
            // Binding the employees here is what later raises DataSourceRowChanged once per
            // employee row while the report is generated.
            this.DataSource = this.employeeDetails;

            // The first row's idEmployee gives the initial detail rows. When the main report moves
            // to an employee row, the detail band is filtered again for that employee. An empty
            // data table is bound as it is. The value is quoted into the filter text as is, so a
            // quote inside it changes the filter expression.
            DataTable dt = result;
            if (result.Rows.Count > 0)
            {
                // The id comes from the first data row, not the first employee row; the handler
                // refilters when the main report moves to each employee row.
                String filter = String.Format("idEmployee = '{0}'", result.Rows[0]["idEmployee"].ToString());
                dt = time.track.logic.Utils.FilterTable(result, filter);
            }

            // An empty data table is bound whole, so the detail band shows no rows for any
            // employee.
            this.DetailReport.DataSource = dt;

        }

        #region Auto generated code

        /// <summary>
        /// Designer-managed container for components that need disposal along with the report.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCellNumber;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private XRLabel xrLabel6;
        private XRLabel xrLabel3;
        private XRLabel xrLabel10;
        /// <summary>
        /// Its designer text is replaced by the rhEmployeeNumber field expression when the
        /// parameter flag is set.
        /// </summary>
        private XRLabel xrLabel8;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell13;
        private XRTableCell xrTableCell15;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell17;
        private XRTableCell xrTableCell21;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell30;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell29;
        private XRTableCell xrTableCell24;
        private XRLabel xrLabel7;
        private XRLabel xrLabel9;
        /// <summary>
        /// Detail band whose DataSource is swapped to a filtered copy of result for each employee
        /// row.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private GroupFooterBand GroupFooter1;
        private XRControlStyle xrControlStyle1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell44;
        private XRTableCell xrTableCellTotalBreak;
        private XRTableCell xrTableCellTotalEffective;
        private XRTableCell xrTableCellTotalMeal;
        private XRTableCell xrTableCellTotalExtra;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel5;
        /// <summary>
        /// Receives the company logo image in addData.
        /// </summary>
        private XRPictureBox xrPictureBox1;
        private XRPictureBox xrPictureBox3;
        /// <summary>
        /// Public, unlike most controls here, so code holding the report can change the text
        /// directly.
        /// </summary>
        public XRLabel xrLabel_report;
        /// <summary>
        /// Public as well; set by InitializeLanguageResource and again by addData when a title is
        /// given.
        /// </summary>
        public XRLabel xrLabelReportTitle;
        private XRLabel xrLabelStartDate;
        private XRLabel xrLabel12;
        private XRLabel xrLabelStopDate;
        /// <summary>
        /// Shows the username of the logic's current user, set in addData.
        /// </summary>
        private XRLabel xrLabelUsername;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabel2;
        private XRLine xrLine2;
        private XRLine xrLine3;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRTableCell xrTableCellTotalExtraStart;
        private XRTableCell xrTableCellTotalExtraEnd;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell33;
        private XRTableCell xrTableCellTotalExtraNight;
        private XRTableCell xrTableCellTotalExtraNightStart;
        private XRTableCell xrTableCell8;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell41;
        private XRTableCell xrTableCell42;
        private XRTableCell xrTableCell43;
        private XRTableCell xrTableCell45;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell53;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCellTotalExtraNightEnd;
        private XRTableCell xrTableCellTotalWeeklyComplementaryBreakUntil8h;
        private XRTableCell xrTableCellTotalCompensatoryBreak;
        private XRTableCell xrTableCell37;
        private XRTableCell xrTableCell38;
        private XRTableCell xrTableCell40;
        private XRTableCell xrTableCell39;
        private XRTableCell xrTableCell46;
        private XRTableCell xrTableCell19;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell36;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCell56;
        private XRTableCell xrTableCellTotalWeeklyComplementaryBreakAfter8h;
        private XRTableCell xrTableCellTotalHolidayUntil8h;
        private XRTableCell xrTableCellTotalHolidayAfter8h;
        private XRTableCell xrTableCellTotalWeeklyRequiredBreakUntil8h;
        private XRTableCell xrTableCellTotalWeeklyRequiredBreakAfter8h;
        private XRLabel xrLabel28;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabelCompensatoryBreakFinal;
        private XRLabel xrLabel23;
        private XRLabel xrLabelTotalPackageHoursMonth;
        private XRLabel xrLabelTotalPackageHoursBefore;
        private XRLabel xrLabelTotalPackageHoursNegative;
        private XRLabel xrLabelTotalPackageHours;
        private XRLabel xrLabelCompensatoryBreakManual;
        private XRLabel xrLabelCompensatoryBreakAvailable;
        private XRLabel xrLabelCompensatoryBreakMonth;
        private XRLabel xrLabelCompensatoryBreakBefore;
        private XRLabel xrLabel13;
        private XRLabel xrLabel11;
        private XRLabel xrLabel4;
        private XRLabel xrLabel1;
        private XRTableCell xrTableCell52;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell55;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCellTotalPackageHoursPositive;
        private XRTableCell xrTableCellTotalPackageHoursNegative;
        #endregion
    }
}
