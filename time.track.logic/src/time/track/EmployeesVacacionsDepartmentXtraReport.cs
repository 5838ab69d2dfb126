/*
 * Builds a landscape A4 DevExpress vacation report in which each department gets its own block of
 * employee rows. The constructor builds the layout, applies localized headers and picks which
 * employee number field the number column shows. AddData must be called before the report is
 * rendered. It fills the header from company parameters and the caller's arguments, keeps the full
 * vacation list, and makes a sorted list of distinct department names the main data source. As the
 * report moves to each department row, the row-changed handler filters the kept vacation list to
 * that department and hands the result to the nested detail band.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.logic.Properties;
using track.application.ReportViewModel;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using System.Linq;

namespace time.track
{
    public class EmployeesVacacionsDepartmentXtraReport : DevExpress.XtraReports.UI.XtraReport
    {
        private readonly Logic _logic;
        public XRLabel xrLabelReportTitle;
        public XRLabel xrLabel_report;
        private XRPictureBox xrPictureBox1;
        private XRPictureBox xrPictureBox3;
        private XRLabel xrLabelUsername;
        private XRLabel xrLabel_DateHour;
        private XRPageInfo xrPageInfo1;
        private XRLine xrLine1;
        private XRLabel xrLabel5;
        private XRLine xrLine3;
        private XRPageInfo xrPageInfo;
        private XRLabel xrLabelYear;
        private XRLabel labelMonth;
        private XRTableCell xrTableCell3;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCellSheduledVacancies;
        /// <summary>
        /// Header month cells (January to December) and, below, the matching data-row month cells,
        /// in the same order; both lists are filled by LoadInitialData.
        /// </summary>
        private ArrayList monthsNunber;
        private ArrayList monthsValue;
        /// <summary>
        /// The complete vacation list from AddData; each department's rows are filtered from it on
        /// demand, so it must stay whole.
        /// </summary>
        private List<VacationReportViewModel> vacations;
        private List<DepartmentReportViewModel> departments;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel7;
        private XRLabel xrLabel9;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;
        public XRLabel xrLabelAddress;
        public XRLabel xrLabelPostalCode;
        private XRRichText xrRichTextCustomText;
        private XRTableCell xrTableCell10;

        /// <summary>
        /// The order matters: InitializeComponent creates the cells that InitializeLanguageResource
        /// and LoadInitialData use, and the two lists must exist before LoadInitialData adds to
        /// them.
        /// </summary>
        public EmployeesVacacionsDepartmentXtraReport(Logic logic)
        {
            InitializeComponent();
            InitializeLanguageResource();

            monthsValue = new ArrayList();
            monthsNunber = new ArrayList();

            LoadInitialData();
            _logic = logic;

            // _logic must be assigned before this check. When the flag is set, the number column's
            // binding changes from [number] to [rhEmployeeNumber].
            if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
            {
                xrTableCellNumber.Text = "[rhEmployeeNumber]";
            }

            vacations = new List<VacationReportViewModel>();
            departments = new List<DepartmentReportViewModel>();
        }

        private DetailBand Detail;
        private PageHeaderBand PageHeader;
        private TopMarginBand TopMargin;
        private XRTable xrTable1;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellNumber;
        private XRTableCell xrTableCellName;
        private XRTableCell xrTableCellJan;
        private XRTableCell xrTableCellFev;
        private XRTableCell xrTableCellMar;
        private XRTableCell xrTableCellAbr;
        private XRTableCell xrTableCellMai;
        private XRTableCell xrTableCellJun;
        private XRTableCell xrTableCellJul;
        private XRTableCell xrTableCellAgo;
        private XRTableCell xrTableCellSet;
        private XRTableCell xrTableCellOut;
        private XRTableCell xrTableCellNov;
        private XRTableCell xrTableCellDez;
        private XRTableCell xrTableCellTotalVacancies;
        private XRControlStyle xrControlStyle1;
        private PageFooterBand PageFooter;
        private XRTable xrTableFixed;
        private XRTableRow xrTableRow6;
        private XRTableCell xrTableCell205;
        private XRTableCell xrTableCell72;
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
        private XRTableCell xrTableCell199;
        private XRTableRow xrTableRow7;
        private XRTableCell xrTableCell74;
        private XRTableCell xrTableCell75;
        private XRTableCell xrTableCellDayWeek2;
        private XRTableCell xrTableCellDayWeek3;
        private XRTableCell xrTableCellDayWeek4;
        private XRTableCell xrTableCellDayWeek5;
        private XRTableCell xrTableCellDayWeek6;
        private XRTableCell xrTableCellDayWeek7;
        private XRTableCell xrTableCellDayWeek8;
        private XRTableCell xrTableCellDayWeek9;
        private XRTableCell xrTableCellDayWeek10;
        private XRTableCell xrTableCellDayWeek11;
        private XRTableCell xrTableCellDayWeek12;
        private XRTableCell xrTableCell201;
        private XRTableCell xrTableCell203;
        private BottomMarginBand BottomMargin;
        private XRTableCell xrTableCellDayWeek1;
        private XRTableCell xrTableCellDay1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Replaces the designer's default header texts with localized resources. AddData calls it
        /// again, which resets the title to the default before any custom title is applied.
        /// </summary>
        public void InitializeLanguageResource()
        {
            xrLabel_report.Text = Resx.Report;
            xrLabel_DateHour.Text = Resx.DateHour;
            xrLabel5.Text = Resx.User + ":";

            xrLabelReportTitle.Text = Resx.Vacations;
            xrTableCellDay1.Text = Resx.January3;
            xrTableCellDay2.Text = Resx.February3;
            xrTableCellDay3.Text = Resx.March3;
            xrTableCellDay4.Text = Resx.April3;
            xrTableCellDay5.Text = Resx.May3;
            xrTableCellDay6.Text = Resx.June3;
            xrTableCellDay7.Text = Resx.July3;
            xrTableCellDay8.Text = Resx.August3;
            xrTableCellDay9.Text = Resx.September3;
            xrTableCellDay10.Text = Resx.October3;
            xrTableCellDay11.Text = Resx.November3;
            xrTableCellDay12.Text = Resx.December3;
            xrTableCell199.Text = Resx.TotalDays;
            xrTableCell74.Text = "Nº";
            xrTableCell75.Text = Resx.Name;
            xrTableCell201.Text = Resx.ApprovedVacation;
            xrTableCell203.Text = Resx.ExpectedVacation;
            xrTableCell2.Text = Resx.Balance;
            xrTableCell4.Text = Resx.Gozadas;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Index i in each list is month i+1, so monthsNunber[0] and monthsValue[0] are both
        /// January cells.
        /// </summary>
        private void LoadInitialData()
        {
            monthsNunber.Add(xrTableCellDay1);
            monthsNunber.Add(xrTableCellDay2);
            monthsNunber.Add(xrTableCellDay3);
            monthsNunber.Add(xrTableCellDay4);
            monthsNunber.Add(xrTableCellDay5);
            monthsNunber.Add(xrTableCellDay6);
            monthsNunber.Add(xrTableCellDay7);
            monthsNunber.Add(xrTableCellDay8);
            monthsNunber.Add(xrTableCellDay9);
            monthsNunber.Add(xrTableCellDay10);
            monthsNunber.Add(xrTableCellDay11);
            monthsNunber.Add(xrTableCellDay12);

            monthsValue.Add(xrTableCellJan);
            monthsValue.Add(xrTableCellFev);
            monthsValue.Add(xrTableCellMar);
            monthsValue.Add(xrTableCellAbr);
            monthsValue.Add(xrTableCellMai);
            monthsValue.Add(xrTableCellJun);
            monthsValue.Add(xrTableCellJul);
            monthsValue.Add(xrTableCellAgo);
            monthsValue.Add(xrTableCellSet);
            monthsValue.Add(xrTableCellOut);
            monthsValue.Add(xrTableCellNov);
            monthsValue.Add(xrTableCellDez);
        }

        /// <summary>
        /// Sets up the whole report for one run: logo, title, custom header text, address, user,
        /// year, the department data source and the first department's detail rows.
        /// </summary>
        public void AddData(List<VacationReportViewModel> data, int year, string login, string title, bool brandConfig)
        {
            InitializeLanguageResource();
            // The logo is replaced when branding is requested or when the parameters carry
            // non-empty logo bytes. Otherwise the built-in report logo from InitializeComponent
            // stays.
            if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
            {
                xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);
            }

            // An empty title keeps the localized default set by the call just above.
            if (title != "")
                xrLabelReportTitle.Text = title;

            // Converts the plain-text header into HTML: newlines and %br% become line breaks, and
            // %b%/%b2%, %i%/%i2% and %u%/%u2% become opening and closing bold, italic and
            // underline tags.
            xrRichTextCustomText.Html = _logic.Parameters.ParametersDto.CustomReportHeaderText.Replace("\n", "<br>").
                                                                                                              Replace("%br%", "<br>").
                                                                                                              Replace("%b%", "<b>").
                                                                                                              Replace("%b2%", "</b>").
                                                                                                              Replace("%i%", "<i>").
                                                                                                              Replace("%i2%", "</i>").
                                                                                                              Replace("%u%", "<u>").
                                                                                                              Replace("%u2%", "</u>");

            // Keeps the font family and style but forces a 10-point size on the rich text.
            xrRichTextCustomText.Font = new DevExpress.Drawing.DXFont(xrRichTextCustomText.Font.Name, 10f, xrRichTextCustomText.Font.Style);

            vacations = data;

            xrLabelAddress.Text = _logic.Parameters.ParametersDto.CompanyAddress;
            // With no zip code the line is blank. Otherwise it reads "zip - city", so zip "1234"
            // and city "X" give "1234 - X".
            xrLabelPostalCode.Text = string.IsNullOrEmpty(_logic.Parameters.ParametersDto.CompanyZipCode) ? "" : _logic.Parameters.ParametersDto.CompanyZipCode + " - " + _logic.Parameters.ParametersDto.CompanyCity;

            xrLabelUsername.Text = login;
            xrLabelYear.Text = year.ToString();

            // Rows with a null, empty or whitespace department are left out. Names are trimmed and
            // grouped case-insensitively under the current culture, so " Sales" and "sales" form
            // one group. The key is the trimmed name of the first row seen in that group, and the
            // groups are then sorted by name.
            departments = data
                .Where(x => !string.IsNullOrWhiteSpace(x.Department)) // evita chaves vazias/whitespace
                .GroupBy(x => x.Department.Trim(),                    // normaliza a chave
                         StringComparer.CurrentCultureIgnoreCase)     // agrupa case-insens√≠vel
                .Select(g => new DepartmentReportViewModel
                {
                    DepName = g.Key
                })
                .OrderBy(d => d.DepName)
                .ToList();

            // Each department becomes one row of the main report. The Detail band prints it
            // through the [depName] binding.
            DataSource = departments;

            var firstDepartment = departments.FirstOrDefault();
            // Gives the nested band the first department's rows at the start. With no departments,
            // firstDepartment is null and the band gets an empty list.
            var firstDepartmentVacations = vacations.Where(x => firstDepartment != null && string.Equals(x.Department?.Trim(), firstDepartment.DepName, StringComparison.CurrentCultureIgnoreCase)).ToList();
            DetailReport.DataSource = firstDepartmentVacations;
        }

        /// <summary>
        /// Runs each time the main report moves to another department row. It swaps the nested
        /// band's data so that only that department's employees are printed under it.
        /// </summary>
        private void EmployeesVacacionsDepartmentXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            try
            {
                var obj = GetCurrentRow();

                // Any current row that is not a department leaves the nested data source
                // unchanged.
                if (!(obj is DepartmentReportViewModel department))
                {
                    return;
                }

                // This uses the same trim and case-insensitive rule as the grouping, so every row
                // that was grouped under this name is matched. Rows with a null department never
                // match.
                var vacationsList = vacations.Where(x => string.Equals(x.Department?.Trim(), department.DepName, StringComparison.CurrentCultureIgnoreCase)).ToList();
                DetailReport.DataSource = vacationsList;
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the report keeps rendering with
                // whatever detail data was assigned before.
                AppLog.Log.Error("EmployeesVacationsXtraReport_DataSourceRowChanged (Portal): " + ex.Message, ex);
            }
        }

        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
        }

        /// <summary>
        /// Builds the layout. The main Detail band shows the department label and name.
        /// DetailReport sits under it, with GroupHeader2 holding the two-row column header and
        /// Detail1 holding one employee row bound by bracketed field names. Cell weights set
        /// relative column widths within each table. Both row-changed handlers are attached at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeesVacacionsDepartmentXtraReport));
            Detail = new DetailBand();
            xrLabel9 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrTable1 = new XRTable();
            xrTableRow2 = new XRTableRow();
            xrTableCellNumber = new XRTableCell();
            xrTableCellName = new XRTableCell();
            xrTableCellJan = new XRTableCell();
            xrTableCellFev = new XRTableCell();
            xrTableCellMar = new XRTableCell();
            xrTableCellAbr = new XRTableCell();
            xrTableCellMai = new XRTableCell();
            xrTableCellJun = new XRTableCell();
            xrTableCellJul = new XRTableCell();
            xrTableCellAgo = new XRTableCell();
            xrTableCellSet = new XRTableCell();
            xrTableCellOut = new XRTableCell();
            xrTableCellNov = new XRTableCell();
            xrTableCellDez = new XRTableCell();
            xrTableCell7 = new XRTableCell();
            xrTableCellSheduledVacancies = new XRTableCell();
            xrTableCellTotalVacancies = new XRTableCell();
            xrTableCell1 = new XRTableCell();
            xrTableCell3 = new XRTableCell();
            xrTableCell5 = new XRTableCell();
            xrTableCell10 = new XRTableCell();
            PageHeader = new PageHeaderBand();
            xrRichTextCustomText = new XRRichText();
            xrLabelPostalCode = new XRLabel();
            xrLabelAddress = new XRLabel();
            xrLabelYear = new XRLabel();
            labelMonth = new XRLabel();
            xrLabelReportTitle = new XRLabel();
            xrLabel_report = new XRLabel();
            xrPictureBox1 = new XRPictureBox();
            xrPictureBox3 = new XRPictureBox();
            TopMargin = new TopMarginBand();
            xrTableFixed = new XRTable();
            xrTableRow6 = new XRTableRow();
            xrTableCell205 = new XRTableCell();
            xrTableCell72 = new XRTableCell();
            xrTableCellDay1 = new XRTableCell();
            xrTableCellDay2 = new XRTableCell();
            xrTableCellDay3 = new XRTableCell();
            xrTableCellDay4 = new XRTableCell();
            xrTableCellDay5 = new XRTableCell();
            xrTableCellDay6 = new XRTableCell();
            xrTableCellDay7 = new XRTableCell();
            xrTableCellDay8 = new XRTableCell();
            xrTableCellDay9 = new XRTableCell();
            xrTableCellDay10 = new XRTableCell();
            xrTableCellDay11 = new XRTableCell();
            xrTableCellDay12 = new XRTableCell();
            xrTableCell199 = new XRTableCell();
            xrTableRow7 = new XRTableRow();
            xrTableCell74 = new XRTableCell();
            xrTableCell75 = new XRTableCell();
            xrTableCellDayWeek1 = new XRTableCell();
            xrTableCellDayWeek2 = new XRTableCell();
            xrTableCellDayWeek3 = new XRTableCell();
            xrTableCellDayWeek4 = new XRTableCell();
            xrTableCellDayWeek5 = new XRTableCell();
            xrTableCellDayWeek6 = new XRTableCell();
            xrTableCellDayWeek7 = new XRTableCell();
            xrTableCellDayWeek8 = new XRTableCell();
            xrTableCellDayWeek9 = new XRTableCell();
            xrTableCellDayWeek10 = new XRTableCell();
            xrTableCellDayWeek11 = new XRTableCell();
            xrTableCellDayWeek12 = new XRTableCell();
            xrTableCell8 = new XRTableCell();
            xrTableCell201 = new XRTableCell();
            xrTableCell203 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            xrTableCell4 = new XRTableCell();
            xrTableCell6 = new XRTableCell();
            xrTableCell9 = new XRTableCell();
            xrControlStyle1 = new XRControlStyle();
            PageFooter = new PageFooterBand();
            xrLabelUsername = new XRLabel();
            xrLabel_DateHour = new XRLabel();
            xrPageInfo1 = new XRPageInfo();
            xrLine1 = new XRLine();
            xrLabel5 = new XRLabel();
            xrLine3 = new XRLine();
            xrPageInfo = new XRPageInfo();
            BottomMargin = new BottomMarginBand();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            GroupHeader2 = new GroupHeaderBand();
            ((System.ComponentModel.ISupportInitialize)xrTable1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrRichTextCustomText).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTableFixed).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel9, xrLabel7 });
            Detail.HeightF = 25F;
            Detail.MultiColumn.Mode = MultiColumnMode.UseColumnCount;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel9
            // 
            xrLabel9.Font = new DevExpress.Drawing.DXFont("Arial", 9.5F);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(122.2083F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel9.SizeF = new System.Drawing.SizeF(376.0831F, 25F);
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.Text = "[depName]";
            xrLabel9.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel7
            // 
            xrLabel7.Font = new DevExpress.Drawing.DXFont("Arial", 10F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabel7.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel7.SizeF = new System.Drawing.SizeF(122.2083F, 25F);
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseForeColor = false;
            xrLabel7.Text = "Departamento:";
            xrLabel7.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrTable1
            // 
            xrTable1.Borders = BorderSide.None;
            xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable1.Name = "xrTable1";
            xrTable1.OddStyleName = "xrControlStyle1";
            xrTable1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrTable1.Rows.AddRange(new XRTableRow[] { xrTableRow2 });
            xrTable1.SizeF = new System.Drawing.SizeF(1147F, 33F);
            xrTable1.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new XRTableCell[] { xrTableCellNumber, xrTableCellName, xrTableCellJan, xrTableCellFev, xrTableCellMar, xrTableCellAbr, xrTableCellMai, xrTableCellJun, xrTableCellJul, xrTableCellAgo, xrTableCellSet, xrTableCellOut, xrTableCellNov, xrTableCellDez, xrTableCell7, xrTableCellSheduledVacancies, xrTableCellTotalVacancies, xrTableCell1, xrTableCell3, xrTableCell5, xrTableCell10 });
            xrTableRow2.Font = new DevExpress.Drawing.DXFont("Times New Roman", 8F);
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableRow2.StylePriority.UseFont = false;
            xrTableRow2.StylePriority.UsePadding = false;
            xrTableRow2.TextAlignment = TextAlignment.TopLeft;
            xrTableRow2.Weight = 1D;
            // 
            // xrTableCellNumber
            // 
            xrTableCellNumber.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellNumber.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellNumber.Name = "xrTableCellNumber";
            xrTableCellNumber.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellNumber.StylePriority.UseFont = false;
            xrTableCellNumber.Text = "[number]";
            xrTableCellNumber.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellNumber.Weight = 0.04453863853415054D;
            // 
            // xrTableCellName
            // 
            xrTableCellName.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellName.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellName.Name = "xrTableCellName";
            xrTableCellName.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCellName.StylePriority.UseBorders = false;
            xrTableCellName.StylePriority.UseFont = false;
            xrTableCellName.StylePriority.UsePadding = false;
            xrTableCellName.StylePriority.UseTextAlignment = false;
            xrTableCellName.Text = "[name]";
            xrTableCellName.TextAlignment = TextAlignment.MiddleLeft;
            xrTableCellName.Weight = 0.14299244190731608D;
            // 
            // xrTableCellJan
            // 
            xrTableCellJan.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellJan.CanShrink = true;
            xrTableCellJan.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellJan.Name = "xrTableCellJan";
            xrTableCellJan.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrTableCellJan.StylePriority.UseBorders = false;
            xrTableCellJan.StylePriority.UseFont = false;
            xrTableCellJan.StylePriority.UsePadding = false;
            xrTableCellJan.Text = "[gridColumnEmployee1]";
            xrTableCellJan.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellJan.Weight = 0.06563588815350777D;
            // 
            // xrTableCellFev
            // 
            xrTableCellFev.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellFev.CanShrink = true;
            xrTableCellFev.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellFev.Name = "xrTableCellFev";
            xrTableCellFev.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrTableCellFev.StylePriority.UseFont = false;
            xrTableCellFev.StylePriority.UsePadding = false;
            xrTableCellFev.Text = "[gridColumnEmployee2]";
            xrTableCellFev.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellFev.Weight = 0.06563588815350771D;
            // 
            // xrTableCellMar
            // 
            xrTableCellMar.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellMar.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellMar.Name = "xrTableCellMar";
            xrTableCellMar.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrTableCellMar.StylePriority.UseBorders = false;
            xrTableCellMar.StylePriority.UseFont = false;
            xrTableCellMar.StylePriority.UsePadding = false;
            xrTableCellMar.Text = "[gridColumnEmployee3]";
            xrTableCellMar.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellMar.Weight = 0.06563583450043732D;
            // 
            // xrTableCellAbr
            // 
            xrTableCellAbr.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellAbr.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellAbr.Name = "xrTableCellAbr";
            xrTableCellAbr.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellAbr.StylePriority.UseFont = false;
            xrTableCellAbr.Text = "[gridColumnEmployee4]";
            xrTableCellAbr.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellAbr.Weight = 0.06563583450043733D;
            // 
            // xrTableCellMai
            // 
            xrTableCellMai.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellMai.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellMai.Name = "xrTableCellMai";
            xrTableCellMai.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellMai.StylePriority.UseBorders = false;
            xrTableCellMai.StylePriority.UseFont = false;
            xrTableCellMai.Text = "[gridColumnEmployee5]";
            xrTableCellMai.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellMai.Weight = 0.06563590603786452D;
            // 
            // xrTableCellJun
            // 
            xrTableCellJun.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellJun.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellJun.Name = "xrTableCellJun";
            xrTableCellJun.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellJun.StylePriority.UseFont = false;
            xrTableCellJun.Text = "[gridColumnEmployee6]";
            xrTableCellJun.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellJun.Weight = 0.0656359060378646D;
            // 
            // xrTableCellJul
            // 
            xrTableCellJul.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellJul.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellJul.Name = "xrTableCellJul";
            xrTableCellJul.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellJul.StylePriority.UseBorders = false;
            xrTableCellJul.StylePriority.UseFont = false;
            xrTableCellJul.Text = "[gridColumnEmployee7]";
            xrTableCellJul.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellJul.Weight = 0.06563581214499126D;
            // 
            // xrTableCellAgo
            // 
            xrTableCellAgo.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellAgo.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellAgo.Name = "xrTableCellAgo";
            xrTableCellAgo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellAgo.StylePriority.UseFont = false;
            xrTableCellAgo.Text = "[gridColumnEmployee8]";
            xrTableCellAgo.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellAgo.Weight = 0.06563587921132936D;
            // 
            // xrTableCellSet
            // 
            xrTableCellSet.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellSet.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellSet.Name = "xrTableCellSet";
            xrTableCellSet.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellSet.StylePriority.UseBorders = false;
            xrTableCellSet.StylePriority.UseFont = false;
            xrTableCellSet.Text = "[gridColumnEmployee9]";
            xrTableCellSet.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellSet.Weight = 0.06563587474024007D;
            // 
            // xrTableCellOut
            // 
            xrTableCellOut.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellOut.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellOut.Name = "xrTableCellOut";
            xrTableCellOut.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellOut.StylePriority.UseFont = false;
            xrTableCellOut.Text = "[gridColumnEmployee10]";
            xrTableCellOut.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellOut.Weight = 0.06563587474024019D;
            // 
            // xrTableCellNov
            // 
            xrTableCellNov.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellNov.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellNov.Name = "xrTableCellNov";
            xrTableCellNov.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellNov.StylePriority.UseBorders = false;
            xrTableCellNov.StylePriority.UseFont = false;
            xrTableCellNov.Text = "[gridColumnEmployee11]";
            xrTableCellNov.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellNov.Weight = 0.06563595074875664D;
            // 
            // xrTableCellDez
            // 
            xrTableCellDez.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellDez.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellDez.Name = "xrTableCellDez";
            xrTableCellDez.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDez.StylePriority.UseFont = false;
            xrTableCellDez.Text = "[gridColumnEmployee12]";
            xrTableCellDez.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDez.Weight = 0.0656359507487565D;
            // 
            // xrTableCell7
            // 
            xrTableCell7.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell7.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell7.Multiline = true;
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell7.StylePriority.UseFont = false;
            xrTableCell7.Text = "[older]";
            xrTableCell7.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell7.Weight = 0.05274318946408438D;
            // 
            // xrTableCellSheduledVacancies
            // 
            xrTableCellSheduledVacancies.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellSheduledVacancies.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellSheduledVacancies.Multiline = true;
            xrTableCellSheduledVacancies.Name = "xrTableCellSheduledVacancies";
            xrTableCellSheduledVacancies.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellSheduledVacancies.StylePriority.UseFont = false;
            xrTableCellSheduledVacancies.Text = "[vacancies]";
            xrTableCellSheduledVacancies.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellSheduledVacancies.Weight = 0.05274311792665715D;
            // 
            // xrTableCellTotalVacancies
            // 
            xrTableCellTotalVacancies.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellTotalVacancies.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCellTotalVacancies.Name = "xrTableCellTotalVacancies";
            xrTableCellTotalVacancies.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellTotalVacancies.StylePriority.UseBorders = false;
            xrTableCellTotalVacancies.StylePriority.UseFont = false;
            xrTableCellTotalVacancies.Text = "[totVacancies]";
            xrTableCellTotalVacancies.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellTotalVacancies.Weight = 0.05274304691203311D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell1.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new PaddingInfo(2, 2, 0, 0, 96F);
            xrTableCell1.StylePriority.UseBorders = false;
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrTableCell1.Text = "[Saldo]";
            xrTableCell1.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell1.Weight = 0.05274318998688758D;
            // 
            // xrTableCell3
            // 
            xrTableCell3.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell3.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.StylePriority.UseBorders = false;
            xrTableCell3.StylePriority.UseFont = false;
            xrTableCell3.StylePriority.UseTextAlignment = false;
            xrTableCell3.Text = "[enjoyed]";
            xrTableCell3.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell3.Weight = 0.052743113364863155D;
            // 
            // xrTableCell5
            // 
            xrTableCell5.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell5.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell5.Multiline = true;
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.StylePriority.UseBorders = false;
            xrTableCell5.StylePriority.UseFont = false;
            xrTableCell5.StylePriority.UseTextAlignment = false;
            xrTableCell5.Text = "[notApproved]";
            xrTableCell5.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell5.Weight = 0.05274311336486316D;
            // 
            // xrTableCell10
            // 
            xrTableCell10.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell10.Font = new DevExpress.Drawing.DXFont("Arial", 8F);
            xrTableCell10.Multiline = true;
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.StylePriority.UseBorders = false;
            xrTableCell10.StylePriority.UseFont = false;
            xrTableCell10.StylePriority.UseTextAlignment = false;
            xrTableCell10.Text = "[absencesNextYear]";
            xrTableCell10.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell10.Weight = 0.05274293005020588D;
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new XRControl[] { xrRichTextCustomText, xrLabelPostalCode, xrLabelAddress, xrLabelYear, labelMonth, xrLabelReportTitle, xrLabel_report, xrPictureBox1, xrPictureBox3 });
            PageHeader.HeightF = 180.9165F;
            PageHeader.Name = "PageHeader";
            PageHeader.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            PageHeader.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrRichTextCustomText
            // 
            xrRichTextCustomText.Font = new DevExpress.Drawing.DXFont("Arial Narrow", 9.75F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            xrRichTextCustomText.LocationFloat = new DevExpress.Utils.PointFloat(0F, 93.08331F);
            xrRichTextCustomText.Name = "xrRichTextCustomText";
            xrRichTextCustomText.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrRichTextCustomText.SerializableRtfString = resources.GetString("xrRichTextCustomText.SerializableRtfString");
            xrRichTextCustomText.SizeF = new System.Drawing.SizeF(1146.998F, 23F);
            xrRichTextCustomText.StylePriority.UseFont = false;
            // 
            // xrLabelPostalCode
            // 
            xrLabelPostalCode.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            xrLabelPostalCode.LocationFloat = new DevExpress.Utils.PointFloat(0.0006103516F, 140.3332F);
            xrLabelPostalCode.Name = "xrLabelPostalCode";
            xrLabelPostalCode.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelPostalCode.SizeF = new System.Drawing.SizeF(1147F, 20F);
            xrLabelPostalCode.StylePriority.UseFont = false;
            xrLabelPostalCode.StylePriority.UseTextAlignment = false;
            xrLabelPostalCode.Text = "Código postal";
            xrLabelPostalCode.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabelAddress
            // 
            xrLabelAddress.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            xrLabelAddress.LocationFloat = new DevExpress.Utils.PointFloat(0F, 120.3332F);
            xrLabelAddress.Name = "xrLabelAddress";
            xrLabelAddress.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelAddress.SizeF = new System.Drawing.SizeF(1147F, 20F);
            xrLabelAddress.StylePriority.UseFont = false;
            xrLabelAddress.StylePriority.UseTextAlignment = false;
            xrLabelAddress.Text = "Morada";
            xrLabelAddress.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabelYear
            // 
            xrLabelYear.BackColor = System.Drawing.Color.WhiteSmoke;
            xrLabelYear.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrLabelYear.LocationFloat = new DevExpress.Utils.PointFloat(57.29132F, 160.3332F);
            xrLabelYear.Name = "xrLabelYear";
            xrLabelYear.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelYear.SizeF = new System.Drawing.SizeF(1089.708F, 17.04167F);
            xrLabelYear.StylePriority.UseBackColor = false;
            xrLabelYear.StylePriority.UseFont = false;
            xrLabelYear.Text = "xrLabelYear";
            xrLabelYear.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // labelMonth
            // 
            labelMonth.BackColor = System.Drawing.Color.WhiteSmoke;
            labelMonth.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            labelMonth.LocationFloat = new DevExpress.Utils.PointFloat(0F, 160.3332F);
            labelMonth.Name = "labelMonth";
            labelMonth.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            labelMonth.SizeF = new System.Drawing.SizeF(57.2915F, 17F);
            labelMonth.StylePriority.UseBackColor = false;
            labelMonth.StylePriority.UseFont = false;
            labelMonth.Text = "Ano:";
            labelMonth.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabelReportTitle
            // 
            xrLabelReportTitle.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            xrLabelReportTitle.LocationFloat = new DevExpress.Utils.PointFloat(672.0833F, 37.08332F);
            xrLabelReportTitle.Name = "xrLabelReportTitle";
            xrLabelReportTitle.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelReportTitle.SizeF = new System.Drawing.SizeF(397.9166F, 37.49997F);
            xrLabelReportTitle.StylePriority.UseFont = false;
            xrLabelReportTitle.StylePriority.UsePadding = false;
            xrLabelReportTitle.StylePriority.UseTextAlignment = false;
            xrLabelReportTitle.Text = "Férias dos funcionários";
            xrLabelReportTitle.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel_report
            // 
            xrLabel_report.Font = new DevExpress.Drawing.DXFont("Arial", 14.25F, DevExpress.Drawing.DXFontStyle.Italic, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            xrLabel_report.LocationFloat = new DevExpress.Utils.PointFloat(672.0833F, 10.00001F);
            xrLabel_report.Name = "xrLabel_report";
            xrLabel_report.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel_report.SizeF = new System.Drawing.SizeF(397.9167F, 27.08333F);
            xrLabel_report.StylePriority.UseFont = false;
            xrLabel_report.StylePriority.UseTextAlignment = false;
            xrLabel_report.Text = "Relatório";
            xrLabel_report.TextAlignment = TextAlignment.TopRight;
            // 
            // xrPictureBox1
            // 
            xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(global::time.track.logic.Properties.Resources.report_logo, true);
            xrPictureBox1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10.00001F);
            xrPictureBox1.Name = "xrPictureBox1";
            xrPictureBox1.SizeF = new System.Drawing.SizeF(225F, 75F);
            xrPictureBox1.Sizing = ImageSizeMode.ZoomImage;
            // 
            // xrPictureBox3
            // 
            xrPictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("img", resources.GetString("xrPictureBox3.ImageSource"));
            xrPictureBox3.LocationFloat = new DevExpress.Utils.PointFloat(1079.083F, 10.00001F);
            xrPictureBox3.Name = "xrPictureBox3";
            xrPictureBox3.SizeF = new System.Drawing.SizeF(47.91663F, 54.2084F);
            xrPictureBox3.Sizing = ImageSizeMode.ZoomImage;
            // 
            // TopMargin
            // 
            TopMargin.HeightF = 10F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTableFixed
            // 
            xrTableFixed.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableFixed.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableFixed.Borders = BorderSide.None;
            xrTableFixed.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrTableFixed.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xrTableFixed.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTableFixed.Name = "xrTableFixed";
            xrTableFixed.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrTableFixed.Rows.AddRange(new XRTableRow[] { xrTableRow6, xrTableRow7 });
            xrTableFixed.SizeF = new System.Drawing.SizeF(1147F, 62F);
            xrTableFixed.StylePriority.UseBackColor = false;
            xrTableFixed.StylePriority.UseBorderColor = false;
            xrTableFixed.StylePriority.UseFont = false;
            xrTableFixed.StylePriority.UseForeColor = false;
            xrTableFixed.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrTableRow6
            // 
            xrTableRow6.Cells.AddRange(new XRTableCell[] { xrTableCell205, xrTableCell72, xrTableCellDay1, xrTableCellDay2, xrTableCellDay3, xrTableCellDay4, xrTableCellDay5, xrTableCellDay6, xrTableCellDay7, xrTableCellDay8, xrTableCellDay9, xrTableCellDay10, xrTableCellDay11, xrTableCellDay12, xrTableCell199 });
            xrTableRow6.Name = "xrTableRow6";
            xrTableRow6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableRow6.StylePriority.UsePadding = false;
            xrTableRow6.TextAlignment = TextAlignment.TopLeft;
            xrTableRow6.Weight = 0.46774193548387094D;
            // 
            // xrTableCell205
            // 
            xrTableCell205.BorderColor = System.Drawing.Color.Black;
            xrTableCell205.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCell205.CanGrow = false;
            xrTableCell205.Name = "xrTableCell205";
            xrTableCell205.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell205.StylePriority.UseBorderColor = false;
            xrTableCell205.TextAlignment = TextAlignment.TopLeft;
            xrTableCell205.Weight = 0.09274209748502608D;
            // 
            // xrTableCell72
            // 
            xrTableCell72.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell72.BorderColor = System.Drawing.Color.Black;
            xrTableCell72.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCell72.CanGrow = false;
            xrTableCell72.Name = "xrTableCell72";
            xrTableCell72.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell72.StylePriority.UseBackColor = false;
            xrTableCell72.StylePriority.UseBorderColor = false;
            xrTableCell72.StylePriority.UseBorders = false;
            xrTableCell72.TextAlignment = TextAlignment.TopLeft;
            xrTableCell72.Weight = 0.29775092275694337D;
            // 
            // xrTableCellDay1
            // 
            xrTableCellDay1.BorderColor = System.Drawing.Color.Black;
            xrTableCellDay1.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCellDay1.CanShrink = true;
            xrTableCellDay1.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDay1.Name = "xrTableCellDay1";
            xrTableCellDay1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrTableCellDay1.StylePriority.UseBorderColor = false;
            xrTableCellDay1.StylePriority.UseBorders = false;
            xrTableCellDay1.StylePriority.UseFont = false;
            xrTableCellDay1.StylePriority.UsePadding = false;
            xrTableCellDay1.StylePriority.UseTextAlignment = false;
            xrTableCellDay1.Text = "Jan";
            xrTableCellDay1.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDay1.Weight = 0.13667264295193612D;
            // 
            // xrTableCellDay2
            // 
            xrTableCellDay2.BorderColor = System.Drawing.Color.Black;
            xrTableCellDay2.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCellDay2.CanShrink = true;
            xrTableCellDay2.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDay2.Name = "xrTableCellDay2";
            xrTableCellDay2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrTableCellDay2.StylePriority.UseBorderColor = false;
            xrTableCellDay2.StylePriority.UseFont = false;
            xrTableCellDay2.StylePriority.UsePadding = false;
            xrTableCellDay2.Text = "Fev";
            xrTableCellDay2.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDay2.Weight = 0.13667252582342185D;
            // 
            // xrTableCellDay3
            // 
            xrTableCellDay3.BorderColor = System.Drawing.Color.Black;
            xrTableCellDay3.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCellDay3.CanGrow = false;
            xrTableCellDay3.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDay3.Name = "xrTableCellDay3";
            xrTableCellDay3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrTableCellDay3.StylePriority.UseBorderColor = false;
            xrTableCellDay3.StylePriority.UseBorders = false;
            xrTableCellDay3.StylePriority.UseFont = false;
            xrTableCellDay3.StylePriority.UsePadding = false;
            xrTableCellDay3.Text = "Mar";
            xrTableCellDay3.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDay3.Weight = 0.13667256766861247D;
            // 
            // xrTableCellDay4
            // 
            xrTableCellDay4.BorderColor = System.Drawing.Color.Black;
            xrTableCellDay4.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCellDay4.CanGrow = false;
            xrTableCellDay4.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDay4.Name = "xrTableCellDay4";
            xrTableCellDay4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDay4.StylePriority.UseBorderColor = false;
            xrTableCellDay4.StylePriority.UseFont = false;
            xrTableCellDay4.Text = "Abr";
            xrTableCellDay4.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDay4.Weight = 0.1366724923852886D;
            // 
            // xrTableCellDay5
            // 
            xrTableCellDay5.BorderColor = System.Drawing.Color.Black;
            xrTableCellDay5.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCellDay5.CanGrow = false;
            xrTableCellDay5.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDay5.Name = "xrTableCellDay5";
            xrTableCellDay5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDay5.StylePriority.UseBorderColor = false;
            xrTableCellDay5.StylePriority.UseBorders = false;
            xrTableCellDay5.StylePriority.UseFont = false;
            xrTableCellDay5.Text = "Mai";
            xrTableCellDay5.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDay5.Weight = 0.13667264134656318D;
            // 
            // xrTableCellDay6
            // 
            xrTableCellDay6.BorderColor = System.Drawing.Color.Black;
            xrTableCellDay6.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCellDay6.CanGrow = false;
            xrTableCellDay6.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDay6.Name = "xrTableCellDay6";
            xrTableCellDay6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDay6.StylePriority.UseBorderColor = false;
            xrTableCellDay6.StylePriority.UseFont = false;
            xrTableCellDay6.Text = "Jun";
            xrTableCellDay6.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDay6.Weight = 0.13667255926155503D;
            // 
            // xrTableCellDay7
            // 
            xrTableCellDay7.BorderColor = System.Drawing.Color.Black;
            xrTableCellDay7.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCellDay7.CanGrow = false;
            xrTableCellDay7.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDay7.Name = "xrTableCellDay7";
            xrTableCellDay7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDay7.StylePriority.UseBorderColor = false;
            xrTableCellDay7.StylePriority.UseBorders = false;
            xrTableCellDay7.StylePriority.UseFont = false;
            xrTableCellDay7.Text = "Jul";
            xrTableCellDay7.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDay7.Weight = 0.13667241710196495D;
            // 
            // xrTableCellDay8
            // 
            xrTableCellDay8.BorderColor = System.Drawing.Color.Black;
            xrTableCellDay8.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCellDay8.CanGrow = false;
            xrTableCellDay8.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDay8.Name = "xrTableCellDay8";
            xrTableCellDay8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDay8.StylePriority.UseBorderColor = false;
            xrTableCellDay8.StylePriority.UseFont = false;
            xrTableCellDay8.Text = "Ago";
            xrTableCellDay8.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDay8.Weight = 0.1366725676686124D;
            // 
            // xrTableCellDay9
            // 
            xrTableCellDay9.BorderColor = System.Drawing.Color.Black;
            xrTableCellDay9.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCellDay9.CanGrow = false;
            xrTableCellDay9.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDay9.Name = "xrTableCellDay9";
            xrTableCellDay9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDay9.StylePriority.UseBorderColor = false;
            xrTableCellDay9.StylePriority.UseBorders = false;
            xrTableCellDay9.StylePriority.UseFont = false;
            xrTableCellDay9.Text = "Set";
            xrTableCellDay9.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDay9.Weight = 0.1366725660632394D;
            // 
            // xrTableCellDay10
            // 
            xrTableCellDay10.BorderColor = System.Drawing.Color.Black;
            xrTableCellDay10.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCellDay10.CanGrow = false;
            xrTableCellDay10.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDay10.Name = "xrTableCellDay10";
            xrTableCellDay10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDay10.StylePriority.UseBorderColor = false;
            xrTableCellDay10.StylePriority.UseFont = false;
            xrTableCellDay10.Text = "Out";
            xrTableCellDay10.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDay10.Weight = 0.13667257237382016D;
            // 
            // xrTableCellDay11
            // 
            xrTableCellDay11.BorderColor = System.Drawing.Color.Black;
            xrTableCellDay11.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCellDay11.CanGrow = false;
            xrTableCellDay11.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDay11.Name = "xrTableCellDay11";
            xrTableCellDay11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDay11.StylePriority.UseBorderColor = false;
            xrTableCellDay11.StylePriority.UseBorders = false;
            xrTableCellDay11.StylePriority.UseFont = false;
            xrTableCellDay11.Text = "Nov";
            xrTableCellDay11.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDay11.Weight = 0.13667257237382013D;
            // 
            // xrTableCellDay12
            // 
            xrTableCellDay12.BorderColor = System.Drawing.Color.Black;
            xrTableCellDay12.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            xrTableCellDay12.CanGrow = false;
            xrTableCellDay12.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDay12.Name = "xrTableCellDay12";
            xrTableCellDay12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDay12.StylePriority.UseBorderColor = false;
            xrTableCellDay12.StylePriority.UseFont = false;
            xrTableCellDay12.Text = "Dez";
            xrTableCellDay12.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDay12.Weight = 0.1366727144449101D;
            // 
            // xrTableCell199
            // 
            xrTableCell199.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell199.BorderColor = System.Drawing.Color.Black;
            xrTableCell199.Borders = BorderSide.All;
            xrTableCell199.CanGrow = false;
            xrTableCell199.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell199.Name = "xrTableCell199";
            xrTableCell199.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell199.StylePriority.UseBackColor = false;
            xrTableCell199.StylePriority.UseBorderColor = false;
            xrTableCell199.StylePriority.UseFont = false;
            xrTableCell199.Text = "Total de Dias";
            xrTableCell199.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell199.Weight = 0.7687831459004819D;
            // 
            // xrTableRow7
            // 
            xrTableRow7.Cells.AddRange(new XRTableCell[] { xrTableCell74, xrTableCell75, xrTableCellDayWeek1, xrTableCellDayWeek2, xrTableCellDayWeek3, xrTableCellDayWeek4, xrTableCellDayWeek5, xrTableCellDayWeek6, xrTableCellDayWeek7, xrTableCellDayWeek8, xrTableCellDayWeek9, xrTableCellDayWeek10, xrTableCellDayWeek11, xrTableCellDayWeek12, xrTableCell8, xrTableCell201, xrTableCell203, xrTableCell2, xrTableCell4, xrTableCell6, xrTableCell9 });
            xrTableRow7.Name = "xrTableRow7";
            xrTableRow7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableRow7.StylePriority.UsePadding = false;
            xrTableRow7.TextAlignment = TextAlignment.TopLeft;
            xrTableRow7.Weight = 0.532258064516129D;
            // 
            // xrTableCell74
            // 
            xrTableCell74.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell74.BorderColor = System.Drawing.Color.Black;
            xrTableCell74.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell74.CanGrow = false;
            xrTableCell74.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell74.Name = "xrTableCell74";
            xrTableCell74.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell74.StylePriority.UseBackColor = false;
            xrTableCell74.StylePriority.UseBorderColor = false;
            xrTableCell74.StylePriority.UseFont = false;
            xrTableCell74.Text = "Nº";
            xrTableCell74.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell74.Weight = 0.04882696579144975D;
            // 
            // xrTableCell75
            // 
            xrTableCell75.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell75.BorderColor = System.Drawing.Color.Black;
            xrTableCell75.Borders = BorderSide.Right | BorderSide.Bottom;
            xrTableCell75.CanGrow = false;
            xrTableCell75.Font = new DevExpress.Drawing.DXFont("Arial", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCell75.Name = "xrTableCell75";
            xrTableCell75.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell75.StylePriority.UseBackColor = false;
            xrTableCell75.StylePriority.UseBorderColor = false;
            xrTableCell75.StylePriority.UseFont = false;
            xrTableCell75.Text = "Nome";
            xrTableCell75.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell75.Weight = 0.1567602547447351D;
            // 
            // xrTableCellDayWeek1
            // 
            xrTableCellDayWeek1.Angle = 90F;
            xrTableCellDayWeek1.BorderColor = System.Drawing.Color.Black;
            xrTableCellDayWeek1.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellDayWeek1.CanShrink = true;
            xrTableCellDayWeek1.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDayWeek1.Name = "xrTableCellDayWeek1";
            xrTableCellDayWeek1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrTableCellDayWeek1.StylePriority.UseBorderColor = false;
            xrTableCellDayWeek1.StylePriority.UseBorders = false;
            xrTableCellDayWeek1.StylePriority.UseFont = false;
            xrTableCellDayWeek1.StylePriority.UsePadding = false;
            xrTableCellDayWeek1.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDayWeek1.Weight = 0.0719555303777942D;
            // 
            // xrTableCellDayWeek2
            // 
            xrTableCellDayWeek2.Angle = 90F;
            xrTableCellDayWeek2.BorderColor = System.Drawing.Color.Black;
            xrTableCellDayWeek2.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellDayWeek2.CanShrink = true;
            xrTableCellDayWeek2.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDayWeek2.Name = "xrTableCellDayWeek2";
            xrTableCellDayWeek2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrTableCellDayWeek2.StylePriority.UseBorderColor = false;
            xrTableCellDayWeek2.StylePriority.UseFont = false;
            xrTableCellDayWeek2.StylePriority.UsePadding = false;
            xrTableCellDayWeek2.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDayWeek2.Weight = 0.07195552822093271D;
            // 
            // xrTableCellDayWeek3
            // 
            xrTableCellDayWeek3.Angle = 90F;
            xrTableCellDayWeek3.BorderColor = System.Drawing.Color.Black;
            xrTableCellDayWeek3.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellDayWeek3.CanGrow = false;
            xrTableCellDayWeek3.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDayWeek3.Name = "xrTableCellDayWeek3";
            xrTableCellDayWeek3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrTableCellDayWeek3.StylePriority.UseBorderColor = false;
            xrTableCellDayWeek3.StylePriority.UseBorders = false;
            xrTableCellDayWeek3.StylePriority.UseFont = false;
            xrTableCellDayWeek3.StylePriority.UsePadding = false;
            xrTableCellDayWeek3.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDayWeek3.Weight = 0.07195552722569715D;
            // 
            // xrTableCellDayWeek4
            // 
            xrTableCellDayWeek4.Angle = 90F;
            xrTableCellDayWeek4.BorderColor = System.Drawing.Color.Black;
            xrTableCellDayWeek4.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellDayWeek4.CanGrow = false;
            xrTableCellDayWeek4.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDayWeek4.Name = "xrTableCellDayWeek4";
            xrTableCellDayWeek4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDayWeek4.StylePriority.UseBorderColor = false;
            xrTableCellDayWeek4.StylePriority.UseFont = false;
            xrTableCellDayWeek4.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDayWeek4.Weight = 0.0719555278891875D;
            // 
            // xrTableCellDayWeek5
            // 
            xrTableCellDayWeek5.Angle = 90F;
            xrTableCellDayWeek5.BorderColor = System.Drawing.Color.Black;
            xrTableCellDayWeek5.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellDayWeek5.CanGrow = false;
            xrTableCellDayWeek5.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDayWeek5.Name = "xrTableCellDayWeek5";
            xrTableCellDayWeek5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDayWeek5.StylePriority.UseBorderColor = false;
            xrTableCellDayWeek5.StylePriority.UseBorders = false;
            xrTableCellDayWeek5.StylePriority.UseFont = false;
            xrTableCellDayWeek5.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDayWeek5.Weight = 0.07195552788918749D;
            // 
            // xrTableCellDayWeek6
            // 
            xrTableCellDayWeek6.Angle = 90F;
            xrTableCellDayWeek6.BorderColor = System.Drawing.Color.Black;
            xrTableCellDayWeek6.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellDayWeek6.CanGrow = false;
            xrTableCellDayWeek6.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDayWeek6.Name = "xrTableCellDayWeek6";
            xrTableCellDayWeek6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDayWeek6.StylePriority.UseBorderColor = false;
            xrTableCellDayWeek6.StylePriority.UseFont = false;
            xrTableCellDayWeek6.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDayWeek6.Weight = 0.07195552722569716D;
            // 
            // xrTableCellDayWeek7
            // 
            xrTableCellDayWeek7.Angle = 90F;
            xrTableCellDayWeek7.BorderColor = System.Drawing.Color.Black;
            xrTableCellDayWeek7.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellDayWeek7.CanGrow = false;
            xrTableCellDayWeek7.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDayWeek7.Name = "xrTableCellDayWeek7";
            xrTableCellDayWeek7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDayWeek7.StylePriority.UseBorderColor = false;
            xrTableCellDayWeek7.StylePriority.UseBorders = false;
            xrTableCellDayWeek7.StylePriority.UseFont = false;
            xrTableCellDayWeek7.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDayWeek7.Weight = 0.07195552892223903D;
            // 
            // xrTableCellDayWeek8
            // 
            xrTableCellDayWeek8.Angle = 90F;
            xrTableCellDayWeek8.BorderColor = System.Drawing.Color.Black;
            xrTableCellDayWeek8.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellDayWeek8.CanGrow = false;
            xrTableCellDayWeek8.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDayWeek8.Name = "xrTableCellDayWeek8";
            xrTableCellDayWeek8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDayWeek8.StylePriority.UseBorderColor = false;
            xrTableCellDayWeek8.StylePriority.UseFont = false;
            xrTableCellDayWeek8.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDayWeek8.Weight = 0.07195552788918752D;
            // 
            // xrTableCellDayWeek9
            // 
            xrTableCellDayWeek9.Angle = 90F;
            xrTableCellDayWeek9.BorderColor = System.Drawing.Color.Black;
            xrTableCellDayWeek9.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellDayWeek9.CanGrow = false;
            xrTableCellDayWeek9.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDayWeek9.Name = "xrTableCellDayWeek9";
            xrTableCellDayWeek9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDayWeek9.StylePriority.UseBorderColor = false;
            xrTableCellDayWeek9.StylePriority.UseBorders = false;
            xrTableCellDayWeek9.StylePriority.UseFont = false;
            xrTableCellDayWeek9.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDayWeek9.Weight = 0.07195552685613593D;
            // 
            // xrTableCellDayWeek10
            // 
            xrTableCellDayWeek10.Angle = 90F;
            xrTableCellDayWeek10.BorderColor = System.Drawing.Color.Black;
            xrTableCellDayWeek10.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellDayWeek10.CanGrow = false;
            xrTableCellDayWeek10.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDayWeek10.Name = "xrTableCellDayWeek10";
            xrTableCellDayWeek10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDayWeek10.StylePriority.UseBorderColor = false;
            xrTableCellDayWeek10.StylePriority.UseFont = false;
            xrTableCellDayWeek10.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDayWeek10.Weight = 0.07195552440534539D;
            // 
            // xrTableCellDayWeek11
            // 
            xrTableCellDayWeek11.Angle = 90F;
            xrTableCellDayWeek11.BorderColor = System.Drawing.Color.Black;
            xrTableCellDayWeek11.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellDayWeek11.CanGrow = false;
            xrTableCellDayWeek11.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDayWeek11.Name = "xrTableCellDayWeek11";
            xrTableCellDayWeek11.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDayWeek11.StylePriority.UseBorderColor = false;
            xrTableCellDayWeek11.StylePriority.UseBorders = false;
            xrTableCellDayWeek11.StylePriority.UseFont = false;
            xrTableCellDayWeek11.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDayWeek11.Weight = 0.07195552788918747D;
            // 
            // xrTableCellDayWeek12
            // 
            xrTableCellDayWeek12.Angle = 90F;
            xrTableCellDayWeek12.BorderColor = System.Drawing.Color.Black;
            xrTableCellDayWeek12.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCellDayWeek12.CanGrow = false;
            xrTableCellDayWeek12.Font = new DevExpress.Drawing.DXFont("Arial", 8F, DevExpress.Drawing.DXFontStyle.Bold);
            xrTableCellDayWeek12.Name = "xrTableCellDayWeek12";
            xrTableCellDayWeek12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCellDayWeek12.StylePriority.UseBorderColor = false;
            xrTableCellDayWeek12.StylePriority.UseFont = false;
            xrTableCellDayWeek12.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCellDayWeek12.Weight = 0.07195553018166884D;
            // 
            // xrTableCell8
            // 
            xrTableCell8.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell8.BorderColor = System.Drawing.Color.Black;
            xrTableCell8.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell8.Font = new DevExpress.Drawing.DXFont("Arial", 6.75F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            xrTableCell8.Multiline = true;
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell8.StylePriority.UseBackColor = false;
            xrTableCell8.StylePriority.UseBorderColor = false;
            xrTableCell8.StylePriority.UseFont = false;
            xrTableCell8.Text = "Ano anterior";
            xrTableCell8.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell8.Weight = 0.05782140640575695D;
            // 
            // xrTableCell201
            // 
            xrTableCell201.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell201.BorderColor = System.Drawing.Color.Black;
            xrTableCell201.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell201.CanGrow = false;
            xrTableCell201.Font = new DevExpress.Drawing.DXFont("Arial", 6.75F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            xrTableCell201.Name = "xrTableCell201";
            xrTableCell201.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell201.StylePriority.UseBackColor = false;
            xrTableCell201.StylePriority.UseBorderColor = false;
            xrTableCell201.StylePriority.UseFont = false;
            xrTableCell201.Text = "Dias Marcados";
            xrTableCell201.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell201.Weight = 0.05782140640575694D;
            // 
            // xrTableCell203
            // 
            xrTableCell203.BackColor = System.Drawing.Color.WhiteSmoke;
            xrTableCell203.BorderColor = System.Drawing.Color.Black;
            xrTableCell203.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell203.CanGrow = false;
            xrTableCell203.Font = new DevExpress.Drawing.DXFont("Arial", 6.75F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            xrTableCell203.Name = "xrTableCell203";
            xrTableCell203.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell203.StylePriority.UseBackColor = false;
            xrTableCell203.StylePriority.UseBorderColor = false;
            xrTableCell203.StylePriority.UseBorders = false;
            xrTableCell203.StylePriority.UseFont = false;
            xrTableCell203.Text = "Dias Previstos";
            xrTableCell203.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell203.Weight = 0.057821406434420825D;
            // 
            // xrTableCell2
            // 
            xrTableCell2.BorderColor = System.Drawing.Color.Black;
            xrTableCell2.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell2.Font = new DevExpress.Drawing.DXFont("Arial", 6.75F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTableCell2.StylePriority.UseBorderColor = false;
            xrTableCell2.StylePriority.UseBorders = false;
            xrTableCell2.StylePriority.UseFont = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            xrTableCell2.Text = "Saldo";
            xrTableCell2.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell2.Weight = 0.05782140561097443D;
            // 
            // xrTableCell4
            // 
            xrTableCell4.BorderColor = System.Drawing.Color.Black;
            xrTableCell4.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell4.Font = new DevExpress.Drawing.DXFont("Arial", 6.75F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.StylePriority.UseBorderColor = false;
            xrTableCell4.StylePriority.UseBorders = false;
            xrTableCell4.StylePriority.UseFont = false;
            xrTableCell4.StylePriority.UseTextAlignment = false;
            xrTableCell4.Text = "Dias Gozados";
            xrTableCell4.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell4.Weight = 0.05782140435809385D;
            // 
            // xrTableCell6
            // 
            xrTableCell6.BorderColor = System.Drawing.Color.Black;
            xrTableCell6.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell6.Font = new DevExpress.Drawing.DXFont("Arial", 6.75F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            xrTableCell6.Multiline = true;
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.StylePriority.UseBorderColor = false;
            xrTableCell6.StylePriority.UseBorders = false;
            xrTableCell6.StylePriority.UseFont = false;
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.Text = "Não aprovados";
            xrTableCell6.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell6.Weight = 0.05782140435053066D;
            // 
            // xrTableCell9
            // 
            xrTableCell9.BorderColor = System.Drawing.Color.Black;
            xrTableCell9.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            xrTableCell9.Font = new DevExpress.Drawing.DXFont("Arial", 6.75F, DevExpress.Drawing.DXFontStyle.Bold, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", (byte)0) });
            xrTableCell9.Multiline = true;
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.StylePriority.UseBorderColor = false;
            xrTableCell9.StylePriority.UseBorders = false;
            xrTableCell9.StylePriority.UseFont = false;
            xrTableCell9.StylePriority.UseTextAlignment = false;
            xrTableCell9.Text = "Ano seguinte";
            xrTableCell9.TextAlignment = TextAlignment.MiddleCenter;
            xrTableCell9.Weight = 0.05782141415369337D;
            // 
            // xrControlStyle1
            // 
            xrControlStyle1.BackColor = System.Drawing.Color.Gainsboro;
            xrControlStyle1.BorderColor = System.Drawing.SystemColors.ControlText;
            xrControlStyle1.Borders = BorderSide.None;
            xrControlStyle1.BorderWidth = 1F;
            xrControlStyle1.Font = new DevExpress.Drawing.DXFont("Times New Roman", 9.75F);
            xrControlStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            xrControlStyle1.Name = "xrControlStyle1";
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] { xrLabelUsername, xrLabel_DateHour, xrPageInfo1, xrLine1, xrLabel5, xrLine3, xrPageInfo });
            PageFooter.HeightF = 30.99999F;
            PageFooter.Name = "PageFooter";
            PageFooter.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            PageFooter.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabelUsername
            // 
            xrLabelUsername.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrLabelUsername.LocationFloat = new DevExpress.Utils.PointFloat(634.6252F, 7.999992F);
            xrLabelUsername.Name = "xrLabelUsername";
            xrLabelUsername.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabelUsername.SizeF = new System.Drawing.SizeF(311.4582F, 23F);
            xrLabelUsername.StylePriority.UseFont = false;
            xrLabelUsername.Text = "xrLabelUsername";
            // 
            // xrLabel_DateHour
            // 
            xrLabel_DateHour.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabel_DateHour.LocationFloat = new DevExpress.Utils.PointFloat(0F, 7.999992F);
            xrLabel_DateHour.Name = "xrLabel_DateHour";
            xrLabel_DateHour.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel_DateHour.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            xrLabel_DateHour.StylePriority.UseFont = false;
            xrLabel_DateHour.StylePriority.UseTextAlignment = false;
            xrLabel_DateHour.Text = "Data / Hora:";
            xrLabel_DateHour.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrPageInfo1
            // 
            xrPageInfo1.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(88.54192F, 7.999992F);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo1.PageInfo = PageInfo.DateTime;
            xrPageInfo1.SizeF = new System.Drawing.SizeF(275.3106F, 21.45835F);
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            xrPageInfo1.TextAlignment = TextAlignment.MiddleLeft;
            xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm:ss}";
            // 
            // xrLine1
            // 
            xrLine1.LineDirection = LineDirection.BackSlant;
            xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(512.75F, 7.999992F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new System.Drawing.SizeF(33.33331F, 23F);
            // 
            // xrLabel5
            // 
            xrLabel5.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F, DevExpress.Drawing.DXFontStyle.Bold);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(546.0833F, 7.999992F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel5.SizeF = new System.Drawing.SizeF(88.54187F, 23F);
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Utilizador:";
            // 
            // xrLine3
            // 
            xrLine3.BorderColor = System.Drawing.Color.Black;
            xrLine3.ForeColor = System.Drawing.Color.FromArgb(231, 60, 49);
            xrLine3.LineStyle = DevExpress.Drawing.DXDashStyle.Dash;
            xrLine3.LineWidth = 2F;
            xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLine3.Name = "xrLine3";
            xrLine3.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrLine3.SizeF = new System.Drawing.SizeF(1146.999F, 8.000002F);
            xrLine3.StylePriority.UseBorderColor = false;
            xrLine3.StylePriority.UseForeColor = false;
            // 
            // xrPageInfo
            // 
            xrPageInfo.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            xrPageInfo.LocationFloat = new DevExpress.Utils.PointFloat(1018.083F, 7.999992F);
            xrPageInfo.Name = "xrPageInfo";
            xrPageInfo.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo.SizeF = new System.Drawing.SizeF(128.9169F, 23F);
            xrPageInfo.StylePriority.UseFont = false;
            xrPageInfo.TextAlignment = TextAlignment.TopRight;
            xrPageInfo.TextFormatString = "Página {0 } de {1}";
            // 
            // BottomMargin
            // 
            BottomMargin.HeightF = 12F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupHeader2 });
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            DetailReport.DataSourceRowChanged += new DataSourceRowEventHandler(DetailReport_DataSourceRowChanged);
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrTable1 });
            Detail1.HeightF = 33F;
            Detail1.Name = "Detail1";
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] { xrTableFixed });
            GroupHeader2.HeightF = 62F;
            GroupHeader2.Name = "GroupHeader2";
            // 
            // EmployeesVacacionsDepartmentXtraReport
            // 
            Bands.AddRange(new Band[] { Detail, PageHeader, TopMargin, PageFooter, BottomMargin, DetailReport });
            Landscape = true;
            Margins = new DevExpress.Drawing.DXMargins(18F, 4F, 10F, 12F);
            PageHeight = 827;
            PageWidth = 1169;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            StyleSheet.AddRange(new XRControlStyle[] { xrControlStyle1 });
            Version = "24.2";
            DataSourceRowChanged += new DataSourceRowEventHandler(EmployeesVacacionsDepartmentXtraReport_DataSourceRowChanged);
            ((System.ComponentModel.ISupportInitialize)xrTable1).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrRichTextCustomText).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTableFixed).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
