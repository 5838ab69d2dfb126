using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using track.domain;
using track.domain.Entities;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        #region Chat Methods

        /// <summary>
        /// Counts messages in conversations the employee takes part in that were sent by someone
        /// else and have no read row for that employee. The employee's own messages never count as
        /// unread.
        /// </summary>
        public int GetTotalUnreadMessagesCount(Guid idEmployee)
        {
            try
            {
                // Conta mensagens não lidas em conversas que o usuário participa
                string sql = @"
            SELECT COUNT(m.Id) as Count
            FROM ChatMessages m
            INNER JOIN ChatConversationParticipants p 
                ON m.IdChatConversations = p.IdChatConversations AND p.idEmployee = @idEmployee
            LEFT JOIN ChatMessageReads r 
                ON m.Id = r.IdChatMessages AND r.idEmployee = @idEmployee
            WHERE m.idEmployeeWhoSent <> @idEmployee
            AND m.DeletedAt IS NULL 
            AND p.DeletedAt IS NULL
            AND r.Id IS NULL";

                var result = GenericRepository.QueryCustom<dynamic>(sql, new { idEmployee }).FirstOrDefault();

                // With no row, 0 is returned. COUNT always yields one row, so this covers only a
                // null result from the repository.
                return result != null ? (int)result.Count : 0;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown wrapped, with the original as InnerException.
                throw new Exception("Erro ao contar total de mensagens não lidas", ex);
            }
        }

        /// <summary>
        /// Returns only attachments not soft-deleted. An unknown message id gives an empty list.
        /// </summary>
        public List<ChatAttachmentDto> GetChatMessageAttachments(Guid idMessage)
        {
            try
            {
                string sql = @"
            SELECT *
            FROM ChatAttachments
            WHERE IdChatMessages = @IdMessage AND DeletedAt IS NULL";

                return GenericRepository.QueryCustom<ChatAttachmentDto>(sql, new { IdMessage = idMessage }).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao obter anexos da mensagem", ex);
            }
        }

        /// <summary>
        /// Returns attachment.Id read after Insert. The Id is never set here, so the returned value
        /// depends on Insert filling it in.
        /// </summary>
        public Guid SaveChatAttachment(Guid idMessage, string fileName, byte[] fileBytes, int fileSize, string fileType)
        {
            try
            {
                var attachment = new ChatAttachmentDto
                {
                    IdChatMessages = idMessage,
                    FileName = fileName,
                    FileBytes = fileBytes,
                    FileSize = fileSize,
                    FileType = fileType
                };

                bool sucess = GenericRepository.Insert<ChatAttachmentDto>(attachment);

                // A false result from Insert is turned into an exception. That exception is then
                // wrapped again by the catch below.
                if (!sucess)
                    throw new Exception("Erro ao inserir anexo");

                return attachment.Id;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao salvar anexo da mensagem", ex);
            }
        }

        /// <summary>
        /// The LEFT JOIN to every participant lets a conversation match on any member's name,
        /// including the caller's. DISTINCT folds the repeated rows that the join produces.
        /// </summary>
        public List<ChatConversationDto> SearchChatConversations(Guid idEmployee, string searchTerm)
        {
            try
            {
                // Busca em nomes de conversas e participantes
                string sql = @"
            SELECT DISTINCT c.*
            FROM ChatConversations c
            INNER JOIN ChatConversationParticipants p1 ON c.Id = p1.IdChatConversations
            LEFT JOIN ChatConversationParticipants p2 ON c.Id = p2.IdChatConversations
            LEFT JOIN Employees e ON p2.idEmployee = e.idEmployees
            WHERE p1.idEmployee = @idEmployee
            AND p1.DeletedAt IS NULL AND c.DeletedAt IS NULL
            AND (
                c.Name LIKE '%' + @SearchTerm + '%'
                OR e.Name LIKE '%' + @SearchTerm + '%'
            )
            ORDER BY c.LastMessageAt DESC";

                return GenericRepository.QueryCustom<ChatConversationDto>(sql, new { idEmployee, SearchTerm = searchTerm }).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao buscar conversas", ex);
            }
        }

        /// <summary>
        /// Searches only message Content in conversations the employee currently takes part in,
        /// newest first. A null term matches nothing.
        /// </summary>
        public List<ChatMessageDto> SearchChatMessages(Guid idEmployee, string searchTerm)
        {
            try
            {
                // Busca mensagens em conversas que o usuário participa
                string sql = @"
            SELECT m.*
            FROM ChatMessages m
            INNER JOIN ChatConversationParticipants p ON m.IdChatConversations = p.IdChatConversations
            WHERE p.idEmployee = @idEmployee
            AND p.DeletedAt IS NULL AND m.DeletedAt IS NULL
            AND m.Content LIKE '%' + @SearchTerm + '%'
            ORDER BY m.SendDate DESC";

                return GenericRepository.QueryCustom<ChatMessageDto>(sql, new { idEmployee, SearchTerm = searchTerm }).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao buscar mensagens", ex);
            }
        }

        /// <summary>
        /// Creates the conversation, then the creator as admin, then the target. These are separate
        /// calls with no transaction, so a failure part way leaves a conversation without all its
        /// participants.
        /// </summary>
        public Guid CreatePrivateConversation(string conversationName, Guid idEmployeeCurrent, Guid idEmployeeTarget)
        {
            try
            {
                ChatConversationDto chatConversation = new ChatConversationDto
                {
                    Id = Guid.NewGuid(),
                    Name = conversationName,
                    IsGroup = false,
                    IdEmployeeWhoCreated = idEmployeeCurrent,
                    CreatedAt = DateTime.Now,
                    LastMessageAt = DateTime.Now
                };

                AddChatConversationDto(chatConversation);

                //Adiciona os participantes

                ChatConversationParticipantDto participantCurrent = new ChatConversationParticipantDto
                {
                    Id = Guid.NewGuid(),
                    IdChatConversations = chatConversation.Id,
                    IdEmployee = idEmployeeCurrent,
                    IsAdmin = true,
                    JoinDate = DateTime.Now,
                    CreatedAt = DateTime.Now
                };

                ChatConversationParticipantDto participantTarget = new ChatConversationParticipantDto
                {
                    Id = Guid.NewGuid(),
                    IdChatConversations = chatConversation.Id,
                    IdEmployee = idEmployeeTarget,
                    IsAdmin = false,
                    JoinDate = DateTime.Now,
                    CreatedAt = DateTime.Now
                };

                AddChatConversationParticipantDto(participantCurrent);
                AddChatConversationParticipantDto(participantTarget);

                return chatConversation.Id;
            }
            catch (Exception ex)
            {
                // Any failure is swallowed and Guid.Empty is returned. Callers have to test for it
                // rather than catch.
                return Guid.Empty;
            }
        }

        #endregion


        #region Misc Methods

        /// <summary>
        /// Set parameters to default
        /// </summary>
        /// <returns>True if sucess, false otherwise</returns>
        public bool SetDefaultParameters()
        {
            // Resets every row of Parameters in one statement, with no WHERE. The timestamp is
            // written as a 'yyyy-MM-dd HH:mm:ss' literal, so SET DATEFORMAT ymd comes first to
            // make SQL Server read it as year-month-day whatever the session language is.
            string sql = "SET DATEFORMAT ymd UPDATE [Parameters] SET value = defaultValue, updatedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' ";
            return GenericRepository.UpdateDeleteCustom(sql, "idParameters", "Parameters");
        }

        /// <summary>
        /// Deletes (sets deletedAt) all Absences that are system faults without comments
        /// of lists of employees on a period
        /// </summary>
        /// <param name="idEmployeesList">List of employees</param>
        /// <param name="startDate">Start date to clear</param>
        /// <param name="endDate">End date to clear</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteAllEmployeesSystemFaultsDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            // An empty or null list returns true with no query. Without this, "IN ()" would be
            // invalid SQL. A caller can't tell "nothing to do" apart from "done".
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return true;
            }

            // Only absences whose reason is in the system-fault list and whose comments are NULL
            // or empty are removed. An absence someone has commented on is kept. The bounds are
            // inclusive (BETWEEN), so a row exactly at endDate is also deleted.
            string sqlWhere = @"
                FROM Absences as a
                INNER JOIN Reasons as r ON a.reason = r.idReasons
                WHERE a.deletedAt IS NULL 
                    AND a.idEmployees in (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + @")
                    AND r.idReasons in (" + SharedUtils.GetQuerySystemFault() + @")
                    AND (a.comments IS NULL OR a.comments = '')
                    AND a.dateOfProccess BETWEEN '" + SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + "' and '" + SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + "';";

            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE a
                SET a.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"'
                " + sqlWhere;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT a.*
                " + sqlWhere;

            // The same WHERE text feeds both the UPDATE and the SELECT passed as sqlJson, so the
            // rows read back match the rows soft-deleted. If one filter is changed, the other
            // changes with it, because both are built from sqlWhere.
            return GenericRepository.UpdateDeleteCustom(sql, "idAbsences", "Absences", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) all ExtraHours of a lists of employees on a period
        /// </summary>
        /// <param name="idEmployeesList">List of employees</param>
        /// <param name="startDate">Start date to clear</param>
        /// <param name="endDate">End date to clear</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteExtraHoursFromEmployeeOnPeriodDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            // An empty or null list returns true without touching the database, for the same
            // reason: the IN list can't be empty.
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return true;
            }

            // A row is matched by dateOfProccess when it has one. It falls back to the date column
            // only when dateOfProccess is NULL, so rows not yet processed are still cleared by
            // their own date.
            string sqlWhere = @"
                WHERE deletedAt IS NULL 
                    AND idEmployees in (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + @")
                    AND (dateOfProccess BETWEEN '" + SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + "' AND '" + SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + "' OR (dateOfProccess IS NULL AND date BETWEEN '" + SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + "' AND '" + SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + "'));";

            string sql = @"SET DATEFORMAT ymd UPDATE ExtraHours SET deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"' 
                " + sqlWhere;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT * 
                FROM ExtraHours
                " + sqlWhere;

            return GenericRepository.UpdateDeleteCustom(sql, "idExtraHours", "ExtraHours", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) all Exceptions of a lists of employees on a period
        /// </summary>
        /// <param name="idEmployeesList">List of employees</param>
        /// <param name="startDate">Start date to clear</param>
        /// <param name="endDate">End date to clear</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteExceptionsDto(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            // An empty or null list returns true with no query, because the IN list can't be
            // empty.
            if (idEmployeesList == null || !idEmployeesList.Any())
            {
                return true;
            }

            string sqlWhere = @"
                WHERE deletedAt IS NULL 
                    AND idEmployee IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + @") 
                    AND date BETWEEN '" + SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss") + "' AND '" + SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss") + "';";

            // Exceptions are flagged ignored = '1' as well as getting deletedAt. Readers that
            // check only one of the two columns still skip these rows.
            string sql = @"SET DATEFORMAT ymd UPDATE [Exceptions] SET ignored = '1', deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"' 
                " + sqlWhere;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT * 
                FROM Exceptions
                " + sqlWhere;

            // The key and table names passed here are those of Exceptions, where the rows come
            // from.
            return GenericRepository.UpdateDeleteCustom(sql, "idExceptions", "Exceptions", sqlJson);
        }



        /// <summary>
        /// Deletes (sets deletedAt) all FunctionRole relationship with some Role
        /// </summary>
        /// <param name="idRoles">Id of the Role</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteFunctionRoleDtoByRole(Guid idRoles)
        {
            string sqlWhere = string.Format(@"
                FROM FunctionsRoles as fr
                WHERE fr.deletedAt IS NULL 
                    AND fr.idRoles = '{0}';", idRoles);

            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE fr
                SET fr.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"'
                " + sqlWhere;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT fr.*
                " + sqlWhere;

            return GenericRepository.UpdateDeleteCustom(sql, "idFunctionsRoles", "FunctionsRoles", sqlJson);
        }

        /// <summary>
        /// Sets the default department to some employees
        /// </summary>
        /// <param name="idDepartment">Id of the Department</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool SetDefaultDepartmentToEmployees(Guid idDepartment)
        {
            string sqlWhere = string.Format(@"
                FROM Employees as e
                WHERE e.deletedAt IS NULL 
                    AND e.idDepartment = '{0}';", idDepartment);

            // Every live employee of the given department is moved to AppIdentifiers.idDepartment.
            // If idDepartment is that same default, the rows only get a new updatedAt.
            string sql = string.Format(@"
                SET DATEFORMAT ymd;
                UPDATE e
                SET e.updatedAt = '{0}',
                    e.idDepartment = '{1}'
                {2}", SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false), AppIdentifiers.idDepartment, sqlWhere);

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT e.*
                " + sqlWhere;

            return GenericRepository.UpdateDeleteCustom(sql, "idEmployees", "Employees", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) all UserDepartmentDto relationship with some user and/or department
        /// </summary>
        /// <param name="idUsers">Id of the user</param>
        /// <param name="idDepartment">Id of the department</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteUserDepartment(Guid? idUsers, Guid? idDepartment)
        {
            // With both filters null, the WHERE would match every live row in the table. The
            // method refuses and returns false instead.
            if (idUsers == null && idDepartment == null)
            {
                return false;
            }

            // Each non-null argument adds an AND. Passing both ids narrows the match to the single
            // user-department pair. Passing one id clears all of that id's links.
            string sqlWhere = "ud.deletedAt IS NULL";
            if (idUsers != null)
            {
                sqlWhere += string.Format(" AND ud.idUsers = '{0}'", idUsers.Value);
            }

            if (idDepartment != null)
            {
                sqlWhere += string.Format(" AND ud.idDepartment = '{0}'", idDepartment.Value);
            }

            string sqlWhereSelect = " FROM UsersDepartment as ud WHERE " + sqlWhere + ";";
            string sql = " SET DATEFORMAT ymd; UPDATE ud SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "' " + sqlWhereSelect;
            string sqlJson = " SET DATEFORMAT ymd; SELECT ud.* " + sqlWhereSelect;

            return GenericRepository.UpdateDeleteCustom(sql, "idUsersDepartment", "UsersDepartment", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) all UserDeviceDto relationship with some user and/or device
        /// </summary>
        /// <param name="idUsers">Id of the user</param>
        /// <param name="idDevice">Id of the device</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteUserDevice(Guid? idUsers, Guid? idDevice)
        {
            // With both ids null, every live row would match, so the method returns false instead.
            if (idUsers == null && idDevice == null)
            {
                return false;
            }

            string sqlWhere = "ud.deletedAt IS NULL";
            if (idUsers != null)
            {
                sqlWhere += string.Format(" AND ud.idUsers = '{0}'", idUsers.Value);
            }

            if (idDevice != null)
            {
                sqlWhere += string.Format(" AND ud.idDevices = '{0}'", idDevice.Value);
            }

            string sqlWhereSelect = " FROM UsersDevices as ud WHERE " + sqlWhere + ";";
            string sql = " SET DATEFORMAT ymd; UPDATE ud SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "'" + sqlWhereSelect;
            string sqlJson = " SET DATEFORMAT ymd; SELECT ud.*" + sqlWhereSelect;

            return GenericRepository.UpdateDeleteCustom(sql, "idUsersDevices", "UsersDevices", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) all GroupsEmployees relationship with some group and/or employee
        /// </summary>
        /// <param name="idEmployees">Id of the employee</param>
        /// <param name="idGroups">Id of the group</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteGroupEmployee(Guid? idEmployees, Guid? idGroups)
        {
            // With both ids null, every live row would match, so the method returns false instead.
            if (idEmployees == null && idGroups == null)
            {
                return false;
            }

            string sqlWhere = "ud.deletedAt IS NULL";
            if (idEmployees != null)
            {
                sqlWhere += string.Format(" AND ud.idEmployees = '{0}'", idEmployees.Value);
            }

            if (idGroups != null)
            {
                sqlWhere += string.Format(" AND ud.idGroups = '{0}'", idGroups.Value);
            }

            string sqlWhereSel = " FROM GroupsEmployees as ud WHERE " + sqlWhere + ";";
            string sql = " SET DATEFORMAT ymd; UPDATE ud SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "'" + sqlWhereSel;
            string sqlJson = " SET DATEFORMAT ymd; SELECT ud.*" + sqlWhereSel;

            return GenericRepository.UpdateDeleteCustom(sql, "idGroupsEmployees", "GroupsEmployees", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) all GroupVisitorDto relationship with some group and/or visitor
        /// </summary>
        /// <param name="idVisitor">Id of the visitor</param>
        /// <param name="idGroups">Id of the group</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteGroupVisitor(Guid? idVisitor, Guid? idGroups)
        {
            // With both ids null, every live row would match, so the method returns false instead.
            if (idVisitor == null && idGroups == null)
            {
                return false;
            }

            string sqlWhere = "ud.deletedAt IS NULL";
            if (idVisitor != null)
            {
                sqlWhere += string.Format(" AND ud.idVisitors = '{0}'", idVisitor.Value);
            }

            if (idGroups != null)
            {
                sqlWhere += string.Format(" AND ud.idGroups = '{0}'", idGroups.Value);
            }

            string sqlWhereSel = " FROM GroupsVisitors as ud WHERE " + sqlWhere + ";";
            string sql = " SET DATEFORMAT ymd; UPDATE ud SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "'" + sqlWhereSel;
            string sqlJson = " SET DATEFORMAT ymd; SELECT ud.*" + sqlWhereSel;

            return GenericRepository.UpdateDeleteCustom(sql, "idGroupsVisitors", "GroupsVisitors", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) all UserReason relationship with some user and/or reason
        /// </summary>
        /// <param name="idUsers">Id of the user</param>
        /// <param name="idReasons">Id of the reason</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteUserReason(Guid? idUsers, Guid? idReasons)
        {
            // With both ids null, every live row would match, so the method returns false instead.
            if (idUsers == null && idReasons == null)
            {
                return false;
            }

            string sqlWhere = "ud.deletedAt IS NULL";
            if (idUsers != null)
            {
                sqlWhere += string.Format(" AND ud.idUsers = '{0}'", idUsers.Value);
            }

            if (idReasons != null)
            {
                sqlWhere += string.Format(" AND ud.idReasons = '{0}'", idReasons.Value);
            }

            string sqlWhereSel = " FROM UsersReasons as ud WHERE " + sqlWhere + ";";
            string sql = " SET DATEFORMAT ymd; UPDATE ud SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "'" + sqlWhereSel;
            string sqlJson = " SET DATEFORMAT ymd; SELECT ud.*" + sqlWhereSel;

            return GenericRepository.UpdateDeleteCustom(sql, "idUsersReasons", "UsersReasons", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) all UserScale relationship with some user and/or scale
        /// </summary>
        /// <param name="idUsers">Id of the user</param>
        /// <param name="idScale">Id of the scale</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteUserScale(Guid? idUsers, Guid? idScale)
        {
            // With both ids null, every live row would match, so the method returns false instead.
            if (idUsers == null && idScale == null)
            {
                return false;
            }

            string sqlWhere = "ud.deletedAt IS NULL";
            if (idUsers != null)
            {
                sqlWhere += string.Format(" AND ud.idUsers = '{0}'", idUsers.Value);
            }

            if (idScale != null)
            {
                // The scale filter goes on the id_ScalesServices column. The key name passed for
                // this table is plain "id".
                sqlWhere += string.Format(" AND ud.id_ScalesServices = '{0}'", idScale.Value);
            }

            string sqlWhereSel = " FROM UsersScales as ud WHERE " + sqlWhere + ";";
            string sql = " SET DATEFORMAT ymd; UPDATE ud SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "'" + sqlWhereSel;
            string sqlJson = " SET DATEFORMAT ymd; SELECT ud.*" + sqlWhereSel;

            return GenericRepository.UpdateDeleteCustom(sql, "id", "UsersScales", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) all UserSector relationship with some user and/or sector
        /// </summary>
        /// <param name="idUsers">Id of the user</param>
        /// <param name="idSectors">Id of the sector</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteUserSector(Guid? idUsers, Guid? idSectors)
        {
            // With both ids null, every live row would match, so the method returns false instead.
            if (idUsers == null && idSectors == null)
            {
                return false;
            }

            string sqlWhere = "ud.deletedAt IS NULL";
            if (idUsers != null)
            {
                sqlWhere += string.Format(" AND ud.idUsers = '{0}'", idUsers.Value);
            }

            if (idSectors != null)
            {
                sqlWhere += string.Format(" AND ud.idSectors = '{0}'", idSectors.Value);
            }

            string sqlWhereSel = " FROM UsersSectors as ud WHERE " + sqlWhere + ";";
            string sql = " SET DATEFORMAT ymd; UPDATE ud SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + "'" + sqlWhereSel;
            string sqlJson = " SET DATEFORMAT ymd; SELECT ud.*" + sqlWhereSel;

            return GenericRepository.UpdateDeleteCustom(sql, "idUsersSectors", "UsersSectors", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) all Breaks relationship of a schedule
        /// </summary>
        /// <param name="idSchedules">Id of the Schedule</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteScheduleBreakDtoBySchedule(Guid idSchedules)
        {
            string sqlWhere = string.Format(@"
                FROM Breaks as b
                WHERE b.deletedAt IS NULL 
                    AND b.idSchedules = '{0}';", idSchedules);

            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE b
                SET b.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"'
                " + sqlWhere;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT b.*
                " + sqlWhere;

            // The key and table names passed are those of Breaks, the table the statement
            // updates.
            return GenericRepository.UpdateDeleteCustom(sql, "idBreaks", "Breaks", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) all SchedulesDepartment relationship of a schedule
        /// </summary>
        /// <param name="idSchedules">Id of the Schedule</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteScheduleDepartmentDtoBySchedule(Guid idSchedules)
        {
            string sqlWhere = string.Format(@"
                FROM SchedulesDepartments as b
                WHERE b.deletedAt IS NULL 
                    AND b.idSchedules = '{0}';", idSchedules);

            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE b
                SET b.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"'
                " + sqlWhere;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT b.*
                " + sqlWhere;

            // The key and table names passed are those of SchedulesDepartments, the table the
            // statement updates.
            return GenericRepository.UpdateDeleteCustom(sql, "idSchedulesDepartments", "SchedulesDepartments", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) the SchedulesDepartment relationship of a schedule and department
        /// </summary>
        /// <param name="idSchedules">Id of the Schedule</param>
        /// <param name="idDepartment">Id of the department</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteScheduleDepartmentDtoByScheduleAndDepartment(Guid idSchedules, Guid idDepartment)
        {
            string sqlWhere = string.Format(@"
                FROM SchedulesDepartments as b
                WHERE b.deletedAt IS NULL 
                    AND b.idSchedules = '{0}' AND idDepartment = '{1}';", idSchedules, idDepartment);

            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE b
                SET b.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"'
                " + sqlWhere;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT b.*
                " + sqlWhere;

            // The key and table names passed are those of SchedulesDepartments, the table the
            // statement updates.
            return GenericRepository.UpdateDeleteCustom(sql, "idSchedulesDepartments", "SchedulesDepartments", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) all the zone geofences of a zone
        /// </summary>
        /// <param name="idZones">Id of the zone</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteZoneGeofenceByZone(Guid idZones)
        {
            string sqlWhereSelect = string.Format(@"
                FROM ZonesGeofences as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idZones = '{0}';", idZones);

            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"'
                " + sqlWhereSelect;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + sqlWhereSelect;

            return GenericRepository.UpdateDeleteCustom(sql, "id", "ZonesGeofences", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) all EmployeeRfidCards relationship of a rfid card (also deletes it)
        /// </summary>
        /// <param name="idRfidCards">Id of the rfid card</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteEmployeeRfidCardByRfidCard(Guid idRfidCards)
        {
            string sqlWhereSelect = string.Format(@"
                FROM EmployeesRfidCards as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idRfidCards = '{0}';", idRfidCards);

            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"'
                " + sqlWhereSelect;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + sqlWhereSelect;

            // The employee-card links are soft-deleted first. The card itself is removed only if
            // that step reports success, so a failed unlink leaves the card in place.
            bool sucess = GenericRepository.UpdateDeleteCustom(sql, "idEmployeesRfidCards", "EmployeesRfidCards", sqlJson);
            if (sucess)
            {
                //Exclui o RFID de forma efetiva
                DeleteRfidCardDto(idRfidCards);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes (sets deletedAt) EmployeePictureDto relationship of an employee
        /// </summary>
        /// <param name="idEmployee">Id of the employee</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteEmployeePictureByEmployee(Guid idEmployee)
        {
            string sqlWhereSel = string.Format(@"
                FROM EmployeesPicture as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployee = '{0}';", idEmployee);

            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"'
                " + sqlWhereSel;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + sqlWhereSel;

            return GenericRepository.UpdateDeleteCustom(sql, "idEmployeesPictures", "EmployeesPicture", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) VisitorPictureDto relationship of a visitor
        /// </summary>
        /// <param name="idVisitor">Id of the visitor</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteVisitorPictureByVisitor(Guid idVisitor)
        {
            string sqlWhereSel = string.Format(@"
                FROM VisitorsPicture as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idVisitors = '{0}';", idVisitor);

            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"'
                " + sqlWhereSel;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + sqlWhereSel;

            return GenericRepository.UpdateDeleteCustom(sql, "idVisitorsPictures", "VisitorsPicture", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) EmployeeFingerPrint relationship of an employee
        /// </summary>
        /// <param name="idEmployee">Id of the employee</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteEmployeeFingerPrintByEmployee(Guid idEmployee)
        {
            string sqlWhereSel = string.Format(@"
                FROM EmployeesFingerPrint as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployees = '{0}';", idEmployee);

            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"'
                " + sqlWhereSel;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + sqlWhereSel;

            return GenericRepository.UpdateDeleteCustom(sql, "idEmployeesFingerPrint", "EmployeesFingerPrint", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) EmployeeFace relationship of an employee
        /// </summary>
        /// <param name="idEmployee">Id of the employee</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteEmployeeFaceByEmployee(Guid idEmployee)
        {
            string sqlWhereSel = string.Format(@"
                FROM EmployeesFace as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployees = '{0}';", idEmployee);

            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"'
                " + sqlWhereSel;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + sqlWhereSel;

            return GenericRepository.UpdateDeleteCustom(sql, "idEmployeesFace", "EmployeesFace", sqlJson);
        }

        /// <summary>
        /// Deletes (sets deletedAt) EmployeeBioPhoto relationship of an employee
        /// </summary>
        /// <param name="idEmployee">Id of the employee</param>
        /// <returns>True if sucess, false otherwise</returns>
        public bool DeleteEmployeeBioPhotoByEmployee(Guid idEmployee)
        {
            string sqlWhereSel = string.Format(@"
                FROM EmployeesBioPhoto as ud
                WHERE ud.deletedAt IS NULL 
                    AND ud.idEmployees = '{0}';", idEmployee);

            string sql = @"
                SET DATEFORMAT ymd;
                UPDATE ud
                SET ud.deletedAt = '" + SharedUtils.DateTimeNowToString("yyyy-MM-dd HH:mm:ss", false) + @"'
                " + sqlWhereSel;

            string sqlJson = @"
                SET DATEFORMAT ymd;
                SELECT ud.*
                " + sqlWhereSel;

            return GenericRepository.UpdateDeleteCustom(sql, "idEmployeesBioPhoto", "EmployeesBioPhoto", sqlJson);
        }
        #endregion
    }
}
