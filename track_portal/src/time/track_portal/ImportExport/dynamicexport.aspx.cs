/*
 * Lets a user pick an export model group, entity types, employees and a period, shows the
 * resulting export rows in a grid, and writes them to a downloadable text or Excel file. Page_Load
 * checks access and, on the first request, fills the group combo, the type list and the option
 * check boxes; choosing another group reloads the types and options and clears the grid. The query
 * button checks the input and asks DynamicExportEngine for rows per selected type, keeping them in
 * session through the Employees property so later postbacks and the create button work on the same
 * rows. The create button finds a model for each row, may add extra records with code F40, and has
 * the engine write the file into a new folder under the downloads path.
 */
using DevExpress.Web;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System;
using System.IO;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.ReportViewModel;
using track.domain.Entities;

namespace time.track_portal.ImportExport
{
    public class DynamicExport : BasePageExtended
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected DevExpress.Web.ASPxImage PageHeaderImage;
        protected DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected DevExpress.Web.ASPxButton ButtonImport;
        protected DevExpress.Web.ASPxLabel ASPxLabelModel;
        protected DevExpress.Web.ASPxComboBox ASPxComboBoxModel;
        protected DevExpress.Web.ASPxLabel ASPxLabelTypes;
        protected DevExpress.Web.ASPxDropDownEdit ASPxDropDownEditTypes;
        protected DevExpress.Web.ASPxLabel ASPxLabelEmployees;
        /// <summary>
        /// Its selected nodes are used twice: the query button requires at least one, and GetData
        /// reads the employee ids from them.
        /// </summary>
        protected SelectionTree SelectionTree;
        protected DevExpress.Web.ASPxLabel ASPxLabelStartDate;
        protected DevExpress.Web.ASPxDateEdit ASPxDateEditStartDate;
        protected DevExpress.Web.ASPxLabel ASPxLabelEndDate;
        protected DevExpress.Web.ASPxDateEdit ASPxDateEditEndDate;
        protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxExportVacationsInHours;
        protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxExportAbsencesWithEndDate;
        protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxRoundAbsences;
        protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxExcelPeriodHeader;
        protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxGroupExtraHours;
        protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxDiscountMealVacations;
        protected DevExpress.Web.ASPxCheckBox ASPxCheckBoxCreateF40;
        protected DevExpress.Web.ASPxGridView ASPxGridView1;
        protected DevExpress.Web.ASPxButton ButtonCreate;

        /// <summary>
        /// Rows shown in the grid and later written by ButtonCreate_Click, kept in session under a
        /// fixed key, so every request of the same session sees the same list until it is replaced.
        /// </summary>
        public List<DynamicExportReportViewModel> Employees
        {
            get => GetSessionValue<List<DynamicExportReportViewModel>>("DynamicExportEmployees");
            set => SetSessionValue("DynamicExportEmployees", value);
        }

        /// <summary>
        /// Access is granted when the logic reports a cloud setup or the licence has the
        /// exportation module; a null TimeTrackLogic or licence counts as no access.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            var hasAccess = (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false);

            if (!ValidateUserAccess(permission: hasAccess))
                return;

            // Runs on every request, so labels are set again on postbacks and callbacks too.
            loadLanguageResources();

