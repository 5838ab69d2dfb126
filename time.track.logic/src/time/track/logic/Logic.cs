/*
 * Acts as the shared context object for the time-tracking logic: it creates the data access
 * objects, caches reference tables, holds the signed-in user's details and builds the portal
 * menus. The expected call order is the constructor, then LoadParameters (which also fills
 * AuxiliarTables), then LoadEmployeeDetails, then LoadDetails. Several members read state left by
 * earlier steps: FunctionExists, GenerateMenuFromXml, GetEmployeeAggregateDto and
 * GetDeviceWithInbioDtos use EmployeeDetails, while IsHoliday, GetTopCompanyCss and the
 * aggregate's extra-hour sync read the cached AuxiliarTables. Parameters, Core and ReportsManager
 * each receive this instance, so they reach the same Database and cached state.
 */
using DataLayer;
using Microsoft.ApplicationBlocks.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using time.track.logic.Reporting;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track.logic
{
    public class Logic
    {
        /// <summary>
        /// Built in the constructor from the values Database resolved, not from the raw constructor
        /// arguments; its ConnectionString decides whether the version check runs.
        /// </summary>
        public DataLayer.DataLayer DbMethods { get; set; }
        public Parameters Parameters { get; set; }
        public Core Core { get; set; }
        public AuxiliarTablesDto AuxiliarTables { get; set; }
        public EmployeeDetailsDto EmployeeDetails { get; set; }

        /// <summary>
        /// Get-only and created once in the constructor; every lookup in this class, and the
        /// per-user context stamped in LoadEmployeeDetails, goes through its GenericRepository.
        /// </summary>
        public DataLayerDtos Database { get; }

        /// <summary>
        /// Assigned at the end of the constructor; LoadDetails and LogExceptions read ClientId and
        /// UseCloud to tag the portal header and log lines with the client in cloud mode.
        /// </summary>
        public string ClientId { get; set; }
        public bool UseCloud { get; set; }
        /// <summary>
        /// Base folder for the menu XML files read by GenerateMenuFromXml.
        /// </summary>
        public string RootPath { get; set; }

        public track.logic.Reporting.ReportsManager ReportsManager { get; set; }

        public Logic(string clientID, string picturesLocation, string sqlConnectionString, bool useCloud, string path, string language, string appVersion, bool checkDatabase)
        {
            // Database is created first because DbMethods takes its ClientId, ConnectionString,
            // UseCloud and CloudConnectionString from it.
            Database = new DataLayerDtos(useCloud, clientID, sqlConnectionString);
            DbMethods = new DataLayer.DataLayer(Database.ClientId, picturesLocation, Database.ConnectionString, Database.UseCloud, Database.CloudConnectionString);

            if (checkDatabase)
            {
                // The version check runs only with a non-empty connection string, and in cloud
                // mode it also needs a non-empty client id. For example, useCloud false with a
                // connection string runs it, while useCloud true with clientID "" skips it.
                if ((!useCloud || useCloud && (clientID != "")) && DbMethods.ConnectionString != "")
                {
                    DbMethods.CheckDatabaseVersion(path, language, appVersion);
                }
            }

            // Parameters, Core and ReportsManager receive this instance before ClientId, UseCloud
            // and RootPath are assigned below, so any read of those three during their
            // construction sees the default values.
            Parameters = new Parameters(this);
            Core = new Core(this);
            ReportsManager = new track.logic.Reporting.ReportsManager(this);
            // AuxiliarTables starts empty; its lists are filled only through LoadParameters, so
            // IsHoliday and the other cache readers need that call first.
            AuxiliarTables = new AuxiliarTablesDto();

            ClientId = clientID;
            UseCloud = useCloud;
            RootPath = path;
        }
        /// <summary>
        /// Replaces Parameters with the result built from all stored parameter rows, applies the
        /// configuration for the given pictures location, then refreshes every cached reference
        /// table.
        /// </summary>
        public void LoadParameters(string picturesLocattion)
        {
            Parameters = Parameters.LoadParameters(Parameters, Database.GetAllParameterDto());

            Parameters.LoadConfigurationParametro(picturesLocattion);
            // Copies the SendToCloud setting onto the shared repository, so repository operations
            // after this point follow the loaded parameter.
            Database.GenericRepository.SendToCloud = Parameters.ParametersDto.SendToCloud;

            // Runs after the parameters, so every reload of parameters also reloads the reference
            // tables held in AuxiliarTables.
            LoadAuxiliarTables();
        }

        /// <summary>
        /// Fetches each reference table once and keeps it in AuxiliarTables. Later readers (holiday
        /// checks, department CSS lookup, reason, sector and scale defaults, and the extra-hour
        /// sync) see the data as of the last call, not the live database state.
        /// </summary>
        private void LoadAuxiliarTables()
        {
            AuxiliarTables.AcademicDegrees = Database.GetAllAcademicDegreeDto();
            AuxiliarTables.AlertsTypes = Database.GetAllAlertsTypeDto();
            AuxiliarTables.AlertsEmailTemplates = Database.GetAllAlertsEmailTemplateDto();
            AuxiliarTables.AptitudeExams = Database.GetAllAptitudeExamDto();
            AuxiliarTables.Breaks = Database.GetAllBreakDto();
            AuxiliarTables.BreakTypes = Database.GetAllBreakTypeDto();
            AuxiliarTables.CareerFunctions = Database.GetAllCareerFunctionDto();
            AuxiliarTables.Cities = Database.GetAllCityDto();
            AuxiliarTables.CloudServiceTypes = Database.GetAllCloudServiceTypeDto();
            AuxiliarTables.Contingents = Database.GetAllContingentDto();
            AuxiliarTables.Contracts = Database.GetAllContractDto();
            AuxiliarTables.CostCenters = Database.GetAllCostCenterDto();
            AuxiliarTables.Countries = Database.GetAllCountryDto();
            AuxiliarTables.Departments = Database.GetAllDepartmentDto();
            AuxiliarTables.Devices = Database.GetAllDeviceDto();
            AuxiliarTables.DeviceTypeBrands = Database.GetAllDeviceTypeBrandDto();
            AuxiliarTables.DeviceTypeModels = Database.GetAllDeviceTypeModelDto();
            AuxiliarTables.DocumentTypes = Database.GetAllDocumentTypeDto();
            AuxiliarTables.Employees = Database.GetAllEmployeeDto();
            AuxiliarTables.EmployeeWorkCities = Database.GetAllEmployeeWorkCityDto();
            AuxiliarTables.ExpenseTypes = Database.GetAllExpenseTypeDto();
            AuxiliarTables.Functions = Database.GetAllFunctionDto();
            AuxiliarTables.Groups = Database.GetAllGroupDto(false);
            AuxiliarTables.Holidays = Database.GetAllHolidayDto();
            AuxiliarTables.HourPackageReasonConfigurations = Database.GetAllHourPackageReasonConfigurationDto();
            AuxiliarTables.MaterialRequestOptions = Database.GetAllMaterialRequestOptionDto();
            AuxiliarTables.MovimentReasons = Database.GetAllMovimentReasonDto();
            AuxiliarTables.MovimentTypes = Database.GetAllMovimentTypeDto();
            AuxiliarTables.MovimentDirections = Database.GetAllMovimentDirectionDto();
            AuxiliarTables.Nationalities = Database.GetAllNationalityDto();
            AuxiliarTables.NewTypes = Database.GetAllNewTypeDto();
            AuxiliarTables.OperationalRequirements = Database.GetAllOperationalRequirementDto();
            AuxiliarTables.Profiles = Database.GetAllProfileDto();
            AuxiliarTables.Schedules = Database.GetAllScheduleDto();
            AuxiliarTables.Reasons = Database.GetAllReasonDto();
            AuxiliarTables.Roles = Database.GetAllRoleDto();
            AuxiliarTables.SalaryTypes = Database.GetAllSalaryTypeDto();
            AuxiliarTables.ScaleRules = Database.GetAllScaleRuleDto();
            AuxiliarTables.ScalesServices = Database.GetAllScaleServiceDto();
            AuxiliarTables.Sectors = Database.GetAllSectorDto();
            AuxiliarTables.Skills = Database.GetAllSkillDto();
            AuxiliarTables.TaskManagementProfiles = Database.GetAllTaskManagementProfileDto();
            AuxiliarTables.TaskManagementUnits = Database.GetAllTaskManagementUnitDto();
            AuxiliarTables.TypeExtraHours = Database.GetAllTypeExtraHourDto();
            AuxiliarTables.TaskManagements = Database.GetAllTaskManagementDto();
            AuxiliarTables.Users = Database.GetAllUserDto();
            AuxiliarTables.VacationTypes = Database.GetAllVacationTypeDto();
            AuxiliarTables.Zones = Database.GetAllZoneDto();
        }

        /// <summary>
        /// A holiday row matches when its Day and Month equal the arguments and either its Year
        /// equals year or it is marked Fixed. A Fixed row therefore matches that day and month in
        /// every year, while a non-fixed row matches only in its own year. Any single match returns
        /// true.
        /// </summary>
        public bool IsHoliday(int day, int month, int year)
        {
            var holiday = AuxiliarTables.Holidays.Where(x => x.Day == day && x.Month == month && (x.Year == year || x.Fixed == true)).ToList();
            if (holiday != null && holiday.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resolves the user from userDto, or by idUsers with an empty login when userDto is null.
        /// When a user is found, it stamps the repository with that user's context and rebuilds
        /// EmployeeDetails with role and function list. When no user is found nothing changes, so
        /// EmployeeDetails keeps its previous value. The portal argument is not read here.
        /// </summary>
        public void LoadEmployeeDetails(string appName, UserDto userDto = null, Guid? idUsers = null, bool portal = false)
        {
            if (userDto == null) userDto = Database.GetUserDto(idUsers: idUsers, login: "");
            if (userDto != null)
            {
                // These repository fields are set before any further query, so the following
                // lookups and later writes through the same repository carry this user's employee
                // id, IP address, app name, browser and device info.
                Database.GenericRepository.IdEmployees = userDto.IdEmployees;
                Database.GenericRepository.IpAddress = Utils.LocalIPAddress();
                Database.GenericRepository.App = appName;
                Database.GenericRepository.BrowserInfo = SharedUtils.GetBrowserInfo();
                Database.GenericRepository.DeviceInfo = SharedUtils.GetDeviceInfo();

                // Details are loaded by the user's employee id, so the user row decides which
                // employee becomes the signed-in one.
                EmployeeDetails = Database.GetEmployeeDetailsDto(userDto.IdEmployees);
                // EmployeeDetails is replaced as a whole, so User, Role and FunctionList must be
                // reassigned after it. The role lookup uses the user id and the function list uses
                // the role id, which fixes this order.
                EmployeeDetails.User = userDto;
                EmployeeDetails.Role = Database.GetRoleByUserDto(EmployeeDetails.User.IdUsers);
                EmployeeDetails.FunctionList = Database.GetFunctionListDto(EmployeeDetails.Role.IdRoles);

                // When AdminApproval is -1, the flag follows the role: it is true only for the
                // admin role id. Any other value is converted by SharedUtils.GetBool.
                if (EmployeeDetails.User.AdminApproval == -1)
                {
                    if (EmployeeDetails.Role.IdRoles == AppIdentifiers.idRolesAdmin)
                    {
                        EmployeeDetails.User.AdminApprovalBool = true;
                    }
                    else
                    {
                        EmployeeDetails.User.AdminApprovalBool = false;
                    }
                }
                else
                {
                    EmployeeDetails.User.AdminApprovalBool = SharedUtils.GetBool(EmployeeDetails.User.AdminApproval);
                }

                // Date filters are reset to the application-wide defaults in Utils on every load.
                EmployeeDetails.StartDateFilters = Utils.appStartDate;
                EmployeeDetails.EndDateFilters = Utils.appEndDate;
            }
        }

        /// <summary>
        /// Fills the rest of EmployeeDetails and, for the portal, the header, company CSS, trees,
        /// menus and home page. It needs LoadEmployeeDetails to have run; with EmployeeDetails null
        /// it returns without doing anything.
        /// </summary>
        public void LoadDetails(bool portal = false, Dictionary<string, bool> moduleDictionary = null)
        {
            if (EmployeeDetails != null)
            {
                EmployeeDetails.EmployeePicture = Database.GetEmployeePictureDtoByEmployee(EmployeeDetails.Employee.IdEmployees);

                // Cost centers, departments, devices and employees are scoped to the user. The
                // role's IsAdmin flag is passed so the repository can widen the scope; the
                // employee list also gets OnlyIsDataBool and the employee's own id.
                EmployeeDetails.CostCenterList = Database.GetCostCenterListDtoByUser(EmployeeDetails.User.IdUsers, EmployeeDetails.Role.IsAdmin);
                EmployeeDetails.DepartmentList = Database.GetDepartmentListDtoByUser(EmployeeDetails.User.IdUsers, EmployeeDetails.Role.IsAdmin);
                EmployeeDetails.DeviceList = Database.GetDeviceListDtoByUser(EmployeeDetails.User.IdUsers, EmployeeDetails.Role.IsAdmin);
                EmployeeDetails.EmployeeList = Database.GetEmployeeListDtoByUser(EmployeeDetails.User.IdUsers, EmployeeDetails.Role.IsAdmin, EmployeeDetails.Role.OnlyIsDataBool, EmployeeDetails.Employee.IdEmployees);
                // Profiles and schedules are keyed by the department ids just loaded, so these two
                // lines must stay after DepartmentList is assigned. An empty department list
                // yields lookups for no departments.
                EmployeeDetails.ProfileList = Database.GetProfileListDtos(EmployeeDetails.DepartmentList.Select(x => x.IdDepartment).ToList());
                EmployeeDetails.ScheduleList = Database.GetScheduleListDtos(EmployeeDetails.DepartmentList.Select(x => x.IdDepartment).ToList());
                // Superiors come from the lookup by employee and subordinates from the lookup by
                // superior, both keyed on this employee's id.
                EmployeeDetails.EmployeeSuperiorList = Database.GetEmployeeSuperiorListDtoByEmployee(EmployeeDetails.Employee.IdEmployees);
                EmployeeDetails.EmployeeSubordinatesList = Database.GetEmployeeSuperiorListDtoBySuperior(EmployeeDetails.Employee.IdEmployees);

                // With AllReasonsAvailable set, the list comes from the cached table through
                // DeepClone instead of a per-user query. The sector and scale blocks below follow
                // the same rule with their own flags.
                if (EmployeeDetails.User.AllReasonsAvailable)
                {
                    EmployeeDetails.ReasonList = AuxiliarTables.Reasons.DeepClone();
                }
                else
                {
                    EmployeeDetails.ReasonList = Database.GetReasonListDtoByUser(EmployeeDetails.User.IdUsers);
                }
                if (EmployeeDetails.User.AllSectorsAvailable)
                {
                    EmployeeDetails.SectorList = AuxiliarTables.Sectors.DeepClone();
                }
                else
                {
                    EmployeeDetails.SectorList = Database.GetSectorListDtoByUser(EmployeeDetails.User.IdUsers);
                }
                if (EmployeeDetails.User.AllScalesAvailable)
                {
                    EmployeeDetails.ScaleServiceList = AuxiliarTables.ScalesServices.DeepClone();
                }
                else
                {
                    EmployeeDetails.ScaleServiceList = Database.GetScaleServiceListDtoByUser(EmployeeDetails.User.IdUsers);
                }

                if (portal)
                {
                    // The header shows the employee name, or the username when the name is null or
                    // empty. In cloud mode the client id is appended in parentheses, so a name N
                    // with client C becomes "N (C)".
                    EmployeeDetails.HeaderName = String.IsNullOrEmpty(EmployeeDetails.Employee.Name) ? EmployeeDetails.User.Username : EmployeeDetails.Employee.Name;
                    if (UseCloud) { EmployeeDetails.HeaderName += " (" + ClientId + ")"; }
                    // The company CSS is taken from the employee's department, walking up the
                    // parent chain in GetTopCompanyCss.
                    LoadTopCompanyCss(EmployeeDetails.Employee.IdDepartment);

                    // Both tree helpers receive this instance and run after the lists above are
                    // set.
                    var tree = Utils.GetDepartmentsEmployeesTree(this);
                    EmployeeDetails.TreeDepartmentsList = tree.TreeDepartments;
                    EmployeeDetails.TreeDepartmentsEmployeesList = tree.TreeDepartmentEmployees;

                    var treeTask = Utils.GetCostCenterTask(this);
                    EmployeeDetails.TreeCostCenterList = treeTask.TreeCostCenter;
                    EmployeeDetails.TreeCostCenterTasksList = treeTask.TreeCostCenterTask;

                    // The menus are filtered with the same IsAdmin flag and FunctionList that
                    // FunctionExists uses.
                    GenerateMenuFromXml(EmployeeDetails.Role.IsAdmin, EmployeeDetails.FunctionList, moduleDictionary);

                    // The dashboard is the default home. Only when the dashboard function is
                    // absent are the others tried, in the order below, and the first one found
                    // wins; if none is present the dashboard URL stays. For example, a user with
                    // read-only movements and vacations but no dashboard lands on
                    // AllMovements.aspx.
                    string homeUrl = "../Common/DashboardStack.aspx";
                    // 1) check Portal Dashboard
                    if (!FunctionExists(AppIdentifiers.idFunctionstimetrackPortalDashboard))
                    {
                        // 2) check Moviments Full Access
                        if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMovimentsUpdate))
                        {
                            homeUrl = "../Attendance/EmployeeMovements.aspx";
                        }
                        // 3) check Moviments Read Only
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMovimentsRead))
                        {
                            homeUrl = "../Attendance/AllMovements.aspx";
                        }
                        // 4) check Resumo de Dia
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalDayResume))
                        {
                            homeUrl = "../Attendance/EmployeeWorkResumeNew.aspx";
                        }
                        // 5) check Resumo de Mês
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMonthResume))
                        {
                            homeUrl = "../Attendance/EmployeeWorkResume.aspx";
                        }
                        // 6) check Consultar Requerimentos
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalTrackingRequests))
                        {
                            homeUrl = "../Attendance/ConsultTrackingRequests.aspx";
                        }
                        // 7) check Consultar Ausências
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalAbsencesRead))
                        {
                            homeUrl = "../AbsencesVacations/FormConsultAbsences.aspx";
                        }
                        // 8) check Consultar Vacations
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalVacationsRead))
                        {
                            homeUrl = "../AbsencesVacations/Vacations.aspx";
                        }
                        // 9) check Change Password
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalConfigurationsChangePassword))
                        {
                            homeUrl = "../Common/EditAcount.aspx";
                        }
                        // 10) check Material Requisition
                        else if (FunctionExists(AppIdentifiers.idFunctionstimetrackPortalMaterialRequisition))
                        {
                            homeUrl = "../MaterialRequest/MaterialRequestList.aspx";
                        }
                    }
                    EmployeeDetails.HomeUrl = homeUrl;


                    // The access home page is fixed and does not depend on the function list.
                    EmployeeDetails.HomeUrlAccess = "../Common/DashboardAccess.aspx";

                    EmployeeDetails.ColorsList = track.logic.Utils.FinalColorList();
                }
            }
        }

        /// <summary>
        /// Stores the resolved CSS on EmployeeDetails, so EmployeeDetails must already be set.
        /// </summary>
        private void LoadTopCompanyCss(Guid idDepartment)
        {
            EmployeeDetails.CompanyCSS = GetTopCompanyCss(idDepartment);
        }
        /// <summary>
        /// Walks up the department hierarchy in the cached Departments table until it finds a
        /// department with non-empty Css. It returns an empty string on reaching the
        /// AppIdentifiers.idDepartment id or a department id not present in the cache. Example: an
        /// employee in department C with no Css, whose parent B has Css, gets B's Css; if B also
        /// has none, the walk continues to B's parent.
        /// </summary>
        private string GetTopCompanyCss(Guid idDepartment)
        {
            if (idDepartment == AppIdentifiers.idDepartment)//no top company
            {
                return string.Empty;
            }

            // Only the cached departments are searched, so a department added since the last
            // LoadParameters is not found and yields an empty string.
            var departmentDto = AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == idDepartment);
            if (departmentDto != null)
            {
                if (!string.IsNullOrEmpty(departmentDto.Css))
                {
                    return departmentDto.Css;
                }
                else
                {
                    // Recursively check the parent
                    return GetTopCompanyCss(departmentDto.IdFather.Value);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Check if function exist
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool FunctionExists(string id) => FunctionExists(Guid.Parse(id));

        /// <summary>
        /// Check if function exist
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool FunctionExists(Guid id) => EmployeeDetails.FunctionList != null && EmployeeDetails.FunctionList.Any(f => f.IdFunctions == id);

        /// <summary>
        /// Logs ex at error level through AppLog. A caller-supplied message is logged as is.
        /// Otherwise one is built from methodName, ex.Message and ex.StackTrace; in cloud mode it
        /// is prefixed with the client id, left-aligned and padded to 20 characters, so log lines
        /// from different clients line up. With an empty errorMessage, ex is dereferenced, so it
        /// must be non-null in that case.
        /// </summary>
        public void LogExceptions(string errorMessage, Exception ex, string methodName)
        {
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = (UseCloud ? $"{ClientId,-20}" : "") + "Error on " + methodName + ": " + ex.Message + " | StackTrace: " + ex.StackTrace;
            }
            AppLog.Log.Error(errorMessage, ex);
        }

        /// <summary>
        /// Assembles everything about one employee for editing: the employee and department, then
        /// each per-employee list wrapped in a BindingList so list changes raise notifications to
        /// bound controls, then the linked user's role and scope lists. The repository methods take
        /// id lists, so a single-element list is built once and reused. EmployeeDetails must be
        /// loaded, because the document list and EmployeeMine depend on the signed-in employee.
        /// </summary>
        public EmployeeAggregateDto GetEmployeeAggregateDto(Guid idEmployees)
        {
            var employeeAggregateDto = new EmployeeAggregateDto();
            var idEmployeesList = new List<Guid> { idEmployees };

            // Employee and Department come from the same details query used for the signed-in
            // user.
            var employeeDetailsDto = Database.GetEmployeeDetailsDto(idEmployees);
            employeeAggregateDto.Employee = employeeDetailsDto.Employee;
            employeeAggregateDto.Department = employeeDetailsDto.Department;

            employeeAggregateDto.EmployeeContractList = new BindingList<EmployeeContractDto>(Database.GetEmployeeContractListDto(idEmployeesList));
            employeeAggregateDto.EmployeeContingentList = new BindingList<EmployeeContingentDto>(Database.GetEmployeeContingentListDto(idEmployeesList));
            employeeAggregateDto.EmployeeContingentValueList = new BindingList<EmployeeContingentValueDto>(Database.GetEmployeeContingentValueListDto(idEmployeesList));
            employeeAggregateDto.EmployeeTypeExtraHourList = new BindingList<EmployeeTypeExtraHourDto>(Database.GetEmployeeTypeExtraHourListDto(idEmployeesList));
            employeeAggregateDto.EmployeeWorkCityList = new BindingList<EmployeeWorkCityDto>(Database.GetEmployeeWorkCityListDto(idEmployeesList));
            employeeAggregateDto.EmployeeSuperiorList = new BindingList<EmployeeSuperiorDto>(Database.GetEmployeeSuperiorListDto(idEmployeesList));
            employeeAggregateDto.VacationResumeList = new BindingList<VacationResumeDto>(Database.GetVacationResumeListDto(idEmployeesList));
            employeeAggregateDto.EmployeeNotAllowVacationList = new BindingList<EmployeeNotAllowVacationDto>(Database.GetEmployeeNotAllowVacationListDto(idEmployeesList));
            employeeAggregateDto.EmployeeProfileList = new BindingList<EmployeeProfileDto>(Database.GetEmployeeProfileListDto(idEmployeesList));
            employeeAggregateDto.EmployeeScaleServiceList = new BindingList<EmployeeScaleServiceDto>(Database.GetEmployeeScaleServiceListDto(idEmployeesList));
            employeeAggregateDto.HourPackageList = new BindingList<HourPackageDto>(Database.GetHourPackageListDto(idEmployeesList, null, null));
            employeeAggregateDto.HourPackageManualAdjustmentList = new BindingList<HourPackageManualAdjustmentDto>(Database.GetHourPackageManualAdjustmentListDto(idEmployeesList));
            employeeAggregateDto.EmployeeAutomaticInOutList = new BindingList<EmployeeAutomaticInOutDto>(Database.GetEmployeeAutomaticInOutListDto(idEmployeesList));
            employeeAggregateDto.EmployeeWorkRegimeList = new BindingList<EmployeeWorkRegimeDto>(Database.GetEmployeeWorkRegimeByEmployee(idEmployeesList));
            employeeAggregateDto.EmployeeZoneList = new BindingList<EmployeeZoneDto>(Database.GetEmployeeZoneListDto(idEmployeesList));
            employeeAggregateDto.EmployeeTaskManagementList = new BindingList<EmployeeTaskManagementDto>(Database.GetEmployeeTaskManagementListDto(idEmployeesList));
            employeeAggregateDto.EmployeeDocumentTypeList = new BindingList<EmployeeDocumentTypeDto>(Database.GetEmployeeDocumentTypeListDto(idEmployeesList));
            employeeAggregateDto.EmployeeSalaryList = new BindingList<EmployeeSalaryDto>(Database.GetEmployeeSalaryListDto(idEmployeesList));
            // Documents are filtered by the signed-in employee's AllowAllDocumentsType and id, not
            // by those of the employee being loaded.
            employeeAggregateDto.DocumentList = new BindingList<DocumentDto>(Database.GetDocumentListDto(idEmployeesList, EmployeeDetails.Employee.AllowAllDocumentsType, EmployeeDetails.Employee.IdEmployees));
            employeeAggregateDto.AptitudeExamEmployeeList = new BindingList<AptitudeExamEmployeeDto>(Database.GetAptitudeExamEmployeeListDto(idEmployeesList));
            employeeAggregateDto.EmployeeCareerFunctionList = new BindingList<EmployeeCareerFunctionDto>(Database.GetEmployeeCareerFunctionListDto(idEmployeesList));
            employeeAggregateDto.EmployeeOperationalSkillList = new BindingList<EmployeeOperationalSkillDto>(Database.GetEmployeeOperationalSkillListDto(idEmployeesList));
            employeeAggregateDto.EmployeeSkillList = new BindingList<EmployeeSkillDto>(Database.GetEmployeeSkillListDto(idEmployeesList));
            employeeAggregateDto.TrainingList = new BindingList<TrainingDto>(Database.GetTrainingListDto(idEmployeesList));
            employeeAggregateDto.RfidCardList = new BindingList<RfidCardDto>(Database.GetRfidCardListDto(idEmployeesList));
            employeeAggregateDto.EmployeeQRCodeList = new BindingList<EmployeeQRCodeDto>(Database.GetEmployeeQRCodeListDto(idEmployeesList, false));
            employeeAggregateDto.PlateList = new BindingList<PlateDto>(Database.GetPlateListDto(idEmployeesList));
            employeeAggregateDto.TagList = new BindingList<TagDto>(Database.GetTagListDto(idEmployeesList));
            employeeAggregateDto.GroupList = new BindingList<GroupDto>(Database.GetGroupListDto(idEmployeesList));
            employeeAggregateDto.AiEmployeeAllowedScheduleList = new BindingList<AiEmployeeAllowedScheduleDto>(Database.GetAiEmployeeAllowedSchedulesByEmployee(idEmployeesList));
            employeeAggregateDto.AiEmployeeParameterList = new BindingList<AiEmployeeParameterDto>(Database.GetAiEmployeeParametersByEmployee(idEmployeesList));

            // The user is looked up by employee id. An employee without a user gets an empty
            // RoleDto and empty user lists instead of nulls.
            employeeAggregateDto.User = Database.GetUserDto(idEmployee: idEmployees);
            if (employeeAggregateDto.User != null)
            {
                employeeAggregateDto.Role = Database.GetRoleByUserDto(employeeAggregateDto.User.IdUsers);
                employeeAggregateDto.UserDeviceList = Database.GetDeviceListDtoByUser(employeeAggregateDto.User.IdUsers);
                // User departments are fetched only for a non-admin role whose OnlyIsDataBool is
                // false; admin roles, OnlyIsDataBool roles and a null role get an empty list.
                if (employeeAggregateDto.Role != null && employeeAggregateDto.Role.IdRoles != AppIdentifiers.idRolesAdmin && employeeAggregateDto.Role.OnlyIsDataBool == false)
                    employeeAggregateDto.UserDepartmentList = Database.GetDepartmentListDtoByUser(employeeAggregateDto.User.IdUsers, employeeAggregateDto.Role.IsAdmin);
                else
                {
                    employeeAggregateDto.UserDepartmentList = new List<DepartmentDto>();
                }
                // For reasons, sectors and scales, an empty list is stored when the matching
                // AllReasonsAvailable, AllSectorsAvailable or AllScalesAvailable flag is set, so
                // an empty list here does not by itself mean no access.
                if (employeeAggregateDto.User.AllReasonsAvailable == false)
                {
                    employeeAggregateDto.UserReasonList = Database.GetReasonListDtoByUser(employeeAggregateDto.User.IdUsers);
                }
                else
                {
                    employeeAggregateDto.UserReasonList = new List<ReasonDto>();
                }
                if (employeeAggregateDto.User.AllSectorsAvailable == false)
                {
                    employeeAggregateDto.UserSectorList = Database.GetSectorListDtoByUser(employeeAggregateDto.User.IdUsers);
                }
                else
                {
                    employeeAggregateDto.UserSectorList = new List<SectorDto>();
                }
                if (employeeAggregateDto.User.AllScalesAvailable == false)
                {
                    employeeAggregateDto.UserScaleServiceList = Database.GetScaleServiceListDtoByUser(employeeAggregateDto.User.IdUsers);
                }
                else
                {
                    employeeAggregateDto.UserScaleServiceList = new List<ScaleServiceDto>();
                }
            }
            else
            {
                employeeAggregateDto.Role = new RoleDto();

                employeeAggregateDto.UserDeviceList = new List<DeviceDto>();
                employeeAggregateDto.UserDepartmentList = new List<DepartmentDto>();
                employeeAggregateDto.UserReasonList = new List<ReasonDto>();
                employeeAggregateDto.UserSectorList = new List<SectorDto>();
                employeeAggregateDto.UserScaleServiceList = new List<ScaleServiceDto>();
            }

            // True when the loaded employee is the signed-in one.
            employeeAggregateDto.EmployeeMine = idEmployees == EmployeeDetails.Employee.IdEmployees;
            // Core computes the employee parameters from the employee already placed on the
            // aggregate.
            employeeAggregateDto.EmployeeParameters = Core.GetEmployeeParametersDto(employeeAggregateDto.Employee);

            //sync TypeExtraHours list
            var existingTypeExtraHoursIds = new HashSet<Guid>(employeeAggregateDto.EmployeeTypeExtraHourList?.Select(x => x.IdTypeExtraHours) ?? Enumerable.Empty<Guid>());
            // Each cached extra-hour type without a row for this employee is turned into a row,
            // added to the aggregate and saved through AddEmployeeTypeExtraHourDto, so loading an
            // aggregate can write to the database. Example: cached types A, B and C with an
            // existing row only for A add and save rows for B and C; a second load adds nothing.
            var typeExtraHoursList = AuxiliarTables.TypeExtraHours.Where(x => !existingTypeExtraHoursIds.Contains(x.IdTypeExtraHours)).Select(x => x.ToEmployeeTypeExtraHourDto(idEmployees));
            foreach (var typeExtraHours in typeExtraHoursList)
            {
                employeeAggregateDto.EmployeeTypeExtraHourList.Add(typeExtraHours);
                Database.AddEmployeeTypeExtraHourDto(typeExtraHours);
            }

            return employeeAggregateDto;
        }

        /// <summary>
        /// Builds both menus from menu.xml and menu_access.xml under RootPath\Content\Menu with the
        /// same filters and stores them on EmployeeDetails, which must already exist. Each call
        /// reloads the files.
        /// </summary>
        public void GenerateMenuFromXml(bool isAdmin, List<FunctionDto> functionList, Dictionary<string, bool> moduleDictionary)
        {
            EmployeeDetails.MenuItems = GenerateMenu(Path.Combine(RootPath, "Content\\Menu\\menu.xml"), isAdmin, functionList, moduleDictionary);
            EmployeeDetails.MenuItemsAccess = GenerateMenu(Path.Combine(RootPath, "Content\\Menu\\menu_access.xml"), isAdmin, functionList, moduleDictionary);
        }

        /// <summary>
        /// Reads the top-level Item elements of one menu file in order and returns the visible
        /// ones. A separator is held as pending and added only just before the next item that ends
        /// up visible. A separator with nothing visible after it is therefore dropped, and of
        /// several separators in a row only the last is kept. Sub-items follow the same rule inside
        /// each parent.
        /// </summary>
        private List<MenuItem> GenerateMenu(string filePath, bool isAdmin, List<FunctionDto> functionList, Dictionary<string, bool> moduleDictionary)
        {
            var xdoc = XDocument.Load(filePath);
            var menuItems = new List<MenuItem>();
            bool pendingSeparator = false;
            MenuItem separatorMenuItem = null;

            foreach (var item in xdoc.Root.Elements("Item"))
            {
                // Only the presence of the IsSeparator attribute matters; its value is not read.
                if (item.Attribute("IsSeparator") != null)
                {
                    var separatorText = GetMenuText(item);
                    separatorMenuItem = new MenuItem { IsSeparator = true, Text = separatorText };
                    pendingSeparator = true;
                    continue;
                }

                var text = GetMenuText(item);
                var url = item.Attribute("Url")?.Value;

                var menuItem = new MenuItem
                {
                    Id = item.Attribute("Id")?.Value,
                    Icon = item.Attribute("Icon")?.Value,
                    IconSelected = item.Attribute("IconSelected")?.Value,
                    Text = text,
                    Url = url,
                    Roles = item.Attribute("Roles")?.Value
                };

                // Sub-items are filtered before the parent's own access is checked, because a
                // parent without a URL is shown only when at least one sub-item survived.
                var subItems = item.Element("SubItems");
                if (subItems != null)
                {
                    bool pendingSubSeparator = false;
                    MenuItem separatorSubMenuItem = null;

                    foreach (var subItem in subItems.Elements("Item"))
                    {
                        // Sub-item text is resolved before the separator check, so separators and
                        // items share GetMenuText.
                        var subText = GetMenuText(subItem);

                        if (subItem.Attribute("IsSeparator") != null)
                        {
                            separatorSubMenuItem = new MenuItem { IsSeparator = true, Text = subText };
                            pendingSubSeparator = true;
                            continue;
                        }

                        // A sub-item is hidden only by its own HasAccess result; the parent's
                        // Roles and Module do not apply to it.
                        if (!HasAccess(subItem, isAdmin, functionList, moduleDictionary))
                            continue;

                        if (pendingSubSeparator && separatorSubMenuItem != null)
                        {
                            menuItem.SubItems.Add(separatorSubMenuItem);
                            pendingSubSeparator = false;
                            separatorSubMenuItem = null;
                        }

                        menuItem.SubItems.Add(new MenuItem
                        {
                            Id = subItem.Attribute("Id")?.Value,
                            Roles = subItem.Attribute("Roles")?.Value,
                            Icon = subItem.Attribute("Icon")?.Value,
                            IconSelected = subItem.Attribute("IconSelected")?.Value,
                            Text = subText,
                            Url = subItem.Attribute("Url")?.Value
                        });
                    }
                }

                // A top item is kept when it has a non-blank URL and passes HasAccess, or when it
                // has a blank URL and at least one visible sub-item; in the second case the item's
                // own HasAccess result is not used. An item with both a URL and sub-items is
                // judged only by its own access.
                var hasAccess = HasAccess(item, isAdmin, functionList, moduleDictionary);
                if ((!(string.IsNullOrWhiteSpace(url)) && hasAccess) ||
                     (string.IsNullOrWhiteSpace(url) && menuItem.SubItems.Any()))
                {
                    if (pendingSeparator && separatorMenuItem != null)
                    {
                        menuItems.Add(separatorMenuItem);
                        pendingSeparator = false;
                        separatorMenuItem = null;
                    }

                    menuItems.Add(menuItem);
                }
            }

            return menuItems;
        }

        /// <summary>
        /// Checks in a fixed order. A Module attribute switched off in moduleDictionary hides the
        /// node even for admins; otherwise admins see it; otherwise a node with no Roles is open to
        /// all. Otherwise the comma-separated Roles values, trimmed and compared
        /// case-insensitively, must include the id of at least one function in functionList. A
        /// module absent from the dictionary, or a null dictionary, does not filter. Example: Roles
        /// " X, Y " allows a user whose functions include Y, written in any letter case.
        /// </summary>
        private bool HasAccess(XElement node, bool isAdmin, List<FunctionDto> functionList, Dictionary<string, bool> moduleDictionary)
        {
            // MODULE FILTER
            var module = node.Attribute("Module")?.Value;
            if (!string.IsNullOrEmpty(module) && moduleDictionary != null && moduleDictionary.ContainsKey(module) && moduleDictionary[module] == false)
            {
                return false;
            }

            // ADMIN BYPASS
            if (isAdmin)
            {
                return true;
            }

            var roles = node.Attribute("Roles")?.Value;
            if (string.IsNullOrEmpty(roles))
            {
                return true;
            }

            var allowedRoles = roles.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Trim());

            return functionList.Any(f => allowedRoles.Contains(f.IdFunctions.ToString(), StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Prefers the resource string named by ResourceKey. When there is no key, or the lookup
        /// gives null or empty, it falls back to the Text attribute, then Title, and can return
        /// null if neither exists.
        /// </summary>
        private string GetMenuText(XElement item)
        {
            string text = "";
            var localizedTextAttribute = item.Attribute("ResourceKey");
            if (localizedTextAttribute != null)
            {
                var textKey = localizedTextAttribute.Value;
                text = Resx.ResourceManager.GetString(textKey);
            }

            if (string.IsNullOrEmpty(text))
            {
                text = item.Attribute("Text")?.Value ?? item.Attribute("Title")?.Value;
            }

            return text;
        }

        /// <summary>
        /// Keeps only alert types with IsTime set and projects them to anonymous Id/Text pairs
        /// sorted by display text. The Cast to object lets the anonymous type leave the method as a
        /// list usable as a combo data source.
        /// </summary>
        public List<object> GetTranslatedAlertsTypeComboSource(List<AlertsTypeDto> list)
        {
            return list
                .Where(a => a.IsTime)
                .Select(a => new
                {
                    Id = a.IdAlertsType,
                    Text = GetDisplayName(a)
                })
                .OrderBy(a => a.Text)
                .Cast<object>()
                .ToList();
        }

        /// <summary>
        /// Uses the resource string for ResourceKey when it is not null or whitespace, otherwise
        /// the stored Name.
        /// </summary>
        private string GetDisplayName(AlertsTypeDto dto)
        {
            string translated = Resx.ResourceManager.GetString(dto.ResourceKey);
            if (!string.IsNullOrWhiteSpace(translated))
            {
                return translated;
            }

            return dto.Name;
        }

        /// <summary>
        /// Lists the signed-in user's enabled devices for selection, reading
        /// EmployeeDetails.DeviceEnabledWithoutSystemList. Devices of the two types checked below
        /// expand into one entry per door configuration row, with Id "deviceId|doorNumber" and
        /// DisplayName "device name - door name". Every other device gives one entry whose Id is
        /// the device id. Example: such a device G with door rows 1 and 2 gives Ids "G|1" and
        /// "G|2"; with no rows it gives no entry at all.
        /// </summary>
        public List<DeviceWithInbioDto> GetDeviceWithInbioDtos()
        {
            var deviceWithInbioDto = new List<DeviceWithInbioDto>();
            // All door configurations are fetched once and filtered per device in memory, instead
            // of running one query per device.
            var allDeviceInbioConfigurationDto = Database.GetAllDeviceInbioConfigurationDto();
            foreach (var device in EmployeeDetails.DeviceEnabledWithoutSystemList)
            {
                if (device.Type == AppIdentifiers.idDevicesTypeZKInbio || device.Type == AppIdentifiers.idDevicesTypeZKC3)
                {
                    foreach (var deviceInbioConfigurationDto in allDeviceInbioConfigurationDto.Where(x => x.IdDevices == device.IdDevices))
                    {
                        deviceWithInbioDto.Add(new DeviceWithInbioDto
                        {
                            Id = device.IdDevices.ToString() + "|" + deviceInbioConfigurationDto.DoorNumber,
                            IdDevices = device.IdDevices,
                            DisplayName = device.Name + " - " + deviceInbioConfigurationDto.DoorName,
                            Name = device.Name,
                            Type = device.Type,
                            DoorNumber = deviceInbioConfigurationDto.DoorNumber
                        });
                    }
                }
                else
                {
                    deviceWithInbioDto.Add(new DeviceWithInbioDto
                    {
                        Id = device.IdDevices.ToString(),
                        IdDevices = device.IdDevices,
                        DisplayName = device.Name,
                        Name = device.Name,
                        Type = device.Type
                    });
                }
            }
            return deviceWithInbioDto;
        }
    }
}
