/*
 * Reads and writes four tables: the approval and tracking records of a request, system audit
 * entries and one statistics row per day. All SQL goes through the class's shared Query, Execute
 * and TryExecute helpers with typed parameters. Each new row gets a GUID key made here and a
 * createdAt time from NowParam, and updates stamp updatedAt. Reads and updates only match rows
 * whose deletedAt is NULL. Approval and tracking rows are found by idGeneral, the request's id,
 * but updated by their own key, so a caller reads the row first or keeps the id
 * addTrackingRequests returns.
 */
using System;
using System.Data;

namespace DataLayer
{
    /// <summary>
    /// Approvals and tracking of requests (vacations, absences, movements, extra hours), the
    /// system audit and the daily dashboard statistics.
    /// </summary>
    public partial class DataLayer
    {
        #region Approvals

        /// <summary>The approval record of a request (idGeneral is the request's id).</summary>
        public DataTable GetApprovalsById(string idGeneral)
        {
            // Rows come oldest first by createdAt. AddApprovals inserts without checking for an
            // existing row, so a request can have several, and callers reading Rows[0] get the
            // first one written.
            return Query(@"
                SELECT ap.idApprovals, ap.typeOfApproval, ap.idGeneral, ap.idEmployeesWhoApproved, ap.numberOfApprovals,
                    ap.levelOfApproval, ap.approved
                FROM Approvals ap
                WHERE ap.deletedAt IS NULL AND ap.idGeneral = @idGeneral
                ORDER BY ap.createdAt",
                IdParam("@idGeneral", idGeneral));
        }

        /// <summary>
        /// Adds the approval record of a request; listIdEmployees is the ';'-separated list of
        /// those who approved.
        /// </summary>
        public void AddApprovals(string typeOfApproval, string idGeneral, string listIdEmployees, int numberOfApprovals, int levelOfApproval, bool approved)
        {
            // A fresh GUID per call means each call adds a row rather than replacing one. A null
            // list is written as empty text, so the column never receives NULL from here, and
            // updatedAt stays unset until UpdateApprovals.
            Execute(@"
                INSERT INTO Approvals (idApprovals, typeOfApproval, idGeneral, idEmployeesWhoApproved, numberOfApprovals, levelOfApproval, approved, createdAt)
                VALUES (@id, @typeOfApproval, @idGeneral, @idEmployeesWhoApproved, @numberOfApprovals, @levelOfApproval, @approved, @now)",
                GuidParam("@id", Guid.NewGuid()), TextParam("@typeOfApproval", typeOfApproval), IdParam("@idGeneral", idGeneral),
                TextParam("@idEmployeesWhoApproved", listIdEmployees ?? string.Empty), IntParam("@numberOfApprovals", numberOfApprovals),
                IntParam("@levelOfApproval", levelOfApproval), BitParam("@approved", approved), NowParam());
        }

        /// <summary>
        /// Updates one approval row by its own key idApprovals (taken from GetApprovalsById), not
        /// by the request id. The list column is replaced, not extended. To add an approver, pass
        /// the previous text with the new id appended, for example "a;b" becomes "a;b;c" with
        /// numberOfApprovals raised from 2 to 3.
        /// </summary>
        public void UpdateApprovals(string idApprovals, string listIdEmployees, int numberOfApprovals, int levelOfApproval, bool approved)
        {
            // A soft-deleted or unknown idApprovals matches no row, and the change is lost without
            // notice because Execute's row count is not returned to the caller.
            Execute(@"
                UPDATE Approvals
                SET idEmployeesWhoApproved = @idEmployeesWhoApproved, numberOfApprovals = @numberOfApprovals,
                    levelOfApproval = @levelOfApproval, approved = @approved, updatedAt = @now
                WHERE idApprovals = @idApprovals AND deletedAt IS NULL",
                KeyParam("@idApprovals", idApprovals), TextParam("@idEmployeesWhoApproved", listIdEmployees ?? string.Empty),
                IntParam("@numberOfApprovals", numberOfApprovals), IntParam("@levelOfApproval", levelOfApproval),
                BitParam("@approved", approved), NowParam());
        }

        #endregion

        #region Tracking requests

        /// <summary>The tracking record of a request (idGeneral is the request's id).</summary>
        public DataTable getTrackingRequestsByIdGeneral(string idGeneral)
        {
            // The approval and deletion fields are returned as stored: empty text until the update
            // methods below fill them. Rows come in createdAt order.
            return Query(@"
                SELECT tr.idTrackingRequests, tr.typeOfTracking, tr.idGeneral, tr.idEmployeesRequest, tr.idEmployeesWhoMadeTheRequest,
                    tr.dateRequest, tr.approvedRejected, tr.idEmployeesApprovedRejected, tr.dateApprovedRejected,
                    tr.deleted, tr.idEmployeesDeleted, tr.dateDeleted
                FROM TrackingRequests tr
                WHERE tr.deletedAt IS NULL AND tr.idGeneral = @idGeneral
                ORDER BY tr.createdAt",
                IdParam("@idGeneral", idGeneral));
        }

