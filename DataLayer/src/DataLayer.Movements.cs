using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using track.domain;

namespace DataLayer
{
    /// <summary>
    /// Movements (punches), their logs, exceptions and devices. A movement "without work code" is
    /// a plain in/out: its workCode is empty, "-1" or a single digit (SharedUtils.IsWorkCodeMovement
    /// false); any other work code names a task. Reads skip deleted and ignored movements.
    /// </summary>
    public partial class DataLayer
    {
        /// <summary>The movement has no task work code.</summary>
        private const string WithoutWorkCode =
            "(m.workCode IS NULL OR m.workCode IN ('', '-1', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9'))";

        /// <summary>The movement carries a task work code.</summary>
        private const string WithWorkCode =
            "(m.workCode IS NOT NULL AND m.workCode NOT IN ('', '-1', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9'))";

        /// <summary>Live, not ignored, approved (or not yet marked) and approved by the superior.</summary>
        private const string ValidMovement =
            "m.deletedAt IS NULL AND m.ignored = 0 AND (m.approved IS NULL OR m.approved = 1) AND m.approvedBySuperior = 1";

        /// <summary>A time movement (isTimeMoviment set or never set).</summary>
        private const string TimeMovement = "(m.isTimeMoviment = 1 OR m.isTimeMoviment IS NULL)";

        /// <summary>The columns most movement reads return.</summary>
        private const string MovementColumns = @"
                    m.idMoviments, m.idEmployee, m.date, m.movimentType, m.workCode, m.insertType, m.device,
                    m.justification, m.isTimeMoviment, m.isAccessMoviment, m.manualyClassified, m.aprovmentLevel,
                    m.approved, m.approvedBySuperior, m.idZones, m.createdAt,
                    d.name AS deviceName, d.number AS deviceNumber, d.idCostCenter, d.idCostCenterAffectation,
                    e.idEmployees, e.number, e.name, e.rhEmployeeNumber, e.idDepartment, dep.name AS depName, mt.name AS mtName";

        /// <summary>The joins MovementColumns needs.</summary>
        private const string MovementJoins = @"
                FROM Moviments m
                INNER JOIN Employees e ON e.idEmployees = m.idEmployee
                INNER JOIN Devices d ON d.idDevices = m.device
                LEFT JOIN Department dep ON dep.idDepartment = e.idDepartment
                LEFT JOIN MovimentsType mt ON mt.idMovimentsType = m.movimentType";

        #region Movements of an employee

        /// <summary>
        /// The employee's plain in/out movements in the interval (bounds included), oldest first.
        /// Only time movements unless allMovements, which adds the access-only ones.
        /// </summary>
        public DataTable GetLastEmployeeMovimentsWithoutWorkCodeFrominterval(string idEmployee, DateTime startDate, DateTime endDate, bool allMovements)
        {
            return Query(@"
                SELECT " + MovementColumns + MovementJoins + @"
                WHERE " + ValidMovement + @"
                    AND m.idEmployee = @idEmployee
                    AND m.date >= @startDate AND m.date <= @endDate
                    AND " + WithoutWorkCode + @"
                    AND (@allMovements = 1 OR " + TimeMovement + @")
                ORDER BY m.date",
                IdParam("@idEmployee", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate),
                BitParam("@allMovements", allMovements));
        }

        /// <summary>
        /// Every movement of the employee in the interval, task movements included, oldest first;
        /// time movements only unless allMovements.
        /// </summary>
        public DataTable GetLastEmployeeMovimentsFrominterval(string idEmployee, DateTime startDate, DateTime endDate, bool allMovements)
        {
            return Query(@"
                SELECT " + MovementColumns + MovementJoins + @"
                WHERE " + ValidMovement + @"
                    AND m.idEmployee = @idEmployee
                    AND m.date >= @startDate AND m.date <= @endDate
                    AND (@allMovements = 1 OR " + TimeMovement + @")
                ORDER BY m.date",
                IdParam("@idEmployee", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate),
                BitParam("@allMovements", allMovements));
        }

