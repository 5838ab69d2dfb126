using System;
using System.Collections.Generic;
using System.Linq;


using track.application.Dtos.Helpers;

using track.domain;
using track.domain.Entities;
using track.domain.Enums;

using track.infrastructure.logging;

using track.resources.Resources.Localization;

namespace time.track.logic
{
    public partial class Core
    {
        #region AddMovements

        /// <summary>
        /// Validates and inserts a movement into the database.
        /// </summary>
        /// <param name="idEmployees">The ID of the employee.</param>
        /// <param name="movementSource">The source of the movement.</param>
        /// <param name="date">The date of the movement.</param>
        /// <param name="movimentType">The type of the movement.</param>
        /// <param name="device">The device associated with the movement.</param>
        /// <param name="photo">The photo of the movement.</param>
        /// <param name="ignored">Indicates if the movement is ignored.</param>
        /// <param name="manuallyClassified">Indicates if the movement is manually classified.</param>
        /// <param name="justification">The justification for the movement.</param>
        /// <param name="idUser">The ID of the user.</param>
        /// <param name="workCode">The work code associated with the movement.</param>
        /// <param name="aprovmentLevel">The approval level for the movement.</param>
        /// <param name="idUserJust">The ID of the user who justified the movement.</param>
        /// <param name="justificationObs">Additional observations for the justification.</param>
        /// <param name="insertType">The type of insertion.</param>
        /// <param name="latitude">The latitude coordinate of the movement location.</param>
        /// <param name="longitude">The longitude coordinate of the movement location.</param>
        /// <param name="automaticInOut">Indicates if the movement is automatic in or out.</param>
        /// <param name="approved">Indicates if the movement is approved.</param>
        /// <param name="infoString">Additional information string.</param>
        /// <param name="idDoor">The ID of the door.</param>
        /// <param name="idMovimentsDirection">The direction of the movement.</param>
        /// <param name="doorID">The ID of the door.</param>
        /// <param name="isTimeMoviment">Indicates if the movement is a time movement.</param>
        /// <param name="isAccessMoviment">Indicates if the movement is an access movement.</param>
        /// <param name="approvedBySuperior">Indicates if the movement is approved by a superior.</param>
        /// <param name="eventType">The type of event.</param>
        /// <param name="descriptionA">Description A.</param>
        /// <param name="descriptionB">Description B.</param>
        /// <param name="descriptionC">Description C.</param>
        /// <param name="descriptionD">Description D.</param>
        /// <param name="descriptionE">Description E.</param>
        /// <param name="ignoreToBreakTime">Indicates if the movement should ignore break time.</param>
        /// <param name="streetName">The name of the street where the movement occurred.</param>
        /// <param name="sentToEticadata">Indicates if the movement was sent to Etica data.</param>
        /// <param name="idZones">The ID of the zones associated with the movement.</param>
        /// <param name="driveMovement">Indicates if the movement is a drive movement.</param>
        /// <param name="exported">Indicates if the movement has been exported.</param>
        /// <param name="idTaskManagement">The ID of the task management.</param>
        /// <param name="idEmployeeWhoMadeRequest">The ID of the employee who made the request.</param>
        /// <param name="automaticApproval">Indicates if the movement is automatically approved.</param>
        /// <param name="overrideApproved">Indicates if the approval should be overridden.</param>
        /// <param name="portalUrl">The URL of the portal.</param>
        /// <param name="isTelework">Indicates if the movement is a telework movement.</param>
        /// <returns>A result object containing the movement details and success status.</returns>
        public ResultDto<MovementDto> CheckMovementToAdd(Guid idEmployees, MovementSource movementSource, DateTime? date = null, Guid? movimentType = null, Guid? device = null, string photo = "", bool ignored = false, bool manuallyClassified = false, string justification = "", Guid? idUser = null, string workCode = "0", int aprovmentLevel = 1, Guid? idUserJust = null, string justificationObs = "", int insertType = 0, double latitude = 0, double longitude = 0, int automaticInOut = 0, bool approved = true, string infoString = "", Guid? idDoor = null, Guid? idMovimentsDirection = null, int doorID = -1, bool isTimeMoviment = true, bool isAccessMoviment = false, bool approvedBySuperior = true, int eventType = -1, string descriptionA = "", string descriptionB = "", string descriptionC = "", string descriptionD = "", string descriptionE = "", bool ignoreToBreakTime = false, string streetName = "", bool sentToEticadata = false, Guid? idZones = null, bool driveMovement = false, bool exported = false, Guid? idTaskManagement = null, Guid? idEmployeeWhoMadeRequest = null, bool automaticApproval = false, bool overrideApproved = false, string portalUrl = "", bool isTelework = false)
        {
            // Check if the employee exists
            var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployees);
            if (employee == null)
            {
                return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.EmployeeNotFound, ErrorMessage = Resx.EmployeeNotFound };
            }