            // Only the first request builds the page state; later postbacks and callbacks only
            // give the grid its data source again, since DataSource is not kept between requests.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Exportation", "");
                InitData();
            }
            else
                BindGridView();
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(
                global::track.resources.Resources.Localization.Resx.ImportExport,
                global::track.resources.Resources.Localization.Resx.Exportation);
            SetActiveMenuItems("ParentImportExport", "Exportation");
            // Grid resources are configured before any label text is set, for both first loads and
            // postbacks.
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = global::track.resources.Resources.Localization.Resx.Exportation;
            ASPxLabelEmployees.Text = global::track.resources.Resources.Localization.Resx.Employees + ":";
            ASPxLabelStartDate.Text = global::track.resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = global::track.resources.Resources.Localization.Resx.EndDate + ":";
            ASPxLabelModel.Text = global::track.resources.Resources.Localization.Resx.ExportType + ":";
            ASPxLabelTypes.Text = global::track.resources.Resources.Localization.Resx.ExportType + ":";
            ASPxCheckBoxExportVacationsInHours.Text = "Exportar férias em horas";

            ButtonImport.Text = global::track.resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = global::track.resources.Resources.Localization.Resx.CreateFile;
            ASPxCheckBoxRoundAbsences.Text = "Arredondar ausências (0.5)";
        }

        private void BindGridView()
        {
            // Reads the session list on each call, so the grid always shows whatever GetData or
            // the group change stored last.
            ASPxGridView1.DataSource = Employees;
            ASPxGridView1.DataBind();
        }

        private void InitData()
        {
            // Starts with an empty result list, so a stale list from an earlier visit in the same
            // session is not shown.
            Employees = new List<DynamicExportReportViewModel>(); ;
            // The date boxes are prefilled with the filters saved by the last query in
            // ButtonImport_Click.
            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            // LoadModels must run first because LoadTypes and UpdateDynamicOptionsVisibility both
            // read the group chosen in the combo.
            LoadModels();
            LoadTypes();
            UpdateDynamicOptionsVisibility();
        }

        private void LoadModels()
        {
            var exportModels = TimeTrackLogic.Logic.Database.GetActiveExportModelGroupDto();

            ASPxComboBoxModel.DataSource = exportModels;
            ASPxComboBoxModel.DataBind();

            // A group named in the query string wins over any other choice.
            if (TryGetRequestedExportModelGroup(exportModels, out var requestedIdExportModelGroup))
            {
                ASPxComboBoxModel.Value = requestedIdExportModelGroup;
                return;
            }

            // With no requested group and no current value, the first active group is chosen; with
            // no groups the combo stays empty and GetSelectedGroupId later returns Guid.Empty.
            if (ASPxComboBoxModel.Value == null && exportModels != null && exportModels.Count > 0)
                ASPxComboBoxModel.Value = exportModels.First().Id;
        }

        /// <summary>
        /// Looks up a group first by id and then by name from the query string; each lookup takes
        /// the first key that is present among three accepted names.
        /// </summary>
        private bool TryGetRequestedExportModelGroup(List<ExportModelGroupDto> groups, out Guid idExportModelGroup)
        {
            idExportModelGroup = Guid.Empty;

            if (groups == null || groups.Count == 0)
                return false;

            // The ?? chain picks the first key that is present even if it is blank; a blank or
            // non-Guid value skips the id lookup and falls through to the name lookup.
            string rawId = Request.QueryString["idExportModelGroup"] ?? Request.QueryString["idGroup"] ?? Request.QueryString["exportModelGroupId"];
            if (!string.IsNullOrWhiteSpace(rawId) && Guid.TryParse(rawId, out var requestedId))
            {
                // An id that parses but matches no active group is not an error; the name lookup
                // still gets its turn.
                var matchById = groups.FirstOrDefault(x => x.Id == requestedId);
                if (matchById != null)
                {
                    idExportModelGroup = matchById.Id;
                    return true;
                }
            }

            var rawName = Request.QueryString["exportModelGroupName"] ?? Request.QueryString["groupName"] ?? Request.QueryString["modelName"];
            if (!string.IsNullOrWhiteSpace(rawName))
            {
                var requestedName = rawName.Trim();
                // Both sides are trimmed and compared case-insensitively, so groupName=" sales "
                // matches a group stored as "Sales"; a null group name is compared as empty.
                var matchByName = groups.FirstOrDefault(x => string.Equals((x.Name ?? string.Empty).Trim(), requestedName, StringComparison.OrdinalIgnoreCase));
                if (matchByName != null)
                {
                    idExportModelGroup = matchByName.Id;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The list box lives inside the drop-down's template, so it is found by id; if it is
        /// missing the method does nothing.
        /// </summary>
        private void LoadTypes()
        {
            var listBoxTypes = ASPxDropDownEditTypes.FindControl("listBoxTypes") as ASPxListBox;
            if (listBoxTypes == null)
                return;

            listBoxTypes.DataSource = GetTypeItems();
            listBoxTypes.DataBind();

            // Every type is selected by default, so a query with no changes exports all types of
            // the group.
            foreach (ListEditItem item in listBoxTypes.Items)
            {
                item.Selected = true;
            }

            SyncDropDownTextFromListBox(ASPxDropDownEditTypes, "listBoxTypes");
        }

        /// <summary>
        /// Returns one item per distinct entity type of the group's active models. For example,
        /// models with types "Absences", "absences " and "vacations" give two items, "Absences" and
        /// "vacations", because Distinct keeps the first spelling it meets.
        /// </summary>
        private List<SimpleItem> GetTypeItems()
        {
            var selectedGroup = GetSelectedGroupId();
            // No group selected gives an empty list and hence an empty type list box.
            if (selectedGroup == Guid.Empty)
                return new List<SimpleItem>();

            var exportModels = TimeTrackLogic.Logic.Database.GetExportModelDtoByGroup(selectedGroup, onlyActive: true);

            // Blank types are dropped and the rest trimmed before Distinct, so padding alone never
            // creates a second entry.
            return exportModels
                .Where(x => !string.IsNullOrWhiteSpace(x.EntityType))
                .Select(x => x.EntityType.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(x => x)
                .ToList()
                .Select(x => new SimpleItem
                {
                    Id = x,
                    Name = GetEntityTypeText(x)
                })
                .ToList();
        }

        /// <summary>
        /// The grid rows came from the previous group's models, so they are discarded rather than
        /// kept under the new group.
        /// </summary>
        protected void ASPxComboBoxModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadTypes();
            UpdateDynamicOptionsVisibility();
            Employees = new List<DynamicExportReportViewModel>();
            BindGridView();
        }

        /// <summary>
        /// Shows each optional check box only when the selected group has models that use it, and
        /// unchecks any box it hides so a hidden box cannot still change the export.
        /// </summary>
        private void UpdateDynamicOptionsVisibility()
        {
            var selectedGroup = GetSelectedGroupId();
            var group = selectedGroup == Guid.Empty
                ? null
                : TimeTrackLogic.Logic.Database.GetExportModelGroupDto(selectedGroup);
            var groupName = group?.Name ?? string.Empty;

            // The F40 box depends only on the group's name, through GroupNameSupportsF40.
            ASPxCheckBoxCreateF40.Visible = GroupNameSupportsF40(groupName);
            if (!ASPxCheckBoxCreateF40.Visible)
                ASPxCheckBoxCreateF40.Checked = false;

            bool hasExcelModels = false;
            bool hasExtraHoursModels = false;
            if (selectedGroup != Guid.Empty)
            {
                var models = TimeTrackLogic.Logic.Database.GetExportModelDtoByGroup(selectedGroup, onlyActive: true);
                // Only output formats "xlsx" or "xls", compared case-insensitively, make the Excel
                // period header box visible.
                hasExcelModels = models != null && models.Any(m =>
                    string.Equals(m.OutputFormat, "xlsx", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(m.OutputFormat, "xls", StringComparison.OrdinalIgnoreCase));
                hasExtraHoursModels = models != null && models.Any(m =>
                    string.Equals((m.EntityType ?? string.Empty).Trim(), "extra_hours", StringComparison.OrdinalIgnoreCase));
            }
            ASPxCheckBoxExcelPeriodHeader.Visible = hasExcelModels;
            if (!ASPxCheckBoxExcelPeriodHeader.Visible)
                ASPxCheckBoxExcelPeriodHeader.Checked = false;

            ASPxCheckBoxGroupExtraHours.Visible = hasExtraHoursModels;
            if (!ASPxCheckBoxGroupExtraHours.Visible)
                ASPxCheckBoxGroupExtraHours.Checked = false;

            bool hasDiscountMealMapping = false;
            // The meal discount box needs a vacations model in txt format whose active fields
            // include the key vacation_meal_allowance.
            var vacationModel = TimeTrackLogic.Logic.Database.GetExportModelDto(selectedGroup, "vacations", "txt");
            if (vacationModel != null)
            {
                var fields = TimeTrackLogic.Logic.Database.GetExportModelFieldWithCatalogDtoByModel(vacationModel.Id, onlyActive: true);
                hasDiscountMealMapping = fields != null && fields.Any(x => string.Equals(x.FieldKey, "vacation_meal_allowance", StringComparison.OrdinalIgnoreCase));
            }

            ASPxCheckBoxDiscountMealVacations.Visible = hasDiscountMealMapping;
            if (!ASPxCheckBoxDiscountMealVacations.Visible)
                ASPxCheckBoxDiscountMealVacations.Checked = false;
        }

        /// <summary>
        /// Runs the query. The checks run in this order: date range, at least one selected node, at
        /// least one selected type; the first one that fails shows its alert and stops.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            if (ASPxDateEditEndDate.Date < ASPxDateEditStartDate.Date)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            var selectedTypes = GetSelectedEntityTypes();
            if (selectedTypes.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
                return;
            }

            // Saving the filters here is what lets InitData prefill the same dates on a later
            // visit.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            // The start is cut to midnight by .Date, while the end date goes through
            // SharedUtils.GetEndDay before being passed to the engine.
            var start = ASPxDateEditStartDate.Date.Date;
            var end = SharedUtils.GetEndDay(ASPxDateEditEndDate.Date);

            GetData(selectedTypes, start, end);
        }

        /// <summary>
        /// Replaces the grid rows with the rows of every selected type for the chosen employees and
        /// period.
        /// </summary>
        private void GetData(List<string> selectedTypes, DateTime startDate, DateTime endDate)
        {
            Employees = new List<DynamicExportReportViewModel>();
            var selectedNodes = SelectionTree.GetSelectedNodesReport();
            // The same employee can appear under several nodes, so ids are made distinct before
            // use.
            var idsEmployees = selectedNodes.Select(x => x.IdEmployees).Distinct().ToList();

            if (idsEmployees.Count == 0)
            {
                BindGridView();
                return;
            }

            var idsEmployeesSet = new HashSet<Guid>(idsEmployees);
            // If EmployeeList holds several entries with the same id, only the first is kept, so
            // ToDictionary does not throw on a duplicate key.
            var employees = EmployeeDetails.EmployeeList
                .Where(x => idsEmployeesSet.Contains(x.IdEmployees))
                .GroupBy(x => x.IdEmployees)
                .ToDictionary(g => g.Key, g => g.First());

            // Rows are appended type by type in the order GetSelectedEntityTypes returns them.
            foreach (var type in selectedTypes)
            {
                Employees.AddRange(BuildRowsByEntityType(idsEmployees, employees, type, startDate, endDate));
            }

            // Merging runs after all types are added, and the empty check below runs on the merged
            // list.
            MergeEmployee(Employees);

            if (Employees.Count == 0)
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");

            BindGridView();
        }

        /// <summary>
        /// Writes the rows held in session, not the grid, so it needs a query to have run first in
        /// the same session.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (Employees == null || Employees.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            var idExportModelGroup = GetSelectedGroupId();
            if (idExportModelGroup == Guid.Empty)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error");
                return;
            }

            var group = TimeTrackLogic.Logic.Database.GetExportModelGroupDto(idExportModelGroup);
            // The group name only feeds the default file name pattern below; a missing group falls
            // back to "Export".
            var groupName = group?.Name ?? "Export";

            var models = TimeTrackLogic.Logic.Database.GetExportModelDtoByGroup(idExportModelGroup, onlyActive: true);
            // The output format and file name pattern come from the group's first active model;
            // with no model the format is "txt".
            var firstModel = models?.FirstOrDefault();
            var outputFormat = firstModel?.OutputFormat ?? "txt";
            // The doubled braces yield a literal {yyyy_MM_dd_HH_mm} token, which the Regex below
            // then fills like any other token.
            var fileNamePattern = firstModel?.FileNamePattern ?? $"{groupName}_{{yyyy_MM_dd_HH_mm}}.txt";
            var now = DateTime.Now;
            // Each {…} token is replaced by the current time in that custom format with the
            // invariant culture; for example "{HH_mm}" at 09:30 becomes "09_30". One DateTime.Now
            // is used for all tokens so they agree.
            var resolvedFileName = System.Text.RegularExpressions.Regex.Replace(
                fileNamePattern,
                @"\{([^}]+)\}",
                m =>
                {
                    var formatArg = m.Groups[1].Value;
                    try
                    {
                        return now.ToString(formatArg, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch (FormatException)
                    {
                        // A token that is not a valid format string is left in the name as
                        // written, braces included.
                        return m.Value;
                    }
                });
            // Each export is written to a folder of its own, so exports made at the same minute
            // do not overwrite each other and the link cannot be guessed from the file name.
            var exportFolder = Guid.NewGuid().ToString("N");
            var filePath = Path.Combine(TimeTrackLogic.DownloadsPath, exportFolder, resolvedFileName);
            // Creates the new export folder before the engine writes into it.
            time.track.logic.Utils.EnsureDirectoryExists(filePath);

            try
            {
                var exportEngine = new time.track.logic.DynamicExportEngine(TimeTrackLogic.Logic);
                var exportRecords = new List<(Guid IdExportModel, IDictionary<string, string> Values)>();

                // Each row is matched to its group's model of the same entity type and the chosen
                // format; rows with no such model are skipped and do not appear in the file.
                foreach (var row in Employees)
                {
                    var model = TimeTrackLogic.Logic.Database.GetExportModelDto(idExportModelGroup, row.EntityType, outputFormat);
                    if (model == null)
                        continue;

                    exportRecords.Add((model.Id, time.track.logic.DynamicExportEngine.BuildValuesForExport(row)));
                    // The F40 record, when added, goes straight after the row it was made from, so
                    // the two stay next to each other in the output.
                    if (ASPxCheckBoxCreateF40.Visible && ASPxCheckBoxCreateF40.Checked)
                        AddF40IfNeeded(exportRecords, model.Id, row);
                }

                if (string.Equals(outputFormat, "xlsx", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(outputFormat, "xls", StringComparison.OrdinalIgnoreCase))
                {
                    // The Excel period is read from the date boxes at click time, and the header
                    // flag is passed only when the box is both visible and checked.
                    exportEngine.GenerateExcelFromModels(
                        exportRecords,
                        filePath,
                        ASPxDateEditStartDate.Date.Date,
                        ASPxDateEditEndDate.Date.Date,
                        ASPxCheckBoxExcelPeriodHeader.Visible && ASPxCheckBoxExcelPeriodHeader.Checked);
                }
                else
                    exportEngine.GenerateTxtFromModels(exportRecords, filePath);

                var file = new FileInfo(filePath);
                // The browser is asked to open the file only if it was actually written.
                if (file.Exists)
                {
                    // The URL is built from the same random folder and the written file's name, so
                    // it points to this export only.
                    var url = TimeTrackLogic.DownloadsUrl + exportFolder + "/" + file.Name;
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", $"window.open('{url}','_blank');", true);
                }

                ShowAlertBox(global::track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success");
            }
            catch (Exception ex)
            {
                global::track.infrastructure.logging.AppLog.Log.Error($"DynamicExport.ButtonCreate_Click", ex);
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error");
            }
        }

        /// <summary>
        /// Appends one extra record with code F40 after an absence or vacation row, but only when
        /// the selected group's name passes GroupNameSupportsF40.
        /// </summary>
        private void AddF40IfNeeded(List<(Guid IdExportModel, IDictionary<string, string> Values)> lines, Guid idExportModel,
            global::track.application.ReportViewModel.DynamicExportReportViewModel row)
        {
            if (lines == null || row == null)
                return;

            // The group is read again from the database on every call, that is once per exported
            // row.
            var selectedGroup = GetSelectedGroupId();
            var group = selectedGroup == Guid.Empty ? null : TimeTrackLogic.Logic.Database.GetExportModelGroupDto(selectedGroup);
            var groupName = group?.Name ?? string.Empty;
            if (!GroupNameSupportsF40(groupName))
                return;

            // An absence gets the extra record only when its trimmed code is one of five listed
            // codes (case-insensitive), it is not exported in days, and its quantity exceeds three
            // hours. For example, code " f01 " with 4 hours qualifies, while exactly 3 hours or a
            // null quantity (taken as 0) does not.
            if (string.Equals(row.EntityType, "absences", StringComparison.OrdinalIgnoreCase))
            {
                var specialCodes = new[] { "F01", "F81", "F10", "F09", "F62" };
                if (!specialCodes.Contains((row.Code ?? string.Empty).Trim(), StringComparer.OrdinalIgnoreCase))
                    return;
                if (row.ExportedInDays)
                    return;
                if ((row.Quantity?.TotalHours ?? 0d) <= 3)
                    return;

                // The extra record starts from the same values as the row, then overrides code,
                // quantity and hours_flag; hours_flag is "1" here and "0" for vacations.
                var valuesWithF40 = time.track.logic.DynamicExportEngine.BuildValuesForExport(row);
                valuesWithF40["code"] = "F40";
                valuesWithF40["quantity"] = "1.00";
                valuesWithF40["hours_flag"] = "1";
                lines.Add((idExportModel, valuesWithF40));
                return;
            }

            // Every vacation row gets the extra record, with no code or quantity test.
            if (string.Equals(row.EntityType, "vacations", StringComparison.OrdinalIgnoreCase))
            {
                var valuesWithF40 = time.track.logic.DynamicExportEngine.BuildValuesForExport(row);
                valuesWithF40["code"] = "F40";
                valuesWithF40["quantity"] = "1.00";
                valuesWithF40["hours_flag"] = "0";
                lines.Add((idExportModel, valuesWithF40));
            }
        }
        /// <summary>
        /// Chooses the engine builder for one entity type and passes it the options that apply to
        /// that type; unknown or blank types yield an empty list.
        /// </summary>
        private List<DynamicExportReportViewModel> BuildRowsByEntityType(List<Guid> idsEmployees, Dictionary<Guid, EmployeeAggregateDto> employeesById,
            string entityType, DateTime startDate, DateTime endDate)
        {
            if (string.IsNullOrWhiteSpace(entityType))
                return new List<DynamicExportReportViewModel>();

            var exportEngine = new time.track.logic.DynamicExportEngine(TimeTrackLogic.Logic);
            // Guid.Empty means no group here and is turned into null before it is passed to the
            // absence builder and tested in the movements case.
            var idExportModelGroup = (Guid?)GetSelectedGroupId();
            if (idExportModelGroup == Guid.Empty)
                idExportModelGroup = null;

            // The type is trimmed and lowercased, so "Absences" and " absences" reach the same
            // case.
            switch (entityType.Trim().ToLowerInvariant())
            {
                case "absences":
                    return exportEngine.BuildAbsenceRows(idsEmployees, employeesById, startDate, endDate,
                        ASPxCheckBoxExportAbsencesWithEndDate.Checked, ASPxCheckBoxRoundAbsences.Checked, idExportModelGroup);
                case "extra_hours":
                    // The grouping option counts only when its box is visible, that is when the
                    // group has an extra_hours model.
                    return exportEngine.BuildExtraHoursRows(idsEmployees, employeesById, startDate, endDate,
                        ASPxCheckBoxGroupExtraHours.Visible && ASPxCheckBoxGroupExtraHours.Checked);
                case "vacations":
                    // The meal discount option counts only when its box is visible; the hours
                    // option is read from its box directly.
                    return exportEngine.BuildVacationRows(idsEmployees, employeesById, startDate, endDate,
                        ASPxCheckBoxDiscountMealVacations.Visible && ASPxCheckBoxDiscountMealVacations.Checked,
                        ASPxCheckBoxExportVacationsInHours.Checked);
                case "movements":
                    // Movement dates are compared only if some active movements model of the group
                    // maps the entry or exit datetime field; the loop stops at the first such
                    // model.
                    var compareMovementDates = false;
                    if (idExportModelGroup.HasValue)
                    {
                        var movementModels = TimeTrackLogic.Logic.Database
                            .GetExportModelDtoByGroup(idExportModelGroup.Value, onlyActive: true)?
                            .Where(m => string.Equals((m.EntityType ?? string.Empty).Trim(), "movements", StringComparison.OrdinalIgnoreCase))
                            .ToList();
                        if (movementModels != null && movementModels.Any())
                        {
                            foreach (var movementModel in movementModels)
                            {
                                var movementFields = TimeTrackLogic.Logic.Database.GetExportModelFieldWithCatalogDtoByModel(movementModel.Id, onlyActive: true);
                                if (movementFields != null && movementFields.Any(f =>
                                        string.Equals(f.FieldKey, "movement_entry_datetime", StringComparison.OrdinalIgnoreCase) ||
                                        string.Equals(f.FieldKey, "movement_exit_datetime", StringComparison.OrdinalIgnoreCase)))
                                {
                                    compareMovementDates = true;
                                    break;
                                }
                            }
                        }
                    }

                    // The fifth argument is always false here; only the date comparison flag
                    // varies.
                    return exportEngine.BuildMovementRows(idsEmployees, employeesById, startDate, endDate, false,
                        compareMovementDates);
                default:
                    return new List<DynamicExportReportViewModel>();
            }
        }

        /// <summary>
        /// Returns Guid.Empty when the combo has no value or its value does not parse as a Guid;
        /// callers treat that as no group selected.
        /// </summary>
        private Guid GetSelectedGroupId()
        {
            if (ASPxComboBoxModel.Value == null)
                return Guid.Empty;

            return Guid.TryParse(ASPxComboBoxModel.Value.ToString(), out var idExportModelGroup)
                ? idExportModelGroup
                : Guid.Empty;
        }

        /// <summary>
        /// Returns the checked types trimmed and de-duplicated case-insensitively, with blank
        /// values removed; an empty result makes the query button stop with an info alert.
        /// </summary>
        private List<string> GetSelectedEntityTypes()
        {
            return GetDropDownSelectedValues<string>(ASPxDropDownEditTypes, "listBoxTypes")
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Maps known types, in any case and padding, to localized labels; any other type is shown
        /// as given, and null as an empty string.
        /// </summary>
        private static string GetEntityTypeText(string entityType)
        {
            switch ((entityType ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "absences":
                    return global::track.resources.Resources.Localization.Resx.Absences;
                case "vacations":
                    return global::track.resources.Resources.Localization.Resx.Vacations;
                case "extra_hours":
                    return global::track.resources.Resources.Localization.Resx.ExtraHours;
                case "night_work":
                    return global::track.resources.Resources.Localization.Resx.NightWork;
                case "movements":
                    return global::track.resources.Resources.Localization.Resx.Movements;
                default:
                    return entityType ?? string.Empty;
            }
        }

        /// <summary>
        /// True when the trimmed group name contains either of two fixed words, matched
        /// case-insensitively anywhere in the name; null or blank names give false.
        /// </summary>
        private static bool GroupNameSupportsF40(string groupName)
        {
            if (string.IsNullOrWhiteSpace(groupName))
                return false;

            var normalized = groupName.Trim();
            return normalized.IndexOf("primavera", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   normalized.IndexOf("wintouch", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Data item for the type list box, with Id as the raw entity type and Name as its label;
        /// both start as empty strings.
        /// </summary>
        private class SimpleItem
        {
            public string Id { get; set; } = string.Empty;
            public string Name { get; set; } = string.Empty;
        }
    }
}
