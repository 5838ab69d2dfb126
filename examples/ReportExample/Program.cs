/*
 * Reads a connection string and a period from the command line, loads parameters and employee
 * details through Logic, and builds one EmployeeReportDto per entry of EmployeeEnabledList. It
 * then asks the reports manager for the working hours data and exports it as a PDF. The Load calls
 * must run before the list is built, because the list reads logic.EmployeeDetails.
 */
using System;
using System.Globalization;
using System.Linq;
using time.track;
using time.track.logic;
using track.application.Dtos.Aggregates;
using track.domain;

namespace ReportExample
{
    /// <summary>
    /// Opens the program's database as the system administrator, computes the work hours report of
    /// every employee the user sees for a period (up to 31 days) and exports it to a PDF file.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Fewer than three arguments prints the usage text and returns exit code 2 without
            // touching the database.
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: ReportExample.exe <connection string> <first day yyyy-MM-dd> <last day yyyy-MM-dd> [output.pdf]");
                return 2;
            }

            // ParseExact throws FormatException on any other layout, such as a month written
            // without its leading zero, so nothing is exported.
            DateTime start = DateTime.ParseExact(args[1], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            DateTime stop = DateTime.ParseExact(args[2], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            string output = args.Length > 3 ? args[3] : "report.pdf";
            string root = AppDomain.CurrentDomain.BaseDirectory;

            var logic = new Logic("", root, args[0], false, root, "PT", "", false);
            logic.LoadParameters(root);
            logic.LoadEmployeeDetails("ReportExample", idUsers: AppIdentifiers.idUsers);
            logic.LoadDetails();

            // DepartmentName stays null for an employee whose Department is null.
            var employees = logic.EmployeeDetails.EmployeeEnabledList.Select(e => new EmployeeReportDto
            {
                IdEmployees = e.Employee.IdEmployees,
                IdDepartment = e.Employee.IdDepartment,
                Number = e.Employee.Number,
                Name = e.Employee.Name,
                RhEmployeeNumber = e.Employee.RhEmployeeNumber,
                DepartmentName = e.Department?.Name
            }).ToList();

            var data = logic.ReportsManager.WorkResume.GetWorkingHoursReport(employees, start, stop);
            var report = new EmployeesWorkHoursXtraReportVh(logic);
            report.AddData(data, start, stop, false);
            report.ExportToPdf(output);
            Console.WriteLine("{0}: work hours of {1} employees from {2:yyyy-MM-dd} to {3:yyyy-MM-dd}", output, data.Count, start, stop);
            return 0;
        }
    }
}
