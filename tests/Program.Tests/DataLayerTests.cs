/*
 * Integration tests that drive the DataLayerDtos data-access layer against the database the
 * DatabaseFixture provides, checking install state, CRUD with soft delete, filtered and sorted
 * lists, date ranges, HR import columns, training totals and visitor navigation. Two helpers
 * insert a department and an employee and assert that each insert succeeds. Each test uses its own
 * employee and visitor numbers and names, and filters its reads by them, because all tests write
 * into the same database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer;
using time.track.logic;
using track.domain;
using track.domain.Entities;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// xUnit does not run classes in the same collection in parallel, so these tests never write to
    /// the shared database at the same time.
    /// </summary>
    [Collection("database")]
    public class DataLayerTests
    {
        private readonly DatabaseFixture _db;
        private readonly DataLayerDtos _dtos;

        public DataLayerTests(DatabaseFixture db)
        {
            _db = db;
            // xUnit builds a new class instance for each test, so each test gets a fresh
            // DataLayerDtos over the same connection string.
            _dtos = new DataLayerDtos(false, "", db.ConnectionString);
        }

        private DepartmentDto NewDepartment(string name)
        {
            var department = new DepartmentDto { Name = name, Code = name, IdFather = AppIdentifiers.idDepartment };
            // NewEmployee reads department.IdDepartment right after this, so the add must write
            // the new key back into the DTO.
            Assert.True(_dtos.AddDepartmentDto(department));
            return department;
        }

        private EmployeeDto NewEmployee(DepartmentDto department, int number, string name)
        {
            // The fiscal number is built from the employee number, so 7001 gives "507001", which
            // the details read checks below.
            var employee = new EmployeeDto { Number = number, Name = name, IdDepartment = department.IdDepartment, Enable = true, FiscalNumberDecrypt = "50" + number };
            Assert.True(_dtos.AddEmployeeDto(employee));
            return employee;
        }

        [Fact]
        public void A_new_database_is_installed_at_the_program_version_with_its_base_rows()
        {
            // A fresh install should report the program version and include an admin user
            // (password admin) with the admin role. The same login with a wrong password returns
            // null.
            Assert.Equal(DatabaseFixture.AppVersion, UtilsDatabase.GetDatabaseVersion(_db.ConnectionString));
            var admin = _dtos.GetUserDto(login: "admin", password: "admin");
            Assert.Equal(AppIdentifiers.idUsers, admin.IdUsers);
            Assert.Equal(AppIdentifiers.idRolesAdmin, _dtos.GetRoleByUserDto(admin.IdUsers).IdRoles);
            Assert.Null(_dtos.GetUserDto(login: "admin", password: "wrong"));
        }

        [Fact]
        public void An_employee_is_added_read_updated_and_soft_deleted_with_its_department()
        {
            var department = NewDepartment("Finance");
            var employee = NewEmployee(department, 7001, "Ana Silva");
            // Adding writes the generated key back into the DTO, so it must no longer be
            // Guid.Empty.
            Assert.NotEqual(Guid.Empty, employee.IdEmployees);

            var details = _dtos.GetEmployeeDetailsDto(employee.IdEmployees);
            Assert.Equal("Ana Silva", details.Employee.Name);
            Assert.Equal("Finance", details.Department.Name);
            Assert.Equal("507001", details.Employee.FiscalNumberDecrypt);

            employee.Name = "Ana Sousa";
            Assert.True(_dtos.UpdateEmployeeDto(employee));
            Assert.Equal("Ana Sousa", _dtos.GetEmployeeDto(employee.IdEmployees).Name);

            // The delete is a soft delete. The row stays readable with DeletedAt set, but the full
            // list and the details view leave it out, and the audit log records a "Delete" action.
            Assert.True(_dtos.DeleteEmployeeDto(employee.IdEmployees));
            Assert.NotNull(_dtos.GetEmployeeDto(employee.IdEmployees).DeletedAt);
            Assert.DoesNotContain(_dtos.GetAllEmployeeDto(), e => e.IdEmployees == employee.IdEmployees);
            Assert.Null(_dtos.GetEmployeeDetailsDto(employee.IdEmployees));
            Assert.Contains(_dtos.GetAuditLogDto(), a => a.RecordId == employee.IdEmployees && a.Action == "Delete");
        }

        [Fact]
        public void GetAll_sorts_by_the_named_column_and_appends_the_callers_filter()
        {
            var zulu = new ExportModelGroupDto { Name = "Zulu export", IsActive = true };
            var alpha = new ExportModelGroupDto { Name = "Alpha export", IsActive = true };
            var off = new ExportModelGroupDto { Name = "Beta export", IsActive = false };
            foreach (var group in new[] { zulu, alpha, off }) Assert.True(_dtos.AddExportModelGroupDto(group));

            // The suffix filter keeps only the groups this test added. The expected order is
            // alphabetical by name, and the inactive Beta group appears only in the unfiltered
            // list.
            var active = _dtos.GetActiveExportModelGroupDto().Select(x => x.Name).Where(n => n.EndsWith(" export")).ToList();
            Assert.Equal(new[] { "Alpha export", "Zulu export" }, active);
            Assert.Contains("Beta export", _dtos.GetAllExportModelGroupDto().Select(x => x.Name));
        }

        [Fact]
        public void Movements_of_an_employee_are_read_between_two_dates()
        {
            var employee = NewEmployee(NewDepartment("Stores"), 7002, "Rui Costa");
            // Two movements fall on 4 March and one falls on 5 March at 09:00, which lies outside
            // the queried day.
            foreach (var date in new[] { new DateTime(2024, 3, 4, 8, 58, 0), new DateTime(2024, 3, 4, 17, 2, 0), new DateTime(2024, 3, 5, 9, 0, 0) })
                Assert.True(_dtos.AddMovementDto(new MovementDto { IdEmployee = employee.IdEmployees, Date = date, MovimentType = AppIdentifiers.idMovimentsTypeEntryWork, IsTimeMoviment = true, Approved = true, ApprovedBySuperior = true, WorkCode = "0" }));

            // The range runs from midnight on 4 March to GetEndDay of that date, and the two
            // results come back in ascending time order.
            var day = _dtos.GetMovementListDto(new List<Guid> { employee.IdEmployees }, new DateTime(2024, 3, 4), new DateTime(2024, 3, 4).GetEndDay());
            Assert.Equal(new[] { new DateTime(2024, 3, 4, 8, 58, 0), new DateTime(2024, 3, 4, 17, 2, 0) }, day.Select(m => m.Date));
        }

        [Fact]
        public void The_services_employee_table_holds_the_columns_the_HR_import_reads()
        {
            var employee = NewEmployee(NewDepartment("Plant"), 7003, "Maria Reis");
            employee.RhEmployeeNumber = "E-7003";
            Assert.True(_dtos.UpdateEmployeeDto(employee));
            // The class is fully qualified because it has the same name as its DataLayer
            // namespace.
            var dbMethods = new DataLayer.DataLayer("", _db.RootPath, _db.ConnectionString, false, "");
            // The call returns a table, and its Select filter expression must match exactly one
            // row for employee 7003.
            var row = dbMethods.getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), true, false).Select($"number = 7003").Single();
            Assert.Equal(employee.IdEmployees, (Guid)row["idEmployees"]);
            Assert.Equal("E-7003", row["rhEmployeeNumber"]);
        }

        [Fact]
        public void An_employee_added_as_the_HR_import_adds_it_is_in_the_administrators_employee_list()
        {
            // Unlike NewEmployee, this sets no fiscal number, matching how the HR import adds
            // employees.
            var employee = new EmployeeDto { Number = 7004, Name = "Luis Pinto", IdDepartment = NewDepartment("Sales").IdDepartment, Enable = true };
            Assert.True(_dtos.AddEmployeeDto(employee));
            Assert.Contains(_dtos.GetEmployeeListDtoByUser(AppIdentifiers.idUsers, true, false, AppIdentifiers.idEmployee), e => e.Employee.IdEmployees == employee.IdEmployees);
        }

        [Fact]
        public void Training_minutes_are_summed_into_hours_and_minutes_past_99_hours_for_the_year_and_for_the_employees_export()
        {
            var employee = NewEmployee(NewDepartment("Training"), 7005, "Rita Reis");
            // The training hours are stored as minute strings: 6000 + 30 = 6030 minutes, which is
            // 100 hours 30 minutes. The yearly total shows "100:30", and the export pads the hours
            // to four digits, giving "0100:30".
            foreach (var minutes in new[] { "6000", "30" })
                Assert.True(_dtos.AddTrainingDto(new TrainingDto { IdEmployee = employee.IdEmployees, NumberOfHours = minutes, DateTraining = new DateTime(2024, 3, 4), Name = "Course" }));

            Assert.Equal("100:30", Assert.Single(_dtos.GetTrainingAccumulatedByYear(new List<Guid> { employee.IdEmployees }, 2024)).TotalStr);
            Assert.Equal("0100:30", Assert.Single(_dtos.GetEmployeesCustomExport(new List<Guid> { employee.IdEmployees })).Training);
        }

        [Fact]
        public void The_next_and_previous_visitor_skip_a_deleted_visitor()
        {
            var visitors = new[] { 7101, 7102, 7103 }.Select(number => new VisitorDto { Number = number, Name = "Visitor " + number, Enable = true }).ToList();
            foreach (var visitor in visitors)
                Assert.True(_dtos.AddVisitorDto(visitor));
            // Deleting the middle visitor 7102 means the next visitor after 7101 is 7103 and the
            // previous visitor before 7103 is 7101.
            Assert.True(_dtos.DeleteVisitorDto(visitors[1].IdVisitors));

            Assert.Equal(visitors[2].IdVisitors, _dtos.GetNextVisitorId(7101));
            Assert.Equal(visitors[0].IdVisitors, _dtos.GetPreviousVisitorId(7103));
        }
    }
}
