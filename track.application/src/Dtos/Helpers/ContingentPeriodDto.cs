/*
 * Fixed lookup of contingent periods, pairing an integer code marked as key with a Portuguese
 * label, from 1 (Mensal) to 7 (Sem limite).
 */
using System.ComponentModel.DataAnnotations;

namespace track.application.Dtos.Helpers
{
    public class ContingentPeriodDto
 {
   [Key]
   public int Period { get; set; } = 1;
   public string Name { get; set; } = string.Empty;

   /// <summary>
   /// Builds a new list on each call, codes 1 to 7 in ascending order; Period defaults to 1, the
   /// first entry's code.
   /// </summary>
   public static List<ContingentPeriodDto> GetData()
   {
     return
     [
       new ContingentPeriodDto { Period = 1, Name = "Mensal" },
        new ContingentPeriodDto { Period = 2, Name = "Bimestral" },
        new ContingentPeriodDto { Period = 3, Name = "Trimestral" },
        new ContingentPeriodDto { Period = 4, Name = "Semestral" },
        new ContingentPeriodDto { Period = 5, Name = "Anual" },
        new ContingentPeriodDto { Period = 6, Name = "Ano civil" },
        new ContingentPeriodDto { Period = 7, Name = "Sem limite" }
     ];
   }
  }
}