        /// <summary>
        /// Every live, not ignored movement of the employee in the interval, whatever its
        /// approval, except one at exactly excludeDate (the movement being classified), oldest
        /// first. Time movements only unless allMovements.
        /// </summary>
        public DataTable GetLastEmployeeMovimentsFromintervalAll(string idEmployee, DateTime startDate, DateTime endDate, bool allMovements, DateTime excludeDate)
        {
            return Query(@"
                SELECT " + MovementColumns + MovementJoins + @"
                WHERE m.deletedAt IS NULL AND m.ignored = 0
                    AND m.idEmployee = @idEmployee
                    AND m.date >= @startDate AND m.date <= @endDate
                    AND m.date <> @excludeDate
                    AND (@allMovements = 1 OR " + TimeMovement + @")
                ORDER BY m.date",
                IdParam("@idEmployee", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate),
                BitParam("@allMovements", allMovements), DateParam("@excludeDate", excludeDate));
        }

        /// <summary>The employee's movements with this task code in the interval, oldest first.</summary>
        public DataTable GetLastEmployeeMovimentsFromintervalWithWorkCode(string idEmployee, DateTime startDate, DateTime endDate, string workCode)
        {
            return Query(@"
                SELECT " + MovementColumns + MovementJoins + @"
                WHERE " + ValidMovement + @"
                    AND m.idEmployee = @idEmployee
                    AND m.date >= @startDate AND m.date <= @endDate
                    AND m.workCode = @workCode
                ORDER BY m.date",
                IdParam("@idEmployee", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate),
                TextParam("@workCode", workCode));
        }

        /// <summary>The employee's task movements (task work code) in the interval, oldest first.</summary>
        public DataTable GetLastEmployeeMovimentsWorkCodeFrominterval(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return Query(@"
                SELECT " + MovementColumns + MovementJoins + @"
                WHERE " + ValidMovement + @"
                    AND m.idEmployee = @idEmployee
                    AND m.date >= @startDate AND m.date <= @endDate
                    AND " + WithWorkCode + @"
                ORDER BY m.date",
                IdParam("@idEmployee", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate));
        }

        /// <summary>
        /// The employee's plain in/out time movements recorded (createdAt) at or after the date,
        /// in movement order. The SAP export adds its own movimentTypeSAP and codeSAP columns.
        /// </summary>
        public DataTable GetLastEmployeeMovimentsFromCreatedAt(string idEmployee, DateTime createdAt)
        {
            return Query(@"
                SELECT " + MovementColumns + MovementJoins + @"
                WHERE " + ValidMovement + @"
                    AND m.idEmployee = @idEmployee
                    AND m.createdAt >= @createdAt
                    AND " + WithoutWorkCode + @"
                    AND " + TimeMovement + @"
                ORDER BY m.date",
                IdParam("@idEmployee", idEmployee), DateParam("@createdAt", createdAt));
        }

        /// <summary>
        /// The raw punches logged for the employee (MovimentLogs) in the interval, with the
        /// payroll number and the device number. There is no movimentType column: the SAP export
        /// adds it.
        /// </summary>
        public DataTable GetLastEmployeeMovimentsLogsFrominterval(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return Query(@"
                SELECT ml.idMovimentLogs, ml.idEmployee, ml.date, ml.verifyMethod, ml.device,
                    d.number AS deviceNumber, d.name AS deviceName, e.number, e.name, e.rhEmployeeNumber
                FROM MovimentLogs ml
                INNER JOIN Employees e ON e.idEmployees = ml.idEmployee
                LEFT JOIN Devices d ON d.idDevices = ml.device
                WHERE ml.deletedAt IS NULL
                    AND ml.idEmployee = @idEmployee
                    AND ml.date >= @startDate AND ml.date <= @endDate
                ORDER BY ml.date",
                IdParam("@idEmployee", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate));
        }

