/*
 * Builds a monthly schedule report with one row per employee and one column per day of the month.
 * The constructor creates the controls, then fills captions from localized resources and legend
 * colors from the parameters held by the shared Logic object. AddData must run before the report
 * is rendered: it fills the header, logo and custom text, the schedule and reason legends, and
 * blanks the day columns past the month's end. It sets DataSource last, and the row handler then
 * copies each bound employee's per-day values and colors into the day cells, which it finds by
 * name.
 */
using System;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.XtraReports.UI;
using time.track.logic;

namespace time.track
{
	public partial class EmployeesMonthlySchedulesWithDayOffVacationsXtraReport : XtraReport
	{
		/// <summary>
		/// Shared source of the parameters (colors, logo bytes, header text, employee-number flag)
		/// and of the current user name; the constructor reads it straight away, so a null Logic
		/// fails there.
		/// </summary>
		private readonly Logic _logic;
		private System.ComponentModel.IContainer components;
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
		/// The 31 per-employee day cells are found at run time by the name pattern
		/// xrTableCellDayValue{n}, so renaming one makes it silently skipped rather than failing to
		/// compile.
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
		/// Day header cells are found by the name pattern xrTableCellDay{n} in DisableDayCell, just
		/// like the value cells.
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
		private XRLabel xrLabel_DateHour;
		private XRPageInfo xrPageInfo1;
		private XRLine xrLine2;
		private XRLabel xrLabel5;
		private XRLine xrLine3;
		private XRLabel xrLabelUsername;
		private XRPageInfo xrPageInfo;
		private XRRichText xrRichTextCustomText;
		private XRTableCell xrTableCell20;
		private XRTableCell xrTableCell21;
		private XRTableCell xrTableCell18;
		private XRTableCell xrTableCell19;
		private XRTableCell xrTableCell22;
		private XRTableCell xrTableCell23;
		private XRTable xrTableLegend;
		/// <summary>
		/// Legend cells are used in pairs: an even index holds a colored schedule abbreviation and
		/// the next index holds its name.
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
		/// Only the odd-index cells of this row are written, each with a schedule's entry/exit
		/// text, so it lines up under the name cell of the legend row above.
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
		/// <summary>
		/// Reason legend cells, also in abbreviation/name pairs; AddData fills this row first and
		/// then goes on in the second row at an index offset of 18.
		/// </summary>
		private XRTableRow xrTableRowReasons1;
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
		private XRTableCell xrTableCell36;
		private XRTableCell xrTableCell37;
		private XRTableCell xrTableCell38;
		private XRTableCell xrTableCell39;
		private XRTableCell xrTableCell40;
		private XRTableCell xrTableCell41;
		private XRTableRow xrTableRowReasons2;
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
		private XRTableCell xrTableCell65;
		private XRTableCell xrTableCell69;
		private XRTableCell xrTableCell70;
		private XRTableCell xrTableCell71;
		private XRTable xrTableLegendFHA;
		private XRTableRow xrTableRow1;
		private XRTableCell xrTableCell5;
		private XRTableCell xrTableCell6;
		private XRTableCell xrTableCell66;
		private XRTableCell xrTableCell7;
		private XRTableCell xrTableCell67;
		private XRTableCell xrTableCell8;
		private XRTableCell xrTableCell68;
		private XRTableCell xrTableCell72;
		private XRTableCell xrTableCell73;

		/// <summary>
		/// InitializeComponent has to run first because it creates every control that
		/// InitializeLanguageResource and the flag check write to.
		/// </summary>
		public EmployeesMonthlySchedulesWithDayOffVacationsXtraReport(Logic logic)
		{
			_logic = logic;
			InitializeComponent();

			InitializeLanguageResource();

			if (_logic.Parameters.ParametersDto.ShowRhNumberInsteadNumberOnReports)
			{
				// Replaces the cell's designed text with a bracketed field reference, so the
				// employee column prints the rhEmployeeNumber field for each row.
				xrTableCell3.Text = "[rhEmployeeNumber]";
			}
		}

