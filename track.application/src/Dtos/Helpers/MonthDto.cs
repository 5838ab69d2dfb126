/*
 * Month lookup pairing the numbers 1 to 12 with localized names taken from the Resx resource
 * class.
 */
using System.ComponentModel.DataAnnotations;
using track.resources.Resources.Localization;

namespace track.application.Dtos.Helpers
{
  public class MonthDto
  {
    [Key]
    public int Month { get; set; } = 1;
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Builds a new list on each call, in month order 1 to 12, and reads the twelve Resx names at
    /// that moment; no list is cached here. Month defaults to 1, the first entry's number.
    /// </summary>
    public static List<MonthDto> GetData()
    {
      return
      [
        new MonthDto { Month = 1, Name = Resx.January },
        new MonthDto { Month = 2, Name = Resx.February },
        new MonthDto { Month = 3, Name = Resx.March },
        new MonthDto { Month = 4, Name = Resx.April },
        new MonthDto { Month = 5, Name = Resx.May },
        new MonthDto { Month = 6, Name = Resx.June },
        new MonthDto { Month = 7, Name = Resx.July },
        new MonthDto { Month = 8, Name = Resx.August },
        new MonthDto { Month = 9, Name = Resx.September },
        new MonthDto { Month = 10, Name = Resx.October },
        new MonthDto { Month = 11, Name = Resx.November },
        new MonthDto { Month = 12, Name = Resx.December },
      ];
    }
  }
}
