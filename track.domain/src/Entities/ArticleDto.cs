/*
 * Maps the Articles table; only the Guid key IdArticles is declared on the class itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("Articles")]
    public class ArticleDto : EntityBase
    {
        [Key]
        public Guid IdArticles { get; set; }
    }
}