        /// <summary>
        /// The employee's last top movements at or before the date, latest first (whatever their
        /// kind or approval).
        /// </summary>
        public DataTable GetLastMovimentFromDateTime(int top, string idEmployee, DateTime date)
        {
            return Query(@"
                SELECT " + Top(top) + MovementColumns + MovementJoins + @"
                WHERE m.deletedAt IS NULL AND m.ignored = 0
                    AND m.idEmployee = @idEmployee
                    AND m.date <= @date
                ORDER BY m.date DESC",
                IdParam("@idEmployee", idEmployee), DateParam("@date", date));
        }

        /// <summary>The employee's last top task movements (task work code) at or before the date, latest first.</summary>
        public DataTable GetLastMovimentFromDateTimeExteriorWork(int top, string idEmployee, DateTime date)
        {
            return Query(@"
                SELECT " + Top(top) + MovementColumns + MovementJoins + @"
                WHERE " + ValidMovement + @"
                    AND m.idEmployee = @idEmployee
                    AND m.date <= @date
                    AND " + WithWorkCode + @"
                ORDER BY m.date DESC",
                IdParam("@idEmployee", idEmployee), DateParam("@date", date));
        }

        /// <summary>The employee's first top movements after the date, earliest first.</summary>
        public DataTable GetNextMovimentFromDateTime(int top, string idEmployee, DateTime date)
        {
            return Query(@"
                SELECT " + Top(top) + MovementColumns + MovementJoins + @"
                WHERE m.deletedAt IS NULL AND m.ignored = 0
                    AND m.idEmployee = @idEmployee
                    AND m.date > @date
                ORDER BY m.date",
                IdParam("@idEmployee", idEmployee), DateParam("@date", date));
        }

        /// <summary>
        /// The employee's last top plain in/out time movements in the interval, latest first.
        /// </summary>
        public DataTable GetLastTimeMovementFromInterval(int top, string idEmployee, DateTime startDate, DateTime endDate)
        {
            return Query(@"
                SELECT " + Top(top) + MovementColumns + MovementJoins + @"
                WHERE " + ValidMovement + @"
                    AND m.idEmployee = @idEmployee
                    AND m.date >= @startDate AND m.date <= @endDate
                    AND " + WithoutWorkCode + @"
                    AND " + TimeMovement + @"
                ORDER BY m.date DESC",
                IdParam("@idEmployee", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate));
        }

        /// <summary>
        /// The employee's not ignored movement at exactly the date, with the employee's
        /// differentParameters flag.
        /// </summary>
        public DataTable GetMoviment(string idEmployee, DateTime date)
        {
            return Query(@"
                SELECT " + MovementColumns + @", e.differentParameters" + MovementJoins + @"
                WHERE m.deletedAt IS NULL AND m.ignored = 0
                    AND m.idEmployee = @idEmployee
                    AND m.date = @date",
                IdParam("@idEmployee", idEmployee), DateParam("@date", date));
        }

        /// <summary>Any stored movement of the employee at exactly the date, ignored ones included.</summary>
        public DataTable GetMovimentInDB(string idEmployee, DateTime date)
        {
            return Query(@"
                SELECT m.idMoviments, m.idEmployee, m.date, m.movimentType, m.workCode, m.ignored
                FROM Moviments m
                WHERE m.deletedAt IS NULL
                    AND m.idEmployee = @idEmployee
                    AND m.date = @date",
                IdParam("@idEmployee", idEmployee), DateParam("@date", date));
        }

        /// <summary>
        /// The employee's movements in the interval with the cost-centre affectation of their
        /// device, oldest first.
        /// </summary>
        public DataTable GetDeviceMovementsLocation(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return Query(@"
                SELECT " + MovementColumns + MovementJoins + @"
                WHERE " + ValidMovement + @"
                    AND m.idEmployee = @idEmployee
                    AND m.date >= @startDate AND m.date <= @endDate
                ORDER BY m.date",
                IdParam("@idEmployee", idEmployee), DateParam("@startDate", startDate), DateParam("@endDate", endDate));
        }