        /// <summary>
        /// Adds the tracking record of a request made for idEmployee by idEmployeeWhoMadeTheRequest.
        /// Returns its id, or "-1" on failure (logged).
        /// </summary>
        public string addTrackingRequests(string typeOfTracking, string idGeneral, string idEmployee, DateTime dateRequest, string idEmployeeWhoMadeTheRequest)
        {
            // The key is made before the insert so the method can return it without reading the
            // row back.
            Guid id = Guid.NewGuid();
            // The four state columns start as empty text, meaning neither decided nor deleted yet.
            // The matching date columns stay unset until updateTrackingRequestsApproved or
            // updateTrackingRequestsDeleted writes them.
            int rows = TryExecute(@"
                INSERT INTO TrackingRequests (idTrackingRequests, typeOfTracking, idGeneral, idEmployeesRequest, idEmployeesWhoMadeTheRequest,
                    dateRequest, approvedRejected, idEmployeesApprovedRejected, deleted, idEmployeesDeleted, createdAt)
                VALUES (@id, @typeOfTracking, @idGeneral, @idEmployeesRequest, @idEmployeesWhoMadeTheRequest,
                    @dateRequest, '', '', '', '', @now)",
                GuidParam("@id", id), TextParam("@typeOfTracking", typeOfTracking), IdParam("@idGeneral", idGeneral),
                IdParam("@idEmployeesRequest", idEmployee), IdParam("@idEmployeesWhoMadeTheRequest", idEmployeeWhoMadeTheRequest),
                DateParam("@dateRequest", dateRequest), NowParam());
            // The count TryExecute returns is checked. With 1 row written the GUID text is
            // returned; with 0 or a negative count the result is "-1", which callers must test
            // before using it as an id.
            return rows > 0 ? id.ToString() : "-1";
        }

        /// <summary>
        /// Records the approval state ("true"/"false" as text) and the ';'-separated list of
        /// those who approved or rejected.
        /// </summary>
        public void updateTrackingRequestsApproved(string idTrackingRequests, string approvedRejected, string idEmployeesApprovedRejected, DateTime date)
        {
            // The decision, list and date overwrite the previous values. date is the time of the
            // decision as the caller gives it, while updatedAt is the write time from NowParam. A
            // row with deletedAt set is not matched.
            Execute(@"
                UPDATE TrackingRequests
                SET approvedRejected = @approvedRejected, idEmployeesApprovedRejected = @list, dateApprovedRejected = @date, updatedAt = @now
                WHERE idTrackingRequests = @id AND deletedAt IS NULL",
                KeyParam("@id", idTrackingRequests), TextParam("@approvedRejected", approvedRejected),
                TextParam("@list", idEmployeesApprovedRejected ?? string.Empty), DateParam("@date", date), NowParam());
        }

        /// <summary>Records the deletion state and the ';'-separated list of those who deleted.</summary>
        public void updateTrackingRequestsDeleted(string idTrackingRequests, string deleted, string idEmployeesDeleted, DateTime date)
        {
            // Only the request-level deletion fields change; deletedAt is not set. The row
            // therefore stays visible to getTrackingRequestsByIdGeneral, showing deleted and its
            // list and date.
            Execute(@"
                UPDATE TrackingRequests
                SET deleted = @deleted, idEmployeesDeleted = @list, dateDeleted = @date, updatedAt = @now
                WHERE idTrackingRequests = @id AND deletedAt IS NULL",
                KeyParam("@id", idTrackingRequests), TextParam("@deleted", deleted),
                TextParam("@list", idEmployeesDeleted ?? string.Empty), DateParam("@date", date), NowParam());
        }

        #endregion

        #region System audit

        /// <summary>Writes one audit entry with its text in the four languages.</summary>
        public void insertSystemAudit(string idUsers, string idSystemAuditTypes, DateTime date, string descriptionPT, string descriptionEN, string descriptionFR, string descriptionES, string app)
        {
            // Each call adds a new row with a new GUID. date is the audited event's time supplied
            // by the caller; createdAt is when the entry was written.
            Execute(@"
                INSERT INTO SystemAudit (idSystemAudit, idUsers, idSystemAuditTypes, date, descriptionPT, descriptionEN, descriptionFR, descriptionES, app, createdAt)
                VALUES (@id, @idUsers, @idSystemAuditTypes, @date, @descriptionPT, @descriptionEN, @descriptionFR, @descriptionES, @app, @now)",
                GuidParam("@id", Guid.NewGuid()), KeyParam("@idUsers", idUsers), KeyParam("@idSystemAuditTypes", idSystemAuditTypes),
                DateParam("@date", date), TextParam("@descriptionPT", descriptionPT), TextParam("@descriptionEN", descriptionEN),
                TextParam("@descriptionFR", descriptionFR), TextParam("@descriptionES", descriptionES), TextParam("@app", app), NowParam());
        }

