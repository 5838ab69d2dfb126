/*
 * Imports employees from the uMan API into the local database, creating departments and employees
 * that are missing and updating the ones already known. New rows are added to the in-memory
 * auxiliary tables as well as the database, so later employees in the same run find them. A
 * failure on one employee is logged and the loop moves on to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using time.track.logic;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;


namespace time.track
{
    internal partial class timetrackService
    {
        /// <summary>
        /// Imports nothing unless the connection test succeeds. Otherwise it fetches the employee
        /// list and matches each entry against the cached departments and employees.
        /// </summary>
        private async Task uManImportEmployees(string apiUrl, string login, string pass)
        {
            uManWS uManApi = new uManWS(apiUrl, login, pass);
            if (await uManApi.TestConnection())
            {
                var dtAllEmployees = Logic.DbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), true, false);
                List<uManWS.EmployeeUMan> listEmployees = await uManApi.GetEmployees("", 180);

                // An empty or missing list is logged and ends the import with nothing changed.
                if (listEmployees == null || listEmployees.Count == 0)
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Error get employees from API");
                    return;
                }

                foreach (var employee in listEmployees)
                {
                    try
                    {
                        if (Logic.UseCloud)
                        {
                            // In cloud mode, only employees whose companyToken equals this
                            // client's id are imported. The others are skipped.
                            if (employee.companyToken != Logic.ClientId)
                                continue;
                        }

                        // Departments are matched by Code. A missing one is created under
                        // AppIdentifiers.idDepartment and cached, so later employees of that
                        // department reuse it instead of inserting it again.
                        var department = Logic.AuxiliarTables.Departments.FirstOrDefault(x => x.Code == employee.departmentId);
                        if (department == null)
                        {
                            department = new DepartmentDto
                            {
                                Code = employee.departmentId,
                                Name = employee.departmentDescription,
                                IdFather = AppIdentifiers.idDepartment
                            };
                            Logic.Database.AddDepartmentDto(department);
                            Logic.AuxiliarTables.Departments.Add(department);
                        }

                        // Only digits are kept, so "E-0042" becomes 42. An id with no digits, or
                        // too many, makes int.Parse throw; the catch below logs it and skips that
                        // employee.
                        string cleanedId = Regex.Replace(employee.employeeId, "[^\\d]", ""); // Remove non-digit characters
                        int number = int.Parse(cleanedId);

                        // The resignation date counts only when it is later than admission.
                        // Otherwise the exit date is 2100-12-31, and the employee stays enabled
                        // until the exit date has passed.
                        DateTime dtExit = employee.resignationDate > employee.admissionDate ? employee.resignationDate : new DateTime(2100, 12, 31);
                        bool enable = dtExit >= DateTime.Now ? true : false;

                        // An employee matches on the parsed number or on the raw id, so a change
                        // in either one still finds the same record.
                        var emp = Logic.AuxiliarTables.Employees.FirstOrDefault(x => x.Number == number || x.RhEmployeeNumber == employee.employeeId);

                        if (emp == null)
                        {
                            emp = new EmployeeDto()
                            {
                                Number = number,
                                RhEmployeeNumber = employee.employeeId,
                                Name = employee.name,
                                IdDepartment = department.IdDepartment,
                                JoinDateDecrypt = employee.admissionDate,
                                ExitDateDecrypt = dtExit,
                                CompanyNumber = employee.companyToken,
                                CompanyName = employee.companyToken,
                                Enable = enable,
                            };

                            Logic.Database.AddEmployeeDto(emp);
                            // Caching the new employee makes a repeat of the same id later in the
                            // list update it rather than insert a second row.
                            Logic.AuxiliarTables.Employees.Add(emp);
                        }
                        else
                        {
                            emp.Number = number;
                            emp.RhEmployeeNumber = employee.employeeId;
                            emp.Name = employee.name;
                            emp.IdDepartment = department.IdDepartment;
                            emp.JoinDateDecrypt = employee.admissionDate;
                            emp.ExitDateDecrypt = dtExit;
                            emp.Enable = enable;
                            emp.CompanyNumber = employee.companyToken;
                            emp.CompanyName = employee.companyToken;
                            Logic.Database.UpdateEmployeeDto(emp);
                        }

                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error((UseCloud ? ClientId : "") + " Error import employee " + employee.employeeId + " from uMan", ex);
                    }
                }

            }
            else
            {
                // A failed connection is logged only at Debug level and imports nothing.
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Error connect to uMan API");
            }
        }

    }

}
