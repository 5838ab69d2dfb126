using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using track.infrastructure.logging;

namespace DataLayer
{
    /// <summary>
    /// The daily work summaries (WorkResume) and what hangs on them: the periods of extra hours,
    /// the extra-hour records and types, and the hour package.
    /// </summary>
    public partial class DataLayer
    {
        #region Extra-hour periods of a day

        /// <summary>
        /// The extra-hour periods stored for a day's summary, oldest first, each with a toDelete
        /// column set to 1 that the caller clears for the periods it keeps.
        /// </summary>
        public DataTable GetWorkResumeExtraHoursDetails(string idWorkResume)
        {
            return Query(@"
                SELECT w.idWorkResumeExtraHours, w.idWorkResume, w.extraStart, w.extraEnd, w.extraHours, w.extraHoursApproved,
                    1 AS toDelete
                FROM WorkResumeExtraHours w
                WHERE w.deletedAt IS NULL AND w.idWorkResume = @idWorkResume
                ORDER BY w.extraStart",
                IdParam("@idWorkResume", idWorkResume));
        }

        /// <summary>As GetWorkResumeExtraHoursDetails, with the employee and department.</summary>
        public DataTable GetWorkResumeExtraHoursDetailsWithEmployee(string idWorkResume)
        {
            return Query(@"
                SELECT w.idWorkResumeExtraHours, w.idWorkResume, w.extraStart, w.extraEnd, w.extraHours, w.extraHoursApproved,
                    wr.idEmployee, wr.date, e.number, e.name AS emplName, e.rhEmployeeNumber, dep.name AS depName
                FROM WorkResumeExtraHours w
                INNER JOIN WorkResume wr ON wr.idWorkResume = w.idWorkResume
                INNER JOIN Employees e ON e.idEmployees = wr.idEmployee
                LEFT JOIN Department dep ON dep.idDepartment = e.idDepartment
                WHERE w.deletedAt IS NULL AND wr.deletedAt IS NULL AND e.deletedAt IS NULL
                    AND w.idWorkResume = @idWorkResume
                ORDER BY w.extraStart",
                IdParam("@idWorkResume", idWorkResume));
        }

        /// <summary>
        /// Stores one period of extra hours of a day's summary; extraHours is its length as a time
        /// on SharedUtils.GetMinimunDate().
        /// </summary>
        public void AddWorkResumeExtraHours(string idWorkResume, DateTime extraStart, DateTime extraEnd, DateTime extraHours, bool extraHoursApproved)
        {
            Execute(@"
                INSERT INTO WorkResumeExtraHours (idWorkResumeExtraHours, idWorkResume, date, extraStart, extraEnd, extraHours, extraHoursApproved, createdAt)
                VALUES (@id, @idWorkResume, @date, @extraStart, @extraEnd, @extraHours, @extraHoursApproved, @now)",
                GuidParam("@id", Guid.NewGuid()), KeyParam("@idWorkResume", idWorkResume), DateParam("@date", extraStart.Date),
                DateParam("@extraStart", extraStart), DateParam("@extraEnd", extraEnd), DateParam("@extraHours", extraHours),
                BitParam("@extraHoursApproved", extraHoursApproved), NowParam());
        }

        /// <summary>Removes every extra-hour period of the day's summary.</summary>
        public void DeleteWorkResumeExtraHours(string idWorkResume)
        {
            Execute(@"
                UPDATE WorkResumeExtraHours SET deletedAt = @now
                WHERE idWorkResume = @idWorkResume AND deletedAt IS NULL",
                KeyParam("@idWorkResume", idWorkResume), NowParam());
        }

        public void DeleteWorkResumeExtraHoursById(string idWorkResumeExtraHours)
        {
            Execute(@"
                UPDATE WorkResumeExtraHours SET deletedAt = @now
                WHERE idWorkResumeExtraHours = @id AND deletedAt IS NULL",
                KeyParam("@id", idWorkResumeExtraHours), NowParam());
        }

        public void UpdateWorkResumeIsHoliday(string idWorkResume, bool isHoliday)
        {
            Execute(@"
                UPDATE WorkResume SET isHoliday = @isHoliday, updatedAt = @now
                WHERE idWorkResume = @idWorkResume AND deletedAt IS NULL",
                KeyParam("@idWorkResume", idWorkResume), BitParam("@isHoliday", isHoliday), NowParam());
        }

