using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using DevExpress.Web.Data;
using TimeTrackLogic;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.application.ViewModels;
using track.domain;
using track.domain.Enums;
using track.resources.Resources.Localization;

/// <summary>
/// Base of the portal pages: the signed-in user's logic kept in the session, the access check
/// every page starts with, and the helpers the pages share (session values, audit, alerts, menu,
/// grids and lists).
/// </summary>
public class BasePageExtended : Page
{
    public const string SessionKey = "TimeTrackLogic";
    private int _alerts;
    private string _activeParent;
    private string _activeItem;

    /// <summary>The signed-in user's logic and site settings; null when nobody is signed in.</summary>
    public TimeTrackLogicContext TimeTrackLogic => Session[SessionKey] as TimeTrackLogicContext;

    protected DataLayer.DataLayerDtos Database => TimeTrackLogic.Logic.Database;

    protected time.track.logic.Core Core => TimeTrackLogic.Logic.Core;

    protected time.track.logic.Parameters Parameters => TimeTrackLogic.Logic.Parameters;

    protected AuxiliarTablesDto AuxiliarTables => TimeTrackLogic.Logic.AuxiliarTables;

    protected EmployeeDetailsDto EmployeeDetails => TimeTrackLogic.Logic.EmployeeDetails;

    /// <summary>The text of the breadcrumb, shown above the page with the menu.</summary>
    protected string Breadcrumb { get; private set; } = string.Empty;

    #region Panel state (the employee and day the movements panel shows)

    /// <summary>The employee of the panel: ?idEmployee= of the first request, then kept in the session.</summary>
    protected Guid IdEmployeeToPanel
    {
        get => PanelValue("IdEmployeeToPanel", "idEmployee", text => SharedUtils.GetGuid(text));
        set => SetSessionValue("IdEmployeeToPanel", value);
    }

    /// <summary>The day of the panel: ?date=yyyy-MM-dd of the first request, then kept in the session.</summary>
    protected DateTime DateMovimentToPanel
    {
        get => PanelValue("DateMovimentToPanel", "date", text => SharedUtils.GetDateTime(text, DateTime.Today, false));
        set => SetSessionValue("DateMovimentToPanel", value);
    }

    /// <summary>Set when the panel edits task movements instead of attendance ones.</summary>
    protected bool EditTask
    {
        get => GetSessionValue<bool>("EditTask");
        set => SetSessionValue("EditTask", value);
    }

    /// <summary>The movement the panel's edit form works on; empty for a new one.</summary>
    protected Guid IdMovimentsToPanel
    {
        get => GetSessionValue<Guid>("IdMovimentsToPanel");
        set => SetSessionValue("IdMovimentsToPanel", value);
    }

    /// <summary>The exception being handled through the panel, marked handled when it saves.</summary>
    protected string idExceptionTrated
    {
        get => GetSessionValue<string>("idExceptionTrated");
        set => SetSessionValue("idExceptionTrated", value);
    }

    private T PanelValue<T>(string key, string queryKey, Func<string, T> parse)
    {
        string query = IsPostBack ? null : Request.QueryString[queryKey];
        if (query != null)
        {
            SetSessionValue(key, parse(query));
        }
        return GetSessionValue<T>(key);
    }

    #endregion

    #region Access

    /// <summary>
    /// Lets the request go on when a user is signed in, has the function (when one is given) and
    /// the page's permission and module are granted. Otherwise the request ends here, so none of
    /// the page's handlers run: anyone not signed in is sent to the sign-in page, a signed-in user
    /// gets 403.
    /// </summary>
    protected bool ValidateUserAccess(Guid? idFunction = null, bool permission = true, bool moduleExportation = true)
    {
        if (TimeTrackLogic == null)
        {
            Response.Redirect("~/Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl), true);
            return false;
        }

        if ((idFunction != null && !TimeTrackLogic.Logic.FunctionExists(idFunction.Value)) || !permission || !moduleExportation)
        {
            Response.Clear();
            Response.StatusCode = 403;
            Response.ContentType = "text/html";
            Response.Write("<!DOCTYPE html><html><body><p>" + HttpUtility.HtmlEncode(Resx.YouAreNotAllowedToAccessThisPage) + "</p></body></html>");
            Response.End();
            return false;
        }

        return true;
    }

    /// <summary>Writes that the user opened the page to the system audit.</summary>
    protected void AddViewPageAudit(string page, string detail = "")
    {
        string text = string.IsNullOrEmpty(detail) ? page : page + " " + detail;
        Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeRead, text, text, text, text, EmployeeDetails.User.IdUsers, "Portal");
    }

    #endregion

    #region Menu, breadcrumb and alerts

    protected void UpdateBreadcrumbText(string parent, string current)
    {
        Breadcrumb = string.IsNullOrEmpty(current) ? parent : parent + " / " + current;
        if (Header != null)
        {
            Title = Breadcrumb;
        }
    }

    protected void SetActiveMenuItems(string parentId, string itemId)
    {
        _activeParent = parentId;
        _activeItem = itemId;
    }

    /// <summary>The user's menu (links of the items the user may open, the page's own marked) and the breadcrumb.</summary>
    protected string MenuHtml
    {
        get
        {
            var html = new StringBuilder("<nav><ul>");
            foreach (MenuItem item in EmployeeDetails?.MenuItems ?? new List<MenuItem>())
            {
                AppendMenuItem(html, item, item.Id == _activeParent);
            }
            html.Append("</ul><p>").Append(HttpUtility.HtmlEncode(Breadcrumb)).Append("</p></nav>");
            return html.ToString();
        }
    }

