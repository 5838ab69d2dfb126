/*
 * Maps the CloudServiceEmployees table with its own Guid key and an IdCloudService column;
 * CloudServiceDto names its key IdCloudServices, with a trailing s.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("CloudServiceEmployees")]
    public class CloudServiceEmployeeDto : EntityBase
    {
        [Key]
        public Guid IdCloudServiceEmployees { get; set; }
        public Guid IdCloudService { get; set; }
    }
}
