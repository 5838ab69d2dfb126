using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using DataLayer;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track.logic
{
    public partial class Core
    {
        #region UpdateAbsence
		private bool alreadyExists(DateTime startDate, DateTime endDate, string idEmp)
		{
		    try
		    {
				// Any vacation row for this employee that the lookup returns for the range counts
				// as a clash. A failed lookup is logged and reported as no clash.
				List<VacationDto> result = _logic.Database.GetVacationListDto(new List<Guid> { new Guid(idEmp) }, startDate, endDate);
				if (result != null && result.Count > 0)
					return true;

		    }
		    catch (Exception ex)
		    {
				AppLog.Log.Error("alreadyExists (alreadyExists) -", ex);
		    }
		    return false;

		}

		private bool alreadyExistsAbsences(string idEmployee, DateTime startDate, DateTime endDate)
		{
			// An end at midnight stands for that whole day, so the end day is checked as well.
			// Each pass asks for absences from that day through endDate, so the first day with a
			// match returns true.
			if (endDate == endDate.Date)
				endDate = endDate.GetEndDay();
			for (var date = startDate; date <= endDate; date = date.AddDays(1))
			{
				DataTable absences = _logic.DbMethods.GetEmployeeAbsencesFromDate(idEmployee, date, endDate, date, false, false);
				if (absences != null && absences.Rows.Count > 0)
				{
					return true;
				}
			}

			return false;

		}

		/// <summary>
		/// Grava as novas alteracoes sobre vacations
		/// </summary>
		/// <returns>Devolve 1 se foi sucesso (positivo).
		/// Devolve 0 se erro tecnico (negativo).
		/// Devolve -1 caso o periodo selecionado já contenha outra absencia anterior (negativo).
		/// Devolve -2 caso o periodo selecionado seja nao nulo (meio dia e dia completo).
		/// Devolve -3 caso o periodo selecionado não possua ferias no departamento do funcionario.
		/// Devolve -4 caso o numero de dias de ferias calculados seja menor ou igual a 0.
		/// Devolve -5 caso o numero de dias de ferias selecionado seja superior ao total de ferias.
		/// Devolve -6 caso já exista uma ausencia para o dia selecionado.
		/// Devolve -7 caso o numero de dias de ferias selecionado seja superior ao total de ferias para uma vacation alocada.
		/// Devolve -8 caso a atualizacao das ferias falhe.
		/// Devolve 2 caso exista uma justificacao em aberto para o periodo(popup na UI para o utilizador informar) (substitui o antigo mensaje)</returns>
		public int SaveNewVacations(string idVacation, string idEmployee, string empNumber, DateTime startDate, DateTime endDate, string comm, bool insert, string idTypeVac)
        {
			try
	        {
				//Validate if exist any vacation in the period
				if (alreadyExists(startDate, endDate, idEmployee))
					return -1;

				// An absence in the range blocks the request only when idTypeVac is "0". Other
				// types go on to the half-day absence check further down.
				if (alreadyExistsAbsences(idEmployee, startDate, endDate) && idTypeVac == "0")
					return -2;

				//Se tiver férias para o departamento do colaborador comprovar se o dia nao exceder o numero maximo de colaboradores em ferias no mesmo departamento
				if (_logic.Parameters.ParametersDto.LimitDepartmentVacations > 0)
				{
					DataTable departmentDt = this._logic.DbMethods.GetEmployeeDepartment(idEmployee);
					if (departmentDt != null && departmentDt.Rows.Count > 0)
					{

						DataTable employeesDepartmentVacationsDt = this._logic.DbMethods.GetVacationsByDepartment(departmentDt.Rows[0]["idDepartment"].ToString(), startDate, endDate);
						// The department limit counts as reached when the rows returned for
						// the range are at least LimitDepartmentVacations.
						if (employeesDepartmentVacationsDt != null && employeesDepartmentVacationsDt.Rows.Count >= _logic.Parameters.ParametersDto.LimitDepartmentVacations)
						{
							foreach (DataRow row in employeesDepartmentVacationsDt.Rows)
							{
								// The request is refused as soon as any of those rows belongs to a
								// different employee. Rows for the requesting employee alone do
								// not block it.
								if (row["idEmployees"].ToString() != idEmployee)
									return -3;
							}
						}
					}
				}

				double numberDays = Utils.CalculateNumbDaysVacations(_logic, idEmployee, startDate, endDate, idTypeVac);
                // If it is 1, check if it is the case of Half-day vacations
                if (numberDays == 1)
                {
					// Only a one-day request reaches here. startDate is passed by value as the day
					// and then overwritten through the out parameters, so the half-day bounds
					// replace the whole-day range that came in.
					GetHalfDayStarEndDate(out startDate, out endDate, idTypeVac, idEmployee, startDate);

					// Any type other than the whole-day identifier is counted as half a day. This
					// makes numberDays < 1, which selects the half-day branches further down.
					if (idTypeVac != AppIdentifiers.idVacationsDay.ToString())
						numberDays = 0.5;
				}

				// Zero or negative days means the range holds no countable vacation days.
				if (numberDays <= 0)
					return -4;

				// The window is padded by one day on each side, so the schedule lookups below by
				// startDate.Date and actualDate.Date can find their day.
				Dictionary<DateTime, ScheduleDto> schedulesDictionary = GetSchedulesDictionary(new Guid(idEmployee), startDate.AddDays(-1), endDate.AddDays(1).GetEndDay());
				DataTable vacationsDt = this._logic.DbMethods.GetEmployeeYearVacationsResume(idEmployee, startDate.Year);
				// The yearly summary is built on demand and then read again. Without it, the
				// Rows[0] reads below would have no row.
				if (vacationsDt.Rows.Count < 1)
				{
					//Calcula o resumo com o ano requerido
					_logic.Core.CalcVacationsResume(idEmployee, startDate.Year);
					vacationsDt = this._logic.DbMethods.GetEmployeeYearVacationsResume(idEmployee, startDate.Year);
				}
				DataTable employeeRestrictedVacationDt = this._logic.DbMethods.GetEmployeesNotAllowVacations(idEmployee);

				if (insert)
	            {
		            double total = Convert.ToDouble(vacationsDt.Rows[0]["total"]);
		            double older = Convert.ToDouble(vacationsDt.Rows[0]["older"]);
		            double used = Convert.ToDouble(vacationsDt.Rows[0]["used"]);
		            // The available balance is the current-year total plus carried-over days minus
		            // days already used. For example, 22 + 3 - 10 = 15.
		            double resto = total + older - used;
		            if (numberDays > resto)
			            return -5;

					int res = 0;
					// Check if its a half day vacation to assign it the correct schedule hours
		            if (numberDays < 1)
		            {
			            if (schedulesDictionary.ContainsKey(startDate.Date) && schedulesDictionary[startDate.Date].EmployeeHasSchedule)
			            {
				            ScheduleDto sche = schedulesDictionary[startDate.Date];

				            DateTime min = sche.MinWorkHours;
				            // Integer division drops the minutes and halves the hour count, e.g.
				            // MinWorkHours 07:30 gives 7 / 2 = 3 whole hours for the half-day span
				            // below.
				            int time = min.Hour / 2;

				            //Se estiver isento de horário o valor do mínimo costuma ser igual ao máximo que um colaborador pode fazer num dia
				            if (sche.Isento)
				            {
					            if (idTypeVac == AppIdentifiers.idVacationsAfternoon.ToString())
					            {
						            // For exempt schedules, afternoon starts at a fixed 14:00 and
						            // morning at 09:00, each lasting `time` hours.
						            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 14, 0, 0);
						            endDate = startDate.AddHours(time);
					            }
					            else if (idTypeVac == AppIdentifiers.idVacationsMorning.ToString())
					            {
						            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 9, 0, 0);
						            endDate = startDate.AddHours(time);
					            }
				            }
				            else if (sche.BreaksList != null && sche.BreaksList.Count > 0)
				            {
					            // With breaks, the first break splits the day. The afternoon runs
					            // from break entry to schedule exit, and the morning from schedule
					            // entry to break exit.
					            BreakDto firstBreak = sche.BreaksList.FirstOrDefault();
					            DateTime entryBreak = firstBreak.EntryHourDate;
					            DateTime exitBreak = firstBreak.ExitHourDate;

					            if (idTypeVac == AppIdentifiers.idVacationsAfternoon.ToString())
					            {
						            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, entryBreak.Hour, entryBreak.Minute, entryBreak.Second);
						            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, sche.ExitHourDate.Hour, sche.ExitHourDate.Minute, sche.ExitHourDate.Second);
					            }
					            else if (idTypeVac == AppIdentifiers.idVacationsMorning.ToString())
					            {
						            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, sche.EntryHourDate.Hour, sche.EntryHourDate.Minute, sche.EntryHourDate.Second);
						            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, exitBreak.Hour, exitBreak.Minute, exitBreak.Second);
					            }
				            }
				            else
				            {
					            if (idTypeVac == AppIdentifiers.idVacationsAfternoon.ToString())
					            {
						            // Without breaks, the halves come from the schedule's entry
						            // and exit hours, shifted by `time`. For example, exit 18:00
						            // with `time` 4 gives an afternoon of 14:00 to 18:00.
						            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, sche.ExitHourDate.Hour - time, sche.ExitHourDate.Minute, sche.ExitHourDate.Second);
						            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, sche.ExitHourDate.Hour, sche.ExitHourDate.Minute, sche.ExitHourDate.Second);
					            }
					            else if (idTypeVac == AppIdentifiers.idVacationsMorning.ToString())
					            {
						            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, sche.EntryHourDate.Hour, sche.EntryHourDate.Minute, sche.EntryHourDate.Second);
						            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, sche.EntryHourDate.Hour + time, sche.EntryHourDate.Minute, sche.EntryHourDate.Second);
					            }
				            }
			            }

			            //Checks i there are any absences for that day
			            if (alreadyExistsAbsences(idEmployee, startDate, endDate))
				            return -6;
		            }



					bool existsJustification = false, insertAlert;
		            // One row is written per calendar day, including endDate's day. Days that are
		            // restricted, lack a schedule or are holidays are skipped unless
		            // VacationsWithoutSchedule is set.
		            for (DateTime actualDate = startDate; actualDate <= endDate; actualDate = actualDate.AddDays(1))
		            {
			            //Verifica se a data contem justificacoes restritas de ferias
			            if (employeeRestrictedVacationDt.Select(
				                $"startDate <= '{Utils.DateTimeToString(actualDate)}' AND endDate >= '{Utils.DateTimeToString(actualDate)}' ")
			                .Length != 0)
				            existsJustification = true;
			            //se nao existir a data
			            else if (_logic.Parameters.ParametersDto.VacationsWithoutSchedule || schedulesDictionary.ContainsKey(actualDate.Date) && schedulesDictionary[actualDate.Date].EmployeeHasSchedule && !_logic.Core.VerifyHolidays(actualDate, idEmployee))
			            {
				            // Admin-approval users get the request approved outright. Otherwise
				            // CheckApprovedOrNot decides, with "-1" standing for a record that
				            // does not exist yet.
				            insertAlert = true;
				            if (!_logic.EmployeeDetails.User.AdminApprovalBool)
					            insertAlert = _logic.Core.CheckApprovedOrNot("vacations", "-1", this._logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmployee, _logic.EmployeeDetails.User.AutomaticApproval, true);

				            string idVacationsNew = "";
				            // Check if it is a half-day vacation to add vacation without whole day
				            if (numberDays < 1)
				            {
					            // A half day keeps its computed time span and fractional count.
					            // Full days are stored as 00:00 to 23:59 with a count of 1.
					            res = this._logic.DbMethods.addEmployeeVacations(idEmployee, actualDate, endDate, numberDays, comm, insertAlert, idTypeVac, ref idVacationsNew);
				            }
				            else
					            res = this._logic.DbMethods.addEmployeeVacations(idEmployee, actualDate, actualDate.AddDays(1).AddMinutes(-1), 1, comm, insertAlert, idTypeVac, ref idVacationsNew);

				            //Cria as approvals
				            _logic.Core.AddOrUpdateApprovals("vacations", idVacationsNew, this._logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmployee, insertAlert);
				            //Cria os trackingrequests
				            _logic.Core.CheckTrackingRequests(idVacationsNew, "vacations", idEmployee, insertAlert);

				            if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
					            _logic.Core.RecalcData(null, idEmployee, actualDate, actualDate, false, null, null);

			            }

		            }

		            //Pede o refresh do resumo se nao deu erro
		            if (res >= 0)
		            {
			            // The summary is refreshed only for the start year, and res reflects only
			            // the last insert. Return 2 signals that some days were skipped for a
			            // restricted-vacation justification.
			            _logic.Core.RefreshVacationsResume(idEmployee, startDate.Year);
			            if (existsJustification)
				            return 2;
		            }
	            }
	            else
		            {
			            //Get the old and used values
			            double total = Convert.ToDouble(vacationsDt.Rows[0]["total"]);
			            double older = Convert.ToDouble(vacationsDt.Rows[0]["older"]);
			            double used = Convert.ToDouble(vacationsDt.Rows[0]["used"]);
   
						//Check if the current vacataion is allready defined
			            DataTable vacationsEmployee = this._logic.DbMethods.getEmployeeVacations(idEmployee);
			            string search = string.Format("idVacations = '{0}'", idVacation);
			            DataRow[] currentVac = vacationsEmployee.Select(search);

                        //Check if it is already existent, to add it to the resto, so it doesnt count it twice
			            double resto = total + older - used + Convert.ToDouble(currentVac[0]["numberDays"]);
			            if (numberDays > resto)
				            return -7;
						// Check if its a half day vacation to assign it the correct schedule hours
			            if (numberDays < 1 && schedulesDictionary.ContainsKey(startDate.Date) && schedulesDictionary[startDate.Date].EmployeeHasSchedule)
			            {
				            ScheduleDto sche = schedulesDictionary[startDate.Date];

				            DateTime min = sche.MinWorkHours;
				            int time = min.Hour / 2;

				            //Se estiver isento de horário o valor do mínimo costuma ser igual ao máximo que um colaborador pode fazer num dia
				            if (sche.Isento)
				            {
					            if (idTypeVac == AppIdentifiers.idVacationsAfternoon.ToString())
					            {
						            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 14, 0, 0);
						            endDate = startDate.AddHours(time);
					            }
					            else if (idTypeVac == AppIdentifiers.idVacationsMorning.ToString())
					            {
						            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 9, 0, 0);
						            endDate = startDate.AddHours(time);
					            }
				            }
				            else if (sche.BreaksList != null && sche.BreaksList.Count > 0)
				            {
					            BreakDto firstBreak = sche.BreaksList.FirstOrDefault();
					            DateTime entryBreak = firstBreak.EntryHourDate;
					            DateTime exitBreak = firstBreak.ExitHourDate;

					            if (idTypeVac == AppIdentifiers.idVacationsAfternoon.ToString())
					            {
						            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, entryBreak.Hour, entryBreak.Minute, entryBreak.Second);
						            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, sche.ExitHourDate.Hour, sche.ExitHourDate.Minute, sche.ExitHourDate.Second);
					            }
					            else if (idTypeVac == AppIdentifiers.idVacationsMorning.ToString())
					            {
						            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, sche.EntryHourDate.Hour, sche.EntryHourDate.Minute, sche.EntryHourDate.Second);
						            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, exitBreak.Hour, exitBreak.Minute, exitBreak.Second);
					            }
				            }
				            else
				            {
					            if (idTypeVac == AppIdentifiers.idVacationsAfternoon.ToString())
					            {
						            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, sche.ExitHourDate.Hour - time, sche.ExitHourDate.Minute, sche.ExitHourDate.Second);
						            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, sche.ExitHourDate.Hour, sche.ExitHourDate.Minute, sche.ExitHourDate.Second);
					            }
					            else if (idTypeVac == AppIdentifiers.idVacationsMorning.ToString())
					            {
						            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, sche.EntryHourDate.Hour, sche.EntryHourDate.Minute, sche.EntryHourDate.Second);
						            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, sche.EntryHourDate.Hour + time, sche.EntryHourDate.Minute, sche.EntryHourDate.Second);
					            }
				            }
			            }
						//Aprova as férias caso nao seja Administrador
			            bool resApproved = true;
			            // The approval is worked out before the update, so the saved row already
			            // carries its approval state.
			            if (!_logic.EmployeeDetails.User.AdminApprovalBool)
				            resApproved = _logic.Core.CheckApprovedOrNot("vacations", idVacation, this._logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmployee, _logic.EmployeeDetails.User.AutomaticApproval, false);
						//Faz o UPDATE dsa férias já com a aprovação definida
			            int resUpdateVacations = this._logic.DbMethods.updateVacations(idVacation, startDate, endDate, numberDays, comm, resApproved, idTypeVac);

						//Recria as approvals
		                _logic.Core.AddOrUpdateApprovals("vacations", idVacation, this._logic.EmployeeDetails.Employee.IdEmployees.ToString(), idEmployee, resApproved);
			            //Cria os trackingrequests
		                _logic.Core.CheckTrackingRequests(idVacation, "vacations", idEmployee, resApproved);

			            // On edit, the whole range from the start day to the end day is
			            // recalculated.
			            if (_logic.Parameters.ParametersDto.AutomaticRecalcData)
				            _logic.Core.RecalcData(null, idEmployee, startDate, endDate, false, null, null);

						//Pede o refresh ao resumo se nao deu erro
			            if (resUpdateVacations >= 0)
				            _logic.Core.RefreshVacationsResume(idEmployee, startDate.Year);
			            else
				            return -8;
		            }

			}
			catch (Exception ex)
				{
					// Exceptions are logged and reported as a technical error (0).
					AppLog.Log.Error("EmployeesTreatmentVacations (updateAbsence) -", ex);
					return 0;
			    }
	            return 1;
        }

        /// <summary>
        /// This sets the bounds for a single-day request. It defaults to the whole day from 00:00
        /// to 23:59, and keeps that default when the employee has no schedule that day.
        /// </summary>
        public void GetHalfDayStarEndDate(out DateTime startDate, out DateTime endDate, string idTypeVac, string idEmployee, DateTime day)
        {
	        startDate = day;
	        endDate = day.AddHours(23).AddMinutes(59).AddSeconds(0);

	        ScheduleDto schedule = this.GetScheduleFromDate(idEmployee, day);
	        if (!schedule.EmployeeHasSchedule)
		        return;

			if (idTypeVac == AppIdentifiers.idVacationsMorning.ToString())
	        {
				DateTime min = schedule.MinWorkHours;
				DateTime entryHourDate = schedule.EntryHourDate;

				double halfHour = 0;
				double halfMinute = 0;

				// Half of MinWorkHours is added to entry, keeping fractions. For example, entry
				// 09:00 with minimum 07:30 gives 3.5 h plus 15 min, so the morning ends at 12:45.
				if (min.Hour > 0)
					halfHour = min.Hour / 2d;
		        if (min.Minute > 0)
			        halfMinute = min.Minute / 2d;

		        DateTime halfDayDate = entryHourDate.AddHours(halfHour);
		        halfDayDate = halfDayDate.AddMinutes(halfMinute);

		        startDate = new DateTime(day.Year, day.Month, day.Day, entryHourDate.Hour, entryHourDate.Minute, entryHourDate.Second);
		        endDate = new DateTime(day.Year, day.Month, day.Day, halfDayDate.Hour, halfDayDate.Minute, 0);
	        }
	        else if (idTypeVac == AppIdentifiers.idVacationsAfternoon.ToString())
			{
				DateTime min = schedule.MinWorkHours;
				DateTime exitHourDate = schedule.ExitHourDate;

				double halfHour = 0;
		        double halfMinute = 0;

				// Negative offsets move back from the exit time. For example, exit 18:00 with
				// minimum 08:00 gives an afternoon of 14:00 to 18:00.
				if (min.Hour > 0)
			        halfHour = min.Hour / 2d * -1;
		        if (min.Minute > 0)
			        halfMinute = min.Minute / 2d * -1;

		        DateTime halfDayDate = exitHourDate.AddHours(halfHour);
		        halfDayDate = halfDayDate.AddMinutes(halfMinute);

				// Seconds are set to zero on the midpoint boundary, while the exit keeps its own
				// seconds.
				startDate = new DateTime(day.Year, day.Month, day.Day, halfDayDate.Hour, halfDayDate.Minute, 0);
				endDate = new DateTime(day.Year, day.Month, day.Day, exitHourDate.Hour, exitHourDate.Minute, exitHourDate.Second);
			}
		}
		#endregion
    }
}
