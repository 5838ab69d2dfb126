/*
 * Edits one scale service and its two child collections: a list of schedules and a list of rules.
 * On the first GET, Page_Load resets both session lists and, when an id is in the query string,
 * fills the form and the lists from the database. After that, every postback or callback rebinds
 * the grids from session. The grid insert, update and delete handlers and the delete buttons
 * change only these session lists. ButtonSave_Click writes the service, then diffs the database
 * rows against the session lists and applies the inserts, updates and deletes.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using DevExpress.Web.Data;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using Resources = track.resources.Resources;

public partial class ScaleServiceDetails : BasePageExtended
{
    /// <summary>
    /// Server controls declared in the page markup, which ASP.NET wires to these fields by matching
    /// ID.
    /// </summary>
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelName;
    protected ASPxTextBox ASPxTextBoxName;
    protected ASPxLabel ASPxLabelDescr;
    protected ASPxTextBox ASPxTextBoxDescr;
    protected ASPxLabel ASPxLabelMinColab;
    protected ASPxSpinEdit ASPxSpinEditMinColab;
    protected ASPxLabel ASPxLabelMaxColab;
    protected ASPxSpinEdit ASPxSpinEditMaxColab;
    protected ASPxLabel ASPxLabelNumberOfHoursPerWorkingDay;
    protected ASPxSpinEdit ASPxSpinEditNumberOfHoursPerWorkingDay;
    protected Label Label1;
    protected ASPxGridView ASPxGridViewSchedules;
    protected GridViewCommandColumnCustomButton gridEditButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected ASPxButton ButtonDeleteSchedule;
    protected Label LabelRules;
    protected ASPxGridView ASPxGridViewRules;
    protected GridViewCommandColumnCustomButton gridEditButtonRules;
    protected GridViewCommandColumnCustomButton deleteButtonRules;
    protected ASPxButton ButtonDeleteRule;
    /// <summary>
    /// The session key adds the raw idService query value to the property name, so two services
    /// open in different tabs keep separate lists. A new service has no idService, so its key is
    /// the bare name and all new-service pages share it.
    /// </summary>
    public System.ComponentModel.BindingList<ScaleServiceRuleDto> ScaleServiceRuleDtoList
    {
        get { return GetSessionValue<System.ComponentModel.BindingList<ScaleServiceRuleDto>>(nameof(ScaleServiceRuleDtoList) + Request.QueryString["idService"]); }
        set { SetSessionValue(nameof(ScaleServiceRuleDtoList) + Request.QueryString["idService"], value); }
    }

    /// <summary>
    /// Same session scheme as the rules list, keyed per idService; these are the unsaved schedule
    /// rows shown in ASPxGridViewSchedules.
    /// </summary>
    public System.ComponentModel.BindingList<ScaleServiceScheduleDto> ScaleServiceScheduleDtoList
    {
        get { return GetSessionValue<System.ComponentModel.BindingList<ScaleServiceScheduleDto>>(nameof(ScaleServiceScheduleDtoList) + Request.QueryString["idService"]); }
        set { SetSessionValue(nameof(ScaleServiceScheduleDtoList) + Request.QueryString["idService"], value); }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // When not running in the cloud, the page needs the licence's ModuleScalesServices flag.
        // In the cloud the module is always allowed. A null TimeTrackLogic or licence counts as
        // not cloud and not licensed, so access is refused.
        if (!ValidateUserAccess(null, !(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleScalesServices ?? false) : true))
            return;
        // The function right is checked on every request, so a refused user's postback ends here
        // and no handler (save, grid edit, delete) runs.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalServiceScales))
            return;

        // Labels and grid resources are set on every request, postbacks included, because they are
        // assigned in code and not only in markup.
        loadLanguageResources();
        // Only the initial GET loads data. Callbacks and postbacks rebind from session so the
        // grids reflect pending edits.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Services", "");

            bool isEnter = Request.QueryString["idService"] == null;

            // Both lists are replaced with empty ones on every fresh visit, so rows left in
            // session from an earlier unsaved visit to the same id never reappear. For a new
            // service these empty lists stay in place, and the grids are not bound on this first
            // request.
            ScaleServiceRuleDtoList = new System.ComponentModel.BindingList<ScaleServiceRuleDto>();
            ScaleServiceScheduleDtoList = new System.ComponentModel.BindingList<ScaleServiceScheduleDto>();

            if (!isEnter)
            {
                // A present but non-GUID id and an id with no matching row both show a warning
                // that leads back to ScaleServiceList.aspx.
                if (Guid.TryParse(Request.QueryString["idService"], out Guid idToDisplay))
                {
                    var scaleServiceDto = TimeTrackLogic.Logic.Database.GetScaleServiceDto(idToDisplay);
                    if (scaleServiceDto == null)
                    {
                        ShowAlertBox(Resources.Localization.Resx.Service + " " + Resources.Localization.Resx.NotFoundF, "Warning", "ScaleServiceList.aspx");
                        return;
                    }
                    else
                    {
                        BindDetails(scaleServiceDto);
                        return;
                    }
                }
                else
                {
                    ShowAlertBox(Resources.Localization.Resx.TheIdIsNotValid, "Warning", "ScaleServiceList.aspx");
                    return;
                }    
            }
        }
        else
        {
            // Rebinding on each postback gives the grids their data source before DevExpress
            // handles the grid event, so edits and deletes can find their rows.
            BindGridView();
        }
    }

    /// <summary>
    /// Binds both grids from the session lists. Each grid's lookup combo column gets its source
    /// before DataBind, so stored GUIDs show as names.
    /// </summary>
    private void BindGridView()
    {
        var columnIdScales = ASPxGridViewSchedules.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdSchedules");
        if (columnIdScales != null)
        {
            columnIdScales.PropertiesComboBox.DataSource = EmployeeDetails.ScheduleEnabledWithoutSystemList;
        }
        ASPxGridViewSchedules.DataSource = ScaleServiceScheduleDtoList;
        ASPxGridViewSchedules.DataBind();


        // The same variable is reused for the rules grid's lookup column, whose values come from
        // AuxiliarTables.ScaleRules.
        columnIdScales = ASPxGridViewRules.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdScalesRules");
        if (columnIdScales != null)
        {
            columnIdScales.PropertiesComboBox.DataSource = AuxiliarTables.ScaleRules;
        }
        ASPxGridViewRules.DataSource = ScaleServiceRuleDtoList;
        ASPxGridViewRules.DataBind();
    }

    /// <summary>
    /// Copies the database DTO into the form controls and replaces both session lists with fresh
    /// database copies. Later edits therefore change only these copies until Save.
    /// </summary>
    private void BindDetails(ScaleServiceDto scaleService)
    {
        ASPxTextBoxName.Text = scaleService.Name;
        ASPxTextBoxDescr.Text = scaleService.Description;
        ASPxSpinEditMinColab.Value = scaleService.MinEmpQuant;
        ASPxSpinEditMaxColab.Value = scaleService.MaxEmpQuant;
        ASPxSpinEditNumberOfHoursPerWorkingDay.Value = scaleService.NumberOfHoursPerWorkingDay;
        ScaleServiceScheduleDtoList = new System.ComponentModel.BindingList<ScaleServiceScheduleDto>(Database.GetScaleServiceScheduleListDtoByScaleService(scaleService.Id_ScalesServices));
        ScaleServiceRuleDtoList = new System.ComponentModel.BindingList<ScaleServiceRuleDto>(Database.GetScaleServiceRuleListDtoByScaleService(scaleService.Id_ScalesServices));

        BindGridView();
    }
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Schedules, Resources.Localization.Resx.Services);
        SetActiveMenuItems("ParentSchedules", "Services");
        PageHeaderLabel.Text = Resources.Localization.Resx.Services;

        ConfigureGridResources(ASPxGridViewSchedules);

        ConfigureGridResources(ASPxGridViewRules);
        ASPxLabelNumberOfHoursPerWorkingDay.Text = Resources.Localization.Resx.NumberOfHoursPerWorkingDay;

        LabelRules.Text = Resources.Localization.Resx.Rules;
        Label1.Text = Resources.Localization.Resx.Schedules;

        ASPxLabelName.Text = Resources.Localization.Resx.Name + ":";
        ASPxLabelDescr.Text = Resources.Localization.Resx.Description + ":";
        ASPxLabelMinColab.Text = Resources.Localization.Resx.MinNoOfEmployees + ":";
        ASPxLabelMaxColab.Text = Resources.Localization.Resx.MaxNoCollaborators + ":";
        ButtonBack.Text = Resources.Localization.Resx.Back;
        ButtonSave.Text = Resources.Localization.Resx.Save;

        ButtonDeleteRule.Text = Resources.Localization.Resx.Delete;
        ButtonDeleteSchedule.Text = Resources.Localization.Resx.Delete;


    }

    /// <summary>
    /// Removes the checked schedule rows from the session list only; the database changes when Save
    /// runs the diff.
    /// </summary>
    protected void ButtonDeleteSchedule_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedKeys = ASPxGridViewSchedules.GetSelectedFieldValues("IdScalesServicesSchedules");

            // With nothing selected, the user is warned and the list stays as it is.
            if (selectedKeys.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            foreach (var key in selectedKeys)
            {
                // Guid.Parse throws on a non-GUID key. The catch then logs the error, and any rows
                // removed before that key stay removed from the session list.
                var idToDelete = Guid.Parse(key.ToString());
                // Encontrar o item na BindingList
                var itemToRemove = ScaleServiceScheduleDtoList.FirstOrDefault(x => x.IdScalesServicesSchedules == idToDelete);
                // A key with no matching row, for example one already removed, is skipped.
                if (itemToRemove != null)
                {
                    ScaleServiceScheduleDtoList.Remove(itemToRemove);
                }
            }
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

    /// <summary>
    /// Leaves without saving. The session lists are left as they are but get reset on the next
    /// fresh load.
    /// </summary>
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("~/ServiceScales/ScaleServiceList.aspx");
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        // Only an exactly empty name is rejected; a name of spaces passes.
        if (string.Compare(ASPxTextBoxName.Text, string.Empty) == 0)
        {
            ShowAlertBox(Resources.Localization.Resx.IntroduceName, "Warning", "");
            return;
        }

        bool isEnter = Request.QueryString["idService"] == null;
        // For a new service idService is null and the id is not used, because the branch below
        // builds a new DTO instead.
        Guid idService = SharedUtils.GetGuid(Request.QueryString["idService"]);

        var scaleService = isEnter ? new ScaleServiceDto() : TimeTrackLogic.Logic.Database.GetScaleServiceDto(idService);

        scaleService.Name = ASPxTextBoxName.Text;
        scaleService.Description = ASPxTextBoxDescr.Text;
        // Spin edit values go through SharedUtils.GetInt, so the stored counts and hours are whole
        // numbers.
        scaleService.MinEmpQuant = SharedUtils.GetInt(ASPxSpinEditMinColab.Value);
        scaleService.MaxEmpQuant = SharedUtils.GetInt(ASPxSpinEditMaxColab.Value);
        scaleService.NumberOfHoursPerWorkingDay = SharedUtils.GetInt(ASPxSpinEditNumberOfHoursPerWorkingDay.Value);

        bool success = isEnter
            ? TimeTrackLogic.Logic.Database.AddScaleServiceDto(scaleService)
            : TimeTrackLogic.Logic.Database.UpdateScaleServiceDto(scaleService);

        // Child rows are written only after the service itself saved. On failure the screen lists
        // stay in session and nothing else is written.
        if (success)
        {
            if (isEnter)
            {
                // A new service is also appended to the cached lookup lists, so other pages that
                // use AuxiliarTables.ScalesServices or EmployeeDetails.ScaleServiceList see it
                // without a reload.
                AuxiliarTables.ScalesServices.Add(scaleService);
                this.EmployeeDetails.ScaleServiceList.Add(scaleService);
            }

            // Recupera listas DTO antigas da BD
            var oldSchedules = isEnter ? new System.Collections.Generic.List<ScaleServiceScheduleDto>() : Database.GetScaleServiceScheduleListDtoByScaleService(scaleService.Id_ScalesServices);
            // For a new service the old lists are empty, so every row on screen is handed to the
            // diff with nothing in the database to compare against.
            var oldRules = isEnter ? new System.Collections.Generic.List<ScaleServiceRuleDto>() : Database.GetScaleServiceRuleListDtoByScaleService(scaleService.Id_ScalesServices);

            // Novas listas (do ecrã DTO)
            var newSchedules = ScaleServiceScheduleDtoList.ToList();
            var newRules = ScaleServiceRuleDtoList.ToList();

            // Diferenciais
            var scheduleDiff = ScaleServiceDiffUtils.DiffSchedules(oldSchedules, newSchedules);
            // The diff helpers return three sets for each collection: rows to insert, rows to
            // update and rows to delete.
            var rulesDiff = ScaleServiceDiffUtils.DiffRules(oldRules, newRules);


            // Inserir DTOs
            foreach (var dto in scheduleDiff.ToInsert)
            {
                // Each inserted or updated row is stamped with the parent id read from
                // scaleService after the add or update call, which links rows created before the
                // service existed.
                dto.Id_ScalesServices = scaleService.Id_ScalesServices;
                Database.AddScaleServiceScheduleDto(dto);
            }

            // Atualizar DTOs
            foreach (var dto in scheduleDiff.ToUpdate)
            {
                dto.Id_ScalesServices = scaleService.Id_ScalesServices;
                Database.UpdateScaleServiceScheduleDto(dto);
            }

            // Apagar DTOs
            foreach (var dto in scheduleDiff.ToDelete)
            {
                // Deletes need only the row key, so no parent id is stamped here.
                Database.DeleteScaleServiceScheduleDto(dto.IdScalesServicesSchedules);
            }

            // Rules follow the same insert, update, delete order as schedules, each stamped with
            // the service id through IdScalesServices.
            foreach (var dto in rulesDiff.ToInsert)
            {
                dto.IdScalesServices = scaleService.Id_ScalesServices;
                Database.AddScaleServiceRuleDto(dto);
            }

            foreach (var dto in rulesDiff.ToUpdate)
            {
                dto.IdScalesServices = scaleService.Id_ScalesServices;
                Database.UpdateScaleServiceRuleDto(dto);
            }

            foreach (var dto in rulesDiff.ToDelete)
            {
                Database.DeleteScaleServiceRuleDto(dto.IdScalesServicesRules);
            }


            // Both branches show the same success text and redirect to the list page.
            if (isEnter)
            {
                ShowAlertBox(Resources.Localization.Resx.AddedSuccessfullyF, "Success", "ScaleServiceList.aspx");
            }
            else
            {
                ShowAlertBox(Resources.Localization.Resx.AddedSuccessfullyF, "Success", "ScaleServiceList.aspx");
            }
        }
        else
        {
            if (isEnter)
            {
                ShowAlertBox(Resources.Localization.Resx.ErrorAddingScale, "Error");
            }
            else
            {
                ShowAlertBox(Resources.Localization.Resx.ErrorUpdatingService, "Error");
            }
        }
    }

    /// <summary>
    /// Mirrors ButtonDeleteSchedule_Click for rules: removes checked rows from the session list
    /// only, warns on an empty selection, and logs any failure to parse a key.
    /// </summary>
    protected void ButtonDeleteRule_Click(object sender, EventArgs e)
    {
        try
        {
            var selectedKeys = ASPxGridViewRules.GetSelectedFieldValues("IdScalesServicesRules");

            if (selectedKeys.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            foreach (var key in selectedKeys)
            {
                var idToDelete = Guid.Parse(key.ToString());

                // Encontrar o item na BindingList
                var itemToRemove = ScaleServiceRuleDtoList.FirstOrDefault(x => x.IdScalesServicesRules == idToDelete);
                if (itemToRemove != null)
                {
                    ScaleServiceRuleDtoList.Remove(itemToRemove);
                }
            }
            BindGridView();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

    /// <summary>
    /// Builds the new rule from the edit form's values. A missing Restriction1 or Restriction2
    /// becomes "0", and the two colours are unboxed straight from NewValues.
    /// </summary>
    protected void ASPxGridViewRules_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var newItem = new ScaleServiceRuleDto
        {
            IdScalesRules = SharedUtils.GetGuid(e.NewValues["IdScalesRules"]),
            BackColorAsColor = (System.Drawing.Color)e.NewValues["BackColorAsColor"],
            TextColorAsColor = (System.Drawing.Color)e.NewValues["TextColorAsColor"],
            Restriction1 = e.NewValues["Restriction1"] != null ? e.NewValues["Restriction1"].ToString() : "0",
            Restriction2 = e.NewValues["Restriction2"] != null ? e.NewValues["Restriction2"].ToString() : "0",
        };
        ScaleServiceRuleDtoList.Add(newItem);

        // Cancelling stops the grid from inserting into its own data source, since the row already
        // went into the session list. CancelEdit closes the edit form, and the rebind shows the
        // added row.
        e.Cancel = true;
        ASPxGridViewRules.CancelEdit();

        BindGridView();
    }

    protected void ASPxGridViewRules_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Cancelled up front so the grid never deletes through its data source. Removal happens
        // only in the session list, and the grid is rebound only when a row was found.
        e.Cancel = true;

        if (Guid.TryParse(e.Keys["IdScalesServicesRules"].ToString(), out Guid id))
        {
            var itemToRemove = ScaleServiceRuleDtoList.FirstOrDefault(x => x.IdScalesServicesRules == id);
            if (itemToRemove != null)
            {
                ScaleServiceRuleDtoList.Remove(itemToRemove);
                BindGridView();
            }
        }
    }

    /// <summary>
    /// Changes the matching DTO in place. The BindingList in session holds that same object, so the
    /// change lasts to the next request without storing the list again.
    /// </summary>
    protected void ASPxGridViewRules_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        if (Guid.TryParse(e.Keys["IdScalesServicesRules"].ToString(), out Guid id))
        {
            var itemToUpdate = ScaleServiceRuleDtoList.FirstOrDefault(x => x.IdScalesServicesRules == id);
            if (itemToUpdate != null)
            {
                itemToUpdate.IdScalesRules = SharedUtils.GetGuid(e.NewValues["IdScalesRules"]);
                itemToUpdate.BackColorAsColor = (System.Drawing.Color)e.NewValues["BackColorAsColor"];
                itemToUpdate.TextColorAsColor = (System.Drawing.Color)e.NewValues["TextColorAsColor"];
                itemToUpdate.Restriction1 = e.NewValues["Restriction1"] != null ? e.NewValues["Restriction1"].ToString() : "0";
                itemToUpdate.Restriction2 = e.NewValues["Restriction2"] != null ? e.NewValues["Restriction2"].ToString() : "0";
                BindGridView();
            }
        }

        // Runs whether or not a row matched, so the edit form always closes and the grid never
        // writes through its own data source.
        e.Cancel = true;
        ASPxGridViewRules.CancelEdit();
    }

    protected void ASPxGridViewRules_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        // The rule lookup is the only required field; the helper reports the given literal message
        // on the grid row.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "IdScalesRules" }, "Campo obrigatório");
    }

    /// <summary>
    /// New rule rows start with black text on a blue background.
    /// </summary>
    protected void ASPxGridViewRules_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["Restriction"] = "0|0";
        e.NewValues["TextColorAsColor"] = System.Drawing.Color.Black;
        e.NewValues["BackColorAsColor"] = System.Drawing.Color.Blue;
    }

    /// <summary>
    /// Day flags Seg through Fer fall back to true when absent, and the two counts go through
    /// SharedUtils.GetInt. The new row is added to the session list only.
    /// </summary>
    protected void ASPxGridViewSchedules_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var newItem = new ScaleServiceScheduleDto
        {
            IdSchedules = SharedUtils.GetGuid(e.NewValues["IdSchedules"]),
            Seg = SharedUtils.GetBool(e.NewValues["Seg"], true),
            Ter = SharedUtils.GetBool(e.NewValues["Ter"], true),
            Qua = SharedUtils.GetBool(e.NewValues["Qua"], true),
            Qui = SharedUtils.GetBool(e.NewValues["Qui"], true),
            Sex = SharedUtils.GetBool(e.NewValues["Sex"], true),
            Sab = SharedUtils.GetBool(e.NewValues["Sab"], true),
            Dom = SharedUtils.GetBool(e.NewValues["Dom"], true),
            Fer = SharedUtils.GetBool(e.NewValues["Fer"], true),
            NumberOfEmpl = SharedUtils.GetInt(e.NewValues["NumberOfEmpl"]),
            NumberOfHoursCompensation = SharedUtils.GetInt(e.NewValues["NumberOfHoursCompensation"]),
        };
        ScaleServiceScheduleDtoList.Add(newItem);
        // Same cancel-and-rebind pattern as rule inserts: the session list is the store, so the
        // grid's own insert is suppressed.
        e.Cancel = true;
        ASPxGridViewSchedules.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridViewSchedules_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // Same as the rule delete: the grid's delete is cancelled and the row is removed from
        // session by its IdScalesServicesSchedules key.
        e.Cancel = true;

        if (Guid.TryParse(e.Keys["IdScalesServicesSchedules"].ToString(), out Guid id))
        {
            var itemToRemove = ScaleServiceScheduleDtoList.FirstOrDefault(x => x.IdScalesServicesSchedules == id);
            if (itemToRemove != null)
            {
                ScaleServiceScheduleDtoList.Remove(itemToRemove);
                BindGridView();
            }
        }
    }

    /// <summary>
    /// Overwrites every editable field of the matched schedule DTO in place. The flags keep the
    /// true fallback, so a missing value sets a flag rather than clearing it.
    /// </summary>
    protected void ASPxGridViewSchedules_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        if (Guid.TryParse(e.Keys["IdScalesServicesSchedules"].ToString(), out Guid id))
        {
            var itemToUpdate = ScaleServiceScheduleDtoList.FirstOrDefault(x => x.IdScalesServicesSchedules == id);
            if (itemToUpdate != null)
            {
                itemToUpdate.IdSchedules = SharedUtils.GetGuid(e.NewValues["IdSchedules"]);
                itemToUpdate.Seg = SharedUtils.GetBool(e.NewValues["Seg"], true);
                itemToUpdate.Ter = SharedUtils.GetBool(e.NewValues["Ter"], true);
                itemToUpdate.Qua = SharedUtils.GetBool(e.NewValues["Qua"], true);
                itemToUpdate.Qui = SharedUtils.GetBool(e.NewValues["Qui"], true);
                itemToUpdate.Sex = SharedUtils.GetBool(e.NewValues["Sex"], true);
                itemToUpdate.Sab = SharedUtils.GetBool(e.NewValues["Sab"], true);
                itemToUpdate.Dom = SharedUtils.GetBool(e.NewValues["Dom"], true);
                itemToUpdate.Fer = SharedUtils.GetBool(e.NewValues["Fer"], true);

                itemToUpdate.NumberOfEmpl = SharedUtils.GetInt(e.NewValues["NumberOfEmpl"]);
                itemToUpdate.NumberOfHoursCompensation = SharedUtils.GetInt(e.NewValues["NumberOfHoursCompensation"]);
                BindGridView();
            }
        }

        e.Cancel = true;
        ASPxGridViewSchedules.CancelEdit();
    }

    /// <summary>
    /// Only the schedule lookup is required; the counts and flags all have defaults.
    /// </summary>
    protected void ASPxGridViewSchedules_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "IdSchedules", }, "Campo obrigatório");

    }
    /// <summary>
    /// New schedule rows start with every flag Seg through Fer checked and both counts at 0. These
    /// match the fallbacks used when inserting.
    /// </summary>
    protected void ASPxGridViewSchedules_InitNewRow(object sender, DevExpress.Web.Data.ASPxDataInitNewRowEventArgs e)
    {
        e.NewValues["NumberOfEmpl"] = 0;
        e.NewValues["NumberOfHoursCompensation"] = 0;
        e.NewValues["Seg"] = true;
        e.NewValues["Ter"] = true;
        e.NewValues["Qua"] = true;
        e.NewValues["Qui"] = true;
        e.NewValues["Sex"] = true;
        e.NewValues["Sab"] = true;
        e.NewValues["Dom"] = true;
        e.NewValues["Fer"] = true;
    }
}