        #endregion

        #region Statistics

        /// <summary>The statistics row of the date's day.</summary>
        public DataTable GetStatisticsFromDate(DateTime date)
        {
            // Both sides are cast to date, so the time of day is ignored: a call at any hour of a
            // day matches a row stored at midnight of that day. If more than one row exists for
            // the day, the latest date comes first. SELECT * returns every column of the table.
            return Query(@"
                SELECT s.*
                FROM [Statistics] s
                WHERE s.deletedAt IS NULL AND CAST(s.date AS date) = CAST(@date AS date)
                ORDER BY s.date DESC",
                DateParam("@date", date));
        }

        /// <summary>
        /// Adds the day's statistics row. Each list is the text of the employees' ids as
        /// Utils.putIdEmployessOnString writes it.
        /// </summary>
        public void addStatistic(DateTime date, string employeesIn, string employeesLate, string employeesLateOut, string employeesOnBreak,
            string employeesFaults, string employeesVacancies, string employeesAbsences, string employeesExtraHours,
            string connectedDevices, string employeesOthers)
        {
            // Inserts without checking whether the day already has a row. To keep one row per day,
            // look up the day with GetStatisticsFromDate and use changeStatistics when a row is
            // found.
            Execute(@"
                INSERT INTO [Statistics] (idStatistics, date, employeesIn, employeesLate, employeesLateOut, employeesOnBreak, employeesFaults,
                    employeesVacancies, employeesAbsences, employeesExtraHours, connectedDevices, employeesOthers, createdAt)
                VALUES (@id, @date, @employeesIn, @employeesLate, @employeesLateOut, @employeesOnBreak, @employeesFaults,
                    @employeesVacancies, @employeesAbsences, @employeesExtraHours, @connectedDevices, @employeesOthers, @now)",
                GuidParam("@id", Guid.NewGuid()), DateParam("@date", date), TextParam("@employeesIn", employeesIn),
                TextParam("@employeesLate", employeesLate), TextParam("@employeesLateOut", employeesLateOut),
                TextParam("@employeesOnBreak", employeesOnBreak), TextParam("@employeesFaults", employeesFaults),
                TextParam("@employeesVacancies", employeesVacancies), TextParam("@employeesAbsences", employeesAbsences),
                TextParam("@employeesExtraHours", employeesExtraHours), TextParam("@connectedDevices", connectedDevices),
                TextParam("@employeesOthers", employeesOthers), NowParam());
        }

        /// <summary>
        /// Rewrites one statistics row, found by its key, with every list and the date. Unchanged
        /// lists must be passed again, because each column is overwritten with what is given.
        /// </summary>
        public void changeStatistics(string idStatistics, DateTime date, string employeesIn, string employeesLate, string employeesLateOut,
            string employeesOnBreak, string employeesFaults, string employeesVacancies, string employeesAbsences,
            string employeesExtraHours, string connectedDevices, string employeesOthers)
        {
            // A soft-deleted or unknown idStatistics matches nothing, and the row count is not
            // passed back to the caller.
            Execute(@"
                UPDATE [Statistics]
                SET date = @date, employeesIn = @employeesIn, employeesLate = @employeesLate, employeesLateOut = @employeesLateOut,
                    employeesOnBreak = @employeesOnBreak, employeesFaults = @employeesFaults, employeesVacancies = @employeesVacancies,
                    employeesAbsences = @employeesAbsences, employeesExtraHours = @employeesExtraHours,
                    connectedDevices = @connectedDevices, employeesOthers = @employeesOthers, updatedAt = @now
                WHERE idStatistics = @id AND deletedAt IS NULL",
                KeyParam("@id", idStatistics), DateParam("@date", date), TextParam("@employeesIn", employeesIn),
                TextParam("@employeesLate", employeesLate), TextParam("@employeesLateOut", employeesLateOut),
                TextParam("@employeesOnBreak", employeesOnBreak), TextParam("@employeesFaults", employeesFaults),
                TextParam("@employeesVacancies", employeesVacancies), TextParam("@employeesAbsences", employeesAbsences),
                TextParam("@employeesExtraHours", employeesExtraHours), TextParam("@connectedDevices", connectedDevices),
                TextParam("@employeesOthers", employeesOthers), NowParam());
        }

        #endregion
    }
}
