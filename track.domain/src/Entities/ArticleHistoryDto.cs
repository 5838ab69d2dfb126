/*
 * Maps the ArticleHistories table; only the Guid key IdArticleHistories is declared on the class
 * itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ArticleHistories")]
    public class ArticleHistoryDto : EntityBase
    {
        [Key]
        public Guid IdArticleHistories { get; set; }
    }
}
