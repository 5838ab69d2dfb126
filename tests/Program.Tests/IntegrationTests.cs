using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ClosedXML.Excel;
using DataLayer;
using Newtonsoft.Json;
using time.track.logic;
using track.domain;
using track.domain.Entities;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The payroll and HR integrations (SAP, GIAF, Talentia, SGM, PowerGest/CentralGest, the dynamic
    /// export), each through its own class on a Logic opened as the programs open it. Outside
    /// services are the stand-in of stubs/ExternalApis.
    /// </summary>
    [Collection("database")]
    public class IntegrationTests : IClassFixture<ExternalApisFixture>
    {
        private readonly DatabaseFixture _db;
        private readonly ExternalApisFixture _apis;
        private readonly DataLayerDtos _dtos;
        /// <summary>
        /// Shared by every test of the class and raised before each use, so the first employee made
        /// gets 9001 and no two get the same number.
        /// </summary>
        private static int _number = 9000;

        public IntegrationTests(DatabaseFixture db, ExternalApisFixture apis)
        {
            _db = db;
            _apis = apis;
            // Test data is written through this object directly, not through the classes under
            // test.
            _dtos = new DataLayerDtos(false, "", db.ConnectionString);
        }

        private static string TempFile(string extension)
        {
            // A new Guid per call keeps files of different tests from overwriting each other in
            // the shared temp folder.
            return Path.Combine(Path.GetTempPath(), "tt-" + Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>Writes lines as the outside systems do: ISO-8859-1 with CRLF.</summary>
        private static string InputFile(params string[] lines)
        {
            string path = TempFile(".txt");
            // The last line also ends in CRLF, and accented names such as "Conceição" are written
            // one byte per character.
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", Encoding.GetEncoding("iso-8859-1"));
            return path;
        }

        /// <summary>A fixed-width line of the given length, blank but for the fields put at their positions.</summary>
        private static string Line(int length, params (int At, string Text)[] fields)
        {
            // Remove then Insert at the same place replaces exactly text.Length characters, so the
            // line keeps its length: Line(10, (2, "ab")) gives "  ab      ". A field running past
            // the end makes Remove throw.
            var line = new StringBuilder(new string(' ', length));
            foreach (var (at, text) in fields)
            {
                line.Remove(at, text.Length).Insert(at, text);
            }
            return line.ToString();
        }

        private EmployeeDto NewEmployee(string rhNumber)
        {
            // Pre-increment, so the value stored and returned is already the new one.
            int number = ++_number;
            var employee = new EmployeeDto { Number = number, RhEmployeeNumber = rhNumber, Name = "Employee " + number, IdDepartment = AppIdentifiers.idDepartment, Enable = true };
            Assert.True(_dtos.AddEmployeeDto(employee));
            return employee;
        }

        private void AddMovement(EmployeeDto employee, DateTime date, Guid type, string workCode = null)
        {
            // The date is also stored split into day, month and year, and the punch is approved at
            // both levels and marked as a time movement.
            Assert.True(_dtos.AddMovementDto(new MovementDto
            {
                IdEmployee = employee.IdEmployees, Date = date, Day = date.Day, Month = date.Month, Year = date.Year, MovimentType = type,
                Device = AppIdentifiers.idDevices, WorkCode = workCode, Approved = true, ApprovedBySuperior = true, IsTimeMoviment = true
            }));
        }

        /// <summary>An approved absence of the given length on a new reason with this code.</summary>
        private void AddAbsence(EmployeeDto employee, string reasonCode, DateTime start, int hours, int minutes)
        {
            // A new reason is made on each call, so two absences never share a reason even with
            // the same code.
            var reason = new ReasonDto { Code = reasonCode, Name = "Reason " + reasonCode, IsExported = true };
            Assert.True(_dtos.AddReasonDto(reason));
            // The end is the start plus the length: 09:00 with 2 h 30 min ends at 11:30, and Hours
            // and Minutes hold the same 2 and 30.
            Assert.True(_dtos.AddAbsenceDto(new AbsenceDto
            {
                IdEmployees = employee.IdEmployees, Reason = reason.IdReasons, StartDate = start, EndDate = start.AddHours(hours).AddMinutes(minutes),
                DateOfProccess = start.Date, Hours = hours, Minutes = minutes, Approved = true, ApprovedBySuperior = true
            }));
        }

        /// <summary>
        /// A new employee with, on three days from day: an approved absence of hoursMinutes (on a reason
        /// with reasonCode), an approved vacation day and extra hours (of a type with typeCode).
        /// </summary>
        private EmployeeDto EmployeeWithAbsenceVacationAndExtraHours(string rhNumber, DateTime day, string reasonCode, TimeSpan hoursMinutes, string typeCode, decimal extraHours)
        {
            var employee = NewEmployee(rhNumber);
            // Only the Hours and Minutes parts are used, so a length of a day or more would lose
            // its days; the callers pass 7:30 and 7:05.
            AddAbsence(employee, reasonCode, day.AddHours(9), hoursMinutes.Hours, hoursMinutes.Minutes);
            // The vacation covers all of day + 1, ending one second before day + 2.
            Assert.True(_dtos.AddVacationDto(new VacationDto
            {
                IdEmployees = employee.IdEmployees, StartDate = day.AddDays(1), EndDate = day.AddDays(2).AddSeconds(-1), DateOfProccess = day.AddDays(1),
                NumberDays = 1, Approved = true, ApprovedBySuperior = true
            }));
            var type = new TypeExtraHourDto { Code = typeCode, Description = "Type " + typeCode };
            Assert.True(_dtos.AddTypeExtraHourDto(type));
            Assert.True(_dtos.AddExtraHourDto(new ExtraHourDto
            {
                IdEmployee = employee.IdEmployees, IdEmployees = employee.IdEmployees, IdTypeExtraHours = type.IdTypeExtraHours,
                Date = day.AddDays(2), DateOfProccess = day.AddDays(2), Quantity = extraHours
            }));
            return employee;
        }

        [Fact]
        public void Sap_imports_employees_from_its_fixed_width_file_and_refuses_a_short_line()
        {
            // SAP is built on a Logic opened the way the programs open it.
            var sap = new SAP(LogicTests.OpenLogic(_db));
            string line = Line(888, (0, "20240101"), (8, "99991231"), (16, "00004711"), (24, "Marta Sousa"), (159, "123456789"), (183, "19850302"), (519, "Lisboa"), (648, "marta@example.invalid"));

            DataTable rows = sap.importFileEmployees(InputFile(line));
            // The file is first read into a DataTable, and that table is then imported; one line
            // gives a count of one.
            Assert.Equal(1, sap.importDataTableEmployees(rows, false));

            // A second file with the same payroll number updates that employee.
            Assert.Equal(1, sap.importDataTableEmployees(sap.importFileEmployees(InputFile(line.Replace("Marta Sousa", "Marta Reis "))), false));
            // A freshly opened Logic reads what was stored instead of anything the importing one
            // holds.
            DataTable stored = LogicTests.OpenLogic(_db).DbMethods.GetEmployeeFromRHNumber("00004711");
            // The replacement "Marta Reis " has the same 11 characters as "Marta Sousa", so the
            // line width is kept; the stored name comes back without the trailing blank.
            Assert.Equal("Marta Reis", Assert.Single(stored.Rows.Cast<DataRow>())["name"]);
            // One character short of the 888 is enough for the read to throw.
            Assert.ThrowsAny<ArgumentOutOfRangeException>(() => sap.importFileEmployees(InputFile(line.Substring(0, 887))));
        }

        [Fact]
        public void Sap_imports_departments_under_their_parent_from_its_file()
        {
            var sap = new SAP(LogicTests.OpenLogic(_db));
            // Each line is an 8-character code, an 8-character parent code and a 20-character
            // name; "00000000" as parent places the first department under the root department.
            string file = InputFile("DEP00010" + "00000000" + "Direção Geral       ", "DEP00011" + "DEP00010" + "Produção            ");

            // Both lines are imported, so the count is two.
            Assert.Equal(2, sap.importDataTableDepartments(sap.importFileDepartments(file)));

            var departments = LogicTests.OpenLogic(_db).AuxiliarTables.Departments;
            var parent = departments.Single(d => d.Code == "DEP00010");
            Assert.Equal("Direção Geral", parent.Name);
            Assert.Equal(AppIdentifiers.idDepartment, parent.IdFather);
            Assert.Equal(parent.IdDepartment, departments.Single(d => d.Code == "DEP00011" && d.Name == "Produção").IdFather);
        }

        [Fact]
        public void Sap_imports_schedules_with_their_lunch_break_from_its_file()
        {
            var logic = LogicTests.OpenLogic(_db);
            var sap = new SAP(logic);
            // code, name, begin, end, hours as H.hh, entry and exit HHmmss, break code, break entry and exit, break length.
            string file = InputFile("S001" + "Manhã e tarde  " + "20250101" + "20991231" + "8.50      " + "083000" + "240000" + "A001" + "130000" + "140000" + "1.00      ");

            Assert.Equal(1, sap.importDataTableSchedules(sap.importFileSchedules(file)));

            // The schedule is found again by its code "S001" from the file.
            DataRow schedule = logic.DbMethods.GetScheduleByCode("S001").Rows.Cast<DataRow>().Single();
            Assert.Equal("Manhã e tarde", schedule["name"]);
            // "8.50" is in decimal hours: 0.50 × 60 = 30 minutes, so 8 h 30 min is stored as a
            // time of day.
            Assert.Equal(new TimeSpan(8, 30, 0), Convert.ToDateTime(schedule["minWorkHours"]).TimeOfDay);
            Assert.Equal(new TimeSpan(8, 30, 0), Convert.ToDateTime(schedule["entryHour"]).TimeOfDay);
            // The file's exit "240000" is stored as 23:59:59.
            Assert.Equal(new TimeSpan(23, 59, 59), Convert.ToDateTime(schedule["exitHour"]).TimeOfDay);
            // The break is looked up by the id of the schedule just stored; "1.00" hour becomes a
            // duration of 1:00.
            DataRow lunch = logic.DbMethods.getSchedulesBreaks(schedule["idSchedules"].ToString()).Rows.Cast<DataRow>().Single();
            Assert.Equal(new TimeSpan(13, 0, 0), Convert.ToDateTime(lunch["entryHour"]).TimeOfDay);
            Assert.Equal(new TimeSpan(1, 0, 0), Convert.ToDateTime(lunch["duration"]).TimeOfDay);
        }

        [Fact]
        public void Sap_writes_the_movements_file_one_fixed_width_line_per_punch()
        {
            var employee = NewEmployee("1001");
            AddMovement(employee, new DateTime(2025, 1, 6, 8, 0, 0), AppIdentifiers.idMovimentsTypeEntryWork);
            AddMovement(employee, new DateTime(2025, 1, 6, 17, 5, 0), AppIdentifiers.idMovimentsTypeExitWork);
            var sap = new SAP(LogicTests.OpenLogic(_db));
            string file = TempFile(".txt");

            // The period is the whole of 6 January, up to 23:59:59.
            sap.generateFileMoviments(file, sap.getMoviments(employee.IdEmployees.ToString(), new DateTime(2025, 1, 6), new DateTime(2025, 1, 6, 23, 59, 59)));

            // Each line is the RH number, the date as yyyyMMdd and the time as HHmm, then P1 for
            // the entry and P2 for the exit, followed by a fixed tail.
            Assert.Equal(new[] { "1001202501060800P100000", "1001202501061705P200000" }, File.ReadAllLines(file));
        }

        [Fact]
        public void Sap_web_service_receives_the_absences_and_lists_its_absence_types()
        {
            var employee = NewEmployee("2002");
            // 2 h 30 min from 09:00, so the absence ends at 11:30.
            AddAbsence(employee, "0100", new DateTime(2025, 2, 3, 9, 0, 0), 2, 30);
            var sap = new SAP(LogicTests.OpenLogic(_db));
            string url = _apis.Url + "/sap/zhr_ws";

            sap.ExportToWS(url, ExternalApisFixture.SapLogin, ExternalApisFixture.SapPassword,
                sap.getAbsencesAOPelbevo(employee.IdEmployees.ToString(), new DateTime(2025, 2, 1), new DateTime(2025, 2, 28)));

            var sent = _apis.Received("sap", "received").Single(r => (string)r["items"][0]["Pernr"] == "2002");
            Assert.Equal("ZhrWsFaltas", (string)sent["operation"]);
            var item = sent["items"][0];
            // Stdaz is the length in decimal hours with a point: 2 h 30 min is "2.50"; Beguz and
            // Enduz are the start and end times.
            Assert.Equal(new[] { "0100", "09:00:00", "11:30:00", "2.50", "2025-02-03", "2025-02-03" },
                new[] { "Subty", "Beguz", "Enduz", "Stdaz", "Begda", "Endda" }.Select(k => (string)item[k]));

            // The single absence type comes back with its five values in the order the fixture
            // wrote them, dates left as text.
            DataRow type = sap.ImportAbsencesFromWS(url, ExternalApisFixture.SapLogin, ExternalApisFixture.SapPassword).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "19", "0200", "2024-01-01", "9999-12-31", "Doença" }, type.ItemArray);
        }

        [Fact]
        public void Giaf_imports_enabled_employees_from_its_semicolon_file_into_the_named_department_where_the_AO_hierarchy_import_gives_them_superiors()
        {
            // The department's name is what the file's ninth field must match, and its code GIAF1
            // is what the hierarchy line below refers to.
            var department = new DepartmentDto { Name = "Contabilidade GIAF", Code = "GIAF1", IdFather = AppIdentifiers.idDepartment };
            Assert.True(_dtos.AddDepartmentDto(department));
            // The third employee has an empty exit date.
            string file = InputFile("3001;Ana Conceição;A;20240101;20200115;21001231;P1;Direção;Contabilidade GIAF;S1", "3002;Rui Matos;A;20240101;20150301;21001231;P1;Direção;Direção GIAF;S1",
                "3003;Eva Lopes;A;20240101;20230601;;P1;Direção;Contabilidade GIAF;S1");

            var giaf = new GIAF(LogicTests.OpenLogic(_db));
            // All three lines count, including 3002, whose department name matches no department
            // created here.
            Assert.Equal(3, giaf.ImportDataTableEmployees(giaf.ImportFileEmployees(file)));

            var logic = LogicTests.OpenLogic(_db);
            var employee = logic.AuxiliarTables.Employees.Single(e => e.RhEmployeeNumber == "3001");
            Assert.Equal("Ana Conceição", employee.Name);
            Assert.Equal(department.IdDepartment, employee.IdDepartment);
            // The join date is the fifth field, 20200115.
            Assert.Equal(new DateTime(2020, 1, 15), employee.JoinDateDecrypt);
            Assert.True(employee.Enable);
            // an empty exit date is no exit date
            Assert.Equal(new DateTime(2100, 12, 31), logic.AuxiliarTables.Employees.Single(e => e.RhEmployeeNumber == "3003").ExitDateDecrypt);

            var sap = new SAP(logic);
            // Pipe-separated: department code, department name, the superior's RH number 3002,
            // then two empty fields.
            Assert.Equal(1, sap.importDataTableHierarchiesAO(sap.importFileHierarchiesAO(InputFile("GIAF1|Contabilidade GIAF|3002||"))));
            // Picked by 3001's id, since other employees of GIAF1 may also get a superior.
            var superior = Assert.Single(_dtos.GetAllEmployeeSuperiorDto(), s => s.IdEmployees == employee.IdEmployees);
            Assert.Equal(new object[] { logic.AuxiliarTables.Employees.Single(e => e.RhEmployeeNumber == "3002").IdEmployees, 1 }, new object[] { superior.IdEmployeesSuperior, superior.Level });
            // The same line again, against what was stored, changes nothing, so nothing is counted.
            giaf = new GIAF(logic);
            Assert.Equal(0, giaf.ImportDataTableEmployees(giaf.ImportFileEmployees(file)));
        }

        [Fact]
        public void Giaf_writes_absences_vacations_and_extra_hours_as_fixed_width_lines()
        {
            // Absence of 7 h 30 min on reason "10" on 4 March, vacation on 5 March, 1.5 extra
            // hours of type "E1" on 6 March.
            var employee = EmployeeWithAbsenceVacationAndExtraHours("3002", new DateTime(2025, 3, 4), "10", new TimeSpan(7, 30, 0), "E1", 1.5m);
            var giaf = new GIAF(LogicTests.OpenLogic(_db));
            string file = TempFile(".txt");

            giaf.GenerateFileAbsencesAndExtraHours(file, giaf.GetAbsencesAndExtraHours(employee.IdEmployees.ToString(), new DateTime(2025, 3, 1), new DateTime(2025, 3, 31, 23, 59, 59)));

            // Each line is the RH number right-aligned in 6, F for absences and vacations or M for
            // extra hours, the date, the code right-aligned in 3, then a 7-character quantity with
            // a decimal comma. 7 h 30 min becomes "00007,5", the vacation day "0000001" and 1.5
            // extra hours "00001,5".
            Assert.Equal(new[] { "  3002F20250304 1000007,5", "  3002F20250305   0000001", "  3002M20250306 E100001,5" }, File.ReadAllLines(file));
        }

        [Fact]
        public async Task Talentia_logs_on_lists_its_people_and_takes_movements_but_not_with_a_wrong_password()
        {
            var logic = LogicTests.OpenLogic(_db);
            var talentia = new TalentiaApi(logic, _apis.Url + "/talentia", ExternalApisFixture.TalentiaLogin, ExternalApisFixture.TalentiaPassword);

            // GetEmployees returns raw JSON text, which is read here into Root; the fixture serves
            // exactly one person.
            var people = JsonConvert.DeserializeObject<TalentiaApi.Root>(await talentia.GetEmployees());
            var person = Assert.Single(people.data.PERSON);
            Assert.Equal(new[] { "Rita Lopes", "0042" }, new[] { person.NomeDeColaborador, person.NumeroDeFuncionario });
            Assert.True(await talentia.AddMovements(new TalentiaApi.Movements { UserIdentifier = "0042", Startdate = "2025-04-01T08:00:00", Enddate = "2025-04-01T17:00:00" }));
            Assert.Contains(_apis.Received("talentia", "movements"), m => (string)m["UserIdentifier"] == "0042" && (string)m["Enddate"] == "2025-04-01T17:00:00");

            // The same base address with a wrong password, so every call is refused.
            var refused = new TalentiaApi(logic, _apis.Url + "/talentia", ExternalApisFixture.TalentiaLogin, "wrong");
            Assert.False(await refused.TestConnectionAsync());
            Assert.False(await refused.AddMovements(new TalentiaApi.Movements { UserIdentifier = "0043" }));
            // A refused list comes back as an empty string instead of throwing.
            Assert.Equal("", await refused.GetEmployees());
            Assert.DoesNotContain(_apis.Received("talentia", "movements"), m => (string)m["UserIdentifier"] == "0043");
        }

        [Fact]
        public async Task Sgm_receives_each_task_start_and_stop_pair_and_the_sent_pairs_are_marked()
        {
            var employee = NewEmployee("4001");
            foreach (string code in new[] { "71001", "71002" })
            {
                // Both work-order codes exist as task management rows before any punch refers to
                // them.
                Assert.True(_dtos.AddTaskManagementDto(new TaskManagementDto { Code = code, Name = "Work order " + code }));
            }
            // Two start and stop pairs: 71001 from 08:00 to 09:20 (80 minutes) and 71002 from
            // 10:00 to 10:30.
            AddMovement(employee, new DateTime(2025, 5, 6, 8, 0, 0), AppIdentifiers.idMovimentsTypeTaskStart, "71001");
            AddMovement(employee, new DateTime(2025, 5, 6, 9, 20, 0), AppIdentifiers.idMovimentsTypeTaskStop, "71001");
            AddMovement(employee, new DateTime(2025, 5, 6, 10, 0, 0), AppIdentifiers.idMovimentsTypeTaskStart, "71002");
            AddMovement(employee, new DateTime(2025, 5, 6, 10, 30, 0), AppIdentifiers.idMovimentsTypeTaskStop, "71002");
            var logic = LogicTests.OpenLogic(_db);
            var sgm = new SgmApi(logic, _apis.Url + "/sgm");
            DateTime start = new DateTime(2025, 5, 6), end = new DateTime(2025, 5, 6, 23, 59, 59);

            DataTable tasks = sgm.GetTasksToExport(null, start, end, onlyNotSent: true);
            DataRow pair = tasks.Select("taskCode = '71001'").Single();
            // Compared as objects: 80 / 60 = 1.333 is held as the decimal 1.33, while the date and
            // the employee number are strings.
            Assert.Equal(new object[] { "2025-05-06", 1.33m, employee.Number.ToString() }, new[] { "date", "duration", "number" }.Select(c => pair[c]));
            // ExportTasks sends each pair and returns a text report with a result per task.
            string message = await sgm.ExportTasks(tasks);

            Assert.Contains("Resultado da tarefa 71001", message);
            Assert.Contains(_apis.Received("sgm", "received"), r => (string)r["workOrderId"] == "71001" && (string)r["duration"] == "1.33");
            // The accepted pair is marked sent; the closed work order is marked closed and its pair stays unsent.
            Assert.Equal("71002", sgm.GetTasksToExport(null, start, end, onlyNotSent: true).Rows.Cast<DataRow>().Single()["taskCode"]);
            Assert.Equal(0, logic.DbMethods.getAllTaskManagement("71002", false, "", true, true, false).Rows.Count);
        }

        [Fact]
        public void PowerGest_and_CentralGest_files_carry_absences_vacations_and_extra_hours()
        {
            // Absence of 7 h 05 min on reason "20" on 2 June, vacation on 3 June, 1.75 extra hours
            // of type "E2" on 4 June.
            var employee = EmployeeWithAbsenceVacationAndExtraHours("5001", new DateTime(2025, 6, 2), "20", new TimeSpan(7, 5, 0), "E2", 1.75m);
            var export = new LogicImportExport(LogicTests.OpenLogic(_db));
            // One table of June's rows feeds both file writers.
            DataTable rows = export.GetData(employee.IdEmployees.ToString(), new DateTime(2025, 6, 1), new DateTime(2025, 6, 30, 23, 59, 59), true, true, true);
            string powerGest = TempFile(".txt"), centralGest = TempFile(".xlsx");

            export.GenerateFilePowerGest(powerGest, rows);
            export.GenerateFileCentralGest(centralGest, rows);

            // The RH number in 6 characters, the date, F for absences and vacations or R for extra
            // hours, the code in 3, then digits ending in the time as HHmm. 7 h 05 min ends in
            // "0705", 1.75 h = 1 h 45 min ends in "0145", and the vacation day is all zeros.
            Assert.Equal(new[] { "  500120250602F 2000000000000000000705", "  500120250603F   00000000000000000000", "  500120250604R E200000000000000000145" }, File.ReadAllLines(powerGest));
            using (var workbook = new XLWorkbook(centralGest))
            {
                var sheet = workbook.Worksheets.Single();
                Assert.Equal("ABONODESC CODABDESC CODEMP DATAREMUN Quantidade", string.Join(" ", Enumerable.Range(2, 5).Select(c => sheet.Cell(1, c).GetString())));
                // Columns 2, 3, 4 and 6 of the three data rows. ABONODESC is 0 for the absence and
                // vacation and 1 for extra hours. 7 h 05 min is 7.083 decimal hours, written 7,08,
                // and the vacation counts 1 day.
                Assert.Equal(new[] { "0 20 5001 7,08", "0  5001 1", "1 E2 5001 1,75" }, Enumerable.Range(2, 3).Select(r => string.Join(" ", new[] { 2, 3, 4, 6 }.Select(c => sheet.Cell(r, c).GetString()))));
                // Column 5, the date, is read as a date; row 4 is the extra-hours row of 4 June.
                Assert.Equal(new DateTime(2025, 6, 4), sheet.Cell(4, 5).GetDateTime());
            }
        }

        [Fact]
        public void The_dynamic_export_writes_txt_and_xlsx_by_a_model_stored_in_the_database()
        {
            var employee = NewEmployee("6001");
            // 2 h 30 min from 14:00 on 2 July, on reason "60".
            AddAbsence(employee, "60", new DateTime(2025, 7, 2, 14, 0, 0), 2, 30);
            var group = new ExportModelGroupDto { Name = "Payroll", IsActive = true };
            Assert.True(_dtos.AddExportModelGroupDto(group));
            var model = new ExportModelDto
            {
                IdExportModelGroup = group.Id, EntityType = "absences", OutputFormat = "txt", IsActive = true, Delimiter = ";", NewLine = "CRLF", HasHeader = true,
                Encoding = "iso-8859-1", DecimalSeparator = ",", SheetName = "Faltas"
            };
            Assert.True(_dtos.AddExportModelDto(model));
            // "Cod" is cut or padded to width 4 with blanks on the right, and "Horas" uses "0.00"
            // with the model's comma separator.
            var fields = new[]
            {
                new ExportModelFieldDto { HeaderText = "Nº", FieldKey = "employee_number" },
                new ExportModelFieldDto { HeaderText = "Data", FieldKey = "date", FormatString = "yyyyMMdd" },
                new ExportModelFieldDto { HeaderText = "Cod", FieldKey = "code", FixedWidth = 4, PadDirection = "right" },
                new ExportModelFieldDto { HeaderText = "Horas", FieldKey = "quantity", FormatString = "0.00" }
            };
            for (int i = 0; i < fields.Length; i++)
            {
                // The field key lives in the catalogue; the model's field points at it.
                var catalog = new ExportFieldCatalogDto { EntityType = "absences", FieldKey = fields[i].FieldKey, DataType = "string", IsActive = true };
                Assert.True(_dtos.AddExportFieldCatalogDto(catalog));
                fields[i].FieldKey = null;
                fields[i].IdExportFieldCatalog = catalog.Id;
                fields[i].IdExportModel = model.Id;
                // FieldOrder 1 to 4 gives the column order of the output.
                fields[i].FieldOrder = i + 1;
                fields[i].IsActive = true;
                Assert.True(_dtos.AddExportModelFieldDto(fields[i]));
            }
            var logic = LogicTests.OpenLogic(_db);
            var engine = new DynamicExportEngine(logic);
            DateTime start = new DateTime(2025, 7, 1), end = new DateTime(2025, 7, 31, 23, 59, 59);
            // Only this test's employee is passed, both as the id list and as the dictionary keyed
            // by id.
            var rows = engine.BuildAbsenceRows(new List<Guid> { employee.IdEmployees }, logic.EmployeeDetails.EmployeeList.Where(e => e.IdEmployees == employee.IdEmployees).ToDictionary(e => e.IdEmployees), start, end, false);
            // The model of each row is found by group, entity type and format, as the export page finds it.
            var lines = rows.Select(r => (logic.Database.GetExportModelDto(group.Id, r.EntityType, "txt").Id, DynamicExportEngine.BuildValuesForExport(r))).ToList();
            string txt = TempFile(".txt"), xlsx = TempFile(".xlsx");

            engine.GenerateTxtFromModels(lines, txt);
            engine.GenerateExcelFromModels(lines, xlsx, start, end, includePeriodHeader: true);

            // The txt is read back in the model's encoding. The padding to 4 also applies to the
            // header ("Cod "), and 2 h 30 min becomes 2,50.
            Assert.Equal("Nº;Data;Cod ;Horas\r\n\r\n6001;20250702;60  ;2,50\r\n", File.ReadAllText(txt, Encoding.GetEncoding("iso-8859-1")));
            using (var workbook = new XLWorkbook(xlsx))
            {
                var sheet = workbook.Worksheet("Faltas");
                // With the period header on, row 1 holds "Periodo" and the start date, the column
                // headers are in row 3 and the data begins in row 4.
                Assert.Equal("Periodo", sheet.Cell(1, 1).GetString());
                Assert.Equal(start, sheet.Cell(1, 2).GetDateTime());
                Assert.Equal(new[] { "Nº", "Data", "Cod", "Horas" }, Enumerable.Range(1, 4).Select(c => sheet.Cell(3, c).GetString()));
                // In the sheet the fixed width pads the value "60  " but not its header "Cod".
                Assert.Equal(new[] { "6001", "20250702", "60  ", "2,50" }, Enumerable.Range(1, 4).Select(c => sheet.Cell(4, c).GetString()));
            }
        }
    }
}
