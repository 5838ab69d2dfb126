/*
 * Builds three time-on-task reports from two kinds of data loaded through pLogic.Database:
 * movement records, which are clock events tagged with a work code, and daily work summaries.
 * GetTaskManagementReport works task by task. It gathers each task's code and its children's
 * codes, loads the movements for those codes, and sums paired times inside each employee's summary
 * intervals, giving rows per task and day plus a total per task. The two employee reports work
 * employee by employee and group each day's movements by work code into one row with up to five
 * entry and exit columns. One bounds its days by work summaries and pairs movements by position.
 * The other walks calendar days and pairs movements by type, borrowing a stop from the next day
 * when a pair is left open. All three round row durations with Utils.RoundTaskTime and add a total
 * only when it exceeds zero minutes.
 */
using DataLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using track.application.ReportViewModel;
using track.domain.Entities;
using static track.domain.AppIdentifiers;

namespace time.track.logic.Reporting
{
    /// <summary>
    /// Declares no fields of its own, so each method builds a fresh view model from database reads
    /// and shared parameters, and the methods can be called in any order.
    /// </summary>
    public class TaskManagementReport : ReportBase
    {
        public TaskManagementReport(Logic logic) : base(logic) { }

        /// <summary>
        /// Returns an empty report when the list is null or empty, or when neither the tasks nor
        /// their children have a non-blank code. In Rows, each task-and-day summary row is followed
        /// right away by that day's employee rows when includeEmployeeDetails is true.
        /// </summary>
        public TaskManagementReportViewModel GetTaskManagementReport(
            List<Guid> idTaskManagementList,
            DateTime startDate,
            DateTime endDate,
            bool includeEmployeeDetails = false)
        {
            // The start is cut to midnight, and the day loop below runs from startDate.Date
            // through endDate.Date.
            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            // Both lists are created up front, so callers always get non-null collections, even on
            // the early returns.
            var report = new TaskManagementReportViewModel
            {
                TaskManagement = new List<TaskManagementReportTaskViewModel>(),
                Rows = new List<TaskManagementReportRowsViewModel>()
            };

            // Checked before any database access, so an empty selection costs no queries.
            if (idTaskManagementList == null || idTaskManagementList.Count == 0)
                return report;

            // ✅ 1) Carregar APENAS o Task flat (sem ActionType, sem Children)
            var taskFlatList = pLogic.Database.GetTaskManagementList(idTaskManagementList);
            // Each child carries IdParent, which the task loop below uses to pick only the codes
            // belonging to each task.
            var taskChildren = pLogic.Database.GetTaskManagementChildrenList(idTaskManagementList);

            // Códigos elegíveis (TASK + filhos)
            var eligibleCodes = taskFlatList.Select(x => x.Code)
                .Concat(taskChildren.Select(x => x.Code))
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            // Happens when every task and child code is null or whitespace. The movement query is
            // then skipped, because it would have no codes to match.
            if (eligibleCodes.Count == 0)
                return new TaskManagementReportViewModel { TaskManagement = new List<TaskManagementReportTaskViewModel>(), Rows = new List<TaskManagementReportRowsViewModel>() };

            // ✅ 2) Movimentos filtrados apenas por códigos de Task/filho
            var movements = pLogic.Database.GetMovementListByWorkCodes(eligibleCodes, startDate, endDate);

            // Funcionários relevantes
            var employeeIds = movements
                .Select(x => x.IdEmployee)
                .Distinct()
                .ToList();

            // Resumo de jornada dos funcionários (para limitar por WorkResume do dia)
            var employeeResumes = pLogic.Database.GetWorkResumeListDto(employeeIds, startDate, endDate);

            // ✅ 3) Processar por Task
            foreach (var task in taskFlatList)
            {
                // códigos válidos para ESTA task (ela + filhos dela)
                var validWorkCodes = taskChildren
                    .Where(c => c.IdParent == task.IdTaskManagement)
                    .Select(c => c.Code)
                    .Where(x => !string.IsNullOrWhiteSpace(x))
                    .Select(x => x.Trim())
                    .ToList();

                // injeta o próprio code da task também
                var codesForTask = new HashSet<string>(
                    new[] { task.Code }.Concat(validWorkCodes).Where(x => !string.IsNullOrWhiteSpace(x)),
                    StringComparer.OrdinalIgnoreCase);

                // se não há movimentos para essa task, pular
                var hasAny = movements.Any(m => codesForTask.Contains(m.WorkCode) && SharedUtils.IsWorkCodeMovement(m.WorkCode));
                // codesForTask holds the task's own code plus its direct children's codes,
                // compared case-insensitively. Movement codes are matched as stored, without
                // trimming. A task with no matching work-code movement in the range produces
                // neither rows nor a total.
                if (!hasAny) continue;

                // Sums the already rounded day totals across the whole range for this task.
                var totalTaskTime = TimeSpan.Zero;
                // Set only when some employee has a positive rounded time on some day. Together
                // with totalTaskTime, it decides whether the task gets a summary entry.
                var taskHasAnyData = false;

                // dias no intervalo
                for (var currentDate = startDate.Date; currentDate <= endDate.Date; currentDate = currentDate.AddDays(1))
                {
                    // funcionários que têm resumo nesse dia
                    var employeesInDay = employeeResumes
                        .Where(w => w.Date.Date == currentDate.Date)
                        .Select(w => w.IdEmployee)
                        .Distinct()
                        .ToList();

                    // employeesInDay is taken from the summaries of every employee who has any
                    // eligible movement, not only movements for this task. A day with no work
                    // summary is skipped, so movements on that day are never counted.
                    if (employeesInDay.Count == 0)
                        continue;

                    // Totals the rounded per-employee times for this task on this day.
                    TimeSpan totalDayTime = TimeSpan.Zero;
                    // Collects the per-employee rows for this day. They are added to the report
                    // only after the day's summary row, so the detail rows follow it.
                    var dayDetails = new List<TaskManagementReportRowsViewModel>();

                    foreach (var employeeId in employeesInDay)
                    {
                        // intervalos de trabalho do funcionário no dia
                        var intervals = employeeResumes
                            .Where(w => w.IdEmployee == employeeId && w.Date.Date == currentDate.Date)
                            .OrderBy(w => w.StartOfDay)
                            .ToList();

                        if (intervals.Count == 0)
                            continue;

                        // Accumulates across all of the employee's summary intervals on this day.
                        // It is rounded once, after every interval has been processed.
                        var employeeDayTime = TimeSpan.Zero;

                        // Intervals are processed in StartOfDay order. Movements outside every
                        // interval of the day are ignored.
                        foreach (var interval in intervals)
                        {
                            // Both bounds are inclusive in the filter below.
                            var intervalStart = interval.StartOfDay;
                            var intervalEnd = interval.EndOfDay;

                            // ✅ movimentos desse funcionário + desse task-code dentro do intervalo
                            var relevantMovements = movements
                                .Where(m => m.IdEmployee == employeeId
                                         && codesForTask.Contains(m.WorkCode)
                                         && SharedUtils.IsWorkCodeMovement(m.WorkCode)
                                         && m.Date >= intervalStart
                                         && m.Date <= intervalEnd)
                                .OrderBy(m => SharedUtils.GetDateTime(m.Date, pLogic.Parameters.ParametersDto.IgnoreSecondsOfMovements))
                                .Select(m => SharedUtils.GetDateTime(m.Date, pLogic.Parameters.ParametersDto.IgnoreSecondsOfMovements))
                                .ToList();

                            // An interval with no matching movement adds nothing, and pairing
                            // starts fresh in the next interval.
                            if (relevantMovements.Count == 0)
                                continue;

                            // calcular pelo pareamento simples: entrada -> saída
                            bool isEntry = false;
                            // The sorted times are paired by position, and movement type is
                            // ignored. Each odd index closes the pair opened by the index before
                            // it. Example: 08:00, 10:00, 13:00, 15:30 gives (10:00−08:00) +
                            // (15:30−13:00) = 4h30. With an odd count, the last time opens a pair
                            // that is never closed and adds nothing.
                            for (int i = 0; i < relevantMovements.Count; i++)
                            {
                                if (isEntry)
                                {
                                    // i is at least 1 here, because isEntry is false at i = 0.
                                    employeeDayTime = employeeDayTime.Add(relevantMovements[i] - relevantMovements[i - 1]);
                                }
                                isEntry = !isEntry;
                            }
                        }

                        // Employees with zero time on this task add neither time nor a detail row.
                        if (employeeDayTime.TotalMinutes > 0)
                        {
                            // Rounding happens per employee per day, before summing. So the day
                            // total is a sum of rounded values, not a rounded sum.
                            employeeDayTime = Utils.RoundTaskTime(pLogic, employeeDayTime);
                            totalDayTime = totalDayTime.Add(employeeDayTime);
                            taskHasAnyData = true;

                            if (includeEmployeeDetails)
                            {
                                // Looked up in AuxiliarTables. If no employee matches, the row is
                                // still added, with an empty code and name.
                                var employee = pLogic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == employeeId);

                                // Code holds the employee number rather than a task code.
                                // EfectiveMinutes formats the total minutes with "00": 4h30 gives
                                // "270", 5 minutes gives "05", and any fractional minutes are
                                // rounded by the format.
                                dayDetails.Add(new TaskManagementReportRowsViewModel
                                {
                                    IdTaskManagement = task.IdTaskManagement,
                                    Code = employee?.Number.ToString() ?? string.Empty,
                                    Name = employee?.Name ?? string.Empty,
                                    Date = currentDate,
                                    EfectiveHours = SharedUtils.TimeSpanToHourFormat(employeeDayTime),
                                    EfectiveMinutes = employeeDayTime.TotalMinutes.ToString("00"),
                                    ExtraInfo = string.Empty
                                });
                            }
                        }
                    }

                    // A summary row is written only for days where some employee logged positive
                    // time on this task.
                    if (totalDayTime.TotalMinutes > 0)
                    {
                        // Rows are ordered by task, then by day. Within a day, this summary row
                        // comes before its detail rows.
                        report.Rows.Add(new TaskManagementReportRowsViewModel
                        {
                            IdTaskManagement = task.IdTaskManagement,
                            Code = task.Code,
                            Name = task.Name,
                            Date = currentDate,
                            EfectiveHours = SharedUtils.TimeSpanToHourFormat(totalDayTime),
                            EfectiveMinutes = totalDayTime.TotalMinutes.ToString("00"),
                            ExtraInfo = string.Empty
                        });

                        // dayDetails is filled only when includeEmployeeDetails is true, so detail
                        // rows never appear without the flag.
                        if (includeEmployeeDetails && dayDetails.Count > 0)
                        {
                            foreach (var detail in dayDetails)
                                report.Rows.Add(detail);
                        }

                        // The task total is built from the rounded day totals, which come from the
                        // rounded per-employee times.
                        totalTaskTime = totalTaskTime.Add(totalDayTime);
                    }
                }

                // A task whose movements all fall outside summary intervals, or all pair to zero,
                // gets no summary entry even though it passed the earlier hasAny check.
                if (taskHasAnyData && totalTaskTime.TotalMinutes > 0)
                {
                    // TotalEfectiveHours is stored as a TimeSpan. Only the row fields are
                    // formatted as strings.
                    report.TaskManagement.Add(new TaskManagementReportTaskViewModel
                    {
                        IdTaskManagement = task.IdTaskManagement,
                        Name = task.Name,
                        TotalEfectiveHours = totalTaskTime
                    });
                }
            }

