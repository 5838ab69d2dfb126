/*
 * Maps VisitorCardRequisition rows: an integer CardNumber tied to an IdVisitor Guid, with
 * requisition, return and expiring dates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("VisitorCardRequisition")]
    public class VisitorCardRequisitionDto : EntityBase
    {
        [Key]
        public Guid IdVisitorCardRequisition { get; set; }
        public DateTime ReturnDate { get; set; }
        public int CardNumber { get; set; }
        public Guid IdVisitor { get; set; }
        public DateTime RequisitionDate { get; set; }
        /// <summary>
        /// Stored as a string, so any arithmetic on the balance needs parsing first.
        /// </summary>
        public string Balance { get; set; }
        public DateTime ExpiringDate { get; set; }
    }
}