        #endregion

        #region Extra hours

        /// <summary>
        /// Removes the extra-hour records of the employees in the period: by processing date, or
        /// by date when never processed. The ids come as text, e.g. "'id'".
        /// </summary>
        public void DeleteExtraHoursFromEmployeeOnPeriod(string idEmployeesList, DateTime startDate, DateTime endDate)
        {
            var parameters = new List<SqlParameter> { DateParam("@startDate", startDate), DateParam("@endDate", endDate), NowParam() };
            string employees = InList("emp", ParseGuids(idEmployeesList), parameters);
            Execute(@"
                UPDATE ExtraHours SET deletedAt = @now
                WHERE deletedAt IS NULL
                    AND idEmployees IN " + employees + @"
                    AND ((dateOfProccess >= @startDate AND dateOfProccess <= @endDate)
                        OR (dateOfProccess IS NULL AND date >= @startDate AND date <= @endDate))",
                parameters.ToArray());
        }

        public DataTable GetAllTypeExtraHours()
        {
            return Query(@"
                SELECT t.*
                FROM TypeExtraHours t
                WHERE t.deletedAt IS NULL
                ORDER BY t.code");
        }

        /// <summary>The extra-hour types set on the employee (EmployeesTypeExtraHours).</summary>
        public DataTable GetEmployeesTypeExtraHours(string idEmployee)
        {
            return Query(@"
                SELECT t.*
                FROM EmployeesTypeExtraHours t
                WHERE t.deletedAt IS NULL AND t.idEmployees = @idEmployees
                ORDER BY t.code",
                IdParam("@idEmployees", idEmployee));
        }

        /// <summary>The extra-hour types of a country (TypeExtraHoursByCountry).</summary>
        public DataTable GetTypeExtraHoursByCountry(string idCountry)
        {
            return Query(@"
                SELECT t.*
                FROM TypeExtraHoursByCountry t
                WHERE t.deletedAt IS NULL AND t.idCountry = @idCountry
                ORDER BY t.code",
                IdParam("@idCountry", idCountry));
        }

        #endregion

        #region Hour package

        /// <summary>
        /// The employee's hour-package balance in minutes over the period (HoursPackage by date):
        /// type 0 all entries, 1 only positive ones, 2 only negative ones. withManualAdjustments
        /// adds the manual adjustments of the months the period covers. Returns 0 on failure
        /// (logged).
        /// </summary>
        public int GetTotalHoursPackageFromEmployeeAndDate(string idEmployee, DateTime startDate, DateTime endDate, int type, bool withManualAdjustments)
        {
            try
            {
                var parameters = new SqlParameter[]
                {
                    IdParam("@idEmployee", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate),
                    IntParam("@type", type)
                };
                double total = SharedUtils.GetDouble(Scalar(@"
                    SELECT SUM(hp.balance)
                    FROM HoursPackage hp
                    WHERE hp.deletedAt IS NULL AND hp.idEmployee = @idEmployee
                        AND hp.date >= @startDate AND hp.date <= @endDate
                        AND (@type = 0 OR (@type = 1 AND hp.balance > 0) OR (@type = 2 AND hp.balance < 0))",
                    parameters), 0);

                if (withManualAdjustments)
                {
                    total += SharedUtils.GetDouble(Scalar(@"
                        SELECT SUM(ma.balance)
                        FROM HoursPackageManualAdjustments ma
                        WHERE ma.deletedAt IS NULL AND ma.idEmployees = @idEmployee
                            AND (ma.year * 100 + ma.month) >= @startMonth AND (ma.year * 100 + ma.month) <= @endMonth
                            AND (@type = 0 OR (@type = 1 AND ma.balance > 0) OR (@type = 2 AND ma.balance < 0))",
                        IdParam("@idEmployee", idEmployee), IntParam("@startMonth", startDate.Year * 100 + startDate.Month),
                        IntParam("@endMonth", endDate.Year * 100 + endDate.Month), IntParam("@type", type)), 0);
                }
                return (int)Math.Round(total);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(LogPrefix() + "GetTotalHoursPackageFromEmployeeAndDate: " + ex.Message, ex);
                return 0;
            }
        }

        #endregion
    }
}