            return report;
        }

        /// <summary>
        /// Produces one row per employee, work summary and work code. The row shows up to five
        /// positional entry and exit times and the task name in ExtraInfo, and each employee with
        /// positive time gets a summary entry. Hours count every pair, including pairs beyond the
        /// five shown columns.
        /// </summary>
        public EmployeeTaskManagementReportViewModel GetEmployeeTaskManagementReport(List<Guid> idEmployeeList, DateTime startDate, DateTime endDate)
        {
            // Normalised the same way as the other reports. Summaries are loaded up to endDate,
            // and movements one day further.
            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            var report = new EmployeeTaskManagementReportViewModel()
            {
                TaskManagement = new List<EmployeeTaskManagementReportTaskViewModel>(),
                Rows = new List<EmployeeTaskManagementReportRowsViewModel>()
            };

            // Returns the empty report without touching the database.
            if (idEmployeeList == null || idEmployeeList.Count == 0)
                return report;

            // The extra day means a summary interval that runs past endDate can still match
            // movements after it. The ignoreSecondsOfMovements argument is passed as true here,
            // while the times are converted again later with the configured parameter.
            var empMovList = pLogic.Database.GetMovementListDto(idEmployeeList, startDate, endDate.AddDays(1), ignoreSecondsOfMovements: true);
            // The summaries set the days and time windows. Movements outside every summary
            // interval never appear in this report.
            var empResumeList = pLogic.Database.GetWorkResumeListDto(idEmployeeList, startDate, endDate);

            // Trimmed, distinct codes are used only to fetch task names. Rows are still grouped by
            // each movement's raw WorkCode.
            var taskCodes = empMovList
                .Where(x => !string.IsNullOrWhiteSpace(x.WorkCode) && SharedUtils.IsWorkCodeMovement(x.WorkCode))
                .Select(x => x.WorkCode.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            // Loaded once for all employees, then searched per group by code.
            var taskList = pLogic.Database.GetTaskManagementListByCodes(taskCodes);

            foreach (var idEmployee in idEmployeeList)
            {
                // An employee missing from EmployeeDetails.EmployeeList is skipped entirely: no
                // rows and no summary entry.
                var employee = pLogic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employee == null)
                    continue;

                // The sum of the rounded per-row hours across all of this employee's summaries and
                // codes.
                var totalEfectiveHours = TimeSpan.Zero;

                // Each summary is handled on its own. Two summaries on the same date give separate
                // rows, each dated resume.Date.
                foreach (var resume in empResumeList.Where(x => x.IdEmployee == idEmployee).OrderBy(x => x.Date).ToList())
                {
                    var intervalStart = resume.StartOfDay;
                    var intervalEnd = resume.EndOfDay;
                    var resumeDate = resume.Date;

                    // Bounds are inclusive, and any work-code movement qualifies whatever its
                    // type. Pairing below is purely positional.
                    var dayMovements = empMovList
                        .Where(x => x.IdEmployee == idEmployee && SharedUtils.IsWorkCodeMovement(x.WorkCode) && x.Date >= intervalStart && x.Date <= intervalEnd)
                        .OrderBy(x => x.Date)
                        .ToList();

                    if (dayMovements.Count == 0)
                        continue;

                    // The default comparer groups codes case-sensitively and untrimmed. Codes
                    // differing only in case or spaces become separate rows, while the name lookup
                    // below ignores case.
                    var groupedByTask = dayMovements.GroupBy(x => x.WorkCode);

                    foreach (var group in groupedByTask)
                    {
                        var workCode = group.Key;
                        // Returns an empty name when the code matches no loaded task.
                        var taskName = taskList.FirstOrDefault(t => string.Equals(t.Code, workCode, StringComparison.OrdinalIgnoreCase))?.Name ?? string.Empty;

                        // Times are converted with the configured IgnoreSecondsOfMovements setting
                        // and then sorted, so pairing follows the converted times.
                        var orderedMovements = group.Select(x => SharedUtils.GetDateTime(x.Date, pLogic.Parameters.ParametersDto.IgnoreSecondsOfMovements)).OrderBy(x => x).ToList();
                        if (orderedMovements.Count == 0)
                            continue;

                        // Alternates on each movement: false means the next time opens a pair,
                        // true means it closes one.
                        var hasEntry = false;
                        // Sums every closed pair, including those beyond the fifth, which have no
                        // column.
                        var taskEfectiveHours = TimeSpan.Zero;

                        //Preencher com strings vazias os campos de entrada e saída exatamente 5, para prencher as 5 colunas de entrada e saída do relatório
                        var movementEntries = new string[5];
                        // Unfilled slots stay null and are turned into empty strings when the row
                        // is built.
                        var movementExits = new string[5];
                        // Counts the pairs closed so far. An opening time goes into the column of
                        // the pair now being built.
                        int indexMovEntry = 0;

                        // Example: 08:00, 12:00, 13:00, 17:00. Entry[0] = 08:00, then exit[0] =
                        // 12:00 adds 4h. Entry[1] = 13:00, then exit[1] = 17:00 adds 4h, for 8h. A
                        // trailing unpaired time is shown as an entry but adds nothing.
                        for (var i = 0; i < orderedMovements.Count; i++)
                        {
                            if (hasEntry)
                            {
                                taskEfectiveHours = taskEfectiveHours.Add(orderedMovements[i] - orderedMovements[i - 1]);
                                // From the sixth pair on, the time still counts but is not
                                // displayed.
                                if (indexMovEntry < 5)
                                    movementExits[indexMovEntry] = Utils.DateTimeToStringOnlyHourAbbreviated(orderedMovements[i], false);
                                indexMovEntry++;
                            }
                            else if (indexMovEntry < 5)
                            {
                                // An opening time after five closed pairs is neither shown nor
                                // stored.
                                movementEntries[indexMovEntry] = Utils.DateTimeToStringOnlyHourAbbreviated(orderedMovements[i], false);
                            }
                            hasEntry = !hasEntry;
                        }

                        // Rounded per row, so the employee total is a sum of rounded rows.
                        taskEfectiveHours = Utils.RoundTaskTime(pLogic, taskEfectiveHours);

                        // One row per summary and code, even if the pairing gives zero time.
                        report.Rows.Add(new EmployeeTaskManagementReportRowsViewModel
                        {
                            IdEmployee = idEmployee,
                            Date = resumeDate,
                            WeekDayName = Utils.GetWeekDayName(resumeDate),
                            MovEntry1 = movementEntries[0] ?? string.Empty,
                            MovExit1 = movementExits[0] ?? string.Empty,
                            MovEntry2 = movementEntries[1] ?? string.Empty,
                            MovExit2 = movementExits[1] ?? string.Empty,
                            MovEntry3 = movementEntries[2] ?? string.Empty,
                            MovExit3 = movementExits[2] ?? string.Empty,
                            MovEntry4 = movementEntries[3] ?? string.Empty,
                            MovExit4 = movementExits[3] ?? string.Empty,
                            MovEntry5 = movementEntries[4] ?? string.Empty,
                            MovExit5 = movementExits[4] ?? string.Empty,
                            EfectiveHours = SharedUtils.TimeSpanToHourFormat(taskEfectiveHours),
                            ExtraInfo = taskName
                        });

                        // The summary entry below is added only when this sum exceeds zero
                        // minutes.
                        totalEfectiveHours += taskEfectiveHours;
                    }
                }

                if (totalEfectiveHours.TotalMinutes > 0)
                {
                    report.TaskManagement.Add(new EmployeeTaskManagementReportTaskViewModel
                    {
                        IdEmployee = idEmployee,
                        Number = employee.Number,
                        Name = employee.Name,
                        DepName = employee.DepartmentName,
                        RhEmployeeNumber = employee.RhEmployeeNumber,
                        TotalEfectiveHours = totalEfectiveHours
                    });
                }
            }

            return report;
        }

