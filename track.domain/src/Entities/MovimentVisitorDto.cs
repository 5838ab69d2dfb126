/*
 * Records visitor movements in MovimentsVisitors, keyed by Guid and linked to a visitor through
 * IdVisitors. Device and MovimentType are strings here, while MovementDto holds both as Guid
 * values, so the two types cannot exchange them without conversion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("MovimentsVisitors")]
    public class MovimentVisitorDto : EntityBase
    {
        [Key]
        public Guid IdMovimentsVisitors { get; set; }
        public DateTime Date { get; set; }
        public Guid IdVisitors { get; set; }
        public string Device { get; set; }
        public Guid IdMovimentsDirection { get; set; }
        public string MovimentType { get; set; }
        public bool Ignored { get; set; }
        public string InfoString { get; set; }
    }
}