            // With no caller, the user falls back to the logged-in user, then to the application's
            // default user. This way idUser.Value below is always set.
            if (!idUser.HasValue)
            {
                idUser = _logic.EmployeeDetails?.User?.IdUsers ?? global::track.domain.AppIdentifiers.idUsers;
            }

            if (!idEmployeeWhoMadeRequest.HasValue)
            {
                // With no logged-in employee context, the requesting employee and auto-approval
                // flag come from the user record. A missing user stops the insert.
                if (_logic.EmployeeDetails == null || _logic.EmployeeDetails.Employee == null)
                {
                    var userDto = _logic.Database.GetUserDto(idUser.Value);

                    if (userDto != null)
                    {
                        idEmployeeWhoMadeRequest = userDto.IdEmployees;
                        automaticApproval = userDto.AutomaticApproval;
                    }
                    else
                    {
                        return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.UserNotFound, ErrorMessage = Resx.UserNotFound };
                    }
                }
                else
                {
                    idEmployeeWhoMadeRequest = _logic.EmployeeDetails?.Employee?.IdEmployees;

                    automaticApproval = _logic.EmployeeDetails.User.AutomaticApproval;
                }
            }

            // With no explicit date, the clock is taken as UTC and converted to the system time
            // zone named in the parameters. All lock, validity and grace checks below use this
            // value.
            DateTime dateMovement = date ?? TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, _logic.Parameters.ParametersDto.GmtTime);

            // An empty justification is replaced with a label for the source. Any source not
            // listed here is labelled as mobile.
            if (string.IsNullOrEmpty(justification))
            {
                switch (movementSource)
                {
                    case MovementSource.Device:
                        justification = Resx.Device;
                        break;

                    case MovementSource.Portal:
                        justification = "Portal";
                        break;

                    case MovementSource.PortalRequest:
                        justification = "Portal " + Resx.Request;
                        break;

                    case MovementSource.Automatic:
                        justification = Resx.AutomaticInsAndOuts;
                        break;

                    case MovementSource.AutomaticCheckOut:
                        justification = Resx.CheckOutAutomatically;
                        break;

                    default:
                        justification = Resx.Mobile;
                        break;
                }
            }

            // A locked day blocks any new movement, whatever its source.
            if (CheckIfDayIsLocked(null, idEmployees, dateMovement))
            {
                return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.TransactionStatusError, ErrorMessage = Resx.ValidatedDayItIsNotPossibleToMakeChanges ?? "" };
            }

            // An inactive employee is rejected only when the parameter enables this check.
            if (_logic.Parameters.ParametersDto.ValidateEmployeeEnable && !employee.Enable)
            {
                return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.EmployeeWithInexistantUserNameOrWrongPassword, ErrorMessage = Resx.TheEmployeeIsInactive };
            }

            // The identity document date must not be earlier than the movement time. Equal times
            // pass.
            if (_logic.Parameters.ParametersDto.ValidateEmployeeIdentityTicketDate && employee.IdentityTicketDateDecrypt < dateMovement)
            {
                return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.ExpiredPassword, ErrorMessage = Resx.YourCitizenshipCardHasExpired };
            }

            if (_logic.Parameters.ParametersDto.ValidateEmployeeAptitudeExams)
            {
                var lstAptitudeExamEmployeeDto = _logic.Database.GetAptitudeExamEmployeeListDto(new List<Guid> { idEmployees });
                var aptitudeExamIsValid = false;

                // An empty or null exam list leaves aptitudeExamIsValid false, so the movement is
                // rejected.
                if (lstAptitudeExamEmployeeDto != null && lstAptitudeExamEmployeeDto.Count > 0)
                {
                    foreach (var aptitudeExamEmployeeDto in lstAptitudeExamEmployeeDto)
                    {
                        // Both bounds are strict. A movement exactly at ExameDate or
                        // ExpirationDate does not count as covered by that exam.
                        if (aptitudeExamEmployeeDto.ExameDate < dateMovement && dateMovement < aptitudeExamEmployeeDto.ExpirationDate)
                        {
                            aptitudeExamIsValid = true;
                            break;
                        }
                    }
                }

                if (!aptitudeExamIsValid)
                {
                    return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.InvalidAptitudeExam, ErrorMessage = Resx.YouDoNotHaveAValidFitnessRecord };
                }
            }

            // A1 must be present and not earlier than the movement time. A missing A1 date fails
            // the check the same way an expired one does.
            if (_logic.Parameters.ParametersDto.ValidateEmployeeA1 && (!employee.A1.HasValue || (employee.A1.HasValue && employee.A1.Value < dateMovement)))
            {
                return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.InvalidA1ExpirationDate, ErrorMessage = Resx.TheExpirationDateForFieldA1IsInvalid };
            }

            ScheduleDto scheduleDto = null;

            var minutesMovement = _logic.Parameters.ParametersDto.TimeBetweenMovs;
            // The grace window is symmetric around the movement time. With TimeBetweenMovs = 2 and
            // a movement at 08:00, any stored movement between 07:58 and 08:02 rejects this one.
            var dateMovementStart = dateMovement.AddMinutes(-minutesMovement);
            var dateMovementEnd = dateMovement.AddMinutes(minutesMovement);

            // Any movement returned in the window counts, regardless of type or source.
            var lstMovementDto = _logic.Database.GetMovementListDto(new List<Guid> { idEmployees }, dateMovementStart, dateMovementEnd, true);

            if (lstMovementDto != null && lstMovementDto.Count > 0)
            {
                AppLog.Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + $"already exists movements on parameter timebetweenmovs ");

                return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.RestrictedApplicability, ErrorMessage = Resx.AlreadyHaveAMovementWithinTheGracePeriod };
            }

            // Automatic movements skip type defaulting, task resolution, approval, permission,
            // zone, schedule, offline and time-zone handling entirely.
            if (movementSource != MovementSource.Automatic)
            {
                if (!movimentType.HasValue)
                {
                    movimentType = global::track.domain.AppIdentifiers.idMovimentsTypeEntryWork;
                }

                // A work-code movement is forced to task start or task stop according to whether
                // the given type is an entry. This has to happen before the task lookup so the
                // stored type matches the task.
                if (SharedUtils.IsWorkCodeMovement(workCode))
                {
                    if (SharedUtils.IsEntryMovement(movimentType.Value))
                    {
                        movimentType = global::track.domain.AppIdentifiers.idMovimentsTypeTaskStart;
                    }
                    else
                    {
                        movimentType = global::track.domain.AppIdentifiers.idMovimentsTypeTaskStop;
                    }

                    // A caller-supplied idTaskManagement skips the lookup by code, so an unknown
                    // code still passes in that case.
                    if (!idTaskManagement.HasValue)
                    {
                        var taskManagementDto = _logic.Database.GetTaskManagementDtoByCode(workCode);

                        if (taskManagementDto == null)
                        {
                            AppLog.Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + $"Task not found, workcode: {workCode}");

                            return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.MovementMustNotBeIgnored, ErrorMessage = Resx.TaskNotFound };
                        }

                        idTaskManagement = taskManagementDto.IdTaskManagement;
                    }
                }
                else
                {
                    // Without a work code, task types are mapped back to plain entry or exit. This
                    // means a task type is never stored without a task.
                    if (movimentType == global::track.domain.AppIdentifiers.idMovimentsTypeTaskStart)
                    {
                        movimentType = global::track.domain.AppIdentifiers.idMovimentsTypeEntryWork;
                    }
                    else if (movimentType == global::track.domain.AppIdentifiers.idMovimentsTypeTaskStop)
                    {
                        movimentType = global::track.domain.AppIdentifiers.idMovimentsTypeExitWork;
                    }
                }

                // For manual sources, approval is decided by the approval rules unless
                // overrideApproved is set. In that case the caller's value is kept.
                if (!overrideApproved && SharedUtils.IsManualMovement(movementSource))
                {
                    approved = CheckApprovedOrNot("moviments", Guid.Empty, idEmployeeWhoMadeRequest.Value, idEmployees, automaticApproval);
                }

                // This rule runs after the manual-approval step, so it can force approval to false
                // even when that step approved the movement.
                if (_logic.Parameters.ParametersDto.NeedMobileTaskManagementMovementsApproval && SharedUtils.IsMobileMovement(movementSource) && SharedUtils.IsWorkCodeMovement(workCode))
                {
                    approved = false;
                }

                // With no parameter settings for the employee, the portal, mobile, zone, schedule,
                // offline and time-zone steps are all skipped.
                var employeeParametersSettings = GetEmployeeParametersDto(employee);

                if (employeeParametersSettings != null)
                {
                    if (!employeeParametersSettings.AllowPortalMovement && movementSource == MovementSource.Portal)
                    {
                        return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.UserAddUnauthorized, ErrorMessage = Resx.NotAllowPortalMovement };
                    }

                    if (!employeeParametersSettings.AllowMobileMovement && SharedUtils.IsMobileMovement(movementSource))
                    {
                        return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.UserGetUnauthorized, ErrorMessage = Resx.NotAllowMobileMovement };
                    }

                    // The employee is passed only when zone membership is required. Otherwise the
                    // zone is looked up from the coordinates alone, just to tag the movement.
                    var zoneResult = GetZoneDtoByCoordinates(
                        employeeParametersSettings.NeedToBeInZoneForMovimentsBeAccepted ? employee : null,
                        latitude.ToString().Replace(",", "."), longitude.ToString().Replace(",", "."));
                    // A zone found by coordinates overrides any idZones passed by the caller.
                    if (zoneResult.Success && zoneResult.Data != null)
                    {
                        idZones = zoneResult.Data.IdZones;
                    }

                    // A RestrictedAccess error from the zone lookup is reported as not permitted
                    // here at this time. Any other failure is logged and reported as being outside
                    // a required zone.
                    if (employeeParametersSettings.NeedToBeInZoneForMovimentsBeAccepted && !idZones.HasValue)
                    {
                        if (zoneResult.ErrorType == ErrorType.RestrictedAccess)
                        {
                            return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.RestrictedAccess, ErrorMessage = Resx.ItIsNotPermittedToMoveInThisAreaAtThisTime };
                        }
                        else
                        {
                            AppLog.Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + $"Error getting zone: {zoneResult.ErrorMessage}");

                            return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.MovementToSave, ErrorMessage = Resx.NeedToBeInZoneForMovimentsBeAccepted };
                        }
                    }

                    // With a required zone and a task code, the resolved task must be linked to
                    // the matched zone. An empty link list rejects the movement.
                    if (employeeParametersSettings.NeedToBeInZoneForMovimentsBeAccepted && SharedUtils.IsWorkCodeMovement(workCode) && idZones.HasValue)
                    {
                        var zoneAllowed = false;

                        var lstZoneTaskManagement = _logic.Database.GetZoneTaskManagementListDtoByZone(idZones.Value);
                        foreach (var item in lstZoneTaskManagement)
                        {
                            if (item.IdTaskManagement == idTaskManagement)
                            {
                                zoneAllowed = true;
                                break;
                            }
                        }

                        if (!zoneAllowed)
                        {
                            return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.MovementNotUpdated, ErrorMessage = Resx.TaskNotInZone };
                        }
                    }

                    // The schedule check runs only while the movement is still approved. It can
                    // only turn approval off, never grant it.
                    if (employeeParametersSettings.RequiredApprovalMovementsOutsideSchedule && approved)
                    {
                        // The schedule loaded here is reused after the insert, which avoids a
                        // second lookup.
                        scheduleDto = GetScheduleFromMovementDate(idEmployees, dateMovement);

                        if (scheduleDto != null && scheduleDto.EmployeeHasSchedule)
                        {
                            if (dateMovement < scheduleDto.StartEntryHourDate || dateMovement > scheduleDto.StopExitHourDate)
                            {
                                approved = false;
                            }
                            else if (movimentType == global::track.domain.AppIdentifiers.idMovimentsTypeEntryAfterBreak || movimentType == global::track.domain.AppIdentifiers.idMovimentsTypeExitForBreak)
                            {
                                bool inBreak = false;
                                foreach (var breakDto in scheduleDto.BreaksList)
                                {
                                    if (dateMovement < breakDto.StartEntryHourDate || dateMovement > breakDto.StopExitHourDate)
                                    {
                                        approved = false;

                                    }
                                    else
                                    {
                                        inBreak = true;
                                    }
                                }

                                if (inBreak && !approved)
                                {
                                    approved = true;
                                }
                            }
                        }
                    }

                    // The offline check comes after the zone and schedule steps. Its rejection
                    // still happens before anything is stored.
                    if (SharedUtils.IsOfflineMovement(movementSource) && !employeeParametersSettings.AllowOfflineMovements)
                    {
                        return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.MovementCanNotBeDeleted, ErrorMessage = Resx.CanNotMakeOfflineMarking };
                    }

                    // Check GMT
                    if (!_logic.Parameters.ParametersDto.UseLocalTime)
                    {
                        // This restamp runs after every validation. The stored time can therefore
                        // differ from the time the lock, exam, grace and schedule checks were made
                        // against.
                        if (movementSource != MovementSource.Device)
                        {
                            // Only non-device, non-offline, non-manual sources are restamped here.
                            // Offline and manual entries keep their supplied time, because that
                            // time is the event being recorded.
                            if (!SharedUtils.IsOfflineMovement(movementSource) && !SharedUtils.IsManualMovement(movementSource))
                            {
                                if (string.IsNullOrEmpty(employeeParametersSettings.GmtTime))
                                {
                                    // With no employee time zone configured, the server's local
                                    // clock is used.
                                    dateMovement = DateTime.Now;
                                }
                                else
                                {
                                    dateMovement = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, employeeParametersSettings.GmtTime);
                                }
                            }
                        }
                    }
                }
            }

            // Every rejection above returns before this point, so nothing is stored unless all
            // enabled checks pass.
            var result = AddMovementDto(dateMovement, idEmployees, movementSource, movimentType, device, photo, ignored, manuallyClassified, justification, idUser, workCode, aprovmentLevel, idUserJust, justificationObs, insertType, latitude, longitude, automaticInOut, approved, infoString, idDoor, idMovimentsDirection, doorID, isTimeMoviment, isAccessMoviment, approvedBySuperior, eventType, descriptionA, descriptionB, descriptionC, descriptionD, descriptionE, ignoreToBreakTime, streetName, sentToEticadata, idZones, driveMovement, exported, idTaskManagement, isTelework);

            if (result.Success)
            {
                // A schedule is fetched only if the schedule check above did not already load one.
                if (scheduleDto == null)
                {
                    scheduleDto = GetScheduleFromMovementDate(idEmployees, dateMovement);
                }

                // After a successful insert, the whole day's movements are reloaded from the
                // schedule's day bounds. This lets the new movement be checked in context with the
                // others.
                if (scheduleDto != null)
                {
                    CheckMovementsParametersDto(_logic.Database.GetMovementListDto(new List<Guid> { idEmployees }, scheduleDto.StartOfDay, scheduleDto.EndOfDay, true, false, (int)SituationMovements.Confirmed), result.Data, scheduleDto);
                }

                // Approval records, tracking requests and alerts are created only for manual
                // sources.
                if (SharedUtils.IsManualMovement(movementSource))
                {
                    AddOrUpdateApprovals("moviments", result.Data.IdMoviments, _logic.EmployeeDetails?.Employee?.IdEmployees ?? idEmployeeWhoMadeRequest.Value, idEmployees, approved);

                    CheckTrackingRequests(result.Data.IdMoviments, "moviments", idEmployees, approved, false, _logic.EmployeeDetails?.Employee?.IdEmployees ?? idEmployeeWhoMadeRequest.Value);

                    // An unapproved manual movement raises two alerts that link to the approval
                    // page for that employee and day.
                    if (!approved)
                    {
                        NeedToSendAlert(idEmployees, global::track.domain.AppIdentifiers.idAlertsTypeEmployeesVacationsFaults, dateMovement, "", "", "", "", "", result.Data.IdMoviments, "", "Employees/ApproveMoviments.aspx?idEmployee=" + idEmployees + "&date=" + dateMovement.ToString("yyyy-MM-dd"), "", portalUrl, Resx.Movement);

                        NeedToSendAlert(idEmployees, global::track.domain.AppIdentifiers.idAlertsTypeMarkMoviments, dateMovement, "", "", "", "", "", result.Data.IdMoviments, "", "Employees/ApproveMoviments.aspx?idEmployee=" + idEmployees + "&date=" + dateMovement.ToString("yyyy-MM-dd"), "", portalUrl, Resx.Movement);
                    }
                }

                // Only past days are recalculated automatically. A movement dated today is not
                // recalculated here.
                if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
                {
                    // The comparison is against the server's local date, not the movement's time
                    // zone.
                    if (dateMovement < DateTime.Now.Date)
                    {
                        RecalcData(idEmployees, dateMovement);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds a movement DTO to the system.
        /// </summary>
        /// <param name="date">The date of the movement.</param>
        /// <param name="idEmployees">The ID of the employees.</param>
        /// <param name="movementSource">The source of the movement.</param>
        /// <param name="movimentType">The type of the movement (optional).</param>
        /// <param name="device">The device used for the movement (optional).</param>
        /// <param name="photo">The photo of the movement (optional).</param>
        /// <param name="ignored">Indicates whether the movement is ignored (optional).</param>
        /// <param name="manuallyClassified">Indicates whether the movement is manually classified (optional).</param>
        /// <param name="justification">The justification for the movement (optional).</param>
        /// <param name="idUser">The ID of the user (optional).</param>
        /// <param name="workCode">The work code associated with the movement (optional, default is "0").</param>
        /// <param name="aprovmentLevel">The approval level for the movement (optional, default is 1).</param>
        /// <param name="idUserJust">The ID of the user who justified the movement (optional).</param>
        /// <param name="justificationObs">Additional observations for the justification (optional).</param>
        /// <param name="insertType">The type of insertion (optional, default is 0).</param>
        /// <param name="latitude">The latitude of the movement location (optional, default is 0).</param>
        /// <param name="longitude">The longitude of the movement location (optional, default is 0).</param>
        /// <param name="automaticInOut">Indicates whether the movement is automatic in/out (optional, default is 0).</param>
        /// <param name="approved">Indicates whether the movement is approved (optional, default is true).</param>
        /// <param name="infoString">Additional information string for the movement (optional).</param>
        /// <param name="idDoor">The ID of the door used for the movement (optional).</param>
        /// <param name="idMovimentsDirection">The direction of the movement (optional).</param>
        /// <param name="doorID">The ID of the door (optional, default is -1).</param>
        /// <param name="isTimeMoviment">Indicates whether the movement is a time movement (optional, default is true).</param>
        /// <param name="isAccessMoviment">Indicates whether the movement is an access movement (optional, default is false).</param>
        /// <param name="approvedBySuperior">Indicates whether the movement is approved by a superior (optional, default is true).</param>
        /// <param name="eventType">The type of event for the movement (optional, default is -1).</param>
        /// <param name="descriptionA">Description A for the movement (optional).</param>
        /// <param name="descriptionB">Description B for the movement (optional).</param>
        /// <param name="descriptionC">Description C for the movement (optional).</param>
        /// <param name="descriptionD">Description D for the movement (optional).</param>
        /// <param name="descriptionE">Description E for the movement (optional).</param>
        /// <param name="ignoreToBreakTime">Indicates whether to ignore break time for the movement (optional, default is false).</param>
        /// <param name="streetName">The name of the street for the movement location (optional).</param>
        /// <param name="sentToEticadata">Indicates whether the movement is sent to Eticadata (optional, default is false).</param>
        /// <param name="idZones">The ID of the zones associated with the movement (optional).</param>
        /// <param name="driveMovement">Indicates whether the movement is a drive movement (optional, default is false).</param>
        /// <param name="exported">Indicates whether the movement is exported (optional, default is false).</param>
        /// <param name="idTaskManagement">The ID of the task management associated with the movement (optional).</param>
        /// <param name="isTelework">Indicates whether the movement is a telework movement (optional, default is false).</param>
        /// <returns>A ResultDto containing the result of the add movement operation.</returns>
        public ResultDto<MovementDto> AddMovementDto(DateTime date, Guid idEmployees, MovementSource movementSource, Guid? movimentType = null, Guid? device = null, string photo = "", bool ignored = false, bool manuallyClassified = false, string justification = "", Guid? idUser = null, string workCode = "0", int aprovmentLevel = 1, Guid? idUserJust = null, string justificationObs = "", int insertType = 0, double latitude = 0, double longitude = 0, int automaticInOut = 0, bool approved = true, string infoString = "", Guid? idDoor = null, Guid? idMovimentsDirection = null, int doorID = -1, bool isTimeMoviment = true, bool isAccessMoviment = false, bool approvedBySuperior = true, int eventType = -1, string descriptionA = "", string descriptionB = "", string descriptionC = "", string descriptionD = "", string descriptionE = "", bool ignoreToBreakTime = false, string streetName = "", bool sentToEticadata = false, Guid? idZones = null, bool driveMovement = false, bool exported = false, Guid? idTaskManagement = null, bool isTelework = false)
        {
            // Check if the movement already exists
            var dbMovement = _logic.Database.GetMovementDtoByEmployeeAndDate(idEmployees, date);

            // A movement already stored for this employee at this exact date is treated as a
            // duplicate, and nothing is inserted.
            if (dbMovement == null)
            {
                // A blank work code is stored as "0".
                if (string.IsNullOrWhiteSpace(workCode))
                {
                    workCode = "0";
                }

                if (!idTaskManagement.HasValue)
                {
                    // A numeric code of 10 or less does not trigger a task lookup. Non-numeric
                    // codes and numbers above 10 are looked up. For example, "7" is skipped, while
                    // "11" and "A3" are looked up.
                    if (!int.TryParse(workCode, out int code) || code > 10)
                    {
                        var taskManagementDto = _logic.Database.GetTaskManagementDtoByCode(workCode);

                        // An unknown code leaves the task unset, and it is stored as Guid.Empty.
                        // This differs from CheckMovementToAdd, which rejects an unknown task
                        // code.
                        if (taskManagementDto != null)
                        {
                            idTaskManagement = taskManagementDto.IdTaskManagement;
                        }
                    }
                }

                // Create new movement
                var movementDto = new MovementDto
                {
                    IdEmployee = idEmployees,
                    Day = date.Day,
                    Month = date.Month,
                    Year = date.Year,
                    Date = date,
                    MovimentType = movimentType ?? global::track.domain.AppIdentifiers.idMovimentsTypeEntryWork,
                    Device = device ?? global::track.domain.AppIdentifiers.idDevices,
                    Photo = photo,
                    Ignored = ignored,
                    ManualyClassified = manuallyClassified,
                    Justification = justification,
                    IdUser = idUser ?? global::track.domain.AppIdentifiers.idUsers,
                    WorkCode = workCode,
                    AprovmentLevel = aprovmentLevel,
                    IdUserJust = idUserJust,
                    JustificationObs = justificationObs,
                    InsertType = insertType,
                    Latitude = latitude,
                    Longitude = longitude,
                    AutomaticInOut = automaticInOut,
                    Approved = approved,
                    InfoString = infoString,
                    IdDoor = idDoor ?? global::track.domain.AppIdentifiers.idDoors,
                    IdMovimentsDirection = idMovimentsDirection ?? global::track.domain.AppIdentifiers.idMovimentsDirectionEntryExit,
                    DoorID = doorID,
                    IsTimeMoviment = isTimeMoviment,
                    IsAccessMoviment = isAccessMoviment,
                    ApprovedBySuperior = approvedBySuperior,
                    EventType = eventType,
                    DescriptionA = descriptionA,
                    DescriptionB = descriptionB,
                    DescriptionC = descriptionC,
                    DescriptionD = descriptionD,
                    DescriptionE = descriptionE,
                    IgnoreToBreakTime = ignoreToBreakTime,
                    StreetName = streetName,
                    SentToEticadata = sentToEticadata,
                    IdZones = idZones,
                    DriveMovement = driveMovement,
                    Exported = exported,
                    IdTaskManagement = idTaskManagement ?? Guid.Empty,
                    MovementSource = movementSource,
                    IsTelework = isTelework
                };

                // Add the movement to the database
                if (!_logic.Database.AddMovementDto(movementDto))
                {
                    // A failed save returns no data, so callers must check Success before using
                    // Data.
                    return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.SaveToDatabaseFailed, ErrorMessage = Resx.ErrorSavingToDatabase };
                }

                return new ResultDto<MovementDto> { Success = true, Data = movementDto };
            }
            // This duplicate result carries no movement data.
            return new ResultDto<MovementDto> { Success = false, ErrorType = ErrorType.EmployeeWithEmail, ErrorMessage = Resx.DoubleMovement };
        }

        #endregion AddMovements
    }
}
