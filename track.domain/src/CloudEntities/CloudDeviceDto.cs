/*
 * Maps the Devices table through data-annotation attributes, keyed by a string Id; IdDevices,
 * Name, Location and SerialNumber are ordinary columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.domain.CloudEntities
{
    [Table("Devices")]
    public class CloudDeviceDto : EntityBase
    {
        /// <summary>
        /// The key is a string, so the IdDevices Guid below is not what identifies the row.
        /// </summary>
        [Key]
        public string Id { get; set; }
        public Guid IdDevices { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
        public int SerialNumber { get; set; }
    }
}