        #endregion

        #region Movements of devices and groups

        /// <summary>
        /// The plain in/out time movements made on a device in the interval, grouped by employee
        /// and oldest first.
        /// </summary>
        public DataTable GetLastDeviceMovimentsWithoutWorkCodeFrominterval(string idDevice, DateTime startDate, DateTime endDate)
        {
            return Query(@"
                SELECT " + MovementColumns + MovementJoins + @"
                WHERE " + ValidMovement + @"
                    AND m.device = @idDevice
                    AND m.date >= @startDate AND m.date <= @endDate
                    AND " + WithoutWorkCode + @"
                    AND " + TimeMovement + @"
                ORDER BY m.idEmployee, m.date",
                IdParam("@idDevice", idDevice), DateParam("@startDate", startDate), DateParam("@endDate", endDate));
        }

        /// <summary>
        /// The plain in/out movements of the listed employees on the listed devices in the
        /// interval. Both lists are texts holding ids (quoted or not, comma-separated). Time
        /// movements only unless allMovements.
        /// </summary>
        public DataTable GetEmployeesMovimentsWithoutWorkCodeFromintervalAndFilterByDevices(string listIdEmployees, string listIdDevices, DateTime startDate, DateTime endDate, bool allMovements)
        {
            var parameters = new List<SqlParameter>
            {
                DateParam("@startDate", startDate), DateParam("@endDate", endDate), BitParam("@allMovements", allMovements)
            };
            string employees = InList("emp", ParseGuids(listIdEmployees), parameters);
            string devices = InList("dev", ParseGuids(listIdDevices), parameters);
            return Query(@"
                SELECT " + MovementColumns + MovementJoins + @"
                WHERE " + ValidMovement + @"
                    AND m.idEmployee IN " + employees + @"
                    AND m.device IN " + devices + @"
                    AND m.date >= @startDate AND m.date <= @endDate
                    AND " + WithoutWorkCode + @"
                    AND (@allMovements = 1 OR " + TimeMovement + @")
                ORDER BY m.idEmployee, m.date",
                parameters.ToArray());
        }

        /// <summary>
        /// The last top plain movements in the interval made on devices reserved for tasks
        /// (exclusiveTaskDevice), latest first.
        /// </summary>
        public DataTable GetLastMovimentsExclusiveOfTaskdevices(int top, DateTime startDate, DateTime endDate)
        {
            return Query(@"
                SELECT " + Top(top) + MovementColumns + MovementJoins + @"
                WHERE " + ValidMovement + @"
                    AND d.exclusiveTaskDevice = 1
                    AND m.date >= @startDate AND m.date <= @endDate
                    AND " + WithoutWorkCode + @"
                ORDER BY m.date DESC",
                DateParam("@startDate", startDate), DateParam("@endDate", endDate));
        }

        /// <summary>
        /// Movements in the interval that carry coordinates, with their zone (NULL when not yet
        /// resolved), movement type name and employee.
        /// </summary>
        public DataTable GetMovementsWithCoordinates(DateTime startDate, DateTime endDate)
        {
            return Query(@"
                SELECT " + MovementColumns + @", m.latitude, m.longitude" + MovementJoins + @"
                WHERE " + ValidMovement + @"
                    AND m.date >= @startDate AND m.date <= @endDate
                    AND m.latitude IS NOT NULL AND m.longitude IS NOT NULL
                    AND (m.latitude <> 0 OR m.longitude <> 0)
                ORDER BY m.date",
                DateParam("@startDate", startDate), DateParam("@endDate", endDate));
        }

