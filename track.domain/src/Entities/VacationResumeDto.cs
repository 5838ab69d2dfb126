/*
 * Maps VacationsResume rows. Each holds, for an IdEmployee and an integer Year, the float day
 * counts Total, Used and Older, the flags IsNew, OlderApproved and ManualyClassified, and
 * free-text Notes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VacationsResume")]
    public class VacationResumeDto : EntityBase
    {
        [Key]
        public Guid IdVacationsResume { get; set; }
        public Guid IdEmployee { get; set; }
        public bool IsNew { get; set; }
        public bool ManualyClassified { get; set; }
        public string Notes { get; set; }
        public float Older { get; set; }
        public bool OlderApproved { get; set; }
        public float Total { get; set; }
        public float Used { get; set; }
        public int Year { get; set; }
    }
}
