/*
 * Shows enabled employees as a contact list in a grid, optionally narrowed to the departments
 * ticked in the selection tree. The list is built only on the first request and on each Consult
 * click, and it is stored in session. Every other postback and callback rebinds the grid from that
 * stored list without rebuilding it. Consult also writes a system audit entry in four languages
 * before it rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;
using TimeTrackLogic.Logic;
using time.track.logic;
using DevExpress.Web; 
using System.Web.UI;
using System.Web.UI.WebControls;
using track.domain.Enums;

public partial class ContactsList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonConsult;
    protected ASPxLabel ASPxLabel3;
    protected SelectionTree SelectionTree;
    protected ASPxGridView ASPxGridView1;

    protected GenericExport btnExport;
     
    /// <summary>
    /// Only ShowContacts assigns this. BindGridView reads it on every request, so the grid shows
    /// whatever the last build produced.
    /// </summary>
    public List<EmployeeAggregateDto> ContactsListEmployees
    {
        get => GetSessionValue<List<EmployeeAggregateDto>>("ContactsListEmployees");
        set => SetSessionValue("ContactsListEmployees", value);
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // When access fails, the method returns before resources are loaded, the audit is written
        // or the grid is bound.
        if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalContactList)) return;
        loadLanguageResources();

        // Later requests only rebind, so changing the tree selection has no effect on the grid
        // until Consult is clicked.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Contacts");
            ShowContacts();
        }
        else
        {
            //Refresh gridview
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Employees, string.Empty);
        SetActiveMenuItems("ParentEmployees", "Contacts");
        ConfigureGridResources(ASPxGridView1);

        // PageHeader
        PageHeaderLabel.Text = Resx.Contacts;
        ASPxLabel3.Text = Resx.Departments + ":";
        ASPxButtonConsult.Text = Resx.Consult;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = ContactsListEmployees;
        ASPxGridView1.DataBind();
    }

    private void ShowContacts()
    {
        // Starts from all enabled employees. With no department selected, the whole list is shown.
        ContactsListEmployees = TimeTrackLogic.Logic.EmployeeDetails.EmployeeEnabledList;

        // Obter os departamentos selecionados na TreeList
        List<track.application.Dtos.Helpers.TreeDto> selectedListDepartments = GetSelectedItems(SelectionTree.TreeDeps, TreeChildType.Department);

        // Once any department is selected, employees with a null Department are excluded. For
        // example, selecting departments A and B keeps only employees whose
        // Department.IdDepartment is A or B.
        if (selectedListDepartments.Count > 0)
        {
            // Extrair os departamentos selecionados numa faster list de IDs
            var selectedDepartmentIds = selectedListDepartments.Select(d => d.Id).ToHashSet();

            // Filtrar na List os funcionários
            ContactsListEmployees = ContactsListEmployees
                                .Where(x => x.Department != null
                                         && selectedDepartmentIds.Contains(x.Department.IdDepartment))
                                .ToList();
        }

        //Refresh gridview
        BindGridView();
    }


    #region Events
    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // The audit entry is written in PT, EN, FR and ES. Each one combines the localized
        // templates with the department text currently shown in the dropdown.
        string logKeyPT = string.Format(time.track.logic.Shared.Rm_GetString("ConsultContacts", "PT"),
            time.track.logic.Shared.Rm_GetString("ContactList", "PT"), SelectionTree.DdNodes.Text);
        string logKeyEN = string.Format(time.track.logic.Shared.Rm_GetString("ConsultContacts", "EN"),
            time.track.logic.Shared.Rm_GetString("ContactList", "EN"), SelectionTree.DdNodes.Text);
        string logKeyFR = string.Format(time.track.logic.Shared.Rm_GetString("ConsultContacts", "FR"),
            time.track.logic.Shared.Rm_GetString("ContactList", "FR"), SelectionTree.DdNodes.Text);
        string logKeyES = string.Format(time.track.logic.Shared.Rm_GetString("ConsultContacts", "ES"),
            time.track.logic.Shared.Rm_GetString("ContactList", "ES"), SelectionTree.DdNodes.Text);

        // The entry is logged as an action by the current user with source "Portal" before the
        // list is rebuilt, so it is recorded even when the filter returns no rows.
        TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, logKeyPT, logKeyEN, logKeyFR, logKeyES,
            TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        ShowContacts();
    }
    #endregion
}
