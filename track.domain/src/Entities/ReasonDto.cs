/*
 * Maps the Reasons table to a Guid-keyed record. It holds the reason's code, name, abbreviation
 * and description, its display colours, and the flags and counts that govern duration, approvals,
 * export and the effect on hours and vacations. Every property is a stored column, and none is
 * computed here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Reasons")]
    public class ReasonDto : EntityBase
    {
        [Key]
        public Guid IdReasons { get; set; }
        public string Abbreviation { get; set; }
        public bool AbsenceTimeIsAddedToTheEffectiveHoursColumn { get; set; }
        public bool AddAbsencesOnHolidaysIfHaveSchedule { get; set; }
        public int AdjustFixedPeriod { get; set; }
        public bool AllSuperiorLevels { get; set; }
        /// <summary>
        /// Colours are kept as strings. Unlike ScaleServiceRuleDto, this class offers no Color
        /// conversion, so parsing happens elsewhere.
        /// </summary>
        public string BackColor { get; set; }
        public string BackColorWhenMovements { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Several switches are ints rather than bools, among them CountAbsenteeism,
        /// NeedContingent, ShowInVacations and the DiscountFrom counts, so they can hold values
        /// other than 0 and 1.
        /// </summary>
        public int CountAbsenteeism { get; set; }
        public bool CountToEffectiveHours { get; set; }
        public string CustomApprovalLevels { get; set; }
        public bool DeleteVacationDay { get; set; }
        public string Description { get; set; }
        public int DifferentColorsWhenMovements { get; set; }
        public bool DiscountFromCompensatoryBreak { get; set; }
        public int DiscountFromExpectedHours { get; set; }
        public int DiscountFromVacations { get; set; }
        public int DiscountFromVacationsNextYear { get; set; }
        public bool ExportedInDays { get; set; }
        public bool GroupOnExport { get; set; }
        public bool IsUnjustifiedAbsence { get; set; }
        /// <summary>
        /// The day and minute bounds are separate columns. Nothing here checks that MinDuration is
        /// at most MaxDuration or that either one is non-negative.
        /// </summary>
        public int MaxDuration { get; set; }
        public int MaxDurationMinutes { get; set; }
        public int MinDuration { get; set; }
        public int MinDurationMinutes { get; set; }
        public string Name { get; set; }
        public int NeedContingent { get; set; }
        public int NumberOfApprovalsRequired { get; set; }
        public int SeparateFixedPeriod { get; set; }
        public int ShowInVacations { get; set; }
        public string TextColor { get; set; }
        public string TextColorWhenMovements { get; set; }
        public bool IsExported { get; set; }
        public bool CountAsDayOff { get; set; }
    }
}
