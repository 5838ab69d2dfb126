/*
 * Holds a fixed lookup of two choices, code 1 and code 2, each with a display name.
 */
using System.ComponentModel.DataAnnotations;
using static track.resources.Resources.Localization.Resx;

namespace track.application.Dtos.Helpers
{
    public class ContingentDaysOrHoursDto
    {
        [Key]
        public int DaysOrHours { get; set; } = 1;
        public string Name { get; set; } = string.Empty;
      
        /// <summary>
        /// Builds a new two-item list on each call. The property default of 1 matches the first
        /// item.
        /// </summary>
        public static List<ContingentDaysOrHoursDto> GetData()
        {
            return
            [
                new ContingentDaysOrHoursDto { DaysOrHours = 1, Name = "Dias" },
                new ContingentDaysOrHoursDto { DaysOrHours = 2, Name = "Horas" }
            ];
        }
    }
}
