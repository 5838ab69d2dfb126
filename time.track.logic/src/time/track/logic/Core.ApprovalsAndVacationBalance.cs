/*
 * Decides whether a request counts as approved, records who approved it, keeps a tracking record
 * of approvals and deletions, and works out an employee's yearly vacation balance.
 * CheckApprovedOrNot reads the configured approval mode (by levels, by a number of approvals, or
 * plain) plus the stored ApprovalDto. AddOrUpdateApprovals writes that ApprovalDto through
 * UpdateApproval and AdjustLevelOfApproval, which raise the stored level or count that later
 * checks compare against. CalcVacationsResume builds a year's total from the previous year's
 * resume, seniority configuration and absence rules, and RefreshVacationsResume recomputes the
 * days used. The public methods catch and log every exception, adding the client id when running
 * in the cloud.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track.logic
{
    public partial class Core
    {
        #region Pedidos

        /// <summary>
        /// Returns whether the request identified by idGeneral is now fully approved. The answer
        /// depends on the type string, the approval parameters, and the level or count stored in
        /// the request's ApprovalDto. When isToApprove is true, the current requester's own
        /// approval is counted as if it had already been stored.
        /// </summary>
        public bool CheckApprovedOrNot(string type, Guid idGeneral, Guid idEmployeeMakesRequest,
            Guid idEmployeeForWichIsRequest, bool automaticApproval, bool insert = true, bool isToApprove = true, Guid? idReason = null)

        {
            var result = false;
            try
            {
                // A request someone makes for themselves skips every rule and takes the
                // automaticApproval flag as its result.
                if (idEmployeeForWichIsRequest == idEmployeeMakesRequest)
                {
                    result = automaticApproval;
                }
                else
                {
                    // With insert the check starts from an empty ApprovalDto, whose stored level
                    // and count are zero. Otherwise it reads the stored record, and falls back to
                    // an empty one when none exists.
                    var approvalDto = (insert ? new ApprovalDto() : _logic.Database.GetApprovalDto(idGeneral)) ??
                                      new ApprovalDto();

                    // Types whose approval is not required, and type strings not listed here, go
                    // to the final else and are approved at once.
                    if ((type == "vacations" &&
                         _logic.Parameters.ParametersDto.ApprovalVacationsRequired) ||
                        (type == "absences" &&
                         _logic.Parameters.ParametersDto.ApprovalAbsencesRequired) ||
                        (type == "moviments" &&
                         _logic.Parameters.ParametersDto.ApprovalMovimentsRequired) ||
                        (type == "extraHours" &&
                         _logic.Parameters.ParametersDto.ApprovalExtraHoursRequired) ||
                        (type == "newEmployee" &&
                         _logic.Parameters.ParametersDto.ApprovalNewEmployeesRequired) ||
                        (type == "editEmployee" &&
                         _logic.Parameters.ParametersDto.ApprovalEditEmployeesRequired) ||
                        (type == "deleteEmployee" &&
                         _logic.Parameters.ParametersDto.ApprovalDeleteEmployeesRequired)
                        )
                    {
                        // Level-based approval applies only to vacations, absences, moviments and
                        // extraHours. The employee types always fall through to the count or plain
                        // branches.
                        if (_logic.Parameters.ParametersDto.ApprovalByLevels &&
                            ((type == "vacations" &&
                              _logic.Parameters.ParametersDto.ApprovalByLevelsVacations) ||
                             (type == "absences" &&
                              _logic.Parameters.ParametersDto.ApprovalByLevelsAbsences) ||
                             (type == "moviments" &&
                              _logic.Parameters.ParametersDto.ApprovalByLevelsMoviments) ||
                             (type == "extraHours" &&
                              _logic.Parameters.ParametersDto.ApprovalByLevelsExtraHours)
                            ))
                        {
                            var levelApproval = approvalDto.LevelOfApproval;
                            // A value of -1 means the reason sets no custom final level, so only
                            // the top superior level can complete the approval.
                            var customApprovalLevel = -1;

                            if ((type == "absences") && idReason.HasValue && idReason != Guid.Empty)
                            {
                                var reasonDto = _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.IdReasons == idReason);
                                if (reasonDto != null)
                                {
                                    if (!reasonDto.AllSuperiorLevels)
                                    {
                                        // Only the last comma-separated entry is used as the
                                        // target level, so "1,3" gives 3. An empty or non-numeric
                                        // last entry fails to parse and keeps -1.
                                        var levels = reasonDto.CustomApprovalLevels.Split(',');
                                        if (levels.Length > 0)
                                        {
                                            if (!int.TryParse(levels[levels.Length - 1], out customApprovalLevel))
                                            {
                                                customApprovalLevel = -1;
                                            }
                                        }
                                    }
                                }
                            }

                            // The superiors of the employee the request is for, each with a Level,
                            // are what the stored approval level is measured against.
                            var employeeSuperiorDtos = _logic.Database.GetEmployeeSuperiorListDtoByEmployee(idEmployeeForWichIsRequest);

                            // When the requester is one of those superiors, their level is taken
                            // as reached. It only ever raises the stored level, never lowers it.
                            if (isToApprove)
                            {
                                foreach (var employeeSuperiorDto in employeeSuperiorDtos)
                                {
                                    if (employeeSuperiorDto.IdEmployeesSuperior == idEmployeeMakesRequest)
                                    {
                                        if (levelApproval < employeeSuperiorDto.Level)
                                        {
                                            levelApproval = employeeSuperiorDto.Level;
                                        }

                                        // Only the first entry for the requester is considered.
                                        break;
                                    }
                                }
                            }

                            // Example: superiors at levels 1, 2 and 3, stored level 1, and the
                            // level-2 superior approves. The level becomes 2, which is below the
                            // last entry's 3, so the result is false. With a custom level of 2
                            // from the reason, it is true. An employee with no superiors is
                            // approved immediately.
                            if (employeeSuperiorDtos.Count == 0 ||
                                (levelApproval >= employeeSuperiorDtos.LastOrDefault().Level) ||
                                (customApprovalLevel > -1 && levelApproval >= customApprovalLevel)

                            )
                            {
                                result = true;
                            }

                        }
                        else if (_logic.Parameters.ParametersDto.RequiredNumberOfApprovals)
                        {
                            // Count mode starts from the global NumberOfApprovals parameter.
                            var neededNumberApprovals = _logic.Parameters.ParametersDto.NumberOfApprovals;

                            if ((type == "absences") && idReason.HasValue && idReason != Guid.Empty)
                            {
                                var reasonDto = _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.IdReasons == idReason);
                                if (reasonDto != null)
                                {
                                    // A reason overrides the global count only when it sets a
                                    // positive number.
                                    if (reasonDto.NumberOfApprovalsRequired > 0)
                                    {
                                        neededNumberApprovals = reasonDto.NumberOfApprovalsRequired;
                                    }
                                }
                            }

                            // Example: two approvals needed, one already stored, and isToApprove
                            // true gives 1 + 1 >= 2, so the result is true. With isToApprove
                            // false, 0 + 1 stays below 2 and the result is false.
                            if ((isToApprove ? 1 : 0) + approvalDto.NumberOfApprovals >= neededNumberApprovals)
                            {
                                result = true;
                            }
                        }
                        else
                        {
                            // Approval is required but neither levels nor a count is configured,
                            // so a single approval completes it.
                            result = true;
                        }
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // When an exception is thrown, result keeps its initial false, so a failure reads
                // as not approved.
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : "") + ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// Creates or updates the ApprovalDto for idGeneral with the requester's approval. Returns
        /// -2 when that requester is already recorded, and 1 in every other case, including after a
        /// logged exception.
        /// </summary>
        public int AddOrUpdateApprovals(string type, Guid idGeneral, Guid idEmployeeMakesRequest,
            Guid idEmployeeForWichIsRequest, bool approved, bool isToApprove = true, Guid? idReason = null)
        {
            try
            {
                var approvalDto = _logic.Database.GetApprovalDto(idGeneral);
                if (approvalDto != null)
                {
                    // The check is a text search over the semicolon-joined id list stored on the
                    // record.
                    if (approvalDto.IdEmployeesWhoApproved.Contains(idEmployeeMakesRequest.ToString()))
                    {
                        return -2;
                    }

                    // For an existing record with isToApprove false, nothing is changed or saved.
                    if (isToApprove)
                    {
                        // idReason is passed on so any reason lookup there uses the request's
                        // reason.
                        UpdateApproval(approvalDto, idEmployeeMakesRequest, type, idEmployeeForWichIsRequest, approved, idReason);
                        _logic.Database.UpdateApprovalDto(approvalDto);
                    }
                }
                else
                {
                    // The first approval for a request creates the record, keyed by idGeneral and
                    // typed by the request type.
                    approvalDto = new ApprovalDto()
                    {
                        IdGeneral = idGeneral,
                        TypeOfApproval = type,
                        Approved = approved,
                    };

                    if (isToApprove)
                    {
                        // Setting the id here means the duplicate test in UpdateApproval finds it
                        // and does not append it a second time.
                        approvalDto.IdEmployeesWhoApproved = idEmployeeMakesRequest.ToString();
                        UpdateApproval(approvalDto, idEmployeeMakesRequest, type, idEmployeeForWichIsRequest, approved, idReason);
                    }
                    else
                    {
                        // A new absence record that is not an approval stores no approver id, but
                        // it still sets its level. This lets a reason's custom levels move the
                        // starting level forward.
                        if (_logic.Parameters.ParametersDto.ApprovalByLevels
                            && type == "absences"
                            && _logic.Parameters.ParametersDto.ApprovalByLevelsAbsences
                            )
                        {
                            AdjustLevelOfApproval(approvalDto, type, approved, 
                                idEmployeeMakesRequest, idEmployeeForWichIsRequest, idReason);
                        }
                    }

                    _logic.Database.AddApprovalDto(approvalDto);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : "") + ex.Message, ex);
            }

            return 1;
        }

        /// <summary>
        /// Adds the approver to the record and then advances either the level or the approval
        /// count, depending on the configured mode. Callers persist the record afterwards.
        /// </summary>
        private void UpdateApproval(ApprovalDto approvalDto, Guid idEmployeeMakesRequest, string type,
            Guid idEmployeeForWichIsRequest, bool approved, Guid? idReason = null)
        {
            if (!approvalDto.IdEmployeesWhoApproved.Contains(idEmployeeMakesRequest.ToString()))
            {
                if (!string.IsNullOrEmpty(approvalDto.IdEmployeesWhoApproved))
                {
                    // Ids are joined with ";" and the separator is only added when the list
                    // already has an entry.
                    approvalDto.IdEmployeesWhoApproved += ";";
                }

                approvalDto.IdEmployeesWhoApproved += idEmployeeMakesRequest.ToString();
            }

            // When levels apply to this type, the level is adjusted. Otherwise the count is
            // increased, and only when count mode is enabled.
            if (IsApprovalByLevelsRequired(type, false))
            {
                AdjustLevelOfApproval(approvalDto, type, approved, idEmployeeMakesRequest, idEmployeeForWichIsRequest, idReason);
            }
            else
            {
                if (_logic.Parameters.ParametersDto.RequiredNumberOfApprovals)
                {
                    approvalDto.NumberOfApprovals += 1;
                }
            }
        }

        /// <summary>
        /// Raises LevelOfApproval to the approver's superior level for the employee the request is
        /// for. For absences, it can then move the level forward past levels that the reason does
        /// not list.
        /// </summary>
        private void AdjustLevelOfApproval(ApprovalDto approvalDto, string type, bool approved, Guid idEmployeeMakesRequest, Guid idEmployeeForWichIsRequest, Guid? idReason)
        {
            var employeeSuperiorDtos = _logic.Database.GetEmployeeSuperiorListDtoByEmployee(idEmployeeForWichIsRequest);

            foreach (var employeeSuperiorDto in employeeSuperiorDtos)
            {
                // The loop stops at the first entry for the approver that carries a higher level.
                // A matching entry with an equal or lower level leaves the stored level as it is.
                if (employeeSuperiorDto.IdEmployeesSuperior == idEmployeeMakesRequest
                    && approvalDto.LevelOfApproval < employeeSuperiorDto.Level)
                {
                    approvalDto.LevelOfApproval = employeeSuperiorDto.Level;

                    break;
                }
            }
            
            if ((type == "absences" && idReason.HasValue))
            {
                var reasonDto = _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.IdReasons == idReason);
                if (reasonDto != null)
                {
                    if (!reasonDto.AllSuperiorLevels && !approved)
                    {
                        // Example: CustomApprovalLevels "1,3" with the stored level at 1. "2" is
                        // not found, so the level becomes 2. "3" is found, so the loop stops, and
                        // the next approval must come from level 3. The loop never goes past 20.
                        while (!reasonDto.CustomApprovalLevels.Contains((approvalDto.LevelOfApproval + 1).ToString()) 
                               && approvalDto.LevelOfApproval < 20)
                        {
                            approvalDto.LevelOfApproval++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps one tracking record per idGeneral, listing who approved and who deleted the
        /// request and when. It creates the record on the first call and updates it on later
        /// approve or delete calls.
        /// </summary>
        public void CheckTrackingRequests(Guid idGeneral, string type, Guid idEmployee, bool approved,
            bool delete, Guid idEmployeeApproveReject)
        {
            try
            {
                var trackingRequestDto = _logic.Database.GetTrackingRequestDtoByIdGeneral(idGeneral);
                if (trackingRequestDto != null)
                {
                    // For an existing record, a call that neither approves nor deletes changes and
                    // saves nothing.
                    if (approved || delete)
                    {
                        if (IsApprovalByLevelsRequired(type, true))
                        {
                            // In level mode every distinct approver is appended to the list, and
                            // the flag and date are refreshed on each new one.
                            if (approved &&
                                !trackingRequestDto.IdEmployeesApprovedRejected.Contains(idEmployeeApproveReject
                                    .ToString()))
                            {
                                trackingRequestDto.IdEmployeesApprovedRejected +=
                                    (!string.IsNullOrEmpty(trackingRequestDto.IdEmployeesApprovedRejected)
                                        ? ";" + idEmployeeApproveReject
                                        : idEmployeeApproveReject.ToString());
                                trackingRequestDto.ApprovedRejected = approved.ToString();
                                trackingRequestDto.DateApprovedRejected = DateTime.Now;
                            }

                            if (delete &&
                                !trackingRequestDto.IdEmployeesDeleted.Contains(idEmployeeApproveReject.ToString()))
                            {
                                trackingRequestDto.IdEmployeesDeleted +=
                                    (!string.IsNullOrEmpty(trackingRequestDto.IdEmployeesDeleted)
                                        ? ";" + idEmployeeApproveReject
                                        : idEmployeeApproveReject.ToString());
                                // Deleted stores the delete flag, so a delete without approval
                                // still records "True".
                                trackingRequestDto.Deleted = delete.ToString();
                                trackingRequestDto.DateDeleted = DateTime.Now;
                            }
                        }
                        else
                        {
                            // Without levels, only the first approver and the first deleter are
                            // recorded. Later calls leave those fields unchanged.
                            if (approved && string.IsNullOrEmpty(trackingRequestDto.IdEmployeesApprovedRejected))
                            {
                                trackingRequestDto.IdEmployeesApprovedRejected = idEmployeeApproveReject.ToString();
                                trackingRequestDto.ApprovedRejected = approved.ToString();
                                trackingRequestDto.DateApprovedRejected = DateTime.Now;
                            }

                            if (delete && string.IsNullOrEmpty(trackingRequestDto.IdEmployeesDeleted))
                            {
                                trackingRequestDto.IdEmployeesDeleted = idEmployeeApproveReject.ToString();
                                trackingRequestDto.Deleted = delete.ToString();
                                trackingRequestDto.DateDeleted = DateTime.Now;
                            }
                        }

                        _logic.Database.UpdateTrackingRequestDto(trackingRequestDto);
                    }
                }
                else
                {
                    // The caller id is stored as the request maker, and the first approver or
                    // deleter is that same id.
                    trackingRequestDto = new TrackingRequestDto()
                    {
                        TypeOfTracking = type,
                        IdGeneral = idGeneral,
                        IdEmployeesRequest = idEmployee,
                        DateRequest = DateTime.Now,
                        IdEmployeesWhoMadeTheRequest = idEmployeeApproveReject
                    };

                    if (approved)
                    {
                        trackingRequestDto.ApprovedRejected = "true";
                        trackingRequestDto.IdEmployeesApprovedRejected = idEmployeeApproveReject.ToString();
                        trackingRequestDto.DateApprovedRejected = DateTime.Now;
                    }

                    if (delete)
                    {
                        // A delete that comes with the first call overwrites the approval flag
                        // with "false", even when approved was also true.
                        trackingRequestDto.ApprovedRejected = "false";
                        trackingRequestDto.IdEmployeesApprovedRejected = idEmployeeApproveReject.ToString();
                        trackingRequestDto.DateApprovedRejected = DateTime.Now;
                        trackingRequestDto.Deleted = "true";
                        trackingRequestDto.IdEmployeesDeleted = idEmployeeApproveReject.ToString();
                        trackingRequestDto.DateDeleted = DateTime.Now;
                    }

                    _logic.Database.AddTrackingRequestDto(trackingRequestDto);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", ex);
            }
        }

        #endregion


        #region Vacations
        /// <summary>
        /// Computes and saves the vacation resume of an employee for a year and returns it, or
        /// returns null on error. The total starts from the VacationsDays parameter. It is then
        /// adjusted by seniority rules and by the unjustified and next-year-discount absences of
        /// the previous year.
        /// </summary>
        public VacationResumeDto CalcVacationsResume(Guid idEmployee, int year)
        {
            try
            {
                var vacationResumeDto = _logic.Database.GetVacationResumeDtoByEmployeeAndYear(idEmployee, year);

                // A past year with no record gets an empty record that is saved and returned
                // without any calculation.
                if ((year < DateTime.Now.Year) && (vacationResumeDto == null))
                {
                    vacationResumeDto = new VacationResumeDto()
                    {
                        IdEmployee = idEmployee,
                        Year = year,
                        IsNew = true
                    };
                    _logic.Database.AddVacationResumeDto(vacationResumeDto);
                    return vacationResumeDto;
                }

                if (vacationResumeDto == null) vacationResumeDto = new VacationResumeDto()
                {
                    IdEmployee = idEmployee,
                    Year = year,
                    IsNew = true
                };

                // A manually classified resume is returned unchanged and is not saved again.
                if (vacationResumeDto.ManualyClassified) return vacationResumeDto;

                var previousYear = year - 1;

                vacationResumeDto.Older = 0;
                var previousVacationResumeDto =
                    _logic.Database.GetVacationResumeDtoByEmployeeAndYear(idEmployee, previousYear);

                //Calcular o Previous
                if (previousVacationResumeDto != null)
                {
                    var older = previousVacationResumeDto.OlderApproved
                        ? previousVacationResumeDto.Older
                        : 0;
                    // Carry-over is last year's total plus its own carry-over (only when that was
                    // approved) minus what it used. Example: total 22, older 3 approved, used 20
                    // gives 5. Older stays 0 when there is no previous record.
                    vacationResumeDto.Older = previousVacationResumeDto.Total + older - previousVacationResumeDto.Used;
                }

                // Manually classified records have already returned above, so here Total is reset
                // to the VacationsDays parameter.
                vacationResumeDto.Total = vacationResumeDto.ManualyClassified
                    ? vacationResumeDto.Total
                    : _logic.Parameters.ParametersDto.VacationsDays;

                // Incremento há base
                var vacationConfiguration = _logic.Database.GetAllVacationConfigurationDto();

                if (vacationConfiguration != null && vacationConfiguration.Count > 0)
                {
                    var employee = _logic.Database.GetEmployeeDto(idEmployee);
                    if (employee != null)
                    {
                        var date = employee.PublicFunctionJoinDateDecrypt;

                        // When the public function join date has a year before 1940, the general
                        // join date is used instead.
                        var realDate = date.Year < 1940 ? employee.JoinDateDecrypt : employee.PublicFunctionJoinDateDecrypt;

                        // Seniority is counted up to today, not up to the year being calculated.
                        var anosToDate = Utils.CalculateYearsToDate(realDate, DateTime.Now);
                        foreach (var vacationConfigurationDto in vacationConfiguration)
                        {
                            // The first configuration whose [FirstYear, LastYear) range contains
                            // the seniority applies, in the order the list is returned.
                            if (anosToDate >= vacationConfigurationDto.FirstYear &&
                                anosToDate < vacationConfigurationDto.LastYear)
                            {
                                if (vacationConfigurationDto.TwoDayForEachMonthOfWork && realDate.Year == year)
                                {
                                    // Only in the year the employee joined, the total is replaced
                                    // by days for the remaining months. Joining in May gives (12 -
                                    // 5) * 2 = 14, capped at 20, or 7 with one day per month.
                                    int days = (12 - realDate.Month) * 2;
                                    if (days > 20)
                                        days = 20;
                                    vacationResumeDto.Total = days;
                                }
                                else if (vacationConfigurationDto.OneDayForEachMonthOfWork && realDate.Year == year)
                                {
                                    vacationResumeDto.Total = (12 - realDate.Month);
                                }
                                // The configuration's extra days are added in every case,
                                // including after a replacement.
                                vacationResumeDto.Total += vacationConfigurationDto.NumberDaysToAdd;

                                break;
                            }
                        }
                    }
                }

                // The previous year's absences feed both the enhancement rules and the next-year
                // discount below.
                var absencesWithReasonDtos = _logic.Database.GetAbsencesWithReasonListDto(new List<Guid>() { idEmployee },
                    new DateTime(previousYear, 1, 1),
                    new DateTime(previousYear, 12, 31, 23, 59, 59), null, 0, 1);

                // Calcular conceito de UNJUSTIFIED
                var vacationEnhancementRuleDtos = _logic.Database.GetAllVacationEnhancementRuleDto();

                if (vacationEnhancementRuleDtos != null && vacationEnhancementRuleDtos.Count > 0)
                {
                    if (absencesWithReasonDtos != null && absencesWithReasonDtos.Count > 0)
                    {
                        // Only absences whose reason is marked unjustified count against the
                        // enhancement rules.
                        var unjustifiedAbsences =
                            absencesWithReasonDtos.Where(x => x.Reason.IsUnjustifiedAbsence).ToList();

                        //calcular o equivalente horas em dias
                        int totalMinutes = 0;
                        foreach (var unjustifiedAbsence in unjustifiedAbsences)
                        {
                            totalMinutes += (unjustifiedAbsence.Absence.Hours * 60) +  unjustifiedAbsence.Absence.Minutes;
                        }
                        
                        float equivalentAbsences = 0;
                        if (totalMinutes > 0)
                        {
                            
                            float unjustifiedHours = (float)totalMinutes / 60F;

                            // Hours become 8-hour days. A remainder of up to 4 hours adds half a
                            // day, and more adds a full day. Example: 21 hours gives 2 days plus 5
                            // hours, so 3. 18 hours gives 2.5.
                            int totalDays = (int)(unjustifiedHours / 8);
                            float remainderHour = unjustifiedHours % 8;

                            equivalentAbsences = totalDays;

                            if (remainderHour > 0 && remainderHour <= 4F)
                                equivalentAbsences += .5f;
                            else if (remainderHour > 4F)
                                equivalentAbsences ++;
                        }

                        // The active rule with the smallest MaxAbsences that still covers the
                        // equivalent days adds its days. When no rule covers that many absences,
                        // nothing is added.
                        var vacationEnhancementRuleDto = vacationEnhancementRuleDtos.Where(x =>  x.IsActive)
                            .OrderBy(x => x.MaxAbsences).Where(x => 
                                x.MaxAbsences >= (decimal)equivalentAbsences).FirstOrDefault();

                        if (vacationEnhancementRuleDto != null)
                        {
                            vacationResumeDto.Total += vacationEnhancementRuleDto.NumberDaysToAdd;
                        }
                    }
                    else
                    {
                        // With no absences, the active rule with the smallest non-negative
                        // MaxAbsences applies.
                        var vacationEnhancementRuleDto = vacationEnhancementRuleDtos.Where(x => x.IsActive)
                            .OrderBy(x => x.MaxAbsences).Where(x => x.MaxAbsences >= 0).FirstOrDefault();

                        if (vacationEnhancementRuleDto != null)
                        {
                            vacationResumeDto.Total += vacationEnhancementRuleDto.NumberDaysToAdd;
                        }
                    }
                }

                float discountFromVacationsFromPreviousYear = 0;

                #region Check if days off if for next year

                if (absencesWithReasonDtos != null && absencesWithReasonDtos.Count > 0)
                {
                    var absencesWithSpentDaysNextYear =
                        absencesWithReasonDtos.Where(x => x.Reason.DiscountFromVacationsNextYear == 1).ToList();
                    if (absencesWithSpentDaysNextYear != null && absencesWithSpentDaysNextYear.Count > 0)
                    {
                        foreach (var absenceWithReasonDto in absencesWithSpentDaysNextYear)
                        {
                            //Se a duração da justificação for superior a 5 horas é 1 falta
                            var timeSpent = new TimeSpan(absenceWithReasonDto.Absence.Hours,
                                absenceWithReasonDto.Absence.Minutes, 0);

                            // Each absence over 300 minutes (5 hours) costs one day, and shorter
                            // ones cost half a day. Example: absences of 6 hours and 3 hours take
                            // 1.5 days from this year's total.
                            if (timeSpent.TotalMinutes > 300)
                                discountFromVacationsFromPreviousYear += 1;
                            else
                                discountFromVacationsFromPreviousYear += 0.5F;
                        }
                    }
                }

                #endregion

                vacationResumeDto.Total -= discountFromVacationsFromPreviousYear;

                // IsNew is set only on records created in this method, so existing records are
                // updated instead of added twice.
                if (vacationResumeDto.IsNew)
                {
                    _logic.Database.AddVacationResumeDto(vacationResumeDto);
                }
                else
                {
                    _logic.Database.UpdateVacationResumeDto(vacationResumeDto);
                }

                return vacationResumeDto;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : "") + ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Recomputes the days used in a year and stores them on the existing resume. Only Used and
        /// Notes change, and Total is not recalculated.
        /// </summary>
        public void RefreshVacationsResume(Guid idEmployee, int year, string notes = "")
        {
            try
            {
                float used = 0;

                var vacationDtos =
                    _logic.Database.GetVacationListDto(new List<Guid> { idEmployee },
                        new DateTime(year, 1, 1),
                        new DateTime(year, 12, 31, 23, 59, 59), 1);


                if (vacationDtos != null)
                {
                    foreach (var vacationDto in vacationDtos)
                    {
                        // Vacation days are summed across all vacations returned for the year.
                        used += vacationDto.NumberDays;
                    }
                }


                var absencesWithReasonDtos = _logic.Database.GetAbsencesWithReasonListDto(new List<Guid>() { idEmployee },
                    new DateTime(year, 1, 1),
                    new DateTime(year, 12, 31, 23, 59, 59), null, 0, 1);

                if (absencesWithReasonDtos != null)
                {
                    //Faltas que descontam das ferias
                    //de manhã (até 5H) - 0.5
                    //mais de 5H - 1
                    var absencesWithSpentDays =
                        absencesWithReasonDtos.Where(x => x.Reason.DiscountFromVacations == 1).ToList();
                    // Absences whose reason discounts from vacations count as used days in the
                    // same year.
                    if (absencesWithSpentDays != null && absencesWithSpentDays.Count > 0)
                    {
                        foreach (var absenceWithReasonDto in absencesWithSpentDays)
                        {
                            //Se a duração da justificação for superior a 5 horas é 1 falta
                            var timeSpent = new TimeSpan(absenceWithReasonDto.Absence.Hours,
                                absenceWithReasonDto.Absence.Minutes, 0);

                            // Same 5-hour rule as the next-year discount: over 300 minutes counts
                            // 1, otherwise 0.5.
                            if (timeSpent.TotalMinutes > 300)
                                used += 1;
                            else
                                used += 0.5F;
                        }
                    }
                }

                // When no resume exists for the year, nothing is saved and the computed value is
                // dropped.
                var vacationResumeDto = GetVacationResumeDto(idEmployee, year);
                if (vacationResumeDto != null)
                {
                    vacationResumeDto.Used = used;
                    // Passing "-1" keeps the stored notes. The default empty string clears them.
                    if (notes != "-1")
                        vacationResumeDto.Notes = notes;
                    _logic.Database.UpdateVacationResumeDto(vacationResumeDto);
                }
            }
            catch (Exception ex1)
            {
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId + " " : "") + "Error refresh vacations resume" + ex1.Message, ex1);
            }
        }
    }

    #endregion
}
