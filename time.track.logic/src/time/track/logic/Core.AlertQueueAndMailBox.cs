/*
 * Turns workflow events into stored records. It creates replacement schedule movements when an
 * out-of-schedule movement is rejected, checks whether a day is locked, queues SMS and email
 * alerts while suppressing duplicates, and writes mailbox messages for an employee or their
 * superiors. Everything is read and written through `_logic.Database`, and employees are looked up
 * in the cached `_logic.AuxiliarTables`. The two alert-adding methods call their matching
 * duplicate check first and return true without inserting when a match is found. The rejection
 * handler and `MailBox` catch every exception and log it, prefixed with the client id in cloud
 * mode, instead of passing it to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using track.domain;
using track.infrastructure.logging;
using track.resources;
using track.domain.Entities;
using track.domain.Enums;
using DataLayer;
using System.Net.Http;
using System.Data;
using track.application;
using Newtonsoft.Json;
using System.ComponentModel.Design;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Acts only when the employee's parameters enable this feature. If the rejected movement
        /// falls before an entry window or after an exit window of the schedule, it adds a manual
        /// movement at the scheduled hour for that window. The movement is added only when the
        /// window holds no movement matching the Confirmed situation filter.
        /// </summary>
        public void CheckRejectedMovementsOutsideScheduleCreateMovementOnSchedule(Guid idEmployees, Guid idMoviments, List<MovementDto> movements)
        {
            try
            {
                // An id missing from the cached employee table ends the method without doing
                // anything.
                var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployees);
                if (employee != null && GetEmployeeParametersDto(employee).RejectedMovementsOutsideScheduleCreateMovementOnSchedule)
                {
                    // The movement is looked up in the caller's list, not the database, so the
                    // list must still contain the rejected movement.
                    var movement = movements.FirstOrDefault(x => x.IdMoviments == idMoviments);
                    if (movement != null)
                    {
                        // A null schedule or `EmployeeHasSchedule` false means there is no working
                        // schedule for that date, so nothing is created.
                        ScheduleDto scheduleDto = _logic.Core.GetScheduleFromDate(idEmployees, movement.Date);
                        if (scheduleDto != null && scheduleDto.EmployeeHasSchedule == true)
                        {
                            List<MovementDto> movementsList = new List<MovementDto>();
                            // Example: the entry window opens at 08:30 and the movement is at
                            // 07:10, so the entry is the missing movement and is recreated at
                            // `EntryHourDate`.
                            if (movement.Date < scheduleDto.StartEntryHourDate) 
                            {
                                // The same window is queried first so that repeated rejections for
                                // one day do not add a second entry once one exists.
                                movementsList = _logic.Database.GetMovementListDto(new List<Guid> { idEmployees }, scheduleDto.StartEntryHourDate, scheduleDto.StopEntryHourDate, true, false, (int)SituationMovements.Confirmed, false);
                                if(movementsList!=null && movementsList.Count == 0)
                                {
                                    // Created as `MovementSource.Manual`, with the current user's
                                    // id and a Portuguese note saying it came from rejecting an
                                    // out-of-schedule movement.
                                    _logic.Core.AddMovementDto(scheduleDto.EntryHourDate, idEmployees, MovementSource.Manual, AppIdentifiers.idMovimentsTypeEntryWork, null, "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0, 0, 0, true);
                                }
                            }
                            else if (movement.Date > scheduleDto.StopExitHourDate)
                            {
                                // Example: the exit window closes at 18:30 and the movement is at
                                // 20:05, so the exit is recreated at `ExitHourDate` if the exit
                                // window is empty. A movement that is both early and late cannot
                                // happen; the entry branch is tested first.
                                movementsList = _logic.Database.GetMovementListDto(new List<Guid> { idEmployees }, scheduleDto.StartExitHourDate, scheduleDto.StopExitHourDate, true, false, (int)SituationMovements.Confirmed, false);
                                if (movementsList != null && movementsList.Count == 0)
                                {
                                    _logic.Core.AddMovementDto(scheduleDto.ExitHourDate, idEmployees, MovementSource.Manual, AppIdentifiers.idMovimentsTypeExitWork, null, "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0, 0, 0, true);
                                }
                            }
                            else if (movement.MovimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak || movement.MovimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                // Only break movement types reach this loop, and only when the
                                // movement lies inside the day's entry-to-exit span. Every break
                                // is tested on its own, so a movement earlier than several breaks
                                // can add a movement for each of them.
                                foreach (var scheduleBreak in scheduleDto.BreaksList)
                                {
                                    if (movement.Date < scheduleBreak.StartEntryHourDate)
                                    {
                                        // This uses the break's own entry window rather than the
                                        // day's, with the same empty-window guard as the day-level
                                        // branches.
                                        movementsList = _logic.Database.GetMovementListDto(new List<Guid> { idEmployees }, scheduleBreak.StartEntryHourDate, scheduleBreak.StopEntryHourDate, true, false, (int)SituationMovements.Confirmed, false);
                                        if (movementsList != null && movementsList.Count == 0)
                                        {
                                            _logic.Core.AddMovementDto(scheduleBreak.EntryHourDate, idEmployees, MovementSource.Manual, AppIdentifiers.idMovimentsTypeExitForBreak, null, "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0, 0, 0, true);
                                        }
                                    }
                                    else if (movement.Date > scheduleBreak.StopExitHourDate)
                                    {
                                        // This is the mirror case for a movement after the break's
                                        // exit window; it checks the break's exit window and fills
                                        // it at the break's `ExitHourDate`.
                                        movementsList = _logic.Database.GetMovementListDto(new List<Guid> { idEmployees }, scheduleBreak.StartExitHourDate, scheduleBreak.StopExitHourDate, true, false, (int)SituationMovements.Confirmed, false);
                                        if (movementsList != null && movementsList.Count == 0)
                                        {
                                            _logic.Core.AddMovementDto(scheduleBreak.ExitHourDate, idEmployees, MovementSource.Manual, AppIdentifiers.idMovimentsTypeEntryAfterBreak, null, "", false, false, "Movimento criado com a rejeição de um movimento fora do horário", _logic.EmployeeDetails.User.IdUsers, "0", 1, null, "", 0, 0, 0, 0, true);
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed, so any movement already added before a failure stays
                // in place and the caller is not told.
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : "") ?? "", ex);
            }
        }


        /// <summary>
        /// Returns true when the day's work resume is closed for everyone. It also returns true
        /// when the resume is closed only to employees and the employee being checked is the one
        /// signed in, so a user acting on someone else is blocked only by a full close. The caller
        /// may pass null to have the resume loaded.
        /// </summary>
        public bool CheckIfDayIsLocked(WorkResumeDto workResumeDto, Guid idEmployee, DateTime date)
        {
            if (workResumeDto == null)
            {
                // Loads the resume for one employee from midnight of the date to its end of day
                // and takes the first entry; with no entry the day counts as unlocked.
                workResumeDto = _logic.Database.GetWorkResumeListDto(new List<Guid>() { idEmployee }, date.Date, SharedUtils.GetEndDay(date)).FirstOrDefault();
            }            
            // The null-conditional access means that with no signed-in employee the comparison is
            // false, so only `Closed` can lock the day.
            if (workResumeDto != null && (workResumeDto.Closed || (workResumeDto.ClosedToEmployees && idEmployee == _logic.EmployeeDetails?.Employee?.IdEmployees)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true both when the SMS is queued and when it is skipped as a duplicate; false
        /// can come only from the database insert.
        /// </summary>
        public bool AddAlertsSMSToEmployee(Guid idEmployeesAlerts, string numberToSend, string messageToSend, bool checkSMSSendOnDate)
        {
            var alertsSMSDtoList = CheckDuplicateSMS(numberToSend, messageToSend, checkSMSSendOnDate);

            if (alertsSMSDtoList != null && alertsSMSDtoList.Count > 0) //Não envia o mesmo sms duas vezes num curto espaço de tempo, pra não estar constantemente a reenviar os mesmos sms se apenas um falhou
            {
                return true;
            }

            // `DateSend` is not set here, so the new row counts as unsent to the 30-minute check
            // in `CheckDuplicateSMS` and blocks identical messages until it is sent.
            return _logic.Database.AddAlertsSMSDto(new AlertsSMSDto()
            {
                IdEmployeesAlerts = idEmployeesAlerts,
                NumberToSend = numberToSend,
                MessageToSend = messageToSend
            });
        }

        /// <summary>
        /// Returns every queued SMS with the same number and text that falls inside the chosen
        /// duplicate window; a non-empty result means "do not queue again".
        /// </summary>
        public List<AlertsSMSDto> CheckDuplicateSMS(string numberToSend, string messageToSend, bool checkSMSSendOnDate)
        {
            int toleranceToSendSMS = -30; //Tolerância para esperar antes de re-enviar um SMS
            if (checkSMSSendOnDate) {
                // Per-day mode matches any row created today, sent or not. Example: a message
                // first queued at 09:00 blocks the same text to that number until midnight.
                return _logic.Database.GetAllAlertsSMSDto().Where(x => x.NumberToSend == numberToSend && x.MessageToSend == messageToSend && x.CreatedAt.Value.Date == DateTime.Now.Date).ToList();

            } else
            {
                // Default mode matches rows still unsent, or rows sent less than 30 minutes ago.
                // Example: sent at 10:00 and checked at 10:20, the cutoff is 09:50, so it is a
                // duplicate; checked at 10:40, the cutoff is 10:10, so it is queued again. The
                // whole SMS table is fetched and filtered in memory.
                return _logic.Database.GetAllAlertsSMSDto().Where(x => x.NumberToSend == numberToSend && x.MessageToSend == messageToSend && (x.DateSend == null || x.DateSend > DateTime.Now.AddMinutes(toleranceToSendSMS))).ToList();
            }
        }

        /// <summary>
        /// Three outcomes are possible: the body is merged into an existing alert, the email is
        /// skipped as a duplicate (returns true), or a new row is inserted.
        /// </summary>
        public bool AddAlertEmailToEmployee(Guid idEmployeesAlerts, string emailsToSend, string subjecToSend, string bodyToSend, string attachPath, bool checkOnlyEmail, bool checkEmailSendOnDate, bool mergeEmailsIntoOne)
        {
            // Merging takes precedence over the duplicate checks. When an email already exists for
            // the same employee alert, only the new body is appended after a space; the new
            // recipients, subject and attachment are discarded.
            if (mergeEmailsIntoOne)
            {
                var alertsEmailDto = _logic.Database.GetAlertsEmailListDtoByEmployeesAlerts(idEmployeesAlerts).FirstOrDefault(); // Assumes you want to merge with the first email in the list
                if (alertsEmailDto != null)
                {
                    alertsEmailDto.BodyToSend = alertsEmailDto.BodyToSend + " " + bodyToSend;
                    return _logic.Database.UpdateAlertsEmailDto(alertsEmailDto);
                }
            }

            // This is reached when merging is off, or when there was nothing to merge into.
            var alertsEmailDtoList = CheckDuplicateEmails(emailsToSend, subjecToSend, bodyToSend, checkOnlyEmail, checkEmailSendOnDate);
            if (alertsEmailDtoList != null && alertsEmailDtoList.Count > 0)
            {
                return true;
            }

            // The attachment path is stored as given; nothing here checks that the file exists.
            return _logic.Database.AddAlertsEmailDto(new AlertsEmailDto()
            {
                IdEmployeesAlerts = idEmployeesAlerts,
                EmailsToSend = emailsToSend,
                SubjecToSend = subjecToSend,
                BodyToSend = bodyToSend,
                AttachPath = attachPath
            });
        }

        /// <summary>
        /// The flags are checked in order: `checkOnlyEmail` wins and matches on recipients alone,
        /// ignoring subject and body, so any earlier email to those addresses blocks a new one.
        /// </summary>
        public List<AlertsEmailDto> CheckDuplicateEmails(string emailsToSend, string subjecToSend, string bodyToSend, bool checkOnlyEmail, bool checkEmailSendOnDate)
        {
            if(checkOnlyEmail)
            {
                return _logic.Database.GetAlertsEmailListDtoByEmail(emailsToSend);
            }
            if (checkEmailSendOnDate)  //Envia apenas 1 email do mesmo assunto por dia
            {
                // Matching by recipients, subject and body is delegated to the database layer
                // together with the per-day restriction.
                return _logic.Database.GetAlertsEmailListDtoBySendOnDate(emailsToSend, subjecToSend, bodyToSend);
                
            } else
            {
                // Otherwise it matches on the same three details without the per-day restriction.
                return _logic.Database.GetAlertsEmailListDtoByDetails(emailsToSend, subjecToSend, bodyToSend);
            }
        }

        /// <summary>
        /// Sends a mailbox with a message to other
        /// </summary>
        /// <param name="idAlertsType"> AppIdentifiers.idAlertsTypeApproveAbences, AppIdentifiers.idAlertsTypeMarkAbsences, AppIdentifiers.idAlertsTypeUnmarkVacations</param>
        /// <param name="strApprovedDeleted"> either "aprovado", "rejeitado", "desmarcado"</param> 
        public void MailBox(Guid idEmployee, Guid idAlertsType, DateTime occurrenceDate, string strApprovedDeleted)
        {
            // Alert types that match none of the branches below write nothing.
            try
            {
                // For approval types, a single message goes back to the requesting employee, who
                // is also stored as `IdEmployeesSuperior`. Example: approve vacations with
                // "aprovado" produces "O seu pedido de férias foi aprovado no dia " followed by
                // the date.
                if (idAlertsType == AppIdentifiers.idAlertsTypeApproveAbences || idAlertsType == AppIdentifiers.idAlertsTypeApproveMoviments || idAlertsType == AppIdentifiers.idAlertsTypeApproveVacations)
                {
                    string str = "ausência/movimento/férias";
                    if (idAlertsType == AppIdentifiers.idAlertsTypeApproveAbences)
                    {
                        str = "ausência";
                    }
                    else if (idAlertsType == AppIdentifiers.idAlertsTypeApproveMoviments)
                    {
                        str = "movimento";
                    }
                    else if (idAlertsType == AppIdentifiers.idAlertsTypeApproveVacations)
                    {
                        str = "férias";
                    }

                    // `TypeMailBox` stores the alert type's Guid as text so readers can tell the
                    // message kinds apart.
                    _logic.Database.AddMailBoxDto(new MailBoxDto()
                    {
                        IdEmployees = idEmployee,
                        OccurrenceDate = occurrenceDate,
                        TypeMailBox = idAlertsType.ToString(),
                        Message = "O seu pedido de " + str + " foi " + strApprovedDeleted + " no dia " + SharedUtils.DateTimeToStringOnlyDate(occurrenceDate),
                        IdEmployeesSuperior = idEmployee
                    });
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeMarkAbsences || idAlertsType == AppIdentifiers.idAlertsTypeMarkMoviments || idAlertsType == AppIdentifiers.idAlertsTypeMarkVacations)
                {
                    // For request types, a missing employee means no message, because the text
                    // needs the name and number.
                    EmployeeDto employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                    if (employee != null)
                    {

                        string str = "ausência/movimento/férias";
                        if (idAlertsType == AppIdentifiers.idAlertsTypeMarkAbsences)
                        {
                            str = "ausência";
                        }
                        else if (idAlertsType == AppIdentifiers.idAlertsTypeMarkMoviments)
                        {
                            str = "movimento";
                        }
                        else if (idAlertsType == AppIdentifiers.idAlertsTypeMarkVacations)
                        {
                            str = "férias";
                        }

                        // One message is written per superior; an employee with no superiors
                        // produces no message at all.
                        var listEmployeeSuperior = _logic.Database.GetEmployeeSuperiorListDtoByEmployee(idEmployee);
                        foreach (var employeeSuperior in listEmployeeSuperior) // Colaborador pode ser supervisionado por multiplos supervisores
                        {
                            _logic.Database.AddMailBoxDto(new MailBoxDto()
                            {
                                IdEmployees = idEmployee,
                                OccurrenceDate = occurrenceDate,
                                TypeMailBox = idAlertsType.ToString(),
                                Message = $"O funcionário {employee.Name}, com o número {employee.Number} submeteu um pedido de {str} na data {SharedUtils.DateTimeToStringOnlyDate(occurrenceDate)}",
                                IdEmployeesSuperior = employeeSuperior.IdEmployeesSuperior
                            });
                        }
                    }
                }
                else if (idAlertsType == AppIdentifiers.idAlertsTypeUnmarkVacations)
                {
                    // Unmarking vacations follows the same per-superior fan-out, but the text says
                    // a vacation day was unmarked rather than requested.
                    EmployeeDto employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                    if (employee != null)
                    {

                        string str = "férias";

                        var listEmployeeSuperior = _logic.Database.GetEmployeeSuperiorListDtoByEmployee(idEmployee);
                        foreach (var employeeSuperior in listEmployeeSuperior) // Colaborador pode ser supervisionado por multiplos supervisores
                        {
                            _logic.Database.AddMailBoxDto(new MailBoxDto()
                            {
                                IdEmployees = idEmployee,
                                OccurrenceDate = occurrenceDate,
                                TypeMailBox = idAlertsType.ToString(),
                                Message = $"O funcionário {employee.Name}, com o número {employee.Number} desmarcou um dia de {str} na data {SharedUtils.DateTimeToStringOnlyDate(occurrenceDate)}",
                                IdEmployeesSuperior = employeeSuperior.IdEmployeesSuperior
                            });
                        }
                    }
                }
                else if (idAlertsType == Guid.Empty)//Quando é para enviar mensagem caixa sobre alterações de dados
                {
                    // This is the data-change request case; here `strApprovedDeleted` carries a
                    // description of the change, shown in parentheses in the message, not an
                    // approval verb.
                    EmployeeDto employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                    if (employee != null)
                    {
                        var listEmployeeSuperior = _logic.Database.GetEmployeeSuperiorListDtoByEmployee(idEmployee);
                        foreach (var employeeSuperior in listEmployeeSuperior) // Colaborador pode ser supervisionado por multiplos supervisores
                        {
                            _logic.Database.AddMailBoxDto(new MailBoxDto()
                            {
                                IdEmployees = idEmployee,
                                OccurrenceDate = occurrenceDate,
                                TypeMailBox = idAlertsType.ToString(),
                                Message = $"O funcionário {employee.Name}, com o número {employee.Number} submeteu um pedido de alteração de dados ({strApprovedDeleted}) na data {SharedUtils.DateTimeToStringOnlyDate(occurrenceDate)}",
                                IdEmployeesSuperior = employeeSuperior.IdEmployeesSuperior
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so messages already written for earlier
                // superiors remain.
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : "") ?? "", ex);
            }
        }
    }
}
