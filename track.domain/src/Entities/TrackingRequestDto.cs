/*
 * Maps TrackingRequests rows recording a request and its handling: request, approval-or-rejection
 * and deletion dates, plus the people involved. The approver and deleter ids are strings, while
 * the requester ids are Guids. ApprovedRejected and Deleted are strings, not booleans.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("TrackingRequests")]
    public class TrackingRequestDto : EntityBase
    {
        [Key]
        public Guid IdTrackingRequests { get; set; }
        public string ApprovedRejected { get; set; }
        public DateTime DateApprovedRejected { get; set; }
        public DateTime DateDeleted { get; set; }
        public DateTime DateRequest { get; set; }
        public string Deleted { get; set; }
        /// <summary>
        /// Typed string, unlike the Guid requester columns below, so comparing it with a Guid needs
        /// a conversion.
        /// </summary>
        public string IdEmployeesApprovedRejected { get; set; }
        public string IdEmployeesDeleted { get; set; }
        public Guid IdEmployeesRequest { get; set; }
        public Guid IdEmployeesWhoMadeTheRequest { get; set; }
        public Guid IdGeneral { get; set; }
        public string TypeOfTracking { get; set; }
    }
}
