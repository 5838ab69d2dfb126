/*
 * Carries the context around one employee: the employee, department, user, role and settings, plus
 * lookup lists, menu items, trees and date filters. The computed list properties run a fresh LINQ
 * filter on every read, so callers get a new copy that does not affect the source list. The source
 * list must be assigned first, or the read throws ArgumentNullException.
 * GetDepartmentAndChildrenIds walks DepartmentList breadth-first from Department to collect a
 * department subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class EmployeeDetailsDto
{
	public EmployeeDto Employee {get; set;}
    /// <summary>
    /// Both identifier shortcuts dereference Employee. IdEmployeeList builds a new one-element list
    /// on each read.
    /// </summary>
    public Guid IdEmployee => Employee.IdEmployees;
    public List<Guid> IdEmployeeList  => new List<Guid> { Employee.IdEmployees };
	/// <summary>
	/// Builds a single report row per read from Employee and Department, so both must be set.
	/// IdDepartment is not filled in and stays Guid.Empty.
	/// </summary>
	public List<EmployeeReportDto> EmployeeReportList {
		get {
			return new List<EmployeeReportDto> { 
				new EmployeeReportDto {
					IdEmployees = Employee.IdEmployees,
					Name = Employee.Name,
					DepartmentName = Department.Name,
					Number = Employee.Number,
					RhEmployeeNumber = Employee.RhEmployeeNumber
				}
			};
		}
	}
    public EmployeePictureDto EmployeePicture {get; set;}

	public DepartmentDto Department {get; set;}
	public UserDto User {get; set;}
	public EmployeeParameterSettings EmployeeParameters {get; set;}
	public ParameterSettings Parameters {get; set;}
	public RoleDto Role {get; set;}
	public List<FunctionDto> FunctionList {get; set;}
	public List<ReasonDto> ReasonList {get; set;}
	public List<SectorDto> SectorList {get; set;}
	public List<ScaleServiceDto> ScaleServiceList {get; set;}
	public List<CostCenterDto> CostCenterList {get; set;}
	public List<DepartmentDto> DepartmentList {get; set;}
	public List<DeviceDto> DeviceList {get; set;}
	/// <summary>
	/// Keeps devices that are enabled and whose Type appears in ValidDeviceTypes.ValidTypes. An
	/// enabled device of any other type is left out.
	/// </summary>
	public List<DeviceDto> DeviceToProcessList {get {
		return DeviceList.Where(x => x.Enable && ValidDeviceTypes.ValidTypes.Contains(x.Type)).ToList();
	}}
	public List<DeviceDto> DeviceEnabledList {get {
		return DeviceList.Where(x => x.Enable).ToList();
		}}
	public List<DeviceDto> DeviceEnabledWithoutSystemList {get{
		// Same as the enabled list, but drops the device whose id equals AppIdentifiers.idDevices.
		return DeviceList.Where(x => x.Enable == true && x.IdDevices != AppIdentifiers.idDevices).ToList();
	}}
	public List<EmployeeAggregateDto> EmployeeList {get; set;}
	public List<EmployeeAggregateDto> EmployeeEnabledList {get{
		// Only TypeOfApproval values 0, 3 and 4 qualify, here and in the disabled list. An
		// employee with Enable true and TypeOfApproval 1 therefore appears in neither list.
		return EmployeeList.Where(x => x.Employee.Enable == true &&  (x.Employee.TypeOfApproval == 0 || x.Employee.TypeOfApproval == 3 || x.Employee.TypeOfApproval == 4)).ToList();
	}}
	public List<EmployeeAggregateDto> EmployeeDisabledList {get {
		return EmployeeList.Where(x => x.Employee.Enable == false &&  (x.Employee.TypeOfApproval == 0 || x.Employee.TypeOfApproval == 3 || x.Employee.TypeOfApproval == 4)).ToList();
	}}
	public List<EmployeeSuperiorDto> EmployeeSuperiorList {get;set;}
	public List<EmployeeSuperiorDto> EmployeeSubordinatesList {get; set;}
	public List<ProfileDto> ProfileList {get;set;}
	public List<ProfileDto> ProfileEnabledList {get {
		return ProfileList.Where(x => x.Enabled == true).ToList();
	}}
	public List<ProfileDto> ProfileEnabledWithoutSystemList {get {
		// Excludes the profile matching AppIdentifiers.idProfile. The next property applies that
		// exclusion without the Enabled check.
		return ProfileList.Where(x => x.Enabled == true && x.IdProfile != AppIdentifiers.idProfile).ToList();
	}}
	public List<ProfileDto> ProfileWithoutSystemList {get {
		return ProfileList.Where(x => x.IdProfile != AppIdentifiers.idProfile).ToList();
	}}
	public List<ScheduleDto> ScheduleList {get;set;}
	public List<ScheduleDto> ScheduleEnabledList {get{
		return ScheduleList.Where(x => x.Enabled == true).ToList();
	}}
	public List<ScheduleDto> ScheduleEnabledWithoutSystemList {get {
		// Enabled schedules minus the one whose id equals AppIdentifiers.idSchedules.
		return ScheduleList.Where(x => x.Enabled == true && x.IdSchedules != AppIdentifiers.idSchedules).ToList();
	}}
	public List<MenuItem> MenuItems {get; set;}
	public List<MenuItem> MenuItemsAccess {get; set;}
	public string HeaderName {get; set;}
	public string HomeUrl {get; set;}
	public string HomeUrlAccess {get;set;}
	public string CompanyCSS {get;set;}
	
	public DateTime StartDateFilters {get; set;}
	public DateTime EndDateFilters {get; set;}
    /// <summary>
    /// Joins the department ids, each wrapped in single quotes and separated by comma and space.
    /// Two departments give '&lt;id1&gt;', '&lt;id2&gt;', and an empty DepartmentList gives an
    /// empty string.
    /// </summary>
    public string DepartmentIds => string.Join(", ", DepartmentList.Select(d => $"'{d.IdDepartment}'"));

	//trees
	public List<TreeDto> TreeDepartmentsList {get; set;}
	public List<TreeDto> TreeDepartmentsEmployeesList {get; set;}
	public List<TreeDto> TreeCostCenterList {get; set;}
	public List<TreeDto> TreeCostCenterTasksList {get; set;}
	public List<TreeDto> TreeCanteenPlatesTypeList {get; set;}
	public List<TreeDto> TreeEmployeesSectorsAddMovementsList {get;set;}
	public List<TreeDto> TreeEmployeesSelectedList {get; set;}
	public List<TreeDto> TreeDepartmentsEmployeesAllList {get; set;}
	public List<TreeDto> TreeDepartmentsEmployeesOfTheDepartmentList {get; set;}
	public List<TreeDto> TreeSectorsMovementsList {get; set;}
	public List<TreeDto> TreeCanteenPlatesList {get; set;}
	public List<ColorDto> ColorsList {get; set;}
	
	//childrens
	public List<Guid> GetDepartmentAndChildrenIds()
	{
		// Maps each parent id to its direct child ids. Root departments with a null IdFather are
		// skipped, since they are nobody's child.
		var parentToChildrenMap = DepartmentList.Where(x => x.IdFather != null)
										   .GroupBy(x => x.IdFather)
										   .ToDictionary(g => g.Key, g => g.Select(d => d.IdDepartment).ToList());

		var allRelatedDepartments = new List<Guid>();
		var queue = new Queue<Guid>();
		// The walk starts from Department.IdDepartment, which is always the first result even if
		// it is absent from DepartmentList. With A as parent of B and C, and B as parent of D,
		// starting at A yields A, B, C, D in level order.
		queue.Enqueue(Department.IdDepartment);

		while (queue.Count > 0)
		{
			var currentId = queue.Dequeue();
			allRelatedDepartments.Add(currentId);

			if (parentToChildrenMap.TryGetValue(currentId, out var children))
			{
				foreach (var child in children)
					queue.Enqueue(child);
			}
		}

		return allRelatedDepartments;
	}
}