		/// <summary>
		/// Sets captions from the resource strings and the legend colors from HTML color strings in
		/// the parameters; a string that ColorTranslator.FromHtml cannot parse throws here, inside
		/// the constructor.
		/// </summary>
		public void InitializeLanguageResource()
		{
			xrLabelReportTitle.Text = global::track.resources.Resources.Localization.Resx.MonthlyScale;

			xrLabel3.Text = global::track.resources.Resources.Localization.Resx.Year + ":";
			xrLabel6.Text = global::track.resources.Resources.Localization.Resx.Month + ":";
			xrTableCell5.Text = global::track.resources.Resources.Localization.Resx.Subtitle + ":";
			xrTableCell66.Text = global::track.resources.Resources.Localization.Resx.Holiday;
			xrTableCell67.Text = global::track.resources.Resources.Localization.Resx.OnVacation;
			xrTableCell73.Text = global::track.resources.Resources.Localization.Resx.InAbsence;
			xrLabel5.Text = global::track.resources.Resources.Localization.Resx.User + ":";
			xrLabel_report.Text = global::track.resources.Resources.Localization.Resx.Report;
			xrLabel_DateHour.Text = global::track.resources.Resources.Localization.Resx.DateHour + ":";

			xrTableCell2.Text = global::track.resources.Resources.Localization.Resx.Name;
			xrPageInfo.Format = global::track.resources.Resources.Localization.Resx.Page0Of1;

			xrTableCell6.BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysBackColor);
			xrTableCell6.ForeColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.HolidaysTextColor);
			xrTableCell7.BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
			xrTableCell7.ForeColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
			xrTableCell8.BackColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsBackColor);
			xrTableCell8.ForeColor = System.Drawing.ColorTranslator.FromHtml(_logic.Parameters.ParametersDto.VacationsTextColor);
		}

		/// <summary>
		/// Fills everything that does not vary per employee and then binds the employee list;
		/// exceptions before the try block reach the caller, while those inside it are only logged.
		/// </summary>
		public void AddData(global::track.application.ReportViewModel.ScheduleByMonthReportViewModel result, bool brandConfig)
		{
			// The logo is loaded when brandConfig is true, even if the stored bytes are null or
			// empty, or otherwise only when bytes are present.
			if (brandConfig || (_logic.Parameters.ParametersDto.CompanyLogoBytes != null && _logic.Parameters.ParametersDto.CompanyLogoBytes.Length > 0))
				xrPictureBox1.Image = DrawingBridge.ToGacImageFromBytes(_logic.Parameters.ParametersDto.CompanyLogoBytes);

			// Turns the placeholder markup into HTML, for example "A %b%B%b2%\nC" becomes "A
			// <b>B</b><br>C"; "%b2%" does not contain "%b%", so the replacement order does not
			// mangle closing tags.
			xrRichTextCustomText.Html = _logic.Parameters.ParametersDto.CustomReportHeaderText
				.Replace("\n", "<br>")
				.Replace("%br%", "<br>")
				.Replace("%b%", "<b>")
				.Replace("%b2%", "</b>")
				.Replace("%i%", "<i>")
				.Replace("%i2%", "</i>")
				.Replace("%u%", "<u>")
				.Replace("%u2%", "</u>");

			// A new DXFont is built to force size 10 while keeping the designed font name and
			// style.
			xrRichTextCustomText.Font = new DXFont(xrRichTextCustomText.Font.Name, 10, xrRichTextCustomText.Font.Style);

			// Anything that fails from here on is logged and swallowed, so a failure before the
			// DataSource assignment leaves the report with no employee rows.
			try
			{
				xrLabelUsername.Text = _logic.EmployeeDetails.User.Username;
				xrLabelYear.Text = result.Year.ToString();
				xrLabelMonth.Text = Utils.GetMonthText(result.Month);

				// At most 9 schedules are shown, each taking two cells; for example the third
				// schedule (ix 2) lands at i 4, so it uses cells 4 and 5, and the hours text goes
				// to cell 5 of the hours row.
				int i = 0;
				for (int ix = 0; ix < result.Schedules.Count && ix < 9; ix++)
				{
					// If the row has fewer cells than needed, later schedules are skipped instead
					// of indexing past the end.
					if (i < xrTableRowLegend.Cells.Count)
					{
						global::track.application.ReportViewModel.SchedulesReportScheduleViewModel schedule = result.Schedules[ix];
						xrTableRowLegend.Cells[i].Text = schedule.Abbreviation;
						xrTableRowLegend.Cells[i].BackColor = System.Drawing.ColorTranslator.FromHtml(schedule.BackgroundColor);
						xrTableRowLegend.Cells[i].ForeColor = System.Drawing.ColorTranslator.FromHtml(schedule.ForegroundColor);

						xrTableRowLegend.Cells[i + 1].Text = schedule.Name;
						xrTableRowHoursLegend.Cells[i + 1].Text = schedule.EntryExitDescription;

						i += 2;
					}
				}

				i = 0;
				// At most 18 reasons are shown; if the first row holds 18 cells, reasons 1 to 9
				// fill it. The tenth reason (ix 9) arrives with i equal to 18 and goes to cells 0
				// and 1 of the second row.
				for (int ix = 0; ix < result.Reasons.Count && ix < 18; ix++)
				{
					global::track.application.ReportViewModel.SchedulesReportReasonViewModel reason = result.Reasons[ix];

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

				// Blanks the days the month does not have: February 2023 has 28 days, so days 29
				// to 31 are cleared, while for a 31-day month the loop does not run. A month
				// outside 1 to 12 makes DaysInMonth throw, which the catch below logs.
				for (int day = System.DateTime.DaysInMonth(result.Year, result.Month) + 1; day <= 31; day++)
				{
					DisableDayCell(day);
				}

				// Assigned last, so the legends and blanked columns are in place before the
				// per-row handler starts running.
				DataSource = result.Employees;
			}
			catch (Exception ex)
			{
				// The error is logged with an empty message and the exception attached.
				global::track.infrastructure.logging.AppLog.Log.Error("", ex);
			}
		}

		/// <summary>
		/// Clears the header and value cells of one day and paints them with DefaultBlankColor,
		/// which is already a Color and so needs no HTML parsing. A name with no matching control
		/// gives null and is skipped, but a control of another type under that name would make the
		/// cast throw.
		/// </summary>
		private void DisableDayCell(int day)
		{
			var cell = (XRTableCell)FindControl($"xrTableCellDay{day}", true);
			var cellValue = (XRTableCell)FindControl($"xrTableCellDayValue{day}", true);

			if (cell != null)
			{
				cell.Text = string.Empty;
				cell.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
			}

			if (cellValue != null)
			{
				cellValue.Text = string.Empty;
				cellValue.BackColor = _logic.Parameters.ParametersDto.DefaultBlankColor;
			}
		}

		/// <summary>
		/// Runs as the report moves to each data row; rows that are not employee view models are
		/// ignored.
		/// </summary>
		private void EmployeesMonthlySchedulesWithDayOffVacationsXtraReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
		{
			global::track.application.ReportViewModel.ScheduleByMonthReportEmployeeViewModel employee = GetCurrentRow() as global::track.application.ReportViewModel.ScheduleByMonthReportEmployeeViewModel;

			if (employee == null)
				return;

			// Days[i] is written to cell i + 1 because the cell names start at 1; at most 31 cells
			// are written even if the list is longer.
			for (int i = 0; i < employee.Days.Count && i < 31; i++)
			{
				global::track.application.ReportViewModel.ScheduleByMonthReportDaysViewModel day = employee.Days[i];

				// The pattern match skips names with no matching cell or a control of another
				// type, so no exception is raised there.
				if (FindControl($"xrTableCellDayValue{i + 1}", true) is XRTableCell xrTableCellDay)
				{
					xrTableCellDay.Text = day.Value;
					xrTableCellDay.BackColor = System.Drawing.ColorTranslator.FromHtml(day.BackgroundColor);
					xrTableCellDay.ForeColor = System.Drawing.ColorTranslator.FromHtml(day.ForegroundColor);
				}
			}
		}

		/// <summary>
		/// Every time this cell prints on a page, it is reset to white background and black text.
		/// </summary>
		private void xrTableCell20_PrintOnPage(object sender, PrintOnPageEventArgs e)
		{
			xrTableCell20.BackColor = Color.White;
			xrTableCell20.ForeColor = Color.Black;
		}

		/// <summary>
		/// Same reset as for xrTableCell20, applied to xrTableCell21 every time it prints on a
		/// page.
		/// </summary>
		private void xrTableCell21_PrintOnPage(object sender, PrintOnPageEventArgs e)
		{
			xrTableCell21.BackColor = Color.White;
			xrTableCell21.ForeColor = Color.Black;
		}

		/// <summary>
		/// Disposes the container of designer components when disposing from code, then lets the
		/// base report release its own resources.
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
