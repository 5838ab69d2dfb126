/*
 * Rebuilds today's per-category employee lists and saves them through addStatisticsToDB.
 * calcStatistics loads the day's information and uses AddNewOperations to append each schedule's
 * operations to the Operations queue, which is kept across runs. It then drains every operation
 * whose time has passed. Schedules with a due type 2 operation are dropped from the set passed to
 * LoadEmployeesInfoBasedOnTheLastMovs, and the ids of pending type 3 operations are passed along
 * with it. The resulting lists are reduced so each employee stays only in the category that ranks
 * highest, then written back to _logic.Core. Any exception is logged and not rethrown.
 */
using System;
using System.Collections;
using System.Linq;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.infrastructure.logging;

namespace time.track.logic
{
    public partial class Core
    {

        #region Methods

        public void calcStatistics()
        {
            try
            {
                // When UseCloud is set, the log line is prefixed with the client id so runs for
                // different clients can be told apart.
                AppLog.Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + " Start Recalc statistics " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // The queue is created only on first use and is never cleared here, so operations
                // from earlier runs stay queued until their time passes.
                if (Operations == null)
                {
                    Operations = new ArrayList();
                }

        // All nine lists are replaced with empty ones, so nothing from the previous run is carried
        // into this one.
        _logic.Core.EmployeesIN = new ArrayList();
        _logic.Core.EmployeesLATE = new ArrayList();
        _logic.Core.EmployeesONBREAK = new ArrayList();
        _logic.Core.EmployeesLATEOUT = new ArrayList();
        _logic.Core.EmployeesFAULTS = new ArrayList();
        _logic.Core.EmployeesEXTRAHOURS = new ArrayList();
        _logic.Core.EmployeesVACANCIES = new ArrayList();
        _logic.Core.EmployeesABCENSES = new ArrayList();
        _logic.Core.EmployeesOthers = new ArrayList();

        // One timestamp is captured, so the drain loop, the schedule date checks and the loader
        // all compare against the same instant.
        _logic.Core.DateToday = DateTime.Now;

        var operationsList = new ArrayList();
        var operationsListForCoreSchedulesNull = new ArrayList();


        //Ler todos os Core Scheduels
        var dayInformation = _logic.Core.LoadDayInformation(_logic.Core.DateToday);
        AddNewOperations(dayInformation);

                // The drain loop below only ever looks at index 0 and stops at the first entry
                // that is not yet due, so it depends on this ascending sort.
                Operations.Sort(new OperationComparer(SortDirection.Asc));
                if (Operations.Count != 0)
                {
                    var itemCoreOperation = (CoreOperations)Operations[0];
                    // The comparison is strict, so an operation timed exactly at DateToday is
                    // kept. Example with now 10:00 and operations at 08:00 (type 2, schedule 5),
                    // 09:30 and 11:00 (type 3, schedule 7): the first two are removed, schedule 5
                    // is recorded, and the loop stops at 11:00.
                    while (_logic.Core.DateToday > itemCoreOperation.OperationTime)
                    {
                        if (itemCoreOperation.OperationType == 2)
                        {
                            operationsList.Add(itemCoreOperation.IdCoreSchedule);
                        }
                        Operations.Remove(Operations[0]);
                        if (Operations.Count > 0)
                        {
                            itemCoreOperation = (CoreOperations)Operations[0];
                        }
                        else
                        {
                            // Once the queue is empty, the loop must exit. Otherwise it would test
                            // the already removed item again and then index an empty list.
                            break;
                        }
                    }

                    // Only operations still pending after the drain are scanned. In the example
                    // above, schedule 7 is collected here.
                    for (int i = 0; i < Operations.Count; i++)
                    {
                        var item = (CoreOperations)Operations[i];
                        if (item.OperationType == 3)
                        {
                            operationsListForCoreSchedulesNull.Add(item.IdCoreSchedule);
                        }
                    }
                }


                // These three lists are seeded directly from the day information, before the
                // loader adds to them and before the overlap removal below.
                _logic.Core.EmployeesVACANCIES.AddRange(dayInformation.EmployeesOnVacations); //Vacancies
                _logic.Core.EmployeesABCENSES.AddRange(dayInformation.EmployeesOnAbsences); //Absences
                _logic.Core.EmployeesFAULTS.AddRange(dayInformation.EmployeesFault);

                var workSchedules = new ArrayList();
                workSchedules.AddRange(dayInformation.CoreSchedules);

                // The schedules are copied into a second list, so entries can be removed from it
                // while the original is being enumerated.
                var workingSchedulesToCalc = new ArrayList();
                workingSchedulesToCalc.AddRange(workSchedules);
                foreach (var item in workSchedules)
                {
                    var cs = (CoreSchedules)item;
                    // Schedules flagged "isento" are handled by date. Past-dated ones hit
                    // continue, which also skips the exclusion check below, so they stay in the
                    // calculation set. Future-dated ones are added to the type 3 id list. Today's
                    // ones fall through unchanged.
                    if (cs.Schedule.Rows.Count > 0 && Convert.ToBoolean(cs.Schedule.Rows[0]["isento"]))
                    {
                        if (cs.Date.Date < _logic.Core.DateToday.Date)
                        {
                            continue;
                        }
                        if (cs.Date.Date > _logic.Core.DateToday.Date)
                        {
                            operationsListForCoreSchedulesNull.Add(cs.Id);
                        }
                    }
                    // Any schedule that had a type 2 operation drained above is removed from the
                    // set to calculate. The break stops the scan after the first matching id.
                    foreach (int id in operationsList)
                    {
                        if (cs.Id == id)
                        {
                            workingSchedulesToCalc.Remove(cs);
                            break;
                        }
                    }
                }

                // These locals refer to the same list objects as the fields. They are passed by
                // ref, so the loader can add to them or replace them.
                var EmployeesTemporaryIn = _logic.Core.EmployeesIN;
                var EmployeesTemporaryLate = _logic.Core.EmployeesLATE;
                var EmployeesTemporaryLateOut = _logic.Core.EmployeesLATEOUT;
                var EmployeesTemporaryOnBream = _logic.Core.EmployeesONBREAK;
                var EmployeesTemporaryFaults = _logic.Core.EmployeesFAULTS;
                var EmployeesTemporaryVacancies = _logic.Core.EmployeesVACANCIES;
                var EmployeesTemporaryAbsences = _logic.Core.EmployeesABCENSES;
                var EmployeesTemporaryExtraHours = _logic.Core.EmployeesEXTRAHOURS;
                var EmployeesTemporaryOthers = _logic.Core.EmployeesOthers;
                _logic.Core.LoadEmployeesInfoBasedOnTheLastMovs(workingSchedulesToCalc, operationsListForCoreSchedulesNull, _logic.Core.DateToday, ref EmployeesTemporaryIn,
                                                                    ref EmployeesTemporaryLate, ref EmployeesTemporaryLateOut, ref EmployeesTemporaryOnBream,
                                                                    ref EmployeesTemporaryFaults, ref EmployeesTemporaryVacancies, ref EmployeesTemporaryAbsences,
                                                                    ref EmployeesTemporaryExtraHours, ref EmployeesTemporaryOthers);

                // The removal passes below set a precedence order. IN clears every list except
                // LATE, then ONBREAK, EXTRAHOURS, VACANCIES, ABCENSES, FAULTS, LATE and LATEOUT
                // each clear some of the lists ranked lower. Example: an id found in IN, FAULTS
                // and Others ends up only in IN. Each pass removes from other lists, never from
                // the one it enumerates.
                foreach (var item in EmployeesTemporaryIn)
                {
                    if (EmployeesTemporaryLateOut.Contains(item))
                        EmployeesTemporaryLateOut.Remove((string)item);
                    if (EmployeesTemporaryOnBream.Contains(item))
                        EmployeesTemporaryOnBream.Remove((string)item);
                    if (EmployeesTemporaryFaults.Contains(item))
                        EmployeesTemporaryFaults.Remove((string)item);
                    if (EmployeesTemporaryVacancies.Contains(item))
                        EmployeesTemporaryVacancies.Remove((string)item);
                    if (EmployeesTemporaryAbsences.Contains(item))
                        EmployeesTemporaryAbsences.Remove((string)item);
                    if (EmployeesTemporaryExtraHours.Contains(item))
                        EmployeesTemporaryExtraHours.Remove((string)item);
                    if (EmployeesTemporaryOthers.Contains(item))
                        EmployeesTemporaryOthers.Remove((string)item);
                }

                // ONBREAK does not remove from IN or LATE, so an id can stay in both of those
                // lists and in ONBREAK at once.
                foreach (var item in EmployeesTemporaryOnBream)
                {
                    if (EmployeesTemporaryLateOut.Contains(item))
                        EmployeesTemporaryLateOut.Remove((string)item);
                    if (EmployeesTemporaryFaults.Contains(item))
                        EmployeesTemporaryFaults.Remove((string)item);
                    if (EmployeesTemporaryVacancies.Contains(item))
                        EmployeesTemporaryVacancies.Remove((string)item);
                    if (EmployeesTemporaryAbsences.Contains(item))
                        EmployeesTemporaryAbsences.Remove((string)item);
                    if (EmployeesTemporaryExtraHours.Contains(item))
                        EmployeesTemporaryExtraHours.Remove((string)item);
                    if (EmployeesTemporaryOthers.Contains(item))
                        EmployeesTemporaryOthers.Remove((string)item);
                }

                foreach (var item in EmployeesTemporaryExtraHours)
                {
                    if (EmployeesTemporaryLateOut.Contains(item))
                        EmployeesTemporaryLateOut.Remove((string)item);
                    if (EmployeesTemporaryFaults.Contains(item))
                        EmployeesTemporaryFaults.Remove((string)item);
                    if (EmployeesTemporaryVacancies.Contains(item))
                        EmployeesTemporaryVacancies.Remove((string)item);
                    if (EmployeesTemporaryAbsences.Contains(item))
                        EmployeesTemporaryAbsences.Remove((string)item);
                    if (EmployeesTemporaryOthers.Contains(item))
                        EmployeesTemporaryOthers.Remove((string)item);
                }

                // VACANCIES also clears LATE, which the IN, ONBREAK and EXTRAHOURS passes leave
                // untouched. It does not touch EXTRAHOURS.
                foreach (var item in EmployeesTemporaryVacancies)
                {
                    if (EmployeesTemporaryLate.Contains(item))
                        EmployeesTemporaryLate.Remove((string)item);
                    if (EmployeesTemporaryLateOut.Contains(item))
                        EmployeesTemporaryLateOut.Remove((string)item);
                    if (EmployeesTemporaryFaults.Contains(item))
                        EmployeesTemporaryFaults.Remove((string)item);
                    if (EmployeesTemporaryAbsences.Contains(item))
                        EmployeesTemporaryAbsences.Remove((string)item);
                    if (EmployeesTemporaryOthers.Contains(item))
                        EmployeesTemporaryOthers.Remove((string)item);
                }

                foreach (var item in EmployeesTemporaryAbsences)
                {
                    if (EmployeesTemporaryLate.Contains(item))
                        EmployeesTemporaryLate.Remove((string)item);
                    if (EmployeesTemporaryLateOut.Contains(item))
                        EmployeesTemporaryLateOut.Remove((string)item);
                    if (EmployeesTemporaryFaults.Contains(item))
                        EmployeesTemporaryFaults.Remove((string)item);
                    if (EmployeesTemporaryOthers.Contains(item))
                        EmployeesTemporaryOthers.Remove((string)item);
                }


                // This pass runs after the VACANCIES and ABCENSES passes, so ids in those lists
                // have already been removed from FAULTS and cannot remove anything here.
                foreach (var item in EmployeesTemporaryFaults)
                {
                    if (EmployeesTemporaryLate.Contains(item))
                        EmployeesTemporaryLate.Remove((string)item);
                    if (EmployeesTemporaryLateOut.Contains(item))
                        EmployeesTemporaryLateOut.Remove((string)item);
                    if (EmployeesTemporaryOthers.Contains(item))
                        EmployeesTemporaryOthers.Remove((string)item);
                }

                // LATE outranks LATEOUT: an employee in both lists is counted only as late.
                foreach (var item in EmployeesTemporaryLate)
                {
                    if (EmployeesTemporaryLateOut.Contains(item))
                        EmployeesTemporaryLateOut.Remove((string)item);
                    if (EmployeesTemporaryOthers.Contains(item))
                        EmployeesTemporaryOthers.Remove((string)item);
                }

                // Others is the lowest category, so it keeps only ids that appear in no other
                // list.
                foreach (var item in EmployeesTemporaryLateOut)
                {
                    if (EmployeesTemporaryOthers.Contains(item))
                        EmployeesTemporaryOthers.Remove((string)item);
                }

                // The locals are written back because the loader may have replaced any of them
                // through its ref parameters.
                _logic.Core.EmployeesIN = EmployeesTemporaryIn;
                _logic.Core.EmployeesLATE = EmployeesTemporaryLate;
                _logic.Core.EmployeesLATEOUT = EmployeesTemporaryLateOut;
                _logic.Core.EmployeesONBREAK = EmployeesTemporaryOnBream;
                _logic.Core.EmployeesFAULTS = EmployeesTemporaryFaults;
                _logic.Core.EmployeesVACANCIES = EmployeesTemporaryVacancies;
                _logic.Core.EmployeesABCENSES = EmployeesTemporaryAbsences;
                _logic.Core.EmployeesEXTRAHOURS = EmployeesTemporaryExtraHours;
                _logic.Core.EmployeesOthers = EmployeesTemporaryOthers;
                // An empty string is passed for the sickness leave argument.
                string sicknessLeave = string.Empty;
                // The arguments go in a different order from the field declarations above: FAULTS
                // comes before ONBREAK, and sicknessLeave comes just before Others.
                _logic.Core.addStatisticsToDB(
                    _logic.Core.EmployeesIN,
                    _logic.Core.EmployeesLATE,
                    _logic.Core.EmployeesLATEOUT,
                    _logic.Core.EmployeesFAULTS,
                    _logic.Core.EmployeesONBREAK,
                    _logic.Core.EmployeesVACANCIES,
                    _logic.Core.EmployeesABCENSES,
                    _logic.Core.EmployeesEXTRAHOURS,
                    sicknessLeave,
                    _logic.Core.EmployeesOthers
                );


            }
            catch (Exception ex)
            {
                // The exception is logged with its stack and swallowed. Lists already reassigned
                // before the failure stay as they were when it happened.
                AppLog.Log.Error((_logic.UseCloud ? _logic.ClientId : "") + " Error calc statistics: " + ex.Message, ex);
            }
            finally
            {
                // The finish line is logged whether the run succeeded or failed.
                AppLog.Log.Info((_logic.UseCloud ? _logic.ClientId : "") + " Finish Recalc statistics " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        /// <summary>
        /// Appends the operations of every schedule in the day's information to the shared queue,
        /// skipping schedules whose operations are null. Nothing is de-duplicated, so calling it
        /// twice for the same day queues each operation twice.
        /// </summary>
        public void AddNewOperations(DaysInformation newDay)
        {
            for (int i = 0; i < newDay.CoreSchedules.Count; i++)
            {
                var item = (CoreSchedules)newDay.CoreSchedules[i];
                if (item.Operations != null)
                {
                    Operations.AddRange(item.Operations);
                }
            }
        }

        #endregion

        /// <summary>
        /// Pairs an ErrorType with a message, so a duration check can return both values as one
        /// result.
        /// </summary>
        private class DurationValidationResult
        {
            public ErrorType ErrorType { get; set; }
            public string ErrorMessage { get; set; }
        }
    }
}
