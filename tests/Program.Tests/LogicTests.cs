using System;
using System.Collections.Generic;
using System.Linq;
using time.track.logic;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using Xunit;

namespace Program.Tests
{
    [Collection("database")]
    public class LogicTests
    {
        private readonly DatabaseFixture _db;

        public LogicTests(DatabaseFixture db)
        {
            _db = db;
        }

        /// <summary>The logic as the programs build it: open the database, load parameters and lookup tables, then the acting user.</summary>
        internal static Logic OpenLogic(DatabaseFixture db)
        {
            var logic = new Logic("", db.RootPath, db.ConnectionString, false, db.RootPath, "PT", DatabaseFixture.AppVersion, true);
            logic.LoadParameters(db.RootPath);
            logic.LoadEmployeeDetails("tests", idUsers: AppIdentifiers.idUsers);
            logic.LoadDetails();
            return logic;
        }

        [Fact]
        public void The_logic_opens_the_database_and_loads_parameters_lookup_tables_and_the_users_details()
        {
            var logic = OpenLogic(_db);
            Assert.Contains(logic.AuxiliarTables.MovimentTypes, t => t.IdMovimentsType == AppIdentifiers.idMovimentsTypeEntryWork);
            Assert.Equal(AppIdentifiers.idRolesAdmin, logic.EmployeeDetails.Role.IdRoles);
            // The base data's admin user stores no AdminApproval: it reads as 0, which is no admin approval.
            Assert.Equal(0, logic.EmployeeDetails.User.AdminApproval);
            Assert.False(logic.EmployeeDetails.User.AdminApprovalBool);
            Assert.Contains(logic.EmployeeDetails.DepartmentList, d => d.IdDepartment == AppIdentifiers.idDepartment);
        }
    }
}