        /// <summary>
        /// The task stop movements in the interval (by movement date, or by when they were
        /// recorded with byCreated) whose work code is taskCode, or one of the quoted codes in
        /// taskCodeFilter when taskCode is empty. onlyNotSent leaves out those already sent to
        /// the SGM service.
        /// </summary>
        public DataTable GetEmployeesWithNewExitTaskMovsOnPeriod(string taskCode, DateTime startDate, DateTime endDate, bool byCreated, bool onlyNotSent, string taskCodeFilter)
        {
            var parameters = new List<SqlParameter>
            {
                DateParam("@startDate", startDate), DateParam("@endDate", endDate), BitParam("@byCreated", byCreated),
                BitParam("@onlyNotSent", onlyNotSent), GuidParam("@taskStop", AppIdentifiers.idMovimentsTypeTaskStop)
            };
            string codes;
            if (!string.IsNullOrEmpty(taskCode))
            {
                codes = InTextList("code", new[] { taskCode }, parameters);
            }
            else
            {
                codes = InTextList("code", ParseQuotedList(taskCodeFilter), parameters);
            }
            return Query(@"
                SELECT " + MovementColumns + @", m.sentToEticadata" + MovementJoins + @"
                WHERE " + ValidMovement + @"
                    AND m.movimentType = @taskStop
                    AND m.workCode IN " + codes + @"
                    AND ((@byCreated = 0 AND m.date >= @startDate AND m.date <= @endDate)
                        OR (@byCreated = 1 AND m.createdAt >= @startDate AND m.createdAt <= @endDate))
                    AND (@onlyNotSent = 0 OR m.sentToEticadata IS NULL OR m.sentToEticadata = 0)
                ORDER BY m.idEmployee, m.date",
                parameters.ToArray());
        }

        #endregion

        #region Movement changes

        /// <summary>
        /// Sets the insert type (1 when the movement is the day's first or last time movement), the
        /// time/access flags and the movement type.
        /// </summary>
        public void updateMovimentInsertType(string idMoviments, int insertType, bool isTimeMoviment, bool isAccessMoviment, string movimentType)
        {
            Execute(@"
                UPDATE Moviments
                SET insertType = @insertType, isTimeMoviment = @isTimeMoviment, isAccessMoviment = @isAccessMoviment,
                    movimentType = @movimentType, updatedAt = @now
                WHERE idMoviments = @idMoviments AND deletedAt IS NULL",
                KeyParam("@idMoviments", idMoviments), IntParam("@insertType", insertType),
                BitParam("@isTimeMoviment", isTimeMoviment), BitParam("@isAccessMoviment", isAccessMoviment),
                KeyParam("@movimentType", movimentType), NowParam());
        }

        public void updateMovimentType(string idMoviments, string movimentType)
        {
            Execute(@"
                UPDATE Moviments SET movimentType = @movimentType, updatedAt = @now
                WHERE idMoviments = @idMoviments AND deletedAt IS NULL",
                KeyParam("@idMoviments", idMoviments), KeyParam("@movimentType", movimentType), NowParam());
        }

        public void updateMovimentApproved(string idMoviments, bool approved)
        {
            Execute(@"
                UPDATE Moviments SET approved = @approved, updatedAt = @now
                WHERE idMoviments = @idMoviments AND deletedAt IS NULL",
                KeyParam("@idMoviments", idMoviments), BitParam("@approved", approved), NowParam());
        }

        public void updateManualyClassified(string idMoviments)
        {
            Execute(@"
                UPDATE Moviments SET manualyClassified = 1, updatedAt = @now
                WHERE idMoviments = @idMoviments AND deletedAt IS NULL",
                KeyParam("@idMoviments", idMoviments), NowParam());
        }

        /// <summary>Gives the movement a work code. Returns the rows changed, or -1 on failure.</summary>
        public int updateMovimentWorkCode(string idMoviments, string workCode)
        {
            if (!Guid.TryParse(idMoviments, out _))
            {
                return -1;
            }
            return TryExecute(@"
                UPDATE Moviments SET workCode = @workCode, updatedAt = @now
                WHERE idMoviments = @idMoviments AND deletedAt IS NULL",
                IdParam("@idMoviments", idMoviments), TextParam("@workCode", workCode), NowParam());
        }

