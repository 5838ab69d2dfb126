/*
 * Lists the movements of the employees picked in the selection tree over a date range, fills in
 * missing street names from coordinates, and lets users mark a movement as ignored. The consult
 * button runs GetTable, which checks the inputs, queries the database, stores the rows in session
 * and binds the grid. Every later postback or callback rebinds from that session list without
 * querying again. Deleting a row cancels the grid's own delete, flags the cached movement as
 * ignored, saves it, optionally recalculates, then reruns GetTable. The date filters are shared
 * through TimeTrackLogic.Logic.EmployeeDetails: InitData reads them on first load and GetTable
 * writes them.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.ViewModels;
using track.domain;
using track.resources.Resources.Localization;
using time.track.logic;
using TimeTrackLogic;
using track.application.Dtos.Aggregates;
using track.domain.Enums;
using track.infrastructure.logging;
using TimeTrackLogic.Logic;

public partial class AllMovements : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonConsult;
    protected ASPxLabel ASPxLabelEmployees;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelStartDate;
    protected ASPxDateEdit ASPxDateEditStartDate;
    protected ASPxLabel ASPxLabelEndDate;
    protected ASPxDateEdit ASPxDateEditEndDate;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton deleteButton;

    protected GenericExport btnExport;
    /// <summary>
    /// Kept in session so that the grid rebinds and the delete handler both work on the rows of the
    /// last consult.
    /// </summary>
    public List<MovementAggregateViewModel> AllMovementsList
    {
        get => GetSessionValue<List<MovementAggregateViewModel>>("AllMovementsList");
        set => SetSessionValue("AllMovementsList", value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // When the access check fails the method returns before resources are loaded or the grid
        // is bound.
        if (!ValidateUserAccess()) return;
        LoadLanguageResources();

        // The first plain request only sets up the filters. Postbacks and callbacks rebind because
        // the grid needs its data source on each request to page, sort or delete.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("AllMovements");
            InitData();
        }
        else
        {
            //Refresh gridview
            BindGridView();
        }
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Time, Resx.AllMovements);
        SetActiveMenuItems("ParentTime", "AllMovements");
        ConfigureGridResources(ASPxGridView1, null, AppIdentifiers.idFunctionstimetrackPortalMovimentsDelete);

        // PageHeader
        PageHeaderLabel.Text = Resx.AllMovements;
        ASPxLabelEmployees.Text = Resx.Employees + @":";
        ASPxLabelStartDate.Text = Resx.StartDate + @":";
        ASPxLabelEndDate.Text = Resx.EndDate + @":";
        ASPxButtonConsult.Text = Resx.Consult;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = AllMovementsList;
        ASPxGridView1.DataBind();
    }

    private void GetTable()
    {
        // Equal dates pass, so a single-day range is allowed.
        if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
        {
            ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            return;
        }

        // The filters are stored before the employee check, so they persist even when the consult
        // stops for lack of employees.
        TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
        TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

        var employeesList = SelectionTree.GetSelectedEmployeesByRole();

        if (employeesList.Count == 0)
        {
            ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
            return;
        }

        // Reloads the selected employees' movements in ascending order, sorted by the database
        // call, and stores them in session so postbacks and callbacks can rebind without querying
        // again. The end date counts up to the end of its day.
        AllMovementsList = ViewModelFactory.CreateMany(Database.GetMovementAggregateListDto(employeesList, ASPxDateEditStartDate.Date, SharedUtils.GetEndDay(ASPxDateEditEndDate.Date), "ASC"));
        MergeEmployee(AllMovementsList);
        // When BrandConfig is true the list is empty and no lookup runs. Otherwise the candidates
        // are rows with an empty street name whose latitude and longitude are both set and
        // non-zero.
        List<MovementAggregateViewModel> movementsWithoutStreetName = TimeTrackLogic.BrandConfig ? new List<MovementAggregateViewModel>() : AllMovementsList.Where(m =>
                string.IsNullOrEmpty(m.StreetName) && m.Latitude != null && m.Longitude != null &&
                m.Latitude != 0 && m.Longitude != 0).ToList();
        if (movementsWithoutStreetName.Count > 0)
        {
            // The cache is seeded from rows that already have a street name, keyed as "lat_lon"
            // with commas turned into dots so the culture's decimal separator cannot split keys.
            // For example, 38,7 and -9,1 give "38.7_-9.1".
            var coordinateCache = new ConcurrentDictionary<string, string>();
            foreach (var m in AllMovementsList.Where(m =>
                         !string.IsNullOrEmpty(m.StreetName) && m.Latitude != null && m.Longitude != null &&
                         m.Latitude != 0 && m.Longitude != 0))
            {
                string key = m.Latitude.ToString().Replace(",", ".") + "_" + m.Longitude.ToString().Replace(",", ".");
                // TryAdd keeps the first street name seen for a coordinate pair and ignores later
                // ones.
                coordinateCache.TryAdd(key, m.StreetName);
            }

            var movementsToUpdate = new ConcurrentBag<MovementAggregateViewModel>();

            // Limits the loop to at most 10 concurrent lookups.
            var options = new ParallelOptions
            {
                MaxDegreeOfParallelism = 10
            };

            Parallel.ForEach(movementsWithoutStreetName, options, movement =>
            {
                string key = movement.Latitude.ToString().Replace(",", ".") + "_" + movement.Longitude.ToString().Replace(",", ".");

                string streetName = null;

                // Two threads with the same uncached key can both call the lookup; TryAdd keeps
                // whichever result lands first.
                if (coordinateCache.TryGetValue(key, out var cachedStreet))
                {
                    // A single space marks coordinates for which the lookup found nothing. It is
                    // reused here without another call.
                    if (cachedStreet == " ")
                    {   
                        movement.StreetName = " ";
                        movementsToUpdate.Add(movement);
                        return;
                    }
                    streetName = cachedStreet;
                }
                else
                {
                    // 🔹 Busca na API
                    streetName = Utils.GetResult(movement.Latitude.ToString().Replace(",", "."), movement.Longitude.ToString().Replace(",", "."));
                    if (!string.IsNullOrEmpty(streetName))
                        coordinateCache.TryAdd(key, streetName);
                    else
                    {
                        // An empty result is stored as a space. IsNullOrEmpty is false for it, so
                        // the saved row is not selected for lookup on the next consult.
                        streetName = " ";
                        coordinateCache.TryAdd(key, " ");
                    }
                }

                movement.StreetName = streetName;
                movementsToUpdate.Add(movement);
            });

            // The saves run one after another once the parallel loop has finished, over every
            // movement that received a street name or a space.
            foreach (var movement in movementsToUpdate)
            {
                Database.UpdateMovementDto(movement.Movement.Movement);
            }
        }


        // This check runs after the lookup block and before the rebind, so the grid is still bound
        // when there are no rows.
        if (AllMovementsList.Count == 0)
            ShowAlertBox(Resx.DontExistDataForSelectedEmployeesAndInterval, "Info");

        //Refresh gridview
        BindGridView();
    }

    /// <summary>
    /// Users whose role has OnlyIsDataBool set get the tree, its label and the node dropdown
    /// hidden. The date editors are restored from the shared filters.
    /// </summary>
    private void InitData()
    {
        // Only is managers?
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            SelectionTree.TreeDeps.Enabled = false;
            SelectionTree.TreeDeps.Visible = false;
            ASPxLabelEmployees.Visible = false;
            SelectionTree.DdNodes.Visible = false;
        }

        ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
        ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
    }

    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            // Only data rows are handled; header, footer and other row types return at once.
            if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
                return;

            var grid = sender as ASPxGridView;

            Image ImageCoordinates = (Image)grid.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageButtonCoordinates");
            ImageCoordinates.Visible = false;

            // A null Coordinates value throws here. The catch logs it and the icon stays hidden,
            // because it was hidden just above.
            string Coordinates = grid.GetRowValues(e.VisibleIndex, "Coordinates").ToString();

            // The icon is shown for any value other than "0, 0", "0,0" or an empty string.
            if (Coordinates != "0, 0" && Coordinates != "" && Coordinates != "0,0")
            {
                ImageCoordinates.Visible = true;
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
        }

    }

    #region EVENTS
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        GetTable();
    }

    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        try
        {
            // Cancelling stops the grid from removing the row itself; the movement is only flagged
            // as ignored and saved.
            e.Cancel = true;

            // A malformed key makes Guid.Parse throw, which the catch below logs.
            Guid idMoviments = Guid.Parse(e.Keys["IdMoviments"].ToString());
            // The lookup uses the session list, so a key missing from the last consult does
            // nothing.
            var movement = AllMovementsList.FirstOrDefault(x => x.IdMoviments == idMoviments);

            if (movement != null)
            {
                // verificar se dia está validado
                if (Core.CheckIfDayIsLocked(null, movement.IdEmployee, movement.Date))
                {
                    // The alert is passed through JSProperties for client script to show, and
                    // nothing is saved.
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "warning";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = Resx.ValidatedDayItIsNotPossibleToMakeChanges;
                    return;
                }

                movement.Ignored = true;
                Database.UpdateMovementDto(movement.Movement.Movement);

                // Recalculation for that employee and day runs only when AutomaticRecalcData is
                // on.
                if (Parameters.ParametersDto.AutomaticRecalcData)
                    Core.RecalcData(movement.IdEmployee, movement.Date, true);

                // Alerts requests
                TimeTrackLogic.Logic.Core.CheckTrackingRequests(idMoviments, "moviments", movement.IdEmployee, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);

                // Reloads from the database and rebinds, using the current date editors and tree
                // selection.
                GetTable();
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error refuse movement", ex);
        }
    }
    #endregion
}
