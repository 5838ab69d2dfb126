/*
 * Stores a rule attached to a scale service in ScalesServicesRules, with restriction text and two
 * colours kept as HTML colour strings. The unmapped views convert those strings to and from
 * System.Drawing.Color on every access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ScalesServicesRules")]
    public class ScaleServiceRuleDto : EntityBase
    {
        [Key]
        public Guid IdScalesServicesRules { get; set; }
        public string BackColor { get; set; }
        /// <summary>
        /// A null or empty BackColor reads as Color.Empty. Otherwise ColorTranslator.FromHtml
        /// parses it, so "#FF0000" gives red. Setting Color.Red stores "Red", because ToHtml writes
        /// the names of known colours.
        /// </summary>
        [NotMapped]
        public System.Drawing.Color BackColorAsColor { get => string.IsNullOrEmpty(BackColor) ? System.Drawing.Color.Empty : System.Drawing.ColorTranslator.FromHtml(BackColor); set => BackColor = System.Drawing.ColorTranslator.ToHtml(value); }
        public Guid IdScalesRules { get; set; }
        public Guid IdScalesServices { get; set; }
        public string Restriction1 { get; set; }
        public string Restriction2 { get; set; }
        public string Restrictions { get; set; }
        public string TextColor { get; set; }
        [NotMapped]
        public System.Drawing.Color TextColorAsColor { get => string.IsNullOrEmpty(TextColor) ? System.Drawing.Color.Empty : System.Drawing.ColorTranslator.FromHtml(TextColor); set => TextColor = System.Drawing.ColorTranslator.ToHtml(value); }
    }
}
