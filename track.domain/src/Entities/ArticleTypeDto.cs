/*
 * Maps the ArticleTypes table; only the Guid key IdArticleTypes is declared on the class itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Helpers;

namespace track.domain.Entities
{
    [Table("ArticleTypes")]
    public class ArticleTypeDto : EntityBase
    {
        [Key]
        public Guid IdArticleTypes { get; set; }
    }
}
