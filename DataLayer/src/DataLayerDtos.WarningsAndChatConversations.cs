/*
 * Reads scale, balance, statistic, warning, email-alert, device-command, audit, mailbox, report
 * and chat data by building SQL text and running it through GenericRepository, and creates direct
 * and group chat conversations with their participant rows. Most queries hide rows whose deletedAt
 * is set, and most that take a list of ids return an empty list without querying when that list is
 * empty. The two creation methods insert the conversation first and then read its Id to build the
 * participant rows. CreateDirectConversation calls GetDirectConversationBetweenEmployees first, so
 * repeating a call for the same pair returns the existing conversation's id. The chat and creation
 * methods wrap any failure in a new Exception whose inner exception is the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using DataLayer.Repositories;
using track.application.ReportViewModel;
using track.application.Dtos.Aggregates;

namespace DataLayer
{
    public partial class DataLayerDtos
    {
        /// <summary>
        /// Returns the non-deleted EmployeesScalesServices rows of one scale service; the Guid is
        /// written into the SQL as a quoted literal.
        /// </summary>
        public List<EmployeeScaleServiceDto> GetEmployeeScaleServiceListDtoByScaleService(Guid IdScalesServices)
        {
            // SET DATEFORMAT ymd makes SQL Server read date literals in year-month-day order,
            // matching the yyyy-MM-dd strings that SharedUtils.DateTimeToString is given in this
            // class.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM EmployeesScalesServices
                WHERE deletedAt IS NULL AND id_ScalesServices = '{IdScalesServices}'";

            return GenericRepository.QueryCustom<EmployeeScaleServiceDto>(sql).ToList();
        }

        /// <summary>
        /// Loads the Scale rows of one scale service that belong to any of the given employees; the
        /// list must not be null, since Count is read directly.
        /// </summary>
        public List<ScaleDto> GetScaleListDtoByEmployeeScaleService(List<Guid> idEmployeesList, Guid IdScalesServices)
        {
            // Returning early keeps an IN clause with no employee ids from being sent.
            if (idEmployeesList.Count == 0) return new List<ScaleDto>();
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM Scale
                WHERE deletedAt IS NULL
                AND id_scalesServices = '{IdScalesServices}'
                AND idEmployees IN ({SharedUtils.ListGuidToStringSql(idEmployeesList)})";

            return GenericRepository.QueryCustom<ScaleDto>(sql).ToList();
        }

        /// <summary>
        /// Returns every non-deleted month-balance row of the listed employees, across all months
        /// and years.
        /// </summary>
        public List<EmployeeMonthBalanceDto> GetEmployeeMonthBalanceListDtoByEmployees(List<Guid> idEmployeesList)
        {
            if (idEmployeesList.Count == 0) return new List<EmployeeMonthBalanceDto>();
            string sql = @"
                SET DATEFORMAT ymd;
                SELECT *
                FROM EmployeesMonthBalance
                WHERE deletedAt IS NULL
                AND idEmployees IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + @");";
            return GenericRepository.QueryCustom<EmployeeMonthBalanceDto>(sql).ToList();
        }

        /// <summary>
        /// Narrows the balances to one employee and one month; month and year are written as quoted
        /// literals, so month 3 becomes month = '3'.
        /// </summary>
        public List<EmployeeMonthBalanceDto> GetEmployeeMonthBalanceListDtoByEmployee(Guid idEmployee, int month, int year)
        {
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM EmployeesMonthBalance
                WHERE deletedAt IS NULL
                AND idEmployees = '{idEmployee}'
                AND month = '{month}' AND year = '{year}';";
            return GenericRepository.QueryCustom<EmployeeMonthBalanceDto>(sql).ToList();
        }

        /// <summary>
        /// Sums the compensation hours of the schedules an employee is scaled to in one service
        /// between two timestamps. The join matches on both service and schedule ids, so a
        /// schedule's hours are added once per matching Scale row: two scale days on the same
        /// schedule count its hours twice. BETWEEN includes both ends, and the timestamps are used
        /// with their time parts.
        /// </summary>
        public int GetNumberOfHoursCompensation(Guid idScalesServices, Guid idEmployees, DateTime startDate, DateTime endDate)
        {
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT 
                    SUM(sss.numberOfHoursCompensation)
                FROM ScalesServicesSchedules sss
                INNER JOIN Scale s 
                    ON sss.id_ScalesServices = s.id_scalesServices 
                   AND sss.idSchedules = s.idSchedules
                WHERE sss.deletedAt IS NULL
                  AND s.deletedAt IS NULL
                  AND s.id_scalesServices = '{idScalesServices}'
                  AND s.idEmployees = '{idEmployees}'
                  AND s.date BETWEEN '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}';
            ";

            // SUM over no rows yields NULL, which is read as a null int? and turned into 0.
            return GenericRepository.QueryScalar<int?>(sql) ?? 0;
        }

        /// <summary>
        /// Returns the first non-deleted Statistics row dated on the given day, or null when none.
        /// The window runs from date.Date, midnight, up to SharedUtils.GetEndDay(date). With no
        /// ORDER BY, which row comes first is not fixed when several match. Statistics is bracketed
        /// because it is a reserved word in T-SQL.
        /// </summary>
        public StatisticDto GetStatisticListDtoByDate(DateTime date)
        {
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT *
                FROM [Statistics]
                WHERE deletedAt IS NULL
                AND date BETWEEN '" + SharedUtils.DateTimeToString(date.Date, "yyyy-MM-dd HH:mm:ss") + "' AND '" + SharedUtils.DateTimeToString(SharedUtils.GetEndDay(date), "yyyy-MM-dd HH:mm:ss") + @"';";
            return GenericRepository.QueryCustom<StatisticDto>(sql).FirstOrDefault();
        }

        /// <summary>
        /// Returns warnings aimed at an employee either directly through Warnings.idEmployees or
        /// through a non-deleted EmployeeWarnings link. Both tests sit in one WHERE on Warnings, so
        /// a warning that matches both still appears once. Results are ordered by publishDate, then
        /// title.
        /// </summary>
        public List<WarningDto> GetWarningListDtoByEmployee(Guid idEmployee)
        {
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM Warnings
                WHERE deletedAt IS NULL
                AND (idEmployees = '{idEmployee}' OR (idWarnings in (SELECT idWarnings FROM EmployeeWarnings WHERE deletedAt IS NULL AND idEmployees = '{idEmployee}')))
                ORDER BY publishDate, title;";
            return GenericRepository.QueryCustom<WarningDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the non-deleted documents attached to one warning.
        /// </summary>
        public List<WarningDocumentDto> GetWarningDocumentListDtoByWarning(Guid idWarning)
        {
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM WarningsDocuments
                WHERE deletedAt IS NULL
                AND idWarnings = '{idWarning}';";
            return GenericRepository.QueryCustom<WarningDocumentDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the non-deleted employee links of one warning, the same table the subquery in
        /// GetWarningListDtoByEmployee reads.
        /// </summary>
        public List<EmployeeWarningDto> GetEmployeeWarningListDtoByWarning(Guid idWarning)
        {
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM EmployeeWarnings
                WHERE deletedAt IS NULL
                AND idWarnings = '{idWarning}';";
            return GenericRepository.QueryCustom<EmployeeWarningDto>(sql).ToList();
        }

        /// <summary>
        /// Returns the non-deleted employee rows recorded against one warning document.
        /// </summary>
        public List<WarningDocumentEmployeeDto> GetWarningDocumentEmployeeListDtoByWarningDocument(Guid idWarningsDocuments)
        {
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM WarningsDocumentsEmployees
                WHERE deletedAt IS NULL
                AND idWarningsDocuments = '{idWarningsDocuments}';";
            return GenericRepository.QueryCustom<WarningDocumentEmployeeDto>(sql).ToList();
        }

        /// <summary>
        /// Returns only the alerts of one EmployeesAlerts id that are still unsent, meaning their
        /// dateSend is NULL.
        /// </summary>
        public List<AlertsEmailDto> GetAlertsEmailListDtoByEmployeesAlerts(Guid idEmployeesAlerts)
        {
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM AlertsEmail
                WHERE deletedAt IS NULL AND dateSend IS NULL
                AND idEmployeesAlerts = '{idEmployeesAlerts}';";
            return GenericRepository.QueryCustom<AlertsEmailDto>(sql).ToList();
        }

        /// <summary>
        /// Returns unsent alerts whose recipient text equals the argument exactly. A null argument
        /// is bound as an empty string rather than NULL, so it matches rows whose emailsToSend is
        /// '' and no rows where the column is NULL.
        /// </summary>
        public List<AlertsEmailDto> GetAlertsEmailListDtoByEmail(string emailsToSend)
        {
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT *
                FROM AlertsEmail
                WHERE deletedAt IS NULL AND dateSend IS NULL
                AND emailsToSend = @emailsToSend;";
            return GenericRepository.QueryCustom<AlertsEmailDto>(sql, new { emailsToSend = emailsToSend ?? string.Empty }).ToList();
        }

        /// <summary>
        /// Finds alerts with identical recipient, subject and body created on the current day, sent
        /// or not, since dateSend is not tested. Today is taken from DateTime.Now on the
        /// application's clock and formatted yyyy-MM-dd, and createdAt is cast to DATE so its time
        /// part is ignored. Null arguments are bound as empty strings.
        /// </summary>
        public List<AlertsEmailDto> GetAlertsEmailListDtoBySendOnDate(string emailsToSend, string subjecToSend, string bodyToSend)
        {
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT *
                FROM AlertsEmail
                WHERE deletedAt IS NULL
                AND emailsToSend = @emailsToSend AND subjecToSend = @subjecToSend AND bodyToSend = @bodyToSend AND CAST(createdAt as DATE) = CAST('" + System.DateTime.Now.ToString("yyyy-MM-dd") + @"' as DATE);";
            return GenericRepository.QueryCustom<AlertsEmailDto>(sql, new
            {
                emailsToSend = emailsToSend ?? string.Empty,
                subjecToSend = subjecToSend ?? string.Empty,
                bodyToSend = bodyToSend ?? string.Empty
            }).ToList();
        }

        /// <summary>
        /// Same exact match on recipient, subject and body as GetAlertsEmailListDtoBySendOnDate,
        /// but limited to unsent alerts and not limited to any creation day.
        /// </summary>
        public List<AlertsEmailDto> GetAlertsEmailListDtoByDetails(string emailsToSend, string subjecToSend, string bodyToSend)
        {
            var sql = @"
                SET DATEFORMAT ymd;
                SELECT *
                FROM AlertsEmail
                WHERE deletedAt IS NULL AND dateSend IS NULL
                    AND emailsToSend = @emailsToSend AND subjecToSend = @subjecToSend AND bodyToSend = @bodyToSend;";
            return GenericRepository.QueryCustom<AlertsEmailDto>(sql, new
            {
                emailsToSend = emailsToSend ?? string.Empty,
                subjecToSend = subjecToSend ?? string.Empty,
                bodyToSend = bodyToSend ?? string.Empty
            }).ToList();
        }

        /// <summary>
        /// Returns commands of the listed devices created from the start day's midnight up to
        /// SharedUtils.GetEndDay(endDate), newest first. Time parts of startDate are dropped by
        /// .Date. A null or empty list returns an empty list with no query.
        /// </summary>
        public List<CommandsDeviceDto> GetCommandsDeviceListDtoByDevice(List<Guid> idDeviceList, DateTime startDate, DateTime endDate)
        {
            if (idDeviceList == null || idDeviceList.Count == 0) return new List<CommandsDeviceDto>();

            string sql = @"
                SET DATEFORMAT ymd;
                SELECT *
                FROM CommandsDevices
                WHERE deletedAt IS NULL
                    AND idDevices IN (" + SharedUtils.ListGuidToStringSql(idDeviceList) + @")
                    AND createdAt BETWEEN '" + SharedUtils.DateTimeToString(startDate.Date, "yyyy-MM-dd HH:mm:ss") + @"' AND '" + SharedUtils.DateTimeToString(SharedUtils.GetEndDay(endDate), "yyyy-MM-dd HH:mm:ss") + @"'
                ORDER BY createdAt DESC;";

            return GenericRepository.QueryCustom<CommandsDeviceDto>(sql).ToList();
        }

        /// <summary>
        /// Returns audit entries in a day window, newest first, joined to Users so that entries
        /// without a matching user row are left out.
        /// </summary>
        public List<SystemAuditDto> GetSystemAuditListDtoByEmployees(List<Guid> idEmployeeList, DateTime startDate, DateTime endDate)
        {
            // An empty list drops the employee filter, so every user's entries in the window are
            // returned. A null list throws, since Count is read directly.
            string whereEmployees = idEmployeeList.Count > 0
                ? "AND u.idEmployees IN (" + SharedUtils.ListGuidToStringSql(idEmployeeList) + ")"
                : string.Empty;

            string sql = @"
                SET DATEFORMAT ymd;
                SELECT sa.*
                FROM SystemAudit sa
                JOIN Users u ON sa.idUsers = u.idUsers
                WHERE sa.deletedAt IS NULL                    
                    AND sa.date BETWEEN '" + SharedUtils.DateTimeToString(startDate.Date, "yyyy-MM-dd HH:mm:ss") + "' AND '" + SharedUtils.DateTimeToString(SharedUtils.GetEndDay(endDate), "yyyy-MM-dd HH:mm:ss") + @"'
                    " + whereEmployees + @"
                ORDER BY sa.date DESC;";

            return GenericRepository.QueryCustom<SystemAuditDto>(sql).ToList();
        }

        /// <summary>
        /// Returns mailbox items whose idEmployeesSuperior is the given employee, newest
        /// occurrenceDate first; with all false, only rows with readed = 0 are returned.
        /// </summary>
        public List<MailBoxDto> GetMailBoxListDtoByEmployee(Guid idEmployees, bool all)
        {
            var whereCondition = string.Empty;
            if (!all)
            {
                whereCondition = "AND readed = 0";
            }
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT *
                FROM MailBox
                WHERE deletedAt IS NULL
                  AND idEmployeesSuperior = '{idEmployees}'
                  {whereCondition}
                ORDER BY occurrenceDate DESC";
            return GenericRepository.QueryCustom<MailBoxDto>(sql).ToList();
        }

        /// <summary>
        /// Returns one row per enabled employee per profile assignment that overlaps the window,
        /// ordered by employee number and then by assignment start. Inner joins drop employees
        /// whose department, assignment or profile is deleted or missing. The start and end
        /// timestamps keep their time parts.
        /// </summary>
        public List<ScaleReportViewModel> GetScaleReportViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0) return new List<ScaleReportViewModel>();

            string start = SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss");
            string end = SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss");

            // The four OR tests detect overlap. In a window from day 10 to day 20, an assignment
            // from day 5 to day 25 fails the first two tests and passes the third, because day 10
            // lies inside it. An assignment whose dataEnd is NULL matches only when its dataInit
            // falls inside the window, since BETWEEN with NULL is never true.
            string sql = @"
                SET DATEFORMAT ymd;

                SELECT 
                    e.idEmployees AS IdEmployee,
                    e.number AS Number,
                    e.name AS Name,
                    d.name AS Department,
                    e.rhEmployeeNumber AS RhEmployeeNumber,
                    p.name AS ProfileName,
                    ep.dataInit AS DataInit,
                    ep.dataEnd AS DataEnd
                FROM Employees e
                JOIN Department d ON e.idDepartment = d.idDepartment AND d.deletedAt IS NULL
                JOIN EmployeeProfile ep ON ep.idEmployee = e.idEmployees AND ep.deletedAt IS NULL
                JOIN Profile p ON p.idProfile = ep.idProfile AND p.deletedAt IS NULL
                WHERE e.deletedAt IS NULL
                    AND e.enable = 1
                    AND e.idEmployees IN (" + SharedUtils.ListGuidToStringSql(idEmployeesList) + @")
                    AND (
                            (ep.dataInit BETWEEN '" + start + @"' AND '" + end + @"')
                        OR  (ep.dataEnd BETWEEN '" + start + @"' AND '" + end + @"')
                        OR  ('" + start + @"' BETWEEN ep.dataInit AND ep.dataEnd)
                        OR  ('" + end + @"' BETWEEN ep.dataInit AND ep.dataEnd)
                    )
                ORDER BY e.number, ep.dataInit;
                ";

            return GenericRepository.QueryCustom<ScaleReportViewModel>(sql).ToList();
        }

        /// <summary>
        /// Returns schedule changes of the listed employees whose change day lies between start and
        /// end, with the old and new schedule names and the department. TypeChange is the constant
        /// 'Horário'. An empty or null list returns an empty list.
        /// </summary>
        public List<ScheduleChangesReportViewModel> GetScheduleChangesReportViewModelList(List<Guid> idEmployeesList, DateTime startDate, DateTime endDate)
        {
            if (idEmployeesList == null || idEmployeesList.Count == 0) return new List<ScheduleChangesReportViewModel>();

            string start = SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss");
            string end = SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss");
            string employees = SharedUtils.ListGuidToStringSql(idEmployeesList);

            // The change day is rebuilt from the year, month and day columns. Month 3 and day 7
            // become '03' and '07', giving 'YYYY0307', which SQL Server casts as an unseparated
            // date. Style 23 then formats it as yyyy-mm-dd text. ORDER BY Date sorts that text,
            // which gives the same order as the dates. The rebuilt value is midnight, so a change
            // on the end day is included whenever end falls on that day.
            string sql = $@"
                SET DATEFORMAT ymd;
                SELECT 
                    e.idEmployees AS IdEmployee,
                    e.number AS Number,
                    e.name AS Name,
                    d3.name AS Department,
                    e.rhEmployeeNumber AS RhEmployeeNumber,
                    'Horário' AS TypeChange,
                    s2.name AS OldValue,
                    s.name AS NewValue,
                    CONVERT(varchar(10), 
                        CAST(
                            CAST(sc.year AS CHAR(4)) +
                            RIGHT('00' + LTRIM(sc.month), 2) +
                            RIGHT('00' + LTRIM(sc.day), 2)
                        AS DATETIME), 23) AS Date
                FROM Employees e
                JOIN SchedulesChanges sc ON sc.idEmployee = e.idEmployees AND sc.deletedAt IS NULL
                JOIN Schedules s ON s.idSchedules = sc.idScheduleAfter
                JOIN Schedules s2 ON s2.idSchedules = sc.idScheduleBefore
                JOIN Department d3 ON d3.idDepartment = e.idDepartment AND d3.deletedAt IS NULL
                WHERE e.deletedAt IS NULL
                    AND e.idEmployees IN ({employees})
                    AND CAST(CAST(sc.year AS CHAR(4)) 
                        + RIGHT('00' + LTRIM(sc.month), 2) 
                        + RIGHT('00' + LTRIM(sc.day), 2) AS DATETIME) BETWEEN '{start}' AND '{end}'

                ORDER BY Date;
                ";

            return GenericRepository.QueryCustom<ScheduleChangesReportViewModel>(sql).ToList();
        }

        /// <summary>
        /// Lists the conversations one employee takes part in, newest lastMessageAt first. Each
        /// item carries the creator, the last message and its sender, one other participant and an
        /// unread count.
        /// </summary>
        public List<ChatConversationAggregateDto> GetChatConversationsByEmployee(Guid idEmployees)
        {
            // The latest message is chosen by sendDate with no deletedAt filter. The other
            // participant is any single one that differs from this employee, since TOP 1 has no
            // ORDER BY. The unread apply counts non-deleted messages sent by someone else that
            // have no ChatMessageReads row for this employee; the LEFT JOIN plus r.Id IS NULL
            // keeps only those unread messages. UnreadCount sits in the conversation's column
            // group, between c.* and Split3.
            var sql = $@"
                SET DATEFORMAT ymd;
                SELECT 
                    e.*, 
                    '' AS Split1, 
                    e1.*, 
                    '' AS Split2, 
                    c.*, 
                    ISNULL(unread.Count, 0) AS UnreadCount,
                    '' AS Split3, 
                    m.*, 
                    '' AS Split4, 
                    e2.*
                FROM ChatConversations c
                INNER JOIN ChatConversationParticipants p ON c.Id = p.IdChatConversations
                INNER JOIN Employees e ON e.idemployees = c.idEmployeeWhoCreated
                OUTER APPLY (
                    SELECT TOP 1 *
                    FROM ChatMessages m
                    WHERE m.idChatConversations = c.Id
                    ORDER BY m.sendDate DESC
                ) m
                LEFT JOIN Employees e1 ON e1.idEmployees = m.idEmployeeWhoSent
                OUTER APPLY (
                    SELECT TOP 1 p2.*
                    FROM ChatConversationParticipants p2
                    WHERE p2.IdChatConversations = c.Id 
                      AND p2.IdEmployee <> p.IdEmployee
                ) pOther
                LEFT JOIN Employees e2 ON e2.IdEmployees = pOther.IdEmployee
                OUTER APPLY (
                    SELECT COUNT(*) AS Count
                    FROM ChatMessages m2
                    LEFT JOIN ChatMessageReads r ON m2.Id = r.IdChatMessages AND r.idEmployee = p.IdEmployee
                    WHERE m2.IdChatConversations = c.Id 
                      AND m2.idEmployeeWhoSent <> p.IdEmployee
                      AND m2.DeletedAt IS NULL
                      AND r.Id IS NULL
                ) unread

                WHERE 
                    c.deletedAt IS NULL 
                    AND p.DeletedAt IS NULL
                    AND p.idEmployee = '{idEmployees}'
                ORDER BY c.lastMessageAt DESC ";

            // The five types and the split names Split1 to Split4 must follow the column groups e,
            // e1, c, m, e2 of the SELECT in that exact order. A change to one needs the same
            // change to the others.
            return GenericRepository.QueryMultipleObjects<ChatConversationAggregateDto>(sql, new[] {
                typeof(EmployeeDto),
                typeof(EmployeeDto),
                typeof(ChatConversationDto),
                typeof(ChatMessageDto),
                typeof(EmployeeDto)
            }, objects => {
                var employee = (EmployeeDto)objects[0];
                // The sender, last message and other participant come from outer applies and left
                // joins, so they may be absent. Absent ones are replaced by empty DTOs, while the
                // creator and the conversation come from the FROM table and an inner join.
                var lastMessageSender = (EmployeeDto)objects[1] ?? new EmployeeDto();
                var chatConversation = (ChatConversationDto)objects[2];
                var chatMessage = (ChatMessageDto)objects[3] ?? new ChatMessageDto();
                var employeeOther = (EmployeeDto)objects[4] ?? new EmployeeDto();

                return new ChatConversationAggregateDto
                {
                    EmployeeWhoCreated = employee,
                    EmployeeWhoSendLastMessage = lastMessageSender,
                    EmployeeOther = employeeOther,
                    ChatConversation = chatConversation,
                    LastChatMessage = chatMessage
                };
            }, null, "Split1,Split2,Split3,Split4").ToList();
        }

        /// <summary>
        /// Returns one page of the same conversation list in a lighter shape: name, group flag,
        /// last message text and unread count. The unread count is computed as in
        /// GetChatConversationsByEmployee.
        /// </summary>
        public List<ChatConversationListItemDto> GetChatConversationsByEmployeePaginated(Guid idEmployee, int skip, int take)
        {
            // OFFSET and FETCH page through the ordered rows, so skip 20 with take 10 returns rows
            // 21 to 30. SQL Server rejects a negative skip and a take below 1.
            var sql = $@"
        SET DATEFORMAT ymd;
        SELECT 
            c.Id,
            c.Name,
            c.IsGroup,
            c.LastMessageAt,
            ISNULL(unread.Count, 0) AS UnreadCount,
            m.Content AS LastMessage
        FROM ChatConversations c
        INNER JOIN ChatConversationParticipants p ON c.Id = p.IdChatConversations
        OUTER APPLY (
            SELECT TOP 1 m.Content
            FROM ChatMessages m
            WHERE m.idChatConversations = c.Id
            ORDER BY m.sendDate DESC
        ) m
        OUTER APPLY (
            SELECT COUNT(*) AS Count
            FROM ChatMessages m2
            LEFT JOIN ChatMessageReads r ON m2.Id = r.IdChatMessages AND r.idEmployee = p.IdEmployee
            WHERE m2.IdChatConversations = c.Id 
              AND m2.idEmployeeWhoSent <> p.IdEmployee
              AND m2.DeletedAt IS NULL
              AND r.Id IS NULL
        ) unread
        WHERE 
            c.deletedAt IS NULL 
            AND p.DeletedAt IS NULL
            AND p.idEmployee = '{idEmployee}'
        ORDER BY c.lastMessageAt DESC
        OFFSET {skip} ROWS FETCH NEXT {take} ROWS ONLY
    ";

            return GenericRepository.QueryCustom<ChatConversationListItemDto>(sql).ToList();
        }

        /// <summary>
        /// Finds a non-group conversation in which both employees are non-deleted participants, or
        /// null. The two participant joins make the argument order irrelevant. If both ids are
        /// equal, p1 and p2 can be the same row, so any direct conversation of that employee
        /// matches.
        /// </summary>
        public ChatConversationDto GetDirectConversationBetweenEmployees(Guid idEmployee1, Guid idEmployee2)
        {
            try
            {
                var sql = $@"
            SELECT c.*
            FROM ChatConversations c
            INNER JOIN ChatConversationParticipants p1 ON c.Id = p1.IdChatConversations
            INNER JOIN ChatConversationParticipants p2 ON c.Id = p2.IdChatConversations
            WHERE c.IsGroup = 0
            AND p1.idEmployee = @idEmployee1 AND p2.idEmployee = @idEmployee2
            AND c.DeletedAt IS NULL AND p1.DeletedAt IS NULL AND p2.DeletedAt IS NULL";

                return GenericRepository.QueryCustom<ChatConversationDto>(sql, new { idEmployee1, idEmployee2 }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao verificar conversa direta entre funcionários", ex);
            }
        }

        /// <summary>
        /// Returns the id of the direct conversation between two employees, creating it with both
        /// participants when none exists.
        /// </summary>
        public Guid CreateDirectConversation(Guid idEmployee1, Guid idEmployee2)
        {
            try
            {
                var existingConversation = GetDirectConversationBetweenEmployees(idEmployee1, idEmployee2);
                if (existingConversation != null) return existingConversation.Id;

                var employee2 = GenericRepository.Get<EmployeeDto>(idEmployee2);
                // The conversation is named after the second employee, or gets the fixed fallback
                // name when that employee is not found or has no name.
                var conversationName = employee2?.Name ?? "Conversa Privada";

                var conversation = new ChatConversationDto
                {
                    IdEmployeeWhoCreated = idEmployee1,
                    Name = conversationName,
                    IsGroup = false,
                    LastMessageAt = DateTime.Now
                };

                // The participant rows below use conversation.Id as it reads after this insert.
                var createConversationSuccess = GenericRepository.Insert(conversation);
                if (!createConversationSuccess) throw new Exception("Erro ao criar conversa");

                var participant1 = new ChatConversationParticipantDto
                {
                    IdChatConversations = conversation.Id,
                    IdEmployee = idEmployee1,
                    IsAdmin = true
                };

                // The first employee, the creator, is admin and the second is not.
                var participant2 = new ChatConversationParticipantDto
                {
                    IdChatConversations = conversation.Id,
                    IdEmployee = idEmployee2,
                    IsAdmin = false
                };

                // Because && short-circuits, participant2 is not inserted when inserting
                // participant1 reports failure.
                createConversationSuccess = GenericRepository.Insert(participant1) && GenericRepository.Insert(participant2);
                if (!createConversationSuccess) throw new Exception("Erro ao adicionar participantes");

                return conversation.Id;
            }
            catch (Exception ex)
            {
                // Any failure, including the wrapped one from
                // GetDirectConversationBetweenEmployees, becomes the inner exception of this one.
                throw new Exception("Erro ao criar conversa direta", ex);
            }
        }

        /// <summary>
        /// Creates a group conversation and one participant row per entry in participantIds,
        /// returning the conversation id. The creator is not added on their own: they become an
        /// admin participant only if their id is in the list. Duplicate ids are inserted once per
        /// occurrence. An empty list leaves the group with no participants, and a null list throws
        /// inside the try and is wrapped.
        /// </summary>
        public Guid CreateGroupConversation(string name, Guid creatorId, List<Guid> participantIds)
        {
            try
            {
                var conversation = new ChatConversationDto
                {
                    IdEmployeeWhoCreated = creatorId,
                    Name = name,
                    IsGroup = true,
                    LastMessageAt = DateTime.Now
                };

                bool success = GenericRepository.Insert(conversation);
                if (!success) throw new Exception("Erro ao criar grupo");

                foreach (var participantId in participantIds)
                {
                    var participant = new ChatConversationParticipantDto
                    {
                        IdChatConversations = conversation.Id,
                        IdEmployee = participantId,
                        IsAdmin = participantId == creatorId
                    };

                    success = GenericRepository.Insert(participant);
                    // The loop stops at the first failed insert, so participants after it are not
                    // added.
                    if (!success) throw new Exception($"Erro ao adicionar participante {participantId}");
                }

                return conversation.Id;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao criar conversa em grupo", ex);
            }
        }

        /// <summary>
        /// Returns the non-deleted participants of one conversation, each with the employee's name
        /// as ParticipantName. The inner join drops participants with no Employees row, and the
        /// employee's own deletedAt is not tested.
        /// </summary>
        public List<ChatConversationParticipantDto> GetChatConversationParticipants(Guid idConversation)
        {
            try
            {
                var sql = @"
            SELECT p.*, e.name as ParticipantName
            FROM ChatConversationParticipants p
            JOIN Employees e ON p.idEmployee = e.IdEmployees
            WHERE p.IdChatConversations = @IdConversation AND p.DeletedAt IS NULL";

                return GenericRepository.QueryCustom<ChatConversationParticipantDto>(sql, new { IdConversation = idConversation }).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao obter participantes da conversa", ex);
            }
        }
    }
}
