/*
 * EmployeesAutomaticInsOuts row. For one employee it holds a begin and end date, days to repeat
 * and a time as strings, and flags choosing which movements to add. It also has an Active switch
 * and a LastRun timestamp.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("EmployeesAutomaticInsOuts")]
    public class EmployeeAutomaticInOutDto : EntityBase
    {
        [Key]
        public Guid IdEmployeesAutomaticInsOuts { get; set; }
        public int AccordingToSchedule { get; set; }
        public bool AddBreakMovements { get; set; }
        public bool AddEntryExitMovements { get; set; }
        public DateTime BeginDate { get; set; }
        public string DaysToRepeat { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdEmployee { get; set; }
        public DateTime LastRun { get; set; }
        public Guid MovimentType { get; set; }
        public bool OnlyAddIfHaveMovements { get; set; }
        /// <summary>
        /// RandomTime is a full DateTime, while Time is a string, so the two are stored and read in
        /// different forms.
        /// </summary>
        public DateTime RandomTime { get; set; }
        public string Time { get; set; }
        public bool Active { get; set; }
    }
}
