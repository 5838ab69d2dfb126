/*
 * Stores raw device event rows in MovimentsFromDevice, keyed by Guid and linked to a device
 * through IdDevices. Apart from DwDate and DwEnrollNumber, the event fields are strings, including
 * DoorID, EventType and Imported. MovementDto holds DoorID and EventType as integers, so any
 * conversion between the two happens outside this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("MovimentsFromDevice")]
    public class MovimentFromDeviceDto : EntityBase
    {
        [Key]
        public Guid IdMovimentsFromDevice { get; set; }
        public string DoorID { get; set; }
        public DateTime DwDate { get; set; }
        public int DwEnrollNumber { get; set; }
        public string DwInOUTMode { get; set; }
        public string DwVerifyMode { get; set; }
        public string DwWorkCode { get; set; }
        public string EventType { get; set; }
        public Guid IdDevices { get; set; }
        public string Imported { get; set; }
        public string TnaEvent { get; set; }
    }
}
