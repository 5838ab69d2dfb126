/*
 * Turns an alert event into queued email and SMS messages for an employee, their superiors and
 * fixed recipients, and checks and splits requests to add or edit an absence. NeedToSendAlert
 * calls MailBox first. Then, for each alert set up for that employee and alert type, it fills
 * subject and body through ReplaceStringTemplates and queues them with AddAlertEmailToEmployee and
 * AddAlertsSMSToEmployee. CheckAbsencesToAddOrEdit runs a fixed chain of checks: reason, employee,
 * overlap, vacation, quota and duration. It charges or releases reason quotas along the way and
 * recounts them when it refuses, then hands each day to ProcessSingleDayAbsence with schedules and
 * work summaries loaded once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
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
		/// <summary>
		/// Every exception inside is caught and logged, so the caller gets no sign that an alert
		/// failed part way through. Messages already queued before the failure stay queued.
		/// </summary>
		public void NeedToSendAlert(Guid idEmployee, Guid idAlertsType, DateTime occurrenceDate,
			string movimentFailure, string alertLimit, string hoursTotal, string daysTotal, string documentType,
			Guid idGeneral, string strApprovedDeleted, string urlPath, string listOfDates,
			string timetrackPortalURL, string absencesVacationsMovements = "",
			string reasonName = "",
			int expenseLevel = -1)
		{
			try
			{
				// MailBox runs before the employee lookup, so it is reached even when the employee
				// is missing from the cached table.
				MailBox(idEmployee, idAlertsType, occurrenceDate, strApprovedDeleted);

				// The employee comes from the in-memory auxiliary table, not the database. If it
				// is not there, nothing beyond the mailbox step happens.
				EmployeeDto emp = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
				if (emp != null)
				{
					// Each row pairs one alert subscription of the employee with its alert
					// settings. Its IdEmployeesAlerts is the key every message queued for that row
					// is stored under.
					List<EmployeeAlertWithAlertDto> eaList = _logic.Database.GetEmployeeAlertWithAlertListDto(idEmployee, idAlertsType);
					if (eaList != null && eaList.Count > 0)
					{
						foreach (EmployeeAlertWithAlertDto eaaDto in eaList)
						{
							AlertDto alert = eaaDto.Alert;
							if (alert.SendToEmployees || alert.SendToEmployeesSMS)
							{
								// The employee templates are used here. The visitor is null, so
								// the visitor placeholders become empty, and the device name and
								// late-time values are passed as empty.
								string subject = ReplaceStringTemplates(emp, eaaDto.Alert.EmployeesSubjectTemplate, occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null, strApprovedDeleted, urlPath, "", listOfDates, timetrackPortalURL, string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName);
								string body = ReplaceStringTemplates(emp, eaaDto.Alert.EmployeesBodyTemplate, occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null, strApprovedDeleted, urlPath, "", listOfDates, timetrackPortalURL, string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName);
								if (alert.SendToEmployees)
								{
									// An address shorter than six characters counts as missing.
									// The company email is tried first, then the personal one, and
									// if neither reaches six characters no email is queued.
									string email = emp.CompanyEmailDecrypt;
									if (email == "" || email.Length < 6)
										email = emp.PersonalEmailDecrypt;
									if (email != "" && email.Length >= 6)
									{
										AddAlertEmailToEmployee(eaaDto.EmployeeAlert.IdEmployeesAlerts, email, subject, body, string.Empty, false, false, alert.MergeEmailsIntoOne);
									}
								}
								if (alert.SendToEmployeesSMS)
								{
									// The same rule as for email applies: the company mobile is
									// tried first, then the personal one, and each needs at least
									// six characters.
									string phone = emp.CompanyMobilePhoneDecrypt;
									if (phone == "" || phone.Length < 6)
										phone = emp.PersonalMobilePhoneDecrypt;
									if (phone != "" && phone.Length >= 6)
									{
										AddAlertsSMSToEmployee(eaaDto.EmployeeAlert.IdEmployeesAlerts, phone, body, false);
									}
								}
							}

							if (alert.SendToSuperior || alert.SendToSuperiorSMS)
							{
								// The superior list is read from the database again for each alert
								// row, not once per call.
								List<EmployeeSuperiorDto> esList = _logic.Database.GetEmployeeSuperiorListDtoByEmployee(idEmployee);
								if (esList != null && esList.Count > 0)
								{

									ApprovalDto appDto = null;
									// Level filtering needs both ApprovalByLevels and
									// ApprovalLevelUp, a known idGeneral and a non-expense alert
									// type. Expense alerts are filtered by expenseLevel further
									// down instead.
									if (_logic.Parameters.ParametersDto.ApprovalByLevels && _logic.Parameters.ParametersDto.ApprovalLevelUp && idGeneral != Guid.Empty
										&& idAlertsType != AppIdentifiers.idAlertsTypeExpensesRequest && idAlertsType != AppIdentifiers.idAlertsTypeExpensesApprovedRejected)
									{
										appDto = _logic.Database.GetApprovalDtoByIdGeneral(idGeneral);
										if (appDto != null)
										{
											// If the per-type levels setting for this approval's
											// type is off, the approval record is dropped and
											// every superior stays eligible. For example, an
											// "absences" approval with ApprovalByLevelsAbsences
											// false loses its level filter. Extra hours are
											// governed by ApprovalExtraHoursRequired.
											if ((appDto.TypeOfApproval == "vacations" && !_logic.Parameters.ParametersDto.ApprovalByLevelsVacations) ||
												(appDto.TypeOfApproval == "absences" && !_logic.Parameters.ParametersDto.ApprovalByLevelsAbsences) ||
												(appDto.TypeOfApproval == "moviments" && !_logic.Parameters.ParametersDto.ApprovalByLevelsMoviments) ||
												(appDto.TypeOfApproval == "extraHours" && !_logic.Parameters.ParametersDto.ApprovalExtraHoursRequired))
											{
												appDto = null;
											}
										}
									}


									// The superior subject and body are built once and reused for
									// every superior's email and SMS.
									string subject = ReplaceStringTemplates(emp, alert.SuperiorSubjectTemplate, occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null, strApprovedDeleted, urlPath, "", listOfDates, timetrackPortalURL, string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName);
									string body = ReplaceStringTemplates(emp, alert.SuperiorBodyTemplate, occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null, strApprovedDeleted, urlPath, "", listOfDates, timetrackPortalURL, string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName);

									// Addresses are gathered with ";" after each one, so all
									// eligible superiors share a single queued email.
									string partsEmails = "";

									foreach (EmployeeSuperiorDto eaaESDto in esList)
									{
										EmployeeDto empSup = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == eaaESDto.IdEmployeesSuperior);
										if (empSup != null)
										{
											bool validLevel = true;
											if (appDto != null)
											{
												validLevel = false;
												// Only the next level up is notified. An approval at
												// LevelOfApproval 1 reaches only superiors whose
												// Level is 2.
												if (eaaESDto.Level == appDto.LevelOfApproval + 1)
												{
													validLevel = true;
												}
											}
											// For expense requests this replaces any earlier level
											// result with Level == expenseLevel + 1. The default
											// expenseLevel of -1 switches this filter off.
											if (_logic.Parameters.ParametersDto.ApprovalByLevels && _logic.Parameters.ParametersDto.ApprovalLevelUp && idAlertsType == AppIdentifiers.idAlertsTypeExpensesRequest && expenseLevel >= 0)
											{
												if (eaaESDto.Level == expenseLevel + 1)
													validLevel = true;
												else
													validLevel = false;
											}
											if (validLevel)
											{
												// TypeOfLevel holds digits for the approval kinds a
												// superior handles, mapped below: 0 absences, 1
												// vacations, 2 movements, 3 expenses. A superior
												// with none of these digits is skipped for every
												// alert type.
												string types = eaaESDto.TypeOfLevel;
												if (!types.Contains("0") && !types.Contains("1") && !types.Contains("2") && !types.Contains("3"))
												{
													continue;
												}
												else
												{
													// A superior holding all four digits gets every
													// alert. Otherwise the digit matters only for the
													// approval, mark and expense alert types listed. For
													// example, TypeOfLevel "12" with a mark-absences
													// alert looks for "0" and skips that superior, while
													// an alert type outside the list passes.
													if (!types.Contains("0") || !types.Contains("1") || !types.Contains("2") || !types.Contains("3"))
													{
														if (idAlertsType == AppIdentifiers.idAlertsTypeApproveAbences || idAlertsType == AppIdentifiers.idAlertsTypeApproveMoviments || idAlertsType == AppIdentifiers.idAlertsTypeApproveVacations
														|| idAlertsType == AppIdentifiers.idAlertsTypeMarkAbsences || idAlertsType == AppIdentifiers.idAlertsTypeMarkMoviments || idAlertsType == AppIdentifiers.idAlertsTypeMarkVacations
														|| idAlertsType == AppIdentifiers.idAlertsTypeUnmarkVacations || idAlertsType == AppIdentifiers.idAlertsTypeExpensesRequest
														|| idAlertsType == AppIdentifiers.idAlertsTypeExpensesApprovedRejected)
														{
															validLevel = false;
															string typesString = "";

															if (idAlertsType == AppIdentifiers.idAlertsTypeApproveAbences || idAlertsType == AppIdentifiers.idAlertsTypeMarkAbsences)
															{
																typesString = "0";
															}
															else if (idAlertsType == AppIdentifiers.idAlertsTypeApproveVacations || idAlertsType == AppIdentifiers.idAlertsTypeMarkVacations
																				|| idAlertsType == AppIdentifiers.idAlertsTypeUnmarkVacations)
															{
																typesString = "1";
															}
															else if (idAlertsType == AppIdentifiers.idAlertsTypeApproveMoviments || idAlertsType == AppIdentifiers.idAlertsTypeMarkMoviments)
															{
																typesString = "2";
															}
															else if (idAlertsType == AppIdentifiers.idAlertsTypeExpensesApprovedRejected || idAlertsType == AppIdentifiers.idAlertsTypeExpensesRequest)
															{
																typesString = "3";
															}

															if (typesString != "")
															{
																if (types.Contains(typesString))
																{
																	validLevel = true;
																}
																else
																{
																	validLevel = false;
																}
															}
														}
													}
												}
											}
											if (validLevel)
											{
												if (alert.SendToSuperior)
												{
													string email = empSup.CompanyEmailDecrypt;
													if (email == "" || email.Length < 6)
														email = empSup.PersonalEmailDecrypt;
													if (email != "" && email.Length >= 6)
													{
														partsEmails += email + ";";
													}
												}
												// SMS are queued per superior right away with the
												// superior body, whereas email waits for the batch
												// below.
												if (alert.SendToSuperiorSMS)
												{
													string phone = empSup.CompanyMobilePhoneDecrypt;
													if (phone == "" || phone.Length < 6)
														phone = empSup.PersonalMobilePhoneDecrypt;
													if (phone != "" && phone.Length >= 6)
													{
														AddAlertsSMSToEmployee(eaaDto.EmployeeAlert.IdEmployeesAlerts, phone, body, false);
													}
												}
											}
										}
									}
									// One email goes to all collected addresses, and only if at
									// least one superior had a valid address.
									if (partsEmails != "")
									{
										AddAlertEmailToEmployee(eaaDto.EmployeeAlert.IdEmployeesAlerts, partsEmails, subject, body, string.Empty, false, false, alert.MergeEmailsIntoOne);
									}
								}
							}

							// Fixed recipients get the superior templates, not the employee ones.
							if (alert.SendToSpecificEmail != "" || alert.SendToSpecificSMS != "")
							{
								string subjectUsers = ReplaceStringTemplates(emp, alert.SuperiorSubjectTemplate, occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null, strApprovedDeleted, urlPath, "", listOfDates, timetrackPortalURL, string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName);
								string bodyUsers = ReplaceStringTemplates(emp, alert.SuperiorBodyTemplate, occurrenceDate, movimentFailure, alertLimit, hoursTotal, daysTotal, documentType, null, strApprovedDeleted, urlPath, "", listOfDates, timetrackPortalURL, string.Empty, absencesVacationsMovements, "", "", "", "", "", "", reasonName);

								if (alert.SendToSpecificEmail != "")
								{
									// SendToSpecificEmail is handed over unchanged as the
									// recipient string, not split as the SMS list is.
									AddAlertEmailToEmployee(eaaDto.EmployeeAlert.IdEmployeesAlerts, alert.SendToSpecificEmail, subjectUsers, bodyUsers, string.Empty, false, false, alert.MergeEmailsIntoOne);
								}
								if (alert.SendToSpecificSMS != "")
								{
									// The list is split on ";" and empty parts are ignored. For
									// example, "a;;b;" queues SMS to a and b only.
									string[] parts = alert.SendToSpecificSMS.Split(';');
									foreach (string part in parts)
									{
										if (part != "")
										{
											AddAlertsSMSToEmployee(eaaDto.EmployeeAlert.IdEmployeesAlerts, part, bodyUsers, false);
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
				// In cloud mode the client id is put in front of the message, so log entries from
				// different clients can be told apart.
				AppLog.Log.Error($"{(_logic.UseCloud ? _logic.ClientId + " " : "")}Error process alert: ", ex);
			}
		}

		/// <summary>
		/// Returns the template with each known %placeholder% replaced; placeholders without data
		/// become empty text rather than staying in place. Employee values come from the DTO when
		/// one is given, else from the trailing string parameters. Replacements run in sequence on
		/// the same string.
		/// </summary>
		public string ReplaceStringTemplates(EmployeeDto employeeDto, string str, DateTime occurrenceDate, string movimentFailure, string alertLimit, string hoursTotal, string daysTotal, string documentType, VisitorDto visitorDto, string strApprovedDeleted, string urlPath, string deviceName, string listOfDates, string timetrackPortalURL, string lateTotalTime = "", string absencesVacationsMovements = "", string companyEmail = "", string department = "", string number = "", string personalMobilePhone = "", string name = "", string personalHousePhone = "", string reasonName = "")
		{
			if (employeeDto != null)
			{
				str = str.Replace("%employeeEmail%", employeeDto.CompanyEmailDecrypt);
				// The department name is looked up in the cached departments and becomes empty
				// when no department matches.
				str = str.Replace("%employeeDepartment%", _logic.AuxiliarTables.Departments.FirstOrDefault(x => x.IdDepartment == employeeDto.IdDepartment)?.Name ?? string.Empty);
				str = str.Replace("%employeeNumber%", employeeDto.Number.ToString());
				// The function placeholder is always cleared; no value is ever put there.
				str = str.Replace("%employeeFunction%", "");
				str = str.Replace("%employeeCellphone%", employeeDto.PersonalMobilePhoneDecrypt);
				str = str.Replace("%employeeName%", employeeDto.Name);
				str = str.Replace("%employeePhone%", employeeDto.PersonalHousePhoneDecrypt);
			}
			else
			{
				// Without an employee DTO, the caller's plain string values fill the same
				// placeholders.
				str = str.Replace("%employeeEmail%", companyEmail);
				str = str.Replace("%employeeDepartment%", department);
				str = str.Replace("%employeeNumber%", number);
				str = str.Replace("%employeeFunction%", "");
				str = str.Replace("%employeeCellphone%", personalMobilePhone);
				str = str.Replace("%employeeName%", name);
				str = str.Replace("%employeePhone%", personalHousePhone);

			}
			if (visitorDto != null)
			{
				str = str.Replace("%visitorNumber%", visitorDto.Number.ToString());
				str = str.Replace("%visitorName%", visitorDto.Name);
				str = str.Replace("%visitorEmail%", visitorDto.EmailDecrypt);
				str = str.Replace("%visitorPhone%", visitorDto.PhoneDecrypt);
				str = str.Replace("%visitorCellphone%", visitorDto.CellphoneDecrypt);
				str = str.Replace("%visitorCard%", "");
			}
			else
			{
				// With no visitor every visitor placeholder is blanked. The card placeholder is
				// blank in both branches.
				str = str.Replace("%visitorNumber%", "");
				str = str.Replace("%visitorName%", "");
				str = str.Replace("%visitorEmail%", "");
				str = str.Replace("%visitorPhone%", "");
				str = str.Replace("%visitorCellphone%", "");
				str = str.Replace("%visitorCard%", "");
			}
			str = str.Replace("%documentType%", documentType);

			// A non-empty listOfDates replaces the date text entirely. Otherwise the single
			// occurrence date is written as yyyy-MM-dd.
			if (listOfDates != "")
			{
				str = str.Replace("%occurrenceDate%", listOfDates);
			}
			else
			{
				str = str.Replace("%occurrenceDate%", occurrenceDate.ToString("yyyy-MM-dd"));
			}
			string month = "";
			// Month names come from the localized resources. All twelve months have a case, so
			// month is never left empty for a valid date.
			switch (occurrenceDate.Month)
			{
				case 1:
					month = Resx.January;
					break;
				case 2:
					month = Resx.February;
					break;
				case 3:
					month = Resx.March;
					break;
				case 4:
					month = Resx.April;
					break;
				case 5:
					month = Resx.May;
					break;
				case 6:
					month = Resx.June;
					break;
				case 7:
					month = Resx.July;
					break;
				case 8:
					month = Resx.August;
					break;
				case 9:
					month = Resx.September;
					break;
				case 10:
					month = Resx.October;
					break;
				case 11:
					month = Resx.November;
					break;
				case 12:
					month = Resx.December;
					break;
			}
			str = str.Replace("%occurrenceMonth%", month);
			str = str.Replace("%occurrenceYear%", occurrenceDate.Year.ToString());
			// The hour is written in 24-hour HH:mm form.
			str = str.Replace("%occurrenceHour%", occurrenceDate.ToString("HH:mm"));

			string withoutName = "";

			// movimentFailure is compared with the string form of four movement-type ids. Any
			// other value, including empty, gives an empty label. The labels are fixed Portuguese
			// text, not resources.
			if (movimentFailure.ToString() == AppIdentifiers.idMovimentsTypeEntryWork.ToString())
			{
				withoutName = "P10 (Entrada de trabalho)";
			}
			else if (movimentFailure.ToString() == AppIdentifiers.idMovimentsTypeExitForBreak.ToString())
			{
				withoutName = "P15 (Saída para pausa)";
			}
			else if (movimentFailure.ToString() == AppIdentifiers.idMovimentsTypeEntryAfterBreak.ToString())
			{
				withoutName = "P20 (Entrada de pausa)";
			}
			else if (movimentFailure.ToString() == AppIdentifiers.idMovimentsTypeExitWork.ToString())
			{
				withoutName = "P25 (Saí\u00ADda de trabalho)";
			}

			str = str.Replace("%movimentFailure%", withoutName);
			str = str.Replace("%alertLimit%", alertLimit);
			str = str.Replace("%hoursTotal%", hoursTotal);
			str = str.Replace("%daysTotal%", daysTotal);
			str = str.Replace("%approvedDeleted%", strApprovedDeleted);
			// Portal URL and path are joined with no separator added, so one of them has to carry
			// the slash.
			str = str.Replace("%url%", $"{timetrackPortalURL}{urlPath}");
			str = str.Replace("%deviceName%", deviceName);
			str = str.Replace("%lateTotalTime%", lateTotalTime);
			str = str.Replace("%absencesVacationsMovements%", absencesVacationsMovements);
			str = str.Replace("%reasonName%", reasonName);

			return str;
		}

		#region Absences

		/// <summary>
		/// Returns a failed result carrying an ErrorType and message at the first check that fails.
		/// On success it returns the absences produced by ProcessSingleDayAbsence.
		/// </summary>
		public ResultDto<List<AbsenceDto>> CheckAbsencesToAddOrEdit(
			AbsenceDto absenceDto,
			Guid idEmployee,
			DateTime startDate,
			DateTime endDate,
			Guid idReason,
			string comments,
			bool consecutiveDays,
			string absenceJustificationPath,
			string portalUrl)
		{
			// Both the reason and the employee are taken from the in-memory auxiliary tables.
			ReasonDto reason = _logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.IdReasons == idReason);
			if (reason == null)
			{
				return new ResultDto<List<AbsenceDto>>
				{
					Success = false,
					ErrorType = ErrorType.ReasonNotFound,
					ErrorMessage = Resx.ReasonForAbsenceNotFound
				};
			}

			EmployeeDto employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
			if (employee == null)
			{
				return new ResultDto<List<AbsenceDto>>
				{
					Success = false,
					ErrorType = ErrorType.EmployeeNotFound,
					ErrorMessage = Resx.EmployeeNotFound
				};
			}

			// A span counts as several days only if it crosses a date and lasts over 24 hours. For
			// example, 09:00 to 10:00 the next day (25 h) is split per day, while 09:00 to 08:00
			// the next day (23 h) is handled as one absence.
			bool isMultiDayAbsence = startDate.Date < endDate.Date && (endDate - startDate).TotalHours > 24;

			// An edit keeps the passed DTO, whose Reason still holds the old reason. The quota
			// release below relies on that.
			if (absenceDto == null || absenceDto.IsNew)
			{
				absenceDto = new AbsenceDto()
				{
					IdEmployees = idEmployee,
					DateOfProccess = startDate.Date,
					StartDate = startDate,
					EndDate = endDate,
					Reason = idReason,
					Comments = comments,
					IsNew = true
				};
			}
			else if (isMultiDayAbsence)
			{
				// Edits are limited to a single day's span; only new absences may cover several
				// days.
				return new ResultDto<List<AbsenceDto>>
				{
					Success = false,
					ErrorType = ErrorType.TryingToEditAbsenceMoreThanOneDay,
					ErrorMessage = $"{Resx.YouAreTryingToEditAnAbsenceToMoreThanOneDay} {employee.Number} - {employee.Name}"
				};
			}

			// The query window is widened by a day on each side; the overlap test below makes the
			// actual decision.
			var absences = _logic.Database.GetAbsencesWithReasonListDto(new List<Guid> { idEmployee }, startDate: startDate.Date.AddDays(-1), endDate: endDate.AddDays(1));
			foreach (var absencesExcl in absences)
			{
				if (SharedUtils.IsSystemFault(absencesExcl.Reason.IdReasons, true))
				{
					continue;
				}
				if (absenceDto.IdAbsences == absencesExcl.IdAbsences)
				{
					continue;
				}
				// Any absence whose span overlaps the requested range counts as a clash.
				// System-fault reasons and the absence being edited are skipped above.
				if (absencesExcl.StartDate <= endDate && absencesExcl.EndDate >= startDate)
				{
					return new ResultDto<List<AbsenceDto>>
					{
						Success = false,
						ErrorType = ErrorType.ThereIsAnAbsenceInTheSameTimePeriod,
						ErrorMessage = $"{Resx.AlreadyThereIsAnAbsenceInThisPeriodOfTimeForTheEmployeeNumber} {employee.Number} - {employee.Name}"
					};
				}
			}

			// Vacations are loaded only when the reason does not delete vacation days. The same
			// list, possibly null, is passed on to each day's processing.
			var vacations = !reason.DeleteVacationDay ? _logic.Database.GetVacationListDto(idEmployeesList: new List<Guid> { idEmployee }, startDate: startDate, endDate: endDate) : null;
			if (!reason.DeleteVacationDay && vacations != null && vacations.Count > 0)
			{
				return new ResultDto<List<AbsenceDto>>()
				{
					Success = false,
					ErrorType = ErrorType.ThereIsAlreadyAVacationInTheTimePeriod,
					ErrorMessage = $"{Resx.ThereAreAlreadyHolidaysInThisTimePeriodForTheEmployeeNumber} {employee.Number} - {employee.Name}"
				};
			}

			var changingAbsence = false;
			if (!absenceDto.IsNew && absenceDto.Reason != idReason)
			{
				// On an edit that changes the reason, the old reason's quota is released first, so
				// CheckReasonsContingent does not count this absence against either reason twice.
				changingAbsence = true;
				_logic.Core.DeleteEmployeeContingent(absenceDto.Reason.ToString(), idEmployee.ToString(), startDate, endDate, consecutiveDays);
			}
			// An empty string means the quota allows the absence; any other value is the message
			// returned to the user.
			string strCheckReasonsContingent = _logic.Core.CheckReasonsContingent(idEmployee.ToString(), employee.Number.ToString(), idReason.ToString(), startDate, endDate, consecutiveDays, absenceDto.IsNew, changingAbsence, absenceDto.IdAbsences.ToString());
			if (strCheckReasonsContingent != "")
			{
				// The absence stays as it was, so the old reason's quota, released above, is
				// counted again from the absences.
				if (changingAbsence)
					_logic.Core.RecalcEmployeeContingentValues(idEmployee, startDate, absenceDto.Reason);
				return new ResultDto<List<AbsenceDto>>()
				{
					Success = false,
					ErrorType = ErrorType.ThereAreNotEnoughHolidaysForTheEmployee,
					ErrorMessage = strCheckReasonsContingent
				};
			}

			// The stored approval record of the absence is deleted only when the logged-in
			// employee edits their own absence.
			if (!absenceDto.IsNew && _logic.EmployeeDetails.Employee.IdEmployees == idEmployee)
			{
				_logic.Database.DeleteApprovalDtoByIdGeneral(absenceDto.IdAbsences);
			}

			// verificar se aprova ou nao
			bool needApprove = true;
			// Users with admin approval keep needApprove true. For everyone else
			// CheckApprovedOrNot decides from the automatic-approval setting, the requester and
			// the target employee.
			if (!_logic.EmployeeDetails.User.AdminApprovalBool)
			{
				needApprove = _logic.Core.CheckApprovedOrNot("absences", absenceDto.IdAbsences, _logic.EmployeeDetails.Employee.IdEmployees, idEmployee, _logic.EmployeeDetails.User.AutomaticApproval, absenceDto.IsNew, true, idReason);
			}

			var isApproved = true;
			// isApproved stays true unless superior approval is required; then it follows the
			// logged-in user's admin approval flag.
			if (_logic.Parameters.ParametersDto.NeedApprovedBySuperior)
			{
				isApproved = _logic.EmployeeDetails.User.AdminApprovalBool;
			}

			// The default comment records the current time and the absence employee's name, not
			// the logged-in user's.
			if (string.IsNullOrWhiteSpace(comments))
			{
				if (absenceDto.IsNew)
				{
					comments = "Criada em " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " por " + employee.Name;
				}
				else
				{
					comments = "Editada em " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " por " + employee.Name;
				}
			}

			// A null result means the duration is acceptable for this reason.
			Core.DurationValidationResult durationResult = ValidateAbsenceDuration(reason, startDate, endDate, employee);
			if (durationResult != null)
			{
				// Nothing is saved, so the quotas that the checks above charged or released are
				// counted again from the absences.
				_logic.Core.RecalcEmployeeContingentValues(idEmployee, startDate, idReason);
				if (changingAbsence)
					_logic.Core.RecalcEmployeeContingentValues(idEmployee, startDate, absenceDto.Reason);
				return new ResultDto<List<AbsenceDto>>()
				{
					Success = false,
					ErrorType = durationResult.ErrorType,
					ErrorMessage = durationResult.ErrorMessage
				};
			}

			// Schedules span from two days before to the end of the day after, and work summaries
			// from one day before to one day after. Both are loaded once and shared by every
			// per-day call.
			Dictionary<DateTime, ScheduleDto> schedules = GetSchedulesDictionary(idEmployee, startDate.AddDays(-2), SharedUtils.GetEndDay(endDate.AddDays(1)), false, null, null, null, null, null, null, null, null, null, null, null, false, null, null);
			List<WorkResumeAggregateDto> workResumes = _logic.Database.GetWorkResumeAggregate(new List<Guid> { idEmployee }, startDate.AddDays(-1), endDate.AddDays(1), false, false, false, false, false, false, false);

			if (isMultiDayAbsence)
			{
				// Example: Monday 09:00 to Wednesday 17:00 becomes Monday 00:00 through the end of
				// Wednesday as GetEndDay gives it. The loop then visits Monday, Tuesday and
				// Wednesday at midnight and stops at Thursday.
				startDate = startDate.Date;
				endDate = SharedUtils.GetEndDay(endDate);
				List<AbsenceDto> createdAbsences = new List<AbsenceDto>();
				List<string> errors = new List<string>();
				for (DateTime day = startDate; day <= endDate; day = day.AddDays(1))
				{
					AbsenceDto dayAbsence = new AbsenceDto()
					{
						IdEmployees = idEmployee,
						DateOfProccess = day.Date,
						StartDate = day,
						EndDate = day,
						Reason = idReason,
						Comments = comments,
						IsNew = true
					};
					// Each day gets its own new absence, starting and ending at that day's
					// midnight. The last two arguments pass the whole normalized range.
					ResultDto<List<AbsenceDto>> dayResult = ProcessSingleDayAbsence(dayAbsence, idEmployee, day, day, idReason, comments, consecutiveDays, absenceJustificationPath, portalUrl, reason, employee, needApprove, isApproved, vacations, schedules, workResumes, startDate, endDate);
					if (!dayResult.Success)
					{
						if (!string.IsNullOrEmpty(dayResult.ErrorMessage))
						{
							errors.Add(dayResult.ErrorMessage);
						}
					}
					else if (dayResult.Data != null && dayResult.Data.Count > 0)
					{
						createdAbsences.AddRange(dayResult.Data);
					}
				}
				// If any day failed, the whole call fails with one message per line. Days that
				// succeeded are not undone here.
				if (errors.Count > 0)
				{
					return new ResultDto<List<AbsenceDto>>()
					{
						Success = false,
						ErrorType = ErrorType.Error,
						ErrorMessage = string.Join(Environment.NewLine, errors)
					};
				}
				if (createdAbsences.Count > 0)
				{
					return new ResultDto<List<AbsenceDto>>()
					{
						Success = true,
						Data = createdAbsences
					};
				}
			}
			else
			{
				// A single-day request keeps the passed DTO, new or edited, with its original
				// start and end times.
				ResultDto<List<AbsenceDto>> dayResult = ProcessSingleDayAbsence(absenceDto, idEmployee, startDate, endDate, idReason, comments, consecutiveDays, absenceJustificationPath, portalUrl, reason, employee, needApprove, isApproved, vacations, schedules, workResumes, startDate, endDate);
				// A refused day saves nothing, so the quotas that the checks above charged or
				// released are counted again from the absences.
				if (!dayResult.Success)
				{
					_logic.Core.RecalcEmployeeContingentValues(idEmployee, startDate, idReason);
					if (changingAbsence)
						_logic.Core.RecalcEmployeeContingentValues(idEmployee, startDate, absenceDto.Reason);
				}
				return dayResult;
			}

			// Reached only when the multi-day loop produced neither errors nor absences.
			return new ResultDto<List<AbsenceDto>>()
			{
				Success = false,
				ErrorType = ErrorType.Error,
				ErrorMessage = Resx.Error
			};
		}

		#endregion
	}
}
