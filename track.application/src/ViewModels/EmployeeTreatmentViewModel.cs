/*
 * Turns a work-resume DTO and an optional hour-package resume DTO into one editable row. Most
 * properties forward to WorkResume. Times stored as DateTime are turned into hour strings with
 * SharedUtils. Several string setters parse the edited text back into DTO values and manual-mode
 * flags. Number, Name, PhotoUrl and DepartmentName are not read from either DTO;
 * EmployeeInfoMerger fills them through IHasEmployeeDisplayInfo by matching IdEmployee.
 */
using System;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    /// <summary>
    /// ViewModel for displaying employee work resume in lists.
    /// Implements IHasEmployeeDisplayInfo to allow merging employee data.
    /// </summary>
    public class EmployeeTreatmentViewModel : IHasEmployeeDisplayInfo
    {
        #region Core Properties

        /// <summary>
        /// The Work Resume DTO from which we derive the data.
        /// </summary>
        public WorkResumeDto WorkResume { get; set; }
        /// <summary>
        /// This may be null; every property that reads it checks for null first, so a row without
        /// hour packages still renders.
        /// </summary>
        public HourPackageResumeDto HourPackageResume { get; set; } // Paquetes de horas

        /// <summary>
        /// WorkResume has no default value, so it must be assigned before this property or any
        /// other WorkResume proxy is read.
        /// </summary>
        public Guid IdWorkResume
        {
            get => WorkResume.IdWorkResume;
            set => WorkResume.IdWorkResume = value;
        }

        /// <summary>
        /// EmployeeInfoMerger reads this to find the aggregate whose display fields it copies onto
        /// this row.
        /// </summary>
        public Guid IdEmployee
        {
            get => WorkResume.IdEmployee;
            set => WorkResume.IdEmployee = value;
        }

        /// <summary>
        /// Returns null when HourPackageResume is absent. Assigning null stores Guid.Empty, and any
        /// assignment is dropped when there is no package.
        /// </summary>
        public Guid? IdHoursPackageResume
        {
            get => HourPackageResume?.IdHoursPackageResume;
            set
            {
                if (HourPackageResume != null)
                    HourPackageResume.IdHoursPackageResume = value ?? Guid.Empty;
            }
        }

        public System.DateTime Date
        {
            get => WorkResume.Date;
            set => WorkResume.Date = value;
        }

        /// <summary>
        /// Shows the M1 time as an hour string only when its year is after 2007; a year of 2007 or
        /// earlier, including DateTime.MinValue, gives an empty cell. The same rule applies to M2
        /// through M10 in the nine properties below, paired as entry and exit.
        /// </summary>
        public string MovEntry1
        {
            get => WorkResume.M1.Year > 2007 ? SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M1) : string.Empty;
            set
            {
            }
        }

        public string MovExit1
        {
            get => WorkResume.M2.Year > 2007 ? SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M2) : string.Empty;
            set
            {
            }
        }

        public string MovEntry2
        {
            get => WorkResume.M3.Year > 2007 ? SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M3) : string.Empty;
            set
            {
            }
        }

        public string MovExit2
        {
            get => WorkResume.M4.Year > 2007 ? SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M4) : string.Empty;
            set
            {
            }
        }

        public string MovEntry3
        {
            get => WorkResume.M5.Year > 2007 ? SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M5) : string.Empty;
            set
            {
            }
        }

        public string MovExit3
        {
            get => WorkResume.M6.Year > 2007 ? SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M6) : string.Empty;
            set
            {
            }
        }

        public string MovEntry4
        {
            get => WorkResume.M7.Year > 2007 ? SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M7) : string.Empty;
            set
            {
            }
        }

        public string MovExit4
        {
            get => WorkResume.M8.Year > 2007 ? SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M8) : string.Empty;
            set
            {
            }
        }

        public string MovEntry5
        {
            get => WorkResume.M9.Year > 2007 ? SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M9) : string.Empty;
            set
            {
            }
        }

        public string MovExit5
        {
            get => WorkResume.M10.Year > 2007 ? SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.M10) : string.Empty;
            set
            {
            }
        }

        /// <summary>
        /// Computed totals read empty while WorkResume.IsNew is true, so new records show blanks
        /// instead of formatted times; the read-only totals below follow the same rule.
        /// </summary>
        public string ExpectedHours
        {
            get => WorkResume.IsNew ? string.Empty : SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.MinWorkHours);
        }

        public string EfectiveWorkHours
        {
            get => WorkResume.IsNew ? string.Empty : SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.EfectiveWorkHours);
        }

        public string FullEfectiveWorkHours
        {
            get => WorkResume.IsNew ? string.Empty : SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.FullEfectiveWorkHours);
        }

        public bool EfectiveWorkHoursManual
        {
            get => WorkResume.EfectiveWorkHoursManual;
            set => WorkResume.EfectiveWorkHoursManual = value;
        }

        /// <summary>
        /// Reads like the other totals. On write, the time string is parsed and added to
        /// SharedUtils.GetMinimunDate() to give the stored DateTime.
        /// </summary>
        public string EfectiveWorkHoursManualValue
        {
            get => WorkResume.IsNew ? string.Empty : SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.EfectiveWorkHoursManualValue);
            set
            {
                // An empty value or "00:00" resets the stored value to the minimum date. Unlike
                // ExtraHoursManualValue, this setter leaves the EfectiveWorkHoursManual flag
                // unchanged.
                if (string.IsNullOrEmpty(value) || value == "00:00")
                    WorkResume.EfectiveWorkHoursManualValue = SharedUtils.GetMinimunDate();
                else
                    WorkResume.EfectiveWorkHoursManualValue = SharedUtils.GetMinimunDate().Add(SharedUtils.GetTimeSpanFromString(value));
            }
        }

        public string LateTime
        {
            get => WorkResume.IsNew ? string.Empty : SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.LateTime);
        }

        public string ExtraHoursOriginalValue
        {
            get => WorkResume.IsNew ? string.Empty : SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.ExtraHoursOriginalValue);
        }

        /// <summary>
        /// Writing here also sets the ExtraHoursManual flag, so callers only need to set the
        /// string.
        /// </summary>
        public string ExtraHoursManualValue
        {
            get => WorkResume.IsNew ? string.Empty : SharedUtils.DateTimeToStringOnlyHourAbbreviated(WorkResume.ExtraHoursManualValue);
            set
            {
                // Clearing the value turns manual mode off: "00:00" sets ExtraHoursManual to false
                // and the value to the minimum date, while "01:15" sets the flag to true and
                // stores the minimum date plus the parsed span.
                if (string.IsNullOrEmpty(value) || value == "00:00")
                {
                    WorkResume.ExtraHoursManual = false;
                    WorkResume.ExtraHoursManualValue = SharedUtils.GetMinimunDate();
                }
                else
                {
                    WorkResume.ExtraHoursManual = true;
                    WorkResume.ExtraHoursManualValue = SharedUtils.GetMinimunDate().Add(SharedUtils.GetTimeSpanFromString(value));
                }
            }
        }

        /// <summary>
        /// Total is cast to int and formatted as minutes by SharedUtils.MinutesToHourFormat; when
        /// there is no package, 0 is formatted.
        /// </summary>
        public string PackageHoursBalanceDayOriginal
        {
            get => SharedUtils.MinutesToHourFormat((int)(HourPackageResume?.Total ?? 0));
        }

        public string PackageHoursBalanceDayManual
        {
            get => SharedUtils.MinutesToHourFormat((int)(HourPackageResume?.TotalManual ?? 0));
            set
            {
                // The write is ignored when there is no package, so the three fields below are
                // only changed on an existing HourPackageResume.
                if (HourPackageResume == null) return;

                // Both "00:00" and "-00:00" count as zero; they clear Manual, TotalManual and
                // Locked together.
                if (string.IsNullOrEmpty(value) || value == "00:00" || value == "-00:00")
                {
                    HourPackageResume.Manual = false;
                    HourPackageResume.TotalManual = 0;
                    HourPackageResume.Locked = false;
                }
                else
                {
                    // Minus signs are stripped from each part before conversion, and the total is
                    // negated if the string contains any "-": "-01:30" gives 1*60+30 = 90, then
                    // -90. A value with no ':' throws when parts[1] is read, and non-numeric parts
                    // make Convert.ToInt32 throw.
                    var parts = value.Split(':');
                    var minutes = Convert.ToInt32(parts[0].Replace("-", "")) * 60 + Convert.ToInt32(parts[1].Replace("-", ""));
                    if (value.Contains("-")) minutes *= -1;
                    // A nonzero manual total always locks the package.
                    HourPackageResume.Manual = true;
                    HourPackageResume.TotalManual = minutes;
                    HourPackageResume.Locked = true;
                }
            }
        }

        public string AbsenceInfo
        {
            // Empty for new records; otherwise the DTO's AbsenceDescription is passed through
            // unformatted.
            get => WorkResume.IsNew ? string.Empty : WorkResume.AbsenceDescription;
        }

        public string Observations
        {
            get { return WorkResume.IsNew ? string.Empty : WorkResume.Observations; }
            // Null is stored as an empty string. The getter still returns empty while IsNew is
            // true, whatever text is stored.
            set { WorkResume.Observations = value ?? string.Empty; }
        }

        public string ExtraHoursToDisplay
        {
            get { return WorkResume.ExtraHoursToDisplay; }
            set { WorkResume.ExtraHoursToDisplay = value; }
        }

        public bool Closed
        {
            get { return WorkResume.Closed; }
            set { WorkResume.Closed = value; }
        }

        public bool ClosedToEmployees
        {
            get { return WorkResume.ClosedToEmployees; }
            set { WorkResume.ClosedToEmployees = value; }
        }

        public bool ExtraHoursAproved
        {
            get { return WorkResume.ExtraHoursAproved; }
            set { WorkResume.ExtraHoursAproved = value; }
        }

        /// <summary>
        /// Returns false when there is no package, and writes are dropped in that case.
        /// </summary>
        public bool HourPackageApproved
        {
            get { return HourPackageResume?.Approved ?? false; }
            set { if (HourPackageResume != null) HourPackageResume.Approved = value; }
        }

        /// <summary>
        /// Employee number.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Employee name.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Employee photo URL.
        /// </summary>
        public string PhotoUrl { get; set; } = string.Empty;

        /// <summary>
        /// Department name.
        /// </summary>
        public string DepartmentName { get; set; } = string.Empty;

        #endregion
    }
}
