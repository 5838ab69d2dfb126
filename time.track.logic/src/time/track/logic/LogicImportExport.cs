/*
 * Builds one employee's absences, vacations and extra hours for a date range into a single
 * DataTable, with each kind included only when its flag is set, and writes such a table either as
 * fixed-width text or as a spreadsheet. Compared with the other export, each row also carries
 * whole hours and minutes, the company number and an allowance/discount flag (0 for "F" rows, 1
 * for "R" rows). Work resumes are fetched once and reused to size vacation rows and to check
 * extra-hour approval. GenerateFilePowerGest reads the columns GetData creates;
 * GenerateFileCentralGest reads them and maps them to its own set of columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track.logic
{
    public class LogicImportExport
    {
        /// <summary>
        /// Shared application object supplying the database, cached tables, parameters and core
        /// rules.
        /// </summary>
        private readonly Logic _logic;

        //============================================================================================

        public LogicImportExport(Logic logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Rows are added by position, so the values in each Rows.Add call must follow the column
        /// order declared below. idEmployee must parse as a GUID. An unknown employee returns an
        /// empty table.
        /// </summary>
        public DataTable GetData(string idEmployee, DateTime startDate, DateTime endDate,
            bool absences, bool vacations, bool extraHours)
        {
            var dtResult = new DataTable();
            dtResult.Columns.Add("rhEmployeeNumber", typeof(string));
            dtResult.Columns.Add("name", typeof(string));
            dtResult.Columns.Add("date", typeof(DateTime));
            dtResult.Columns.Add("type", typeof(string));
            dtResult.Columns.Add("code", typeof(string));
            dtResult.Columns.Add("quantity", typeof(string));
            dtResult.Columns.Add("hours", typeof(int));
            dtResult.Columns.Add("minutes", typeof(int));
            dtResult.Columns.Add("companyNumber", typeof(string));
            dtResult.Columns.Add("allowanceDiscount", typeof(int));

            var id = Guid.Parse(idEmployee);

            var idsEmployees = new List<Guid>() { id };

            var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);

            if(employee == null) return dtResult;

            // Fetched whatever the flags are. Vacations use it for their working time and extra
            // hours use it for approval.
            var workResumeAggregates = _logic.Database.GetWorkResumeAggregate(idsEmployees, startDate: startDate,
                endDate: endDate);

            if (absences)
            {
                var absencesWithReasons =
                    _logic.Database.GetAbsencesWithReasonListDto(idsEmployees, startDate, endDate, countAbsenteeismOption: 0, approvedFilter: 1);

                if (absencesWithReasons != null)
                {
                    foreach (var abr in absencesWithReasons)
                    {
                        var time = new TimeSpan(abr.Hours, abr.Minutes, 0);
                        var hours = Math.Round(time.TotalHours, 2);

                        // For example, 2 h 90 min normalises to 3:30, giving quantity "3,5", hours
                        // 3 and minutes 30, with allowance/discount 0.
                        dtResult.Rows.Add(employee.RhEmployeeNumber, employee.Name, abr.StartDate, "F", abr.Reason.Code,
                            hours.ToString().Replace('.', ','), time.Hours, time.Minutes, employee.CompanyNumber, 0);
                    }
                }
            }

            if (vacations)
            {
                var vacationList = _logic.Database.GetVacationListDto(idsEmployees, startDate, endDate, approvedFilter: 1);

                if (vacationList != null)
                {
                    foreach (var vacation in vacationList)
                    {
                        var hours = 0;
                        var minutes = 0;
                        var dtVac = vacation.StartDate;

                        // The work resume is looked up by the vacation's processing date, not its
                        // start date. When none exists, the row goes out with 0 hours and 0
                        // minutes.
                        var workResume = workResumeAggregates.FirstOrDefault(wr =>
                            wr.Employee.IdEmployees == id && wr.WorkResume.Date.Date == vacation.DateOfProccess.Date);
                        if (workResume != null)
                        {
                            var min = workResume.WorkResume.MinWorkHoursTimeSpan;
                            // se for meio dia, reduz para metade.
                            if (vacation.NumberDays < 1)
                            {
                                // For example, a minimum of 7 h 30 min on a half day becomes 3 h
                                // 45 min.
                                min = TimeSpan.FromTicks(min.Ticks / 2);
                            }
                            hours = min.Hours;
                            minutes = min.Minutes;
                        }

                        dtResult.Rows.Add(employee.RhEmployeeNumber, employee.Name, dtVac, "F", _logic.Parameters.ParametersDto.VacationsCode,
                            "1", hours, minutes, employee.CompanyNumber, 0);
                    }
                }
            }
            
            if (extraHours)
            {
                var extraHourList = _logic.Database.GetExtraHoursListDto(idsEmployees, startDate, endDate);

                if (extraHourList != null && extraHourList.Count > 0)
                {
                    var minToExport = _logic.Core.GetMinExtraHoursToExport(employee);

                    foreach (var extraHour in extraHourList)
                    {
                        // With approval required, an entry needs a work resume on the same date
                        // that is approved and has more than zero displayed extra minutes.
                        if (_logic.Parameters.ParametersDto.ApprovalExtraHoursRequired)
                        {
                            var workResume = workResumeAggregates.FirstOrDefault(wr =>
                                wr.Employee.IdEmployees == id && wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date);

                            if (workResume == null || !workResume.WorkResume.ExtraHoursAproved)
                                continue;

                            // aqui tem que ser o não subtraido
                            if (workResume.WorkResume.ExtraHoursToDisplayTimeSpan.TotalMinutes <= 0)
                                continue;
                        }

                        var qty = extraHour.Quantity.ToString();

                        // A positive minimum is subtracted and entries at or below it are skipped.
                        // For example, minimum 1 and quantity 2.75 give "1.75". On an exception
                        // the error is logged and the unreduced quantity stays.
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

                        var hours = 0.0;
                        try
                        {
                            hours = Math.Round(SharedUtils.GetDouble(qty, 0), 2);
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Error("", ex);
                        }

                        if (hours > 0)
                        {
                            // Splits decimal hours into whole hours and minutes. For example, 1.75
                            // gives 1 and 45, and 2.33 (139.8 minutes) gives 2 and 19, because
                            // Minutes drops the fraction.
                            var th = TimeSpan.FromHours(hours);
                            var h = th.Hours;
                            var m = th.Minutes;
                            
                            // Extra hours get type "R" and allowance/discount 1. An unknown
                            // extra-hour type gives an empty code.
                            dtResult.Rows.Add(employee.RhEmployeeNumber, employee.Name, extraHour.DateOfProccess, "R",
                                _logic.AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours)?.Code ?? string.Empty,
                                hours.ToString().Replace('.', ','),  h, m, employee.CompanyNumber,  1);
                        }
                    }
                }
            }

            return dtResult;
        }

        /// <summary>
        /// Writes one line per row: the number right-aligned in 6 characters with spaces, the date
        /// as yyyyMMdd, the type, the code right-aligned in 3, fourteen literal zeros, the hours
        /// zero-padded to 4 and the minutes to 2. For example, 3 h 5 min ends with "000305". The
        /// line is 38 characters when no value exceeds its width. Unlike the other fixed-width
        /// writer, the date comes before the type.
        /// </summary>
        public void GenerateFilePowerGest(string fileName, DataTable dtData)
        {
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
                myString = myString + Convert.ToDateTime(dtData.Rows[i]["date"]).ToString("yyyyMMdd");
                myString = myString + dtData.Rows[i]["type"];

                var code = dtData.Rows[i]["code"].ToString();

                while (code.Length < 3)
                {
                    code = " " + code;
                }

                myString = myString + code;
                myString = myString + "00000000000000"; // quantityFactor, day_for_kms, days_for_kms_table, other,1

                var hours = dtData.Rows[i]["hours"].ToString();

                while (hours.Length < 4)
                {
                    hours = "0" + hours;
                }

                myString = myString + hours;

                var minutes = dtData.Rows[i]["minutes"].ToString();

                while (minutes.Length < 2)
                {
                    minutes = "0" + minutes;
                }

                myString = myString + minutes;

                sr.WriteLine(myString);
            }

            sr?.Close();
        }

        /// <summary>
        /// A null or empty table writes no file. Each row maps to the spreadsheet columns in this
        /// order: an empty reserved value, the allowance/discount flag (0 when GetInt cannot read
        /// it), code, employee number, date without its time, quantity string, processing type 1
        /// and company number. Errors are logged and not rethrown.
        /// </summary>
        public void GenerateFileCentralGest(string fileName, DataTable dtData)
        {
            try
            {
                if (dtData != null && dtData.Rows.Count > 0)
                {
                    AppLog.Log.Debug("FileName: " + fileName);
                    
                    var dtResult = new DataTable();
                    dtResult.Columns.Add("RESERVADO", typeof(string));
                    dtResult.Columns.Add("ABONODESC", typeof(int));
                    dtResult.Columns.Add("CODABDESC", typeof(string));
                    dtResult.Columns.Add("CODEMP", typeof(string));
                    dtResult.Columns.Add("DATAREMUN", typeof(DateTime));
                    dtResult.Columns.Add("Quantidade", typeof(string));
                    dtResult.Columns.Add("TipoProcessamento", typeof(int));
                    dtResult.Columns.Add("NEMPRESA", typeof(string));

                    for (int i = 0; i < dtData.Rows.Count; i++)
                    {
                        dtResult.Rows.Add("", SharedUtils.GetInt(dtData.Rows[i]["allowanceDiscount"],0), dtData.Rows[i]["code"].ToString(),
                            dtData.Rows[i]["rhEmployeeNumber"].ToString(),
                            SharedUtils.GetDateTime(dtData.Rows[i]["date"], false).Date,
                            dtData.Rows[i]["quantity"].ToString(), 1, dtData.Rows[i]["companyNumber"].ToString());
                    }

                    Utils.GenerateExcelFile(_logic, fileName, dtResult);
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error("", e);
            }
        }
    }
}
