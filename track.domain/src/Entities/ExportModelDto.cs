/*
 * Maps an ExportModel row describing one named export layout for an EntityType: output format,
 * file name pattern, header and sheet name, and text settings such as delimiter, quoting, newline,
 * encoding and decimal separator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ExportModel")]
    public class ExportModelDto : EntityBase
    {
        [Key]
        public Guid Id { get; set; }
        /// <summary>
        /// All of these settings are strings, so the delimiter, encoding name and similar values
        /// are kept as text with no check in this class.
        /// </summary>
        public string DecimalSeparator { get; set; }
        public string Delimiter { get; set; }
        public string Encoding { get; set; }
        public string EntityType { get; set; }
        public bool HasHeader { get; set; }
        public string NewLine { get; set; }
        public string QuoteMode { get; set; }
        public string SheetName { get; set; }
        /// <summary>
        /// Holds the Id of an ExportModelGroups row.
        /// </summary>
        public Guid IdExportModelGroup { get; set; }
        public string OutputFormat { get; set; }
        public string FileNamePattern { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
    }
}
