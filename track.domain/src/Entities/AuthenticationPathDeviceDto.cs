/*
 * Maps the AuthenticationPathDevices table, linking each row to an IdAuthenticationPath with an
 * OrderPath position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("AuthenticationPathDevices")]
    public class AuthenticationPathDeviceDto : EntityBase
    {
        [Key]
        public Guid IdAuthenticationPathDevices { get; set; }
        public Guid IdAuthenticationPath { get; set; }
        /// <summary>
        /// OrderPath is a string, so sorting on it is textual: "10" sorts before "2".
        /// </summary>
        public string OrderPath { get; set; }
    }
}