    private void AppendMenuItem(StringBuilder html, MenuItem item, bool active)
    {
        if (item.IsSeparator)
        {
            html.Append("<li><hr></li>");
            return;
        }

        html.Append(active ? "<li class=\"active\">" : "<li>");
        string text = HttpUtility.HtmlEncode(item.Text);
        html.Append(string.IsNullOrEmpty(item.Url) ? text : "<a href=\"" + HttpUtility.HtmlAttributeEncode(ResolveUrl(item.Url)) + "\">" + text + "</a>");
        if (item.SubItems.Count > 0)
        {
            html.Append("<ul>");
            foreach (MenuItem subItem in item.SubItems)
            {
                AppendMenuItem(html, subItem, active && subItem.Id == _activeItem);
            }
            html.Append("</ul>");
        }
        html.Append("</li>");
    }

    /// <summary>
    /// Shows the message in a browser alert when the page loads (type is Error, Warning, Info or
    /// Success), then goes to redirectUrl when one is given.
    /// </summary>
    protected void ShowAlertBox(string message, string type, string redirectUrl = "")
    {
        string script = "alert(" + HttpUtility.JavaScriptStringEncode(type + ": " + message, true) + ");";
        if (!string.IsNullOrEmpty(redirectUrl))
        {
            script += "window.location=" + HttpUtility.JavaScriptStringEncode(ResolveUrl(redirectUrl), true) + ";";
        }
        ScriptManager.RegisterStartupScript(this, GetType(), "alert" + _alerts++, script, true);
    }

    #endregion

    #region Session values

    /// <summary>The value kept in the session under key, or the type's default.</summary>
    protected T GetSessionValue<T>(string key)
    {
        return Session[key] is T value ? value : default(T);
    }

    protected void SetSessionValue<T>(string key, T value)
    {
        Session[key] = value;
    }

    #endregion

    #region Grids and lists

    /// <summary>Hides the edit and delete commands of the grid from a user without their functions.</summary>
    protected void ConfigureGridResources(ASPxGridView grid, Guid? idFunctionEdit = null, Guid? idFunctionDelete = null)
    {
        foreach (GridViewCommandColumn column in grid.Columns.OfType<GridViewCommandColumn>())
        {
            if (idFunctionEdit != null && !TimeTrackLogic.Logic.FunctionExists(idFunctionEdit.Value))
            {
                column.ShowEditButton = false;
            }
            if (idFunctionDelete != null && !TimeTrackLogic.Logic.FunctionExists(idFunctionDelete.Value))
            {
                column.ShowDeleteButton = false;
            }
        }
    }

    /// <summary>Refuses the edited row, with message on each of the fields left empty.</summary>
    protected void ValidateRequiredFields(ASPxGridView grid, ASPxDataValidationEventArgs e, string[] fieldNames, string message)
    {
        foreach (string field in fieldNames)
        {
            object value = e.NewValues[field];
            if (value == null || string.IsNullOrWhiteSpace(value.ToString()))
            {
                GridViewColumn column = grid.Columns[field];
                if (column != null)
                {
                    e.Errors[column] = message;
                }
                else
                {
                    e.RowError = message;
                }
            }
        }
    }

    /// <summary>The nodes ticked in a tree of the user's departments and employees; given a kind, those of that kind.</summary>
    public List<TreeDto> GetSelectedItems(ASPxTreeList tree, TreeChildType? type = null)
    {
        var keys = new HashSet<string>(tree.GetSelectedNodes().Select(n => n.Key), StringComparer.OrdinalIgnoreCase);
        return (EmployeeDetails.TreeDepartmentsEmployeesList ?? new List<TreeDto>())
            .Where(t => (type == null || t.Type == type) && keys.Contains(t.Id.ToString()))
            .ToList();
    }

    /// <summary>Shows the texts of the items ticked in the drop-down's list box as its text.</summary>
    protected void SyncDropDownTextFromListBox(ASPxDropDownEdit dropDown, string listBoxId)
    {
        if (dropDown.FindControl(listBoxId) is ASPxListBox listBox)
        {
            dropDown.Text = string.Join(", ", listBox.Items.Where(i => i.Selected).Select(i => i.Text));
        }
    }

    /// <summary>The values of the items ticked in the drop-down's list box.</summary>
    protected List<T> GetDropDownSelectedValues<T>(ASPxDropDownEdit dropDown, string listBoxId)
    {
        if (!(dropDown.FindControl(listBoxId) is ASPxListBox listBox))
        {
            return new List<T>();
        }
        return listBox.Items.Where(i => i.Selected)
            .Select(i => (T)Convert.ChangeType(i.Value, typeof(T), CultureInfo.InvariantCulture))
            .ToList();
    }

    /// <summary>Fills the number, name, photo and department of each row from the user's employees.</summary>
    protected void MergeEmployee<T>(IEnumerable<T> items) where T : IHasEmployeeDisplayInfo
    {
        EmployeeInfoMerger.MergeEmployeeDisplayInfo(items, EmployeeDetails.EmployeeList);
    }

    #endregion
}
