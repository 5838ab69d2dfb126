/*
 * Reads a semicolon-separated employee file into a DataTable and merges its rows into the employee
 * records, and, separately, gathers one employee's absences, vacations and extra hours for a
 * period and writes them as fixed-width text lines. The employee import runs in two steps:
 * ImportFileEmployees produces the table whose column names ImportDataTableEmployees then reads.
 * On the export side, GetAbsencesAndExtraHours builds the table that
 * GenerateFileAbsencesAndExtraHours expects. All data access, cached lists and parameters come
 * through the shared Logic object. The import keeps the database, AuxiliarTables.Employees and
 * EmployeeDetails.EmployeeList in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track.logic
{
    public class GIAF
    {
        /// <summary>
        /// Shared application object giving access to the database, cached auxiliary tables,
        /// employee details, parameters and core rules used by every method here.
        /// </summary>
        private readonly Logic _logic;

        //============================================================================================

        public GIAF(Logic logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Every non-empty line becomes one row, and each cell is trimmed. Cells missing at the end
        /// of a line become empty strings, and cells past the tenth are ignored. For example, "123;
        /// Ana ;A" gives number "123", name "Ana", situation "A", and empty values in the other
        /// seven columns. A line of only spaces still adds a row, with all ten values empty.
        /// </summary>
        public DataTable ImportFileEmployees(string path)
        {
            var dtResult = new DataTable();
            dtResult.Columns.Add("number", typeof(string));
            dtResult.Columns.Add("name", typeof(string));
            dtResult.Columns.Add("situation", typeof(string));
            dtResult.Columns.Add("datesituation", typeof(string));
            dtResult.Columns.Add("dateadmission", typeof(string));
            dtResult.Columns.Add("datedemission", typeof(string));
            dtResult.Columns.Add("portfolio", typeof(string));
            dtResult.Columns.Add("direction", typeof(string));
            dtResult.Columns.Add("department", typeof(string));
            dtResult.Columns.Add("sector", typeof(string));

            dtResult?.Rows.Clear();

            // ISO-8859-1 maps each byte to one character, so accented letters in names are read as
            // single characters rather than as UTF-8 sequences.
            using (var reader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length > 0)
                    {
                        var cells = line.Split(';');
                        // Adds an empty row first. The lines below then fill it through the last
                        // row index.
                        dtResult.Rows.Add();
                        dtResult.Rows[dtResult.Rows.Count - 1]["number"] = cells.Length > 0 ? cells[0].Trim() : "";
                        dtResult.Rows[dtResult.Rows.Count - 1]["name"] = cells.Length > 1 ? cells[1].Trim() : "";
                        dtResult.Rows[dtResult.Rows.Count - 1]["situation"] = cells.Length > 2 ? cells[2].Trim() : "";
                        dtResult.Rows[dtResult.Rows.Count - 1]["datesituation"] = cells.Length > 3 ? cells[3].Trim() : "";
                        dtResult.Rows[dtResult.Rows.Count - 1]["dateadmission"] = cells.Length > 4 ? cells[4].Trim() : "";
                        dtResult.Rows[dtResult.Rows.Count - 1]["datedemission"] = cells.Length > 5 ? cells[5].Trim() : "";
                        dtResult.Rows[dtResult.Rows.Count - 1]["portfolio"] = cells.Length > 6 ? cells[6].Trim() : "";
                        dtResult.Rows[dtResult.Rows.Count - 1]["direction"] = cells.Length > 7 ? cells[7].Trim() : "";
                        dtResult.Rows[dtResult.Rows.Count - 1]["department"] = cells.Length > 8 ? cells[8].Trim() : "";
                        dtResult.Rows[dtResult.Rows.Count - 1]["sector"] = cells.Length > 9 ? cells[9].Trim() : "";
                    }
                }
            }

            return dtResult;
        }

        /// <summary>
        /// Returns how many employees were updated or created. Rows that match a stored employee
        /// with identical values are not counted, and neither are new employees whose database
        /// insert returns false. The table must contain the number, name, dateadmission,
        /// datedemission and department columns produced by ImportFileEmployees.
        /// </summary>
        public int ImportDataTableEmployees(DataTable dtResult)
        {
            var count = 0;

            for (var i = 0; i < dtResult.Rows.Count; i++)
            {
                // The next internal number, one above the current maximum, is read on every row
                // before the code knows whether the row is new. Only the create branch below uses
                // it.
                var number = _logic.Database.GetMaxEmployeeNumber() + 1;

                var GIAFNumber = dtResult.Rows[i]["number"].ToString();
                // Apostrophes are removed from the name, dates and department, but not from the
                // number. The change check below therefore compares stored names against the
                // stripped name.
                var Name = dtResult.Rows[i]["name"].ToString().Replace("'", "");
                var dateAdd = dtResult.Rows[i]["dateadmission"].ToString().Replace("'", "");
                var dateRem = dtResult.Rows[i]["datedemission"].ToString().Replace("'", "");
                var department = dtResult.Rows[i]["department"].ToString().Replace("'", "");

                // Both dates must be exactly eight digits, as in 20240131. An empty exit date is
                // stored as 31 Dec 2100, the date used for no exit date. Any other empty or
                // malformed value throws a FormatException, which ends the whole import with the
                // rows before it already saved.
                var joinDate = DateTime.ParseExact(dateAdd, "yyyyMMdd", CultureInfo.InvariantCulture);
                var exitDate = string.IsNullOrEmpty(dateRem)
                    ? new DateTime(2100, 12, 31)
                    : DateTime.ParseExact(dateRem, "yyyyMMdd", CultureInfo.InvariantCulture);

                // Departments match only on an exact, case-sensitive name. An empty or unknown
                // name falls back to AppIdentifiers.idDepartment.
                var dti = _logic.AuxiliarTables.Departments.FirstOrDefault(x => x.Name == department);

                var idDepartment = dti?.IdDepartment ?? AppIdentifiers.idDepartment;

                // Employees match on the file number as an exact string, so "12" and "012" count
                // as different employees.
                var employee =
                    _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.RhEmployeeNumber == GIAFNumber);

                if (employee != null)
                {
                    //Se date diferente, Actualizar
                    if (employee.Name != Name || employee.IdDepartment != idDepartment ||
                        employee.JoinDateDecrypt != joinDate || employee.ExitDateDecrypt != exitDate)
                    {
                        // The cached object from AuxiliarTables.Employees is changed in place, so
                        // that list needs no separate update; only the EmployeeList entry is
                        // refreshed below.
                        employee.Name = Name;
                        employee.IdDepartment = idDepartment;
                        employee.JoinDateDecrypt = joinDate;
                        employee.ExitDateDecrypt = exitDate;

                        //Update no servidor
                        _logic.Database.UpdateEmployeeDto(employee);

                        //Update na lista de WorkResume
                        var dt = _logic.EmployeeDetails.EmployeeList.FirstOrDefault(d => d.Employee.IdEmployees == employee.IdEmployees)?.Employee;

                        // Null when the employee has no entry in EmployeeList; the database update
                        // still counts as a change.
                        if (dt != null)
                            dt.UpdateFrom(employee);

                        count++;
                    }
                }
                else
                {
                    //Cria novo
                    employee = new EmployeeDto
                    {
                        Number = number,
                        RhEmployeeNumber = GIAFNumber,
                        Name = Name,
                        IdDepartment = idDepartment,
                        JoinDateDecrypt = joinDate,
                        ExitDateDecrypt = exitDate,
                    };

                    //Guarda no Servidor
                    if (_logic.Database.AddEmployeeDto(employee))
                    {
                        //Atualiza a lista do WorkResume
                        _logic.EmployeeDetails.EmployeeList.Add(new EmployeeAggregateDto
                        {
                            Employee = employee,
                            Department = _logic.AuxiliarTables.Departments.FirstOrDefault(d =>
                                d.IdDepartment == idDepartment)
                        });

                        // The cached lists grow only after AddEmployeeDto reports success. A
                        // failed insert leaves them unchanged and the row uncounted.
                        _logic.AuxiliarTables.Employees.Add(employee);
                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Absences and vacations both get type "F" and extra hours get "M". valueType is always
        /// "0". Quantities are strings with a comma as the decimal mark. idEmployee must be a GUID
        /// string, or Guid.Parse throws. An unknown employee returns the empty table with its
        /// columns in place.
        /// </summary>
        public DataTable GetAbsencesAndExtraHours(string idEmployee, DateTime startDate, DateTime endDate)
        {
            var dtResult = new DataTable();
            dtResult.Columns.Add("rhEmployeeNumber", typeof(string));
            dtResult.Columns.Add("name", typeof(string));
            dtResult.Columns.Add("type", typeof(string));
            dtResult.Columns.Add("date", typeof(DateTime));
            dtResult.Columns.Add("code", typeof(string));
            dtResult.Columns.Add("valueType", typeof(string));
            dtResult.Columns.Add("quantity", typeof(string));

            var id = Guid.Parse(idEmployee);

            var idsEmployees = new List<Guid>() { id };

            var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);

            if (employee == null) return dtResult;

            // Which absences match countAbsenteeismOption 0 and approvedFilter 1 is decided inside
            // the database call.
            var absencesWithReasons =
                _logic.Database.GetAbsencesWithReasonListDto(idsEmployees, startDate, endDate, countAbsenteeismOption: 0, approvedFilter: 1);

            if (absencesWithReasons != null)
            {
                foreach (var abr in absencesWithReasons)
                {
                    // Hours and minutes are turned into decimal hours rounded to two places. For
                    // example, 1 h 20 min gives 1.3333, which rounds to 1.33 and is written
                    // "1,33".
                    var time = new TimeSpan(abr.Hours, abr.Minutes, 0);
                    var hours = Math.Round(time.TotalHours, 2);

                    dtResult.Rows.Add(employee.RhEmployeeNumber, employee.Name, "F", abr.StartDate, abr.Reason.Code, "0",
                        hours.ToString().Replace('.', ','));
                }
            }

            var vacations = _logic.Database.GetVacationListDto(idsEmployees, startDate, endDate, approvedFilter: 1);

            if (vacations != null)
            {
                foreach (var vacation in vacations)
                {
                    // Each vacation yields one row with quantity "1", the configured vacation code
                    // and the vacation's start date.
                    dtResult.Rows.Add(employee.RhEmployeeNumber, employee.Name, "F", vacation.StartDate,
                        _logic.Parameters.ParametersDto.VacationsCode, "0", "1");
                }
            }

            var extraHours = _logic.Database.GetExtraHoursListDto(idsEmployees, startDate, endDate);

            if (extraHours != null && extraHours.Count > 0)
            {
                // Loaded only when there are extra hours. The list is requested with the approved
                // and greater-than-zero options, and it is only consulted when approval is
                // required.
                var lstApprovedWrs = _logic.Database.GetWorkResumeAggregate(idsEmployees, startDate: startDate,
                    endDate: endDate, onlyExtraHoursGreaterThan0: true, onlyExtraHoursApproved: true);

                var minToExport = _logic.Core.GetMinExtraHoursToExport(employee);

                foreach (var extraHour in extraHours)
                {
                    // When approval is required, an extra-hour entry is dropped unless a returned
                    // work resume exists for the same employee and calendar date.
                    if (_logic.Parameters.ParametersDto.ApprovalExtraHoursRequired &&
                        lstApprovedWrs.FirstOrDefault(wr =>
                            wr.Employee.IdEmployees == id && wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date) ==
                        null)
                    {
                        continue;
                    }

                    var qty = extraHour.Quantity.ToString();

                    // A positive minimum is subtracted from each quantity. Entries at or below the
                    // minimum are skipped. For example, with a minimum of 1 and a quantity of 2.5,
                    // qty becomes 1.50 in two-decimal format. If anything in this block throws,
                    // the error is logged and the unreduced quantity is exported.
                    if (minToExport > 0)
                    {
                        try
                        {
                            if ((decimal)minToExport > extraHour.Quantity)
                                continue;

                            var diff = extraHour.Quantity - minToExport;

                            if(diff > 0)
                                qty = $"{diff:0.00}";
                            else
                                continue;
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Error("", ex);
                        }
                    }

                    // hours stays 0 if the conversion throws, and the check below then drops the
                    // entry.
                    var hours = 0.0;
                    try
                    {
                        hours = Math.Round(SharedUtils.GetDouble(qty,0), 2);
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error("", ex);
                    }

                    if (hours > 0)
                    {
                        dtResult.Rows.Add(employee.RhEmployeeNumber, employee.Name, "M", extraHour.DateOfProccess,
                            _logic.Core.GetCodeFromTypeExtraHours(extraHour.IdTypeExtraHours), "0",
                            hours.ToString().Replace('.', ','));
                    }
                }
            }

            return dtResult;
        }

        /// <summary>
        /// Writes one line per row: the number right-aligned in 6 characters with spaces, the type,
        /// the date as yyyyMMdd, the code right-aligned in 3 with spaces, valueType, and the
        /// quantity left-padded with zeros to 6. For example, number "42" and quantity "7,5" give "
        /// 42" and "0007,5", for 25 characters in all. Longer values are not cut, so they widen the
        /// line.
        /// </summary>
        public void GenerateFileAbsencesAndExtraHours(string fileName, DataTable dtData)
        {
            // File.CreateText creates the file or overwrites an existing one, writing UTF-8.
            StreamWriter sr = File.CreateText(fileName);

            for (var i = 0; i < dtData.Rows.Count; i++)
            {
                String myString = "";

                var number = dtData.Rows[i]["rhEmployeeNumber"].ToString();

                while (number.Length < 6)
                {
                    number = " " + number;
                }

                myString = myString + number;
                myString = myString + dtData.Rows[i]["type"];
                myString = myString + Convert.ToDateTime(dtData.Rows[i]["date"]).ToString("yyyyMMdd");

                var code = dtData.Rows[i]["code"].ToString();

                while (code.Length < 3)
                {
                    code = " " + code;
                }

                myString = myString + code;
                myString = myString + dtData.Rows[i]["valueType"];

                var value = dtData.Rows[i]["quantity"].ToString();

                while (value.Length < 6)
                {
                    value = "0" + value;
                }

                myString = myString + value;

                sr.WriteLine(myString);
            }

            // Closing flushes the buffered lines to disk.
            sr?.Close();
        }
    }
}
