/*
 * Maps the Approvals table, recording approval state for a record identified by IdGeneral, with a
 * LevelOfApproval, a NumberOfApprovals count and a TypeOfApproval string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Approvals")]
    public class ApprovalDto : EntityBase
    {
        [Key]
        public Guid IdApprovals { get; set; }
        public bool Approved { get; set; }
        /// <summary>
        /// IdEmployeesWhoApproved is a string, not a Guid, unlike the other id columns.
        /// </summary>
        public string IdEmployeesWhoApproved { get; set; }
        public Guid IdGeneral { get; set; }
        public int LevelOfApproval { get; set; }
        public int NumberOfApprovals { get; set; }
        public string TypeOfApproval { get; set; }
    }
}
