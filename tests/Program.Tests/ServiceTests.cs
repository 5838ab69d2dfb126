/*
 * The service's code runs in an Isolated domain whose configuration file is timetrack.exe.config
 * as rewritten by Config. The test then reads what the run left behind: log files and result.txt
 * in the returned folder, and rows in the DatabaseFixture's database through DataLayerDtos. The
 * code that runs inside the domain is static and takes one string, because Isolated.Run hands over
 * a single Action<string> with its argument. Only the folder comes back, so results travel through
 * files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using DataLayer;
using time.track;
using track.domain;
using track.domain.CloudEntities;
using track.domain.Entities;
using track.infrastructure.logging;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The service (timetrack) in a domain of its own whose configuration is the service's
    /// timetrack.exe.config with the given database, cloud flag and HR API address.
    /// </summary>
    [Collection("database")]
    public class ServiceTests
    {
        private readonly DatabaseFixture _db;

        public ServiceTests(DatabaseFixture db)
        {
            _db = db;
        }

        private static string Config(string connectionString, bool useCloud, string uManApiUrl)
        {
            // The service's own configuration, copied next to the test assemblies, is loaded fresh
            // on each call, so one test's settings never carry into the next.
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "timetrack.exe.config"));
            config.Root.Element("connectionStrings").Element("add").SetAttributeValue("connectionString", connectionString);
            // Keyed by the key attribute, so ToDictionary throws on a duplicate key, and the
            // indexers below throw if UseCloud or uManApiUrl is missing.
            var settings = config.Root.Element("appSettings").Elements("add").ToDictionary(e => (string)e.Attribute("key"));
            // bool.ToString writes "True" or "False".
            settings["UseCloud"].SetAttributeValue("value", useCloud.ToString());
            settings["uManApiUrl"].SetAttributeValue("value", uManApiUrl);
            return config.ToString();
        }

        /// <summary>
        /// Unlike LoggingTests, this throws when the run never created Logs.
        /// </summary>
        private static string Log(string folder) =>
            string.Concat(Directory.GetFiles(Path.Combine(folder, "Logs"), "log_*.txt").Select(File.ReadAllText));

        /// <summary>
        /// Inside the isolated domain BaseDirectory is the temporary folder, so the file lands in
        /// the folder that Isolated.Run returns.
        /// </summary>
        private static string ResultFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "result.txt");

        private static void RunTheExe(string _)
        {
            // Runs timetrack.exe's entry point inside the isolated domain and returns only when
            // that entry point returns.
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "timetrack.exe"));
            AppLog.CloseAndFlush();
        }

        [Fact]
        public void Without_a_connection_string_the_service_logs_that_the_client_has_no_database_and_does_not_start()
        {
            // Run on a task so that a service which starts instead of exiting fails after 90
            // seconds rather than hanging the test run. The message names that case.
            var run = Task.Run(() => Isolated.Run(RunTheExe, config: Config("", false, "")));
            Assert.True(run.Wait(TimeSpan.FromSeconds(90)), "the service started");
            string log = Log(run.Result);
            // The double space is where the client name goes, and it is empty here.
            Assert.Contains("Client  does not have a database or it is invalid!", log);
            Assert.DoesNotContain("Starting console mode", log);
        }

        private static void ListTheCloudAccounts(string tenantConnectionString)
        {
            // The returned flag and each account line, for example "alpha|True", go to the file in
            // the order they come back.
            bool cloud = timetrackService.CheckCloud(out List<string> accounts);
            // A service built for account alpha. Its connection string must be the tenant string
            // passed in, and its logic must have loaded the admin user.
            var alpha = new timetrackService("alpha", false);
            File.WriteAllLines(ResultFile, new[] { cloud.ToString() }.Concat(accounts)
                .Concat(new[] { (alpha.SqlConnectionString == tenantConnectionString).ToString(), alpha.Logic.EmployeeDetails.User.IdUsers.ToString() }));
        }

        [Fact]
        public void In_cloud_mode_the_accounts_come_from_the_cloud_database_with_their_service_flag_and_database()
        {
            // A SQL Server process from StandIns.Start, on a new SQLite file, listening on the
            // port it hands back.
            var cloudServer = StandIns.Start("SqlServer", Path.Combine(Path.GetTempPath(), "tt-cloud-" + Guid.NewGuid().ToString("N") + ".sqlite"), out int port);
            try
            {
                string cloud = StandIns.SqlConnectionString(port);
                // Installs the cloud schema from Database\cloud.sql.
                new DataLayer.DataLayer("", _db.RootPath, "", true, cloud).ExecuteQueries(File.ReadAllText(Path.Combine(_db.RootPath, "Database", "cloud.sql")), true);
                var accounts = new DataLayerDtos(true, "", cloud);
                // Both accounts point at the test database. Only alpha has the service flag set.
                foreach (var (id, service) in new[] { ("alpha", true), ("beta", false) })
                    Assert.True(accounts.AddAccountDto(new AccountDto { Id = id, ConnectionString = _db.ConnectionString, AccountType_id = "TIMETRACK_CLOUD", State = "1", ExpirationDate = DateTime.Today.AddYears(1), HasService = service }));

                // The argument is the tenant connection string that ListTheCloudAccounts compares
                // with, and the configuration switches UseCloud on against the cloud server.
                string folder = Isolated.Run(ListTheCloudAccounts, _db.ConnectionString, Config(cloud, true, ""));
                Assert.Equal(new[] { "True", "alpha|True", "beta|False", "True", AppIdentifiers.idUsers.ToString() },
                    File.ReadAllLines(Path.Combine(folder, "result.txt")));
            }
            finally
            {
                // Killed in finally so the server does not outlive a failed assertion.
                cloudServer.Kill();
            }
        }

        private static void RunOneCycle(string _)
        {
            // One ProcessService call runs one cycle, and the cycle is done when the call returns.
            new timetrackService("", false).ProcessService();
            AppLog.CloseAndFlush();
        }

        [Fact]
        public void A_cycle_imports_the_hr_employees_and_runs_the_task_scans_the_automatic_ins_and_outs_and_the_statistics()
        {
            var dtos = new DataLayerDtos(false, "", _db.ConnectionString);
            // An existing employee with HR id E-9102, whom the HR list renames.
            var changed = new EmployeeDto { Number = 9102, RhEmployeeNumber = "E-9102", Name = "Rui Antigo", IdDepartment = AppIdentifiers.idDepartment, Enable = true };
            Assert.True(dtos.AddEmployeeDto(changed));
            // A scan with a card that matches no employee. After the cycle it must have State 2.
            var scan = new TaskManagementMovimentDto { CardNumber = "no-such-card", TaskNumber = "77", Ip = "", Date = DateTime.Now.AddMinutes(-5), Type = 1 };
            Assert.True(dtos.AddTaskManagementMovimentDto(scan));
            // Repeats on every weekday digit 1 to 7, at 09:00, starting two days ago, last run
            // three days ago. The cycle must add the 09:00 entries for two days ago and yesterday,
            // and set LastRun to yesterday.
            var rule = new EmployeeAutomaticInOutDto
            {
                IdEmployee = changed.IdEmployees, Active = true, AccordingToSchedule = 0, Time = "09:00", MovimentType = AppIdentifiers.idMovimentsTypeEntryWork,
                DaysToRepeat = "1234567", BeginDate = DateTime.Today.AddDays(-2), EndDate = DateTime.Today.AddDays(30),
                LastRun = DateTime.Today.AddDays(-3), RandomTime = SharedUtils.GetMinimunDate()
            };
            Assert.True(dtos.AddEmployeeAutomaticInOutDto(rule));

            // The HR API's employees: a new one of company ACME, the one above renamed, and one whose id has no digits.
            string hr = Path.Combine(Path.GetTempPath(), "tt-hr-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(hr, @"{ ""uman"": { ""login"": ""timetrack"", ""password"": ""stand-in"", ""employees"": [
                { ""employeeId"": ""E-9101"", ""name"": ""Ana Nova"", ""departmentId"": ""LOG"", ""departmentDescription"": ""Logistics"", ""admissionDate"": ""2024-01-02T00:00:00"", ""companyToken"": ""ACME"" },
                { ""employeeId"": ""E-9102"", ""name"": ""Rui Novo"", ""departmentId"": ""LOG"", ""departmentDescription"": ""Logistics"", ""admissionDate"": ""2023-03-01T00:00:00"", ""companyToken"": """" },
                { ""employeeId"": ""ABC"", ""name"": ""Sem Numero"", ""departmentId"": ""LOG"", ""departmentDescription"": ""Logistics"", ""admissionDate"": ""2023-03-01T00:00:00"", ""companyToken"": """" } ] } }");
            // Serves the HR JSON on the port it hands back. The configuration below points
            // uManApiUrl at its /uman/ path.
            var api = StandIns.Start("ExternalApis", hr, out int port);
            string folder;
            try
            {
                folder = Isolated.Run(RunOneCycle, config: Config(_db.ConnectionString, false, $"http://127.0.0.1:{port}/uman/"));
            }
            finally
            {
                api.Kill();
            }

            var employees = dtos.GetAllEmployeeDto();
            var logistics = dtos.GetAllDepartmentDto().Single(d => d.Code == "LOG");
            // The new employee's number is taken from the digits of E-9101, and the department is
            // created from code LOG.
            Assert.Contains(employees, e => e.Number == 9101 && e.RhEmployeeNumber == "E-9101" && e.Name == "Ana Nova" && e.IdDepartment == logistics.IdDepartment && e.Enable);
            Assert.Equal("Rui Novo", employees.Single(e => e.RhEmployeeNumber == "E-9102").Name);
            // An id with no digits gives no number, so this employee is skipped and logged as an
            // import error.
            Assert.DoesNotContain(employees, e => e.Name == "Sem Numero");
            Assert.Contains("Error import employee ABC from uMan", Log(folder));
            // The import writes the company token as the company name, unencrypted; the employee
            // list that the next import starts from reads it back.
            var listed = new DataLayer.DataLayer("", _db.RootPath, _db.ConnectionString, false, "").getAllEmployeesDetails(AppIdentifiers.idUsers.ToString(), true, false);
            Assert.Equal("ACME", listed.Select("number = 9101")[0]["companyName"]);

            // The unknown-card scan was handled and set to State 2.
            Assert.Equal(2, dtos.GetTaskManagementMovimentDto(scan.IdTaskManagementMoviments).State);
            Assert.Equal(DateTime.Today.AddDays(-1), dtos.GetEmployeeAutomaticInOutDto(rule.IdEmployeesAutomaticInsOuts).LastRun.Date);
            // Exactly the two catch-up entries exist between three days ago and today, and none
            // for today.
            Assert.Equal(new[] { DateTime.Today.AddDays(-2).AddHours(9), DateTime.Today.AddDays(-1).AddHours(9) },
                dtos.GetMovementListDto(new List<Guid> { changed.IdEmployees }, DateTime.Today.AddDays(-3), DateTime.Today).Select(m => m.Date));
            // The cycle also wrote statistics for today.
            Assert.NotNull(dtos.GetStatisticListDtoByDate(DateTime.Today));
        }
    }
}