        public void setMovimentIgnored(string idMoviments, bool ignored)
        {
            Execute(@"
                UPDATE Moviments SET ignored = @ignored, updatedAt = @now
                WHERE idMoviments = @idMoviments AND deletedAt IS NULL",
                KeyParam("@idMoviments", idMoviments), BitParam("@ignored", ignored), NowParam());
        }

        /// <summary>
        /// Marks the movements as sent to the SGM service. The ids come as one text, e.g.
        /// "'id1', 'id2'".
        /// </summary>
        public void UpdateMovimentsSentToEticadata(string idMovimentsList)
        {
            var parameters = new List<SqlParameter> { NowParam() };
            string ids = InList("id", ParseGuids(idMovimentsList), parameters);
            Execute("UPDATE Moviments SET sentToEticadata = 1, updatedAt = @now WHERE deletedAt IS NULL AND idMoviments IN " + ids,
                parameters.ToArray());
        }

        /// <summary>Logs a raw punch as received, before any duplicate or tolerance check.</summary>
        public void AddMovimentsLogs(string idEmployee, DateTime date, int day, int month, int year, int verifyMethod, string idDevice)
        {
            Execute(@"
                INSERT INTO MovimentLogs (idMovimentLogs, idEmployee, date, day, month, year, verifyMethod, device, createdAt)
                VALUES (@id, @idEmployee, @date, @day, @month, @year, @verifyMethod, @device, @now)",
                GuidParam("@id", Guid.NewGuid()), KeyParam("@idEmployee", idEmployee), DateParam("@date", date),
                IntParam("@day", day), IntParam("@month", month), IntParam("@year", year),
                IntParam("@verifyMethod", verifyMethod), IdParam("@device", idDevice), NowParam());
        }

        #endregion

        #region Exceptions

        /// <summary>Records an exception of the day (for example odd movements) against a movement.</summary>
        public void addException(DateTime date, string idEmployee, string idMoviments, string idExceptionTypes, int state, string description)
        {
            Execute(@"
                INSERT INTO Exceptions (idExceptions, date, idEmployee, idMoviments, idExceptionTypes, state, description, ignored, trated, createdAt)
                VALUES (@id, @date, @idEmployee, @idMoviments, @idExceptionTypes, @state, @description, 0, 0, @now)",
                GuidParam("@id", Guid.NewGuid()), DateParam("@date", date), KeyParam("@idEmployee", idEmployee),
                IdParam("@idMoviments", idMoviments), KeyParam("@idExceptionTypes", idExceptionTypes),
                IntParam("@state", state), TextParam("@description", description), NowParam());
        }

        public void setExceptionTrated(string idExceptions, bool trated)
        {
            Execute(@"
                UPDATE Exceptions SET trated = @trated, updatedAt = @now
                WHERE idExceptions = @idExceptions AND deletedAt IS NULL",
                KeyParam("@idExceptions", idExceptions), BitParam("@trated", trated), NowParam());
        }

        #endregion

        #region Devices

        /// <summary>The device with every Devices column (type, isTimeDevice, isAccessDevice, ...).</summary>
        public DataTable getDevicesById(string idDevices)
        {
            return Query(@"
                SELECT d.*
                FROM Devices d
                WHERE d.deletedAt IS NULL AND d.idDevices = @idDevices",
                IdParam("@idDevices", idDevices));
        }

        /// <summary>The devices with this IP address.</summary>
        public DataTable GetDeviceByIp(string ip)
        {
            return Query(@"
                SELECT d.*
                FROM Devices d
                WHERE d.deletedAt IS NULL AND d.ip = @ip",
                TextParam("@ip", (ip ?? string.Empty).Trim()));
        }

        #endregion

        /// <summary>"TOP n " for a row limit given as a number; 0 or less means 1.</summary>
        private static string Top(int top)
        {
            return "TOP " + Math.Max(1, top).ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
        }
    }
}
