/*
 * Holds a fixed lookup of contingent calculation options. Each option is a numeric code with a
 * display name, and GetData builds the list fresh on every call.
 */
using System.ComponentModel.DataAnnotations;
using static track.resources.Resources.Localization.Resx;

namespace track.application.Dtos.Helpers
{
    public class ContingentCalcValuesDto
    {
        /// <summary>
        /// Marked as the key. It defaults to 1, which matches the first entry GetData returns.
        /// </summary>
        [Key]
        public int CalcValues { get; set; } = 1;
        public string Name { get; set; } = string.Empty;
      
        /// <summary>
        /// Returns a new list on each call, with codes 1 to 6 in ascending order.
        /// </summary>
        public static List<ContingentCalcValuesDto> GetData()
        {
            return
            [
                new ContingentCalcValuesDto { CalcValues = 1, Name = "Fixo" },
                new ContingentCalcValuesDto { CalcValues = 2, Name = "Horas extra ao Domingo" },
                new ContingentCalcValuesDto { CalcValues = 3, Name = "Horas extra em dias uteis e feriados" },
                new ContingentCalcValuesDto { CalcValues = 4, Name = "Horas extra" },
                new ContingentCalcValuesDto { CalcValues = 5, Name = "Saldo flexível" },
                new ContingentCalcValuesDto { CalcValues = 6, Name = "Pausa de deslocação" }
            ];
        }
    }
}
