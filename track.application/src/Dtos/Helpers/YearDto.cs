/*
 * Builds a list of years from startYear to endYear inclusive, shown as plain numbers. The defaults
 * give 41 entries, and a reversed range gives an empty list.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace track.application.Dtos.Helpers;

public class YearDto
{
    [Key]
    public int Year { get; set; } = 0;
    public string DisplayName { get; set; } = string.Empty;

    public static List<YearDto> GetData(int startYear = 2010, int endYear = 2050)
    {
        var list = new List<YearDto>();
        for (int i = startYear; i <= endYear; i++)
        {
            list.Add(new YearDto{Year = i, DisplayName = $"{i}"});
        }
        return list;
    }
}
