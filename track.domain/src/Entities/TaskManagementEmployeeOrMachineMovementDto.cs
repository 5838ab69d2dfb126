/*
 * Maps the TaskManagementEmployeesOrMachinesMovements table. Each row pairs a StartDate and
 * EndDate with the Guid of an employee and the Guids of the employees recorded as starting and
 * finishing it, plus Done and OnBreak flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TaskManagementEmployeesOrMachinesMovements")]
    public class TaskManagementEmployeeOrMachineMovementDto : EntityBase
    {
        [Key]
        public Guid IdTaskManagementEmployeesOrMachinesMovements { get; set; }
        public bool Done { get; set; }
        public DateTime EndDate { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdEmployeesThatFinished { get; set; }
        public bool OnBreak { get; set; }
        public DateTime StartDate { get; set; }
        public Guid IdEmployeesThatStarted { get; set; }
    }
}
