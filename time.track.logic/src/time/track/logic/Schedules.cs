using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track.logic {
	public class Schedules {
		private readonly Logic _logic;

		public ScheduleDto SchedulesDto { get; set; }
		public ScheduleDto SchedulesDayBefore { get; set; }
		public ScheduleDto SchedulesDayAfter { get; set; }


		/// <summary>
		/// Nova classe schedules quando não existe employeeSchedule
		/// </summary>
		/// <param name="logic"></param>
		public Schedules(Logic logic) {
			_logic = logic;
			SchedulesDto = new ScheduleDto();
		}

		/// <summary>
		/// Nova classe schedules quando já existe o id do horário
		/// </summary>
		/// <param name="logic"></param>
		/// <param name="idSchedules"></param>
		public Schedules(Logic logic, string idSchedules) {
			_logic = logic;

			InitialiseClassVariables();

			SchedulesDto = _logic.Database.GetScheduleDto(Guid.Parse(idSchedules));
			if (SchedulesDto is null) {
				// DeepClone keeps this instance's derived fields from writing into the shared
				// auxiliary table entry.
				SchedulesDto = _logic.AuxiliarTables.Schedules.Where(x => x.IdSchedules == AppIdentifiers.idSchedules).FirstOrDefault().DeepClone();
			}

			// The duration fields are stored as DateTime values and only their time of day counts.
			// Example: NotDiscountBreakIfWorkLessThan at 04:30 gives 270 minutes.
			SchedulesDto.TsExpectedWorkHours = SchedulesDto.MinWorkHours.TimeOfDay;
			SchedulesDto.TsIsentoBreakTime = SchedulesDto.IsentoBreakTime.TimeOfDay;
			SchedulesDto.NotDiscountBreakIfWorkLessThanMinutes = (SchedulesDto.NotDiscountBreakIfWorkLessThan.Hour * 60) +
																 SchedulesDto.NotDiscountBreakIfWorkLessThan.Minute;

			SchedulesDto.IsEmpty = SchedulesDto.IdSchedules == AppIdentifiers.idSchedules;
			SchedulesDto.EmployeeHasSchedule = SchedulesDto.IdSchedules != AppIdentifiers.idSchedules;

			// If the requested id is not found, the placeholder schedule is cloned in its place.
			// The mismatch then marks the DTO as empty and without a schedule.
			if (SchedulesDto.IdSchedules.ToString() != idSchedules) {
				SchedulesDto.EmployeeHasSchedule = false;
				SchedulesDto.IsEmpty = true;
			} else {
				SchedulesDto.EmployeeHasSchedule = true;
			}
		}

		/// <summary>
		/// Nova classe schedules quando tenho idEmployee e data
		/// </summary>
		/// <param name="logic"></param>
		/// <param name="idEmployee"></param>
		/// <param name="date"></param>
		public Schedules(Logic logic, string idEmployee, DateTime date) : this(logic, idEmployee, date, false, false, true, false) {
		}


		public Schedules(Logic logic, Guid idEmployees, Guid idSchedules, DateTime date, ScheduleDto scheduleDayBefore, bool changedSchedule) {
			_logic = logic;

			InitialiseClassVariables();

			SchedulesDto.IdEmployees = idEmployees;
			SchedulesDto.Date = date;

			if (idSchedules != AppIdentifiers.idSchedules && idSchedules != Guid.Empty) {
				var sc = _logic.AuxiliarTables.Schedules.Where(x => x.IdSchedules == idSchedules).FirstOrDefault();
				if (sc != null) {
					// DeepClone keeps the fields set below from writing into the shared
					// auxiliary entry.
					SchedulesDto = sc.DeepClone();
					SchedulesDto.ChangedSchedule = changedSchedule;
					SchedulesDto.SchoolSchedule = false;
					SchedulesDto.EmployeeHasSchedule = true;
					SchedulesDto.IdEmployees = idEmployees;
					SchedulesDto.Date = date;
				}
			}

			// The day before is always ignored here; the caller supplies it through
			// scheduleDayBefore, and null means no previous-day bound.
			BindDate(true, false, scheduleDayBefore);
			LoadScheduleBreaks(SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
		}
		/// <summary>
		/// The date is truncated to midnight. The isMovement path still receives the full time,
		/// because it needs the clocking moment.
		/// </summary>
		public Schedules(Logic logic, string idEmployee, DateTime date, bool loadDetails, bool loadBreaks, bool ignoreDayBeforeAndAfter, bool isMovement) {
			_logic = logic;

			InitialiseClassVariables();
			SchedulesDto.IdEmployees = Guid.Parse(idEmployee);
			SchedulesDto.Date = date.Date;

			// Se for da tabela de movimentos, fazer o cálculo para selecionar o horário certo para obter os horários da entrada e da saída
			if (isMovement) {
				GetScheduleFromMovementDate(date);
				return;
			}

			DataTable dtSchedule;
			bool changedSchedule, schoolSchedule;
			// 1º Existe algum horário
			if (HasEmployeeSchedule(idEmployee, date, out dtSchedule, out changedSchedule, out schoolSchedule)) {
				BindClassVariables(dtSchedule.Rows[0]);
				SchedulesDto.ChangedSchedule = changedSchedule;
				SchedulesDto.SchoolSchedule = schoolSchedule;
				SchedulesDto.EmployeeHasSchedule = true;
				SchedulesDto.IdEmployees = Guid.Parse(idEmployee);
				SchedulesDto.Date = date.Date;
			}

			if (loadDetails) {
				// The same flag suppresses both the previous and the next day lookups.
				BindDate(ignoreDayBeforeAndAfter, ignoreDayBeforeAndAfter, null);
			}
			if (loadBreaks) {
				LoadScheduleBreaks(SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
			}
		}

		/// <summary>
		/// Carrega o horário do dia e dos dias antes e depois (caso a data pertença a esse dia)
		/// </summary>
		/// <param name="movementDate"></param>
		private void GetScheduleFromMovementDate(DateTime movementDate) {
			// Definir o dia inicial do horário e o dia final do horário
			DateTime startOfDay = movementDate.Date;
			DateTime endOfDay = startOfDay.GetEndDay();

			// 1º - Verificar se o registo existe dentro do intervalo do dia dos horários (dia atual)
			// 2º - Se o registo for antes do dia dos horário, confirmar se encontra dentro do dia anterior
			// 2.1 - Confirmar que o dia seguinte não tem horário associado
			// 3º - Se o registo for depois do dia do horário, confirmar se encontra dentro do dia seguinte
			// 3.1 - Confirmar que o dia anterior não tem horário associado

			// 1º Passo
			if (!CheckAndInitializeSchedule(movementDate, ref startOfDay, ref endOfDay)) {
				//2º Passo
				// 2.1 - Confirmar que o dia seguinte/anterior não tem horário associado
				DateTime movementDateToTest;
				// The clocking lies outside the default window, so only the neighbour on that side
				// can own it. A time after the end tries the next day and a time before the start
				// tries the previous day.
				if (movementDate > endOfDay || movementDate < startOfDay) {
					movementDateToTest = movementDate > endOfDay ? movementDate.AddDays(1) : movementDate.AddDays(-1);
					CheckAndInitializeSchedule(movementDateToTest, ref startOfDay, ref endOfDay);
				} else {
					// 3º Passo
					DateTime prevMovementDate = movementDate.AddDays(-1);
					DateTime nextMovementDate = movementDate.AddDays(1);
					if (!CheckAndInitializeSchedule(prevMovementDate, ref startOfDay, ref endOfDay)) {
						CheckAndInitializeSchedule(nextMovementDate, ref startOfDay, ref endOfDay);
					}
				}
			}
		}

		/// <summary>
		/// Vai buscar o horários da data passada por parâmetro e inicializa os parâmetros caso o registo esteja dentro do intervalo do dia (startOfDay a endOfDay)
		/// </summary>
		/// <param name="movementDate"></param>
		/// <param name="startOfDay"></param>
		/// <param name="endOfDay"></param>
		/// <returns></returns>
		private bool CheckAndInitializeSchedule(DateTime movementDate, ref DateTime startOfDay, ref DateTime endOfDay) {
			DataTable dtSchedule;
			bool changedSchedule, schoolSchedule;

			if (HasEmployeeSchedule(SchedulesDto.IdEmployees.ToString(), movementDate, out dtSchedule, out changedSchedule, out schoolSchedule)) {
				startOfDay = Convert.ToDateTime(dtSchedule.Rows[0]["startOfDay"]);
				endOfDay = Convert.ToDateTime(dtSchedule.Rows[0]["endOfDay"]);

				// The schedule is bound only when the clocking falls inside its window, bounds
				// included. Otherwise the DTO keeps its default empty values.
				if (movementDate >= startOfDay && movementDate <= endOfDay) {
					BindClassVariables(dtSchedule.Rows[0]);
					SchedulesDto.Date = movementDate.Date;
					SchedulesDto.ChangedSchedule = changedSchedule;
					SchedulesDto.SchoolSchedule = schoolSchedule;
					SchedulesDto.EmployeeHasSchedule = true;
					// Both neighbours are ignored here because the window was already chosen from
					// the clocking time itself.
					BindDate(true, true, null);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Verifica se existe Horário para o funcionário
		/// </summary>
		/// <param name="idEmployee"></param>
		/// <param name="date"></param>
		/// <param name="dtSchedule"></param>
		/// <param name="changedSchedule"></param>
		/// <param name="schoolSchedule"></param>
		/// <returns>Retorna true caso exista horário</returns>
		public bool HasEmployeeSchedule(string idEmployee, DateTime date, out DataTable dtSchedule, out bool changedSchedule, out bool schoolSchedule) {
			dtSchedule = new DataTable();
			changedSchedule = false;
			schoolSchedule = false;
			Guid idEmployeeGuid = Guid.Parse(idEmployee);

			//Obter os dados do horário base
			DataTable dtSchAux = _logic.DbMethods.GetEmployeeScheduleFromDate(idEmployee, date);

			//Obter os dados da troca de horário
			DataTable dtChangeAux = _logic.DbMethods.GetEmployeeScheduleChangeFromDate(idEmployee, date);
			List<ScheduleChangeRequestDto> scheduleChangeList = _logic.Database.GetScheduleChangeRequestListDto(new List<Guid>() { idEmployeeGuid }, date.Date, date.GetEndDay());

			// Verificar se o funcionário possui horário normal
			bool hasNormalSchedule = GetHasNormalSchedule(dtSchAux);

			//2º Verificar se existe mudança de horários
			if (GetHasSchedulesChanges(dtChangeAux)) {
				string idScheduleAfter = dtChangeAux.Rows[0]["idScheduleAfter"].ToString();
				DataTable dtScheduleChangeToUse = _logic.DbMethods.GetSchedule(idScheduleAfter);
				if (dtScheduleChangeToUse != null && dtScheduleChangeToUse.Rows.Count > 0) {
					changedSchedule = true;
					dtSchedule = AddColumnsStartAndEndOfDay(dtScheduleChangeToUse, date);
					return true;
				}
			}

			if (scheduleChangeList != null && scheduleChangeList.Count > 0) {
				// Por enquanto so está a ser usado o mais antigo encontrado (datetime)
				var scheduleChange = scheduleChangeList.FirstOrDefault();
				if (scheduleChange != null) {
					// The employee may appear as either party of the change request. Each party
					// takes the schedule stored on its own side of the request.
					if (scheduleChange.IdEmployeesTarget1 == idEmployeeGuid) {
						DataTable dtScheduleChangeToUse = _logic.DbMethods.GetSchedule(scheduleChange.IdSchedulesEmployee1.ToString());
						if (dtScheduleChangeToUse != null && dtScheduleChangeToUse.Rows.Count > 0) {
							changedSchedule = true;
							dtSchedule = AddColumnsStartAndEndOfDay(dtScheduleChangeToUse, date);
							return true;
						}
					} else if (scheduleChange.IdEmployeesTarget2 == idEmployeeGuid) {
						DataTable dtScheduleChangeToUse = _logic.DbMethods.GetSchedule(scheduleChange.IdSchedulesEmployee2.ToString());
						if (dtScheduleChangeToUse != null && dtScheduleChangeToUse.Rows.Count > 0) {
							changedSchedule = true;
							dtSchedule = AddColumnsStartAndEndOfDay(dtScheduleChangeToUse, date);
							return true;
						}
					}
				}
			}

			//3º Obter o horário normal (caso não seja idSchedules = 1)
			if (hasNormalSchedule) {
				dtSchedule = AddColumnsStartAndEndOfDay(dtSchAux, date);
				return true;
			}

			//4º Recolha do Horário Escolar , ele deve vir no lugar do horário Normal 
			//4.1 - Ou seja, se não existir horário normal, deve tentar buscar os horários Escolares
			try {
				DataTable dtEmployeeSchoolSchedule = _logic.DbMethods.GetSchoolSchedulesScalesByEmployeeAndDate(idEmployee, date);
				if (dtEmployeeSchoolSchedule != null && dtEmployeeSchoolSchedule.Rows.Count > 0) {
					// The school timetable is only tried when no normal schedule exists. Any
					// exception here is logged and the method falls through to return false.
					if (LoadSchoolSchedule(date, dtEmployeeSchoolSchedule, ref schoolSchedule, ref dtSchedule)) {
						dtSchedule = AddColumnsStartAndEndOfDay(dtSchedule, date);
						return true;
					}
					return false;
				}
			} catch (Exception e) {
				AppLog.Log.Error(_logic.UseCloud ? _logic.ClientId + " " : "", e);
			}

			return false;
		}

		public DataTable AddColumnsStartAndEndOfDay(DataTable dtSchedule, DateTime date) {
			if (dtSchedule == null || dtSchedule.Rows.Count == 0) {
				return dtSchedule;
			}
			if (!dtSchedule.Columns.Contains("startOfDay")) {
				dtSchedule.Columns.Add("startOfDay", typeof(DateTime));
			}
			if (!dtSchedule.Columns.Contains("endOfDay")) {
				dtSchedule.Columns.Add("endOfDay", typeof(DateTime));
			}

			var dr = dtSchedule.Rows[0];

			//Obter StartOfDay e EndOfDay do Horário do Funcionário
			DateTime startOfDay = new(date.Year, date.Month, date.Day, 0, 0, 0);
			// The empty placeholder schedule keeps midnight as its start. Any other schedule
			// shifts the start by its hour-to-change-day and can begin on the previous day.
			if (dr["idSchedules"].ToString() != AppIdentifiers.idSchedules.ToString()) {
				DateTime hourToChangeDay = Convert.ToDateTime(dr["hourToChangeDay"]);
				bool startPreviousDay = SharedUtils.GetBool(dr["startPreviousDay"], false);
				startOfDay = startOfDay.AddHours(hourToChangeDay.Hour).AddMinutes(hourToChangeDay.Minute);
				if (startPreviousDay) {
					startOfDay = startOfDay.AddDays(-1);
				}
			}

			// Example: start 10 Mar 06:30 gives end 11 Mar 06:29:59.
			DateTime endOfDay = startOfDay.AddDays(1).AddSeconds(-1);

			dr["startOfDay"] = startOfDay;
			dr["endOfDay"] = endOfDay;

			return dtSchedule;
		}

		private bool GetHasSchedulesChanges(DataTable dtChangeAux) {
			if (dtChangeAux == null || dtChangeAux.Rows.Count == 0) {
				return false;
			}

			return true;
		}

		private bool GetHasNormalSchedule(DataTable dtSchAux) {
			// A table whose first row is the placeholder id counts as no normal schedule, the same
			// as an empty or null table.
			if (dtSchAux == null || dtSchAux.Rows.Count == 0 || dtSchAux.Rows[0]["idSchedules"].ToString() == AppIdentifiers.idSchedules.ToString()) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Load das pausas relativas aos horários do dia indicado (data schedules.StartOfDay)
		/// Os horários a ser usados estão compreendidos entre o startOfDay e o endOfDay
		/// </summary>
		public void LoadScheduleBreaks(DateTime startOfDay, DateTime endOfDay) {
			SchedulesDto.BreaksList = new List<BreakDto>();
			if (!SchedulesDto.EmployeeHasSchedule) {
				return;
			}

			// Breaks are linked to the schedule id. An employee without a schedule keeps an empty
			// list.
			SchedulesDto.BreaksList = _logic.AuxiliarTables.Breaks.Where(x => x.IdSchedules == SchedulesDto.IdSchedules).ToList();

			foreach (var breakAux in SchedulesDto.BreaksList) {
				breakAux.EntryHourDate = breakAux.EntryHour.CorrectDate(startOfDay, endOfDay);
				breakAux.ExitHourDate = breakAux.ExitHour.CorrectDate(startOfDay, endOfDay);
				// Tolerance windows are offsets around the anchor time. Start subtracts and stop
				// adds the stored time of day.
				breakAux.StartEntryHourDate = breakAux.EntryHourDate.Add(-breakAux.StartEntryHour.TimeOfDay);
				breakAux.StopEntryHourDate = breakAux.EntryHourDate.Add(breakAux.StopEntryHour.TimeOfDay);
				breakAux.StartExitHourDate = breakAux.ExitHourDate.Add(-breakAux.StartExitHour.TimeOfDay);
				breakAux.StopExitHourDate = breakAux.ExitHourDate.Add(breakAux.StopExitHour.TimeOfDay);
				// This is the span between the two anchor dates. The stored Duration is kept apart
				// in TsDuration.
				breakAux.TsInterval = breakAux.ExitHourDate - breakAux.EntryHourDate;
				breakAux.TsDuration = breakAux.Duration.TimeOfDay;
			}
		}

		public string GetStartStopSchedule() {
			// Both flags are checked, because the constructors can set them separately.
			if (!SchedulesDto.EmployeeHasSchedule || SchedulesDto.IsEmpty) {
				return Resx.WithoutSchedule;
			}

			// An exempt schedule shows its minimum work hours instead of an entry and exit pair.
			if (SchedulesDto.Isento) {
				return Resx.Free + " " + SchedulesDto.MinWorkHours.DateTimeToStringOnlyHourAbbreviated();
			} else {
				return SchedulesDto.EntryHour.DateTimeToStringOnlyHourAbbreviated() + " - " + SchedulesDto.ExitHour.DateTimeToStringOnlyHourAbbreviated();
			}
		}

		/// <summary>
		/// Inicializar as variáveis do algoritmo
		/// </summary>
		private void InitialiseClassVariables() {
			// The placeholder defaults describe the state without a schedule. Every constructor
			// except the first starts from these values, so a failed lookup still leaves a
			// complete DTO.
			SchedulesDto = new ScheduleDto {
				IdEmployees = AppIdentifiers.idEmployee,
				Date = SharedUtils.GetMinimunDate(),
				EmployeeHasSchedule = false,
				IsEmpty = true,
				ChangedSchedule = false,
				SchoolSchedule = false,
				IdSchedules = AppIdentifiers.idSchedules,
				Name = Resx.WithoutSchedule,
				MinWorkHours = SharedUtils.GetMinimunDate(),
				TsExpectedWorkHours = TimeSpan.Zero,
				EntryHour = SharedUtils.GetMinimunDate(),
				ExitHour = SharedUtils.GetMinimunDate(),
				StartEntryHour = SharedUtils.GetMinimunDate(),
				StopEntryHour = SharedUtils.GetMinimunDate(),
				StartExitHour = SharedUtils.GetMinimunDate(),
				StopExitHour = SharedUtils.GetMinimunDate(),
				Isento = false,
				WeekSchedule = false,
				Color = "White",
				TextColor = "Black",
				Abbreviation = string.Empty,
				IgnoreBreakHours = false,
				MinWeekWorkHours = SharedUtils.GetMinimunDate(),
				HourToChangeDay = SharedUtils.GetMinimunDate(),
				StartPreviousDay = false,
				Code = string.Empty,
				IsentoBreakTime = SharedUtils.GetMinimunDate(),
				TsIsentoBreakTime = TimeSpan.Zero,
				Fixed1 = false,
				FixedStart1 = SharedUtils.GetMinimunDate(),
				FixedStop1 = SharedUtils.GetMinimunDate(),
				Fixed2 = false,
				FixedStart2 = SharedUtils.GetMinimunDate(),
				FixedStop2 = SharedUtils.GetMinimunDate(),
				NotDiscountBreakIfWorkLessThan = SharedUtils.GetMinimunDate(),
				NotDiscountBreakIfWorkLessThanMinutes = 0,
				AvailableToAllDepartments = true,
				Enabled = true,
				WeeklyComplementaryBreak = false,
				WeeklyRequiredBreak = false,
				ToleranceWeekIsento = SharedUtils.GetMinimunDate(),
				MonthIsento = false,
				MinMonthWorkHours = SharedUtils.GetMinimunDate(),
				ToleranceMonthIsento = SharedUtils.GetMinimunDate(),
				CountAsNightHours = false,
				BreaksList = new List<BreakDto>(),

				StartOfDay = SharedUtils.GetMinimunDate(),
				EndOfDay = SharedUtils.GetMinimunDate().GetEndDay(),
				EntryHourDate = SharedUtils.GetMinimunDate(),
				StartEntryHourDate = SharedUtils.GetMinimunDate(),
				StopEntryHourDate = SharedUtils.GetMinimunDate(),
				ExitHourDate = SharedUtils.GetMinimunDate(),
				StartExitHourDate = SharedUtils.GetMinimunDate(),
				StopExitHourDate = SharedUtils.GetMinimunDate(),
				FixedStart1Date = SharedUtils.GetMinimunDate(),
				FixedStop1Date = SharedUtils.GetMinimunDate(),
				FixedStart2Date = SharedUtils.GetMinimunDate(),
				FixedStop2Date = SharedUtils.GetMinimunDate(),

				MaxEmpQuant = 1,
				MinEmpQuant = 1,
				ScaleSchedule = false,
				ScheduleOrder = 0
			};
		}

		/// <summary>
		/// Atribui os dados do horário obtido na BD à class schedules local
		/// </summary>
		/// <param name="dr"></param>
		private void BindClassVariables(DataRow dr) {
			try {
				// Any mapping failure is logged and the previous DTO is kept. The placeholder
				// defaults from InitialiseClassVariables then remain in force.
				SchedulesDto = SharedUtils.MapDataRowToObject<ScheduleDto>(dr);

				SchedulesDto.TsExpectedWorkHours = SchedulesDto.MinWorkHours.TimeOfDay;
				SchedulesDto.TsIsentoBreakTime = SchedulesDto.IsentoBreakTime.TimeOfDay;
				SchedulesDto.NotDiscountBreakIfWorkLessThanMinutes = (SchedulesDto.NotDiscountBreakIfWorkLessThan.Hour * 60) +
																	 SchedulesDto.NotDiscountBreakIfWorkLessThan.Minute;

				// The placeholder id means no schedule. IsEmpty and EmployeeHasSchedule are always
				// opposites here.
				SchedulesDto.IsEmpty = SchedulesDto.IdSchedules == AppIdentifiers.idSchedules;
				SchedulesDto.EmployeeHasSchedule = SchedulesDto.IdSchedules != AppIdentifiers.idSchedules;

			} catch (Exception e) {
				AppLog.Log.Error("", e);
			}

		}

		private void BindDate(bool ignoreDayBefore, bool ignoreDayAfter, ScheduleDto scheduleDayBefore) {
			if (!ignoreDayBefore) {
				// The day before is built with loadDetails but with both neighbours ignored, so
				// its own StartOfDay and EndOfDay exist while the lookup stops after one step.
				scheduleDayBefore = new Schedules(_logic, SchedulesDto.IdEmployees.ToString(), SchedulesDto.Date.AddDays(-1), true, false, true, false).SchedulesDto;
			}

			// StartOfDay is the date plus the hour-to-change-day, moved back one day when the
			// schedule starts on the previous day. Example: date 10 Mar, HourToChangeDay 22:00,
			// StartPreviousDay true gives 9 Mar 22:00.
			SchedulesDto.StartOfDay = SchedulesDto.Date.Add(SchedulesDto.HourToChangeDay.TimeOfDay).AddDays(SchedulesDto.StartPreviousDay ? -1 : 0);
			// analisar se foi corrigido o horário para começar no dia seguinte por o horário do dia anterior ter mais do que 24 H

			if (scheduleDayBefore != null) {
				// When the previous day's window runs past this day's nominal start, the start is
				// pushed one second after it so consecutive days never overlap. It is only pushed
				// if the previous day has a real schedule or this day has none, so a scheduled day
				// keeps its start over an unscheduled previous day.
				if (SchedulesDto.StartOfDay < scheduleDayBefore.EndOfDay) {
					if ((scheduleDayBefore.EmployeeHasSchedule) || (!SchedulesDto.EmployeeHasSchedule)) {
						SchedulesDto.StartOfDay = scheduleDayBefore.EndOfDay.AddSeconds(1);
					}
				}
			}

			// The day window always spans 23:59:59 from its start. Example: start 9 Mar 22:00
			// gives end 10 Mar 21:59:59.
			SchedulesDto.EndOfDay = SchedulesDto.StartOfDay.Add(new TimeSpan(23, 59, 59));

			// An exempt schedule has no fixed hours, so every entry and exit bound collapses onto
			// the day window edges.
			if (SchedulesDto.Isento) {
				// Em caso de ser isento assume sempre a mesma entrada e saída (neste caso o início e o fim do dia)
				SchedulesDto.EntryHourDate = SchedulesDto.StartOfDay;
				SchedulesDto.StartEntryHourDate = SchedulesDto.StartOfDay;
				SchedulesDto.StopEntryHourDate = SchedulesDto.StartOfDay;
				SchedulesDto.ExitHourDate = SchedulesDto.EndOfDay;
				SchedulesDto.StartExitHourDate = SchedulesDto.EndOfDay;
				SchedulesDto.StopExitHourDate = SchedulesDto.EndOfDay;
			} else {
				// Corrigir todas as datas dos horários para terem o dia atual
				SchedulesDto.EntryHourDate = SchedulesDto.EntryHour.CorrectDate(SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
				SchedulesDto.StartEntryHourDate = SchedulesDto.EntryHourDate.Add(-SchedulesDto.StartEntryHour.TimeOfDay);
				SchedulesDto.StopEntryHourDate = SchedulesDto.EntryHourDate.Add(SchedulesDto.StopEntryHour.TimeOfDay);
				SchedulesDto.ExitHourDate = SchedulesDto.ExitHour.CorrectDate(SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
				SchedulesDto.StartExitHourDate = SchedulesDto.ExitHourDate.Add(-SchedulesDto.StartExitHour.TimeOfDay);
				SchedulesDto.StopExitHourDate = SchedulesDto.ExitHourDate.Add(SchedulesDto.StopExitHour.TimeOfDay);

				SchedulesDto.FixedStart1Date = SchedulesDto.FixedStart1.CorrectDate(SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
				SchedulesDto.FixedStop1Date = SchedulesDto.FixedStop1.CorrectDate(SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
				SchedulesDto.FixedStart2Date = SchedulesDto.FixedStart2.CorrectDate(SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
				SchedulesDto.FixedStop2Date = SchedulesDto.FixedStop2.CorrectDate(SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);

			}

			// An unscheduled day ends one second before the next scheduled day starts, so a
			// clocking between them belongs to this day and not to both. The recursive lookup
			// passes true for both ignore flags, so it does not recurse again.
			if (!SchedulesDto.EmployeeHasSchedule && !ignoreDayAfter) {
				Schedules schedulesAfter = new(_logic, SchedulesDto.IdEmployees.ToString(), SchedulesDto.Date.AddDays(1), true, false, true, false);
				if (schedulesAfter != null && schedulesAfter.SchedulesDto.EmployeeHasSchedule) {
					SchedulesDto.EndOfDay = schedulesAfter.SchedulesDto.StartOfDay.AddSeconds(-1);

					if ((scheduleDayBefore == null) || (!scheduleDayBefore.EmployeeHasSchedule)) {
						//Se não houver ScheduleDayBefore e o StartOfDay não for ao dia certo
						//a característica do horário começa por ex.: no dia seguinte (então analisa)
						if ((SchedulesDto.EndOfDay - SchedulesDto.StartOfDay).TotalHours >= 24) {
							SchedulesDto.StartOfDay = SchedulesDto.EndOfDay.Add(-new TimeSpan(23, 59, 59));
						}
					}
				}
			}
		}

		/// <summary>
		/// A school scale becomes one synthetic schedule row. Entry is the earliest class start,
		/// exit is the latest class end, and work hours are the sum of class lengths. Example:
		/// 08:00-10:00 and 14:00-15:30 give entry 08:00, exit 15:30 and 03:30 of work.
		/// </summary>
		private bool LoadSchoolSchedule(DateTime date, DataTable dtEmployeeSchoolSchedule, ref bool schoolSchedule, ref DataTable dtSchedule) {
			dtSchedule = new DataTable();
			// Configurar colunas da DataTable
			ConfigureScheduleDataTable(dtSchedule);

			DateTime workHours = date.Date;
			DateTime entryHour = date.Date;
			DateTime exitHour = date.Date;
			bool isFirstOccurency = true;

			// Obter todos os SchoolSchedules
			DataTable dtSchoolSchedules = _logic.DbMethods.GetAllSchoolSchedules();
			if (dtSchoolSchedules != null && dtSchoolSchedules.Rows.Count > 0) {
				// Obter os IDs dos horários para o dia atual
				foreach (var idSchoolSchedule in GetSplitArray(date.DayOfWeek, dtEmployeeSchoolSchedule)) {
					// Buscar horários
					var selectedSchoolSchedule = dtSchoolSchedules.Select("idSchoolSchedules = '" + idSchoolSchedule.Trim() + "'");

					// Entries that are missing or not in HH:mm:ss are skipped, so they add no
					// time.
					if (selectedSchoolSchedule.Length > 0 && DateTime.TryParseExact(selectedSchoolSchedule[0]["startTime"].ToString(), "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var startTime) && DateTime.TryParseExact(selectedSchoolSchedule[0]["endTime"].ToString(), "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var endTime)) {
						startTime = date.Date.Add(startTime.TimeOfDay);
						endTime = date.Date.Add(endTime.TimeOfDay);

						if (isFirstOccurency) {
							entryHour = startTime;
							exitHour = endTime;
							// workHours starts at midnight of the date, so its time of day carries
							// the summed duration.
							workHours = workHours.Add(endTime - startTime);
							isFirstOccurency = false;
						} else {
							workHours = workHours.Add(endTime - startTime);
							if (startTime < entryHour) {
								entryHour = startTime;
							}
							if (endTime > exitHour) {
								exitHour = endTime;
							}
						}
					}
				}

				// The values follow the column order of ConfigureScheduleDataTable exactly. A
				// reorder on either side moves values into the wrong columns.
				dtSchedule.Rows.Add(
					dtEmployeeSchoolSchedule.Rows[0]["idSchoolSchedulesScales"].ToString(),
					dtEmployeeSchoolSchedule.Rows[0]["name"].ToString(),
					workHours,
					entryHour,
					exitHour,
					date.Date,
					date.Date,
					date.Date,
					date.Date,
					false, // isento
					"", // idProfile
					0, // ignoreBreakHours
					false, // weekSchedule
					date.Date,
					date.ToString("yyyy-MM-dd HH:mm:ss"),
					false, // startPreviousDay
					0, // minEmpQuant
					0, // maxEmpQuant
					"", // abbreviation
					"White", // color
					"Black", // textColor
					date.Date,
					false, // fixed1
					date.Date,
					date.Date,
					false, // fixed2
					date.Date,
					date.Date,
					"", // code
					date.Date,
					true, // availableToAllDepartments	
					true, //enabled	
					false, //weeklyComplementaryBreak
					false, //weeklyRequiredBreak
					date.Date, //toleranceWeekIsento
					false, //monthIsento
					date.Date, //minMonthWorkHours
					date.Date //toleranceMonthIsento
					);

				// The flag is set even when no entry parsed. The row then has zero work hours and
				// entry and exit at midnight.
				schoolSchedule = true;
				return true;
			} else {
				// No timetable catalogue means the employee has no schedule, even when a scale is
				// assigned.
				return false;
			}
		}

		private void ConfigureScheduleDataTable(DataTable dtSchedule) {
			dtSchedule.Columns.Add("idSchedules", typeof(string));
			dtSchedule.Columns.Add("name", typeof(string));
			dtSchedule.Columns.Add("minWorkHours", typeof(DateTime));
			dtSchedule.Columns.Add("entryHour", typeof(DateTime));
			dtSchedule.Columns.Add("exitHour", typeof(DateTime));
			dtSchedule.Columns.Add("startEntryHour", typeof(DateTime));
			dtSchedule.Columns.Add("stopEntryHour", typeof(DateTime));
			dtSchedule.Columns.Add("startExitHour", typeof(DateTime));
			dtSchedule.Columns.Add("stopExitHour", typeof(DateTime));
			dtSchedule.Columns.Add("isento", typeof(bool));
			dtSchedule.Columns.Add("idProfile", typeof(string));
			dtSchedule.Columns.Add("ignoreBreakHours", typeof(int));
			dtSchedule.Columns.Add("weekSchedule", typeof(bool));
			dtSchedule.Columns.Add("minWeekWorkHours", typeof(DateTime));
			// This column is text, unlike the other time columns, because it holds the formatted
			// date.
			dtSchedule.Columns.Add("hourToChangeDay", typeof(string));
			dtSchedule.Columns.Add("startPreviousDay", typeof(bool));
			dtSchedule.Columns.Add("minEmpQuant", typeof(int));
			dtSchedule.Columns.Add("maxEmpQuant", typeof(int));
			dtSchedule.Columns.Add("abbreviation", typeof(string));
			dtSchedule.Columns.Add("color", typeof(string));
			dtSchedule.Columns.Add("textColor", typeof(string));
			dtSchedule.Columns.Add("isentoBreakTime", typeof(DateTime));
			dtSchedule.Columns.Add("fixed1", typeof(bool));
			dtSchedule.Columns.Add("fixedStart1", typeof(DateTime));
			dtSchedule.Columns.Add("fixedStop1", typeof(DateTime));
			dtSchedule.Columns.Add("fixed2", typeof(bool));
			dtSchedule.Columns.Add("fixedStart2", typeof(DateTime));
			dtSchedule.Columns.Add("fixedStop2", typeof(DateTime));
			dtSchedule.Columns.Add("code", typeof(string));
			dtSchedule.Columns.Add("notDiscountBreakIfWorkLessThan", typeof(DateTime));
			dtSchedule.Columns.Add("availableToAllDepartments", typeof(bool));
			dtSchedule.Columns.Add("enabled", typeof(bool));
			dtSchedule.Columns.Add("weeklyComplementaryBreak", typeof(bool));
			dtSchedule.Columns.Add("weeklyRequiredBreak", typeof(bool));
			dtSchedule.Columns.Add("toleranceWeekIsento", typeof(DateTime));
			dtSchedule.Columns.Add("monthIsento", typeof(bool));
			dtSchedule.Columns.Add("minMonthWorkHours", typeof(DateTime));
			dtSchedule.Columns.Add("toleranceMonthIsento", typeof(DateTime));
		}
		/// <summary>
		/// Each weekday column holds a comma-separated list of school schedule ids. An empty value
		/// gives no ids, so the day adds no work.
		/// </summary>
		private string[] GetSplitArray(DayOfWeek dayOfWeek, DataTable dtEmployeeSchoolSchedule) {
			string daySchoolSchedule = "";
			switch (dayOfWeek) {
				case DayOfWeek.Monday:
					daySchoolSchedule = "mondaySchoolSchedules";
					break;
				case DayOfWeek.Tuesday:
					daySchoolSchedule = "tuesdaySchoolSchedules";
					break;
				case DayOfWeek.Wednesday:
					daySchoolSchedule = "wednesdaySchoolSchedules";
					break;
				case DayOfWeek.Thursday:
					daySchoolSchedule = "thursdaySchoolSchedules";
					break;
				case DayOfWeek.Friday:
					daySchoolSchedule = "fridaySchoolSchedules";
					break;
				case DayOfWeek.Saturday:
					daySchoolSchedule = "saturdaySchoolSchedules";
					break;
				case DayOfWeek.Sunday:
					daySchoolSchedule = "sundaySchoolSchedules";
					break;
			}

			if (!string.IsNullOrEmpty(daySchoolSchedule)) {
				var value = dtEmployeeSchoolSchedule.Rows[0][daySchoolSchedule].ToString();
				if (!string.IsNullOrEmpty(value)) {
					return value.Split(',');
				}
			}

			return new string[0];
		}
	}
}
