/*
 * Maps an ExportModelField row: one output column of an export model, tied to a catalog field and
 * a model, placed by FieldOrder, with header, default, format, padding, trim and length settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ExportModelField")]
    public class ExportModelFieldDto : EntityBase
    {
        [Key]
        public Guid IdExportModelField { get; set; }
        public string DefaultValue { get; set; }
        public string FieldKey { get; set; }
        public int FieldOrder { get; set; }
        /// <summary>
        /// FixedWidth, MaxLength and MinLength are nullable, so each can be left unset as null,
        /// unlike FieldOrder, which is an int and reads 0 when never set.
        /// </summary>
        public int? FixedWidth { get; set; }
        public string FormatString { get; set; }
        public string HeaderText { get; set; }
        public int? MaxLength { get; set; }
        public int? MinLength { get; set; }
        public string PadChar { get; set; }
        public string PadDirection { get; set; }
        public bool Trim { get; set; }
        public Guid IdExportFieldCatalog { get; set; }
        public Guid IdExportModel { get; set; }
        public bool IsActive { get; set; }
    }
}
