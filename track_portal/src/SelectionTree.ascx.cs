using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain.Enums;

/// <summary>
/// The employee picker of the pages (Controls/SelectionTree.ascx): a tree of the signed-in user's
/// departments with their employees, to tick, and a box showing what is ticked.
/// </summary>
public class SelectionTree : UserControl
{
    /// <summary>The tree of departments and employees; its node keys are their ids.</summary>
    public ASPxTreeList TreeDeps;

    /// <summary>Shows the names of the ticked nodes.</summary>
    public ASPxDropDownEdit DdNodes;

    private EmployeeDetailsDto EmployeeDetails => ((BasePageExtended)Page).TimeTrackLogic.Logic.EmployeeDetails;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (((BasePageExtended)Page).TimeTrackLogic == null)
        {
            return;
        }

        if (!IsPostBack)
        {
            TreeDeps.DataSource = EmployeeDetails.TreeDepartmentsEmployeesList;
            TreeDeps.DataBind();
        }

        DdNodes.Text = string.Join(", ", ((BasePageExtended)Page).GetSelectedItems(TreeDeps).Select(t => t.Name));
    }

    /// <summary>
    /// The employees to show: the signed-in employee alone for a role that sees only its own data,
    /// else the ticked employees and those of the ticked departments.
    /// </summary>
    public List<Guid> GetSelectedEmployeesByRole()
    {
        if (EmployeeDetails.Role.OnlyIsDataBool)
        {
            return new List<Guid> { EmployeeDetails.Employee.IdEmployees };
        }

        List<TreeDto> selected = ((BasePageExtended)Page).GetSelectedItems(TreeDeps);
        var departments = new HashSet<Guid>(selected.Where(t => t.Type == TreeChildType.Department).Select(t => t.Id));
        return selected.Where(t => t.Type == TreeChildType.Employee).Select(t => t.Id)
            .Concat(EmployeeDetails.EmployeeList.Where(x => departments.Contains(x.Employee.IdDepartment)).Select(x => x.Employee.IdEmployees))
            .Distinct()
            .ToList();
    }

    /// <summary>The chosen employees as an SQL list: "'id1','id2'".</summary>
    public string GetSelectedIdEmployeesList()
    {
        return SharedUtils.ListGuidToStringSql(GetSelectedEmployeesByRole());
    }

    /// <summary>The chosen employees as report rows.</summary>
    public List<EmployeeReportDto> GetSelectedNodesReport()
    {
        var ids = new HashSet<Guid>(GetSelectedEmployeesByRole());
        return EmployeeDetails.EmployeeList.Where(x => ids.Contains(x.Employee.IdEmployees))
            .Select(x => new EmployeeReportDto
            {
                IdEmployees = x.Employee.IdEmployees,
                IdDepartment = x.Employee.IdDepartment,
                Number = x.Employee.Number,
                Name = x.Employee.Name,
                RhEmployeeNumber = x.Employee.RhEmployeeNumber,
                DepartmentName = x.Department?.Name ?? string.Empty
            })
            .ToList();
    }
}