        #region Auxiliares

        /// <summary>
        /// Walks every calendar day from startDate to endDate without using work summaries. Each
        /// day's work-code movements are grouped by code and paired by movement type into up to
        /// five entry/exit slots. When a pair is left open, the first matching stop in the
        /// following day closes it, and that exit is marked "*". When AllDaysInReports is set, days
        /// with no such movements still get a blank row.
        /// </summary>
        public EmployeeTaskManagementReportViewModel GetEmployeeTaskManagementWithoutScheduleReport(List<Guid> idEmployeeList, DateTime startDate, DateTime endDate)
        {
            var report = new EmployeeTaskManagementReportViewModel()
            {
                TaskManagement = new List<EmployeeTaskManagementReportTaskViewModel>(),
                Rows = new List<EmployeeTaskManagementReportRowsViewModel>()
            };

            if (idEmployeeList == null || idEmployeeList.Count == 0)
                return report;

            startDate = startDate.Date;
            endDate = SharedUtils.GetEndDay(endDate);

            // Loading one extra day lets the next-day stop lookup find closing movements for the
            // last day of the range.
            var empMovList = pLogic.Database.GetMovementListDto(
                idEmployeeList,
                startDate,
                endDate.AddDays(1),
                ignoreSecondsOfMovements: true
            );

            var taskCodes = empMovList
                .Where(x => !string.IsNullOrWhiteSpace(x.WorkCode) && SharedUtils.IsWorkCodeMovement(x.WorkCode))
                .Select(x => x.WorkCode.Trim())
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            var taskList = pLogic.Database.GetTaskManagementListByCodes(taskCodes);

            foreach (var idEmployee in idEmployeeList)
            {
                var employee = pLogic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employee == null)
                    continue;

                // The sum of the rounded per-row hours over every day and code for this employee.
                var totalEfectiveHours = TimeSpan.Zero;
                // Starts at midnight of startDate and advances one day per pass. The loop ends
                // after the day whose midnight passes endDate.
                var dayCounter = startDate;

                while (dayCounter <= endDate)
                {
                    var intervalStart = dayCounter.Date;
                    // The day window runs from midnight to the value SharedUtils.GetEndDay returns
                    // for that day. The next-day lookup below searches the day after intervalEnd.
                    var intervalEnd = SharedUtils.GetEndDay(dayCounter);

                    // Only work-code movements qualify. Their types decide below whether each one
                    // opens or closes a pair.
                    var dayMovements = empMovList
                        .Where(x => x.IdEmployee == idEmployee
                                    && SharedUtils.IsWorkCodeMovement(x.WorkCode)
                                    && x.Date >= intervalStart
                                    && x.Date <= intervalEnd)
                        .OrderBy(x => x.Date)
                        .ToList();

                    if (dayMovements.Count > 0)
                    {
                        // Grouped by raw, case-sensitive WorkCode. Each group yields one row for
                        // this day.
                        var groupedByTask = dayMovements.GroupBy(x => x.WorkCode);

                        foreach (var group in groupedByTask)
                        {
                            var workCode = group.Key;
                            var taskName = taskList.FirstOrDefault(t => string.Equals(t.Code, workCode, StringComparison.OrdinalIgnoreCase))?.Name ?? string.Empty;

                            var orderedMovements = group
                                .Select(x => SharedUtils.GetDateTime(x.Date, pLogic.Parameters.ParametersDto.IgnoreSecondsOfMovements))
                                .OrderBy(x => x)
                                .ToList();

                            if (orderedMovements.Count == 0)
                                continue;

                            // Column p holds the opening and closing time of pair p, for p from 0
                            // to 4.
                            var movementEntries = new string[5];
                            var movementExits = new string[5];
                            // A state from 0 to 10. An even value k means k/2 pairs are closed and
                            // the next start opens pair k/2. An odd value means pair (k−1)/2 has a
                            // start and is waiting for its stop.
                            int indexMovEntry = 0;

                            // dbMovements[2p] and [2p+1] hold the start and stop of pair p. The
                            // year-2000 value marks a slot as unset for the hours check below.
                            var dbMovements = new DateTime[10];
                            for (int i = 0; i < 10; i++)
                                dbMovements[i] = new DateTime(2000, 1, 1);

                            for (var i = 0; i < orderedMovements.Count; i++)
                            {
                                // Relies on the group keeping dayMovements' Date order, so that
                                // ElementAt(i) is the movement whose converted time is
                                // orderedMovements[i].
                                var movementType = group.ElementAt(i).MovimentType;
                                // A start-type movement opens the next pair. In state 1, a second
                                // start without a stop moves on to pair 1, so pair 0 gets no stop.
                                // In states 9 and 10, no case matches and the start is ignored.
                                if (movementType == idMovimentsTypeTaskStart || movementType == idMovimentsTypeExitToExteriorWork)
                                {
                                    switch (indexMovEntry)
                                    {
                                        case 0:
                                            dbMovements[0] = orderedMovements[i];
                                            movementEntries[0] = Utils.DateTimeToStringOnlyHourAbbreviated(orderedMovements[i], false);
                                            indexMovEntry = 1;
                                            break;
                                        case 1:
                                        case 2:
                                            dbMovements[2] = orderedMovements[i];
                                            movementEntries[1] = Utils.DateTimeToStringOnlyHourAbbreviated(orderedMovements[i], false);
                                            indexMovEntry = 3;
                                            break;
                                        case 3:
                                        case 4:
                                            dbMovements[4] = orderedMovements[i];
                                            movementEntries[2] = Utils.DateTimeToStringOnlyHourAbbreviated(orderedMovements[i], false);
                                            indexMovEntry = 5;
                                            break;
                                        case 5:
                                        case 6:
                                            dbMovements[6] = orderedMovements[i];
                                            movementEntries[3] = Utils.DateTimeToStringOnlyHourAbbreviated(orderedMovements[i], false);
                                            indexMovEntry = 7;
                                            break;
                                        case 7:
                                        case 8:
                                            dbMovements[8] = orderedMovements[i];
                                            movementEntries[4] = Utils.DateTimeToStringOnlyHourAbbreviated(orderedMovements[i], false);
                                            indexMovEntry = 9;
                                            break;
                                    }

                                    // Skips the stop checks, since a movement is either a start
                                    // type or a stop type. A movement of any other type matches
                                    // neither branch and is ignored.
                                    continue;
                                }

                                // A stop-type movement closes the current pair. In state 0 it
                                // fills exit slot 0 without a start, and that pair then
                                // contributes no hours because dbMovements[0] stays unset.
                                if (movementType == idMovimentsTypeTaskStop || movementType == idMovimentsTypeEntryAfterExteriorWork)
                                {
                                    switch (indexMovEntry)
                                    {
                                        case 0:
                                        case 1:
                                            dbMovements[1] = orderedMovements[i];
                                            movementExits[0] = Utils.DateTimeToStringOnlyHourAbbreviated(orderedMovements[i], false);
                                            indexMovEntry = 2;
                                            break;
                                        case 2:
                                        case 3:
                                            dbMovements[3] = orderedMovements[i];
                                            movementExits[1] = Utils.DateTimeToStringOnlyHourAbbreviated(orderedMovements[i], false);
                                            indexMovEntry = 4;
                                            break;
                                        case 4:
                                        case 5:
                                            dbMovements[5] = orderedMovements[i];
                                            movementExits[2] = Utils.DateTimeToStringOnlyHourAbbreviated(orderedMovements[i], false);
                                            indexMovEntry = 6;
                                            break;
                                        case 6:
                                        case 7:
                                            dbMovements[7] = orderedMovements[i];
                                            movementExits[3] = Utils.DateTimeToStringOnlyHourAbbreviated(orderedMovements[i], false);
                                            indexMovEntry = 8;
                                            break;
                                        case 8:
                                        case 9:
                                            dbMovements[9] = orderedMovements[i];
                                            movementExits[4] = Utils.DateTimeToStringOnlyHourAbbreviated(orderedMovements[i], false);
                                            indexMovEntry = 10;
                                            break;
                                    }
                                }
                            }

                            // An odd state means the day ended with an open pair. The first
                            // stop-type movement with the same code, case-insensitively, in the
                            // following day closes it.
                            if (indexMovEntry == 1 || indexMovEntry == 3 || indexMovEntry == 5 || indexMovEntry == 7 || indexMovEntry == 9)
                            {
                                // That borrowed stop also falls inside the next day's own window.
                                // When that day is in range, it is processed again there as a stop
                                // with no start: it appears in the next day's row and adds no
                                // hours.
                                var exitMovementNextDay = empMovList
                                    .Where(x => x.IdEmployee == idEmployee
                                                && SharedUtils.IsWorkCodeMovement(x.WorkCode)
                                                && x.WorkCode.Equals(workCode, StringComparison.OrdinalIgnoreCase)
                                                && x.Date > intervalEnd
                                                && x.Date <= intervalEnd.AddDays(1)
                                                && (x.MovimentType == idMovimentsTypeTaskStop || x.MovimentType == idMovimentsTypeEntryAfterExteriorWork))
                                    .OrderBy(x => x.Date)
                                    .FirstOrDefault();

                                if (exitMovementNextDay != null)
                                {
                                    var exitDateTime = SharedUtils.GetDateTime(exitMovementNextDay.Date, pLogic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                                    // The "*" suffix marks an exit taken from the following day.
                                    var movementExit = Utils.DateTimeToStringOnlyHourAbbreviated(exitDateTime, false) + "*";

                                    // Only odd states reach here, so each matching case moves the
                                    // open pair to its closed even state.
                                    switch (indexMovEntry)
                                    {
                                        case 0:
                                        case 1:
                                            dbMovements[1] = exitDateTime;
                                            movementExits[0] = movementExit;
                                            indexMovEntry = 2;
                                            break;
                                        case 2:
                                        case 3:
                                            dbMovements[3] = exitDateTime;
                                            movementExits[1] = movementExit;
                                            indexMovEntry = 4;
                                            break;
                                        case 4:
                                        case 5:
                                            dbMovements[5] = exitDateTime;
                                            movementExits[2] = movementExit;
                                            indexMovEntry = 6;
                                            break;
                                        case 6:
                                        case 7:
                                            dbMovements[7] = exitDateTime;
                                            movementExits[3] = movementExit;
                                            indexMovEntry = 8;
                                            break;
                                        case 8:
                                        case 9:
                                            dbMovements[9] = exitDateTime;
                                            movementExits[4] = movementExit;
                                            indexMovEntry = 10;
                                            break;
                                    }
                                }
                            }

                            // Sums only pairs whose start and stop slots are both set. Example:
                            // start 08:00, stop 12:00, start 13:00, stop 17:30 ends in state 4 and
                            // gives 4h + 4h30 = 8h30.
                            var taskEfectiveHours = new TimeSpan();

                            // A state of at least 2 means pair 0 was closed. Each later check does
                            // the same for the next pair.
                            if (indexMovEntry >= 2)
                            {
                                if (dbMovements[0].Year != 2000 && dbMovements[1].Year != 2000)
                                    taskEfectiveHours += (dbMovements[1] - dbMovements[0]);
                            }

                            if (indexMovEntry >= 4)
                            {
                                if (dbMovements[2].Year != 2000 && dbMovements[3].Year != 2000)
                                    taskEfectiveHours += (dbMovements[3] - dbMovements[2]);
                            }

                            if (indexMovEntry >= 6)
                            {
                                if (dbMovements[4].Year != 2000 && dbMovements[5].Year != 2000)
                                    taskEfectiveHours += (dbMovements[5] - dbMovements[4]);
                            }

                            if (indexMovEntry >= 8)
                            {
                                if (dbMovements[6].Year != 2000 && dbMovements[7].Year != 2000)
                                    taskEfectiveHours += (dbMovements[7] - dbMovements[6]);
                            }

                            if (indexMovEntry >= 10)
                            {
                                if (dbMovements[8].Year != 2000 && dbMovements[9].Year != 2000)
                                    taskEfectiveHours += (dbMovements[9] - dbMovements[8]);
                            }

                            // Rounded per row. The employee total below sums these rounded values.
                            taskEfectiveHours = Utils.RoundTaskTime(pLogic, taskEfectiveHours);

                            // The row date is the calendar day at midnight. A pair closed by a
                            // next-day stop is still reported on the day it started.
                            report.Rows.Add(new EmployeeTaskManagementReportRowsViewModel
                            {
                                IdEmployee = idEmployee,
                                Date = dayCounter,
                                WeekDayName = Utils.GetWeekDayName(dayCounter),
                                MovEntry1 = movementEntries[0] ?? string.Empty,
                                MovExit1 = movementExits[0] ?? string.Empty,
                                MovEntry2 = movementEntries[1] ?? string.Empty,
                                MovExit2 = movementExits[1] ?? string.Empty,
                                MovEntry3 = movementEntries[2] ?? string.Empty,
                                MovExit3 = movementExits[2] ?? string.Empty,
                                MovEntry4 = movementEntries[3] ?? string.Empty,
                                MovExit4 = movementExits[3] ?? string.Empty,
                                MovEntry5 = movementEntries[4] ?? string.Empty,
                                MovExit5 = movementExits[4] ?? string.Empty,
                                EfectiveHours = SharedUtils.TimeSpanToHourFormat(taskEfectiveHours),
                                ExtraInfo = taskName
                            });

                            // The employee summary is added only if this exceeds zero minutes.
                            totalEfectiveHours = totalEfectiveHours.Add(taskEfectiveHours);
                        }
                    }
                    else if (pLogic.Parameters.ParametersDto.AllDaysInReports)
                    {
                        // One blank row per day with no work-code movements, showing "00:00".
                        // These rows are added even for employees who end up with no summary
                        // entry.
                        report.Rows.Add(new EmployeeTaskManagementReportRowsViewModel
                        {
                            IdEmployee = idEmployee,
                            Date = dayCounter,
                            WeekDayName = Utils.GetWeekDayName(dayCounter),
                            MovEntry1 = string.Empty,
                            MovExit1 = string.Empty,
                            MovEntry2 = string.Empty,
                            MovExit2 = string.Empty,
                            MovEntry3 = string.Empty,
                            MovExit3 = string.Empty,
                            MovEntry4 = string.Empty,
                            MovExit4 = string.Empty,
                            MovEntry5 = string.Empty,
                            MovExit5 = string.Empty,
                            EfectiveHours = "00:00",
                            ExtraInfo = string.Empty
                        });
                    }

                    // Advancing by whole days from midnight keeps every window aligned to calendar
                    // days.
                    dayCounter = dayCounter.AddDays(1);
                }

                // Employees whose rows all round to zero are left out of TaskManagement, though
                // their rows remain in Rows.
                if (totalEfectiveHours.TotalMinutes > 0)
                {
                    report.TaskManagement.Add(new EmployeeTaskManagementReportTaskViewModel
                    {
                        IdEmployee = idEmployee,
                        Number = employee.Number,
                        Name = employee.Name,
                        DepName = employee.DepartmentName,
                        RhEmployeeNumber = employee.RhEmployeeNumber,
                        TotalEfectiveHours = totalEfectiveHours
                    });
                }
            }

            return report;
        }


        #endregion

    }
}
