/*
 * Provides the week days as numbered entries with localized names, and optionally a holiday entry.
 * It offers them either as a list of objects or as one joined string. The numbering runs from 1
 * for Sunday to 7 for Saturday, with 8 for Holiday.
 */
using static track.resources.Resources.Localization.Resx;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace track.application.Dtos.Helpers;

public class WeekDayDto
{
    [Key]
    public int Id { get; set; } = 1;
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Ids are the .NET DayOfWeek value plus one. For example, DayOfWeek.Sunday is 0 and becomes Id
    /// 1, and Saturday is 6 and becomes Id 7.
    /// </summary>
    public static List<WeekDayDto> GetData()
    {
        return new List<WeekDayDto>()
        {
            new WeekDayDto { Id = 1, Name = Sunday },
            new WeekDayDto { Id = 2, Name = Monday },
            new WeekDayDto { Id = 3, Name = Tuesday },
            new WeekDayDto { Id = 4, Name = Wednesday },
            new WeekDayDto { Id = 5, Name = Thursday },
            new WeekDayDto { Id = 6, Name = Friday },
            new WeekDayDto { Id = 7, Name = Saturday },
        };
    }
    
    /// <summary>
    /// Builds on GetData and appends Holiday as Id 8, so the first seven entries match GetData
    /// exactly.
    /// </summary>
    public static List<WeekDayDto> GetDataWithHoliday()
    {
        var list = GetData();
        list.Add(new WeekDayDto { Id = 8, Name = Holiday });
        return list;
    }


    /// <summary>
    /// Names are joined with "; " in the same Sunday-to-Saturday order as GetData, with no
    /// separator after the last.
    /// </summary>
    public static string GetDataString()
    {

        return
            $"{Sunday}; " +
            $"{Monday}; " +
            $"{Tuesday}; " +
            $"{Wednesday}; " +
            $"{Thursday}; " +
            $"{Friday}; " +
            $"{Saturday}";

    }
    
    public static string GetDataStringWithHoliday()
    {

        return
            $"{Sunday}; " +
            $"{Monday}; " +
            $"{Tuesday}; " +
            $"{Wednesday}; " +
            $"{Thursday}; " +
            $"{Friday}; " +
            $"{Saturday}; " +
            $"{Holiday}";

    }
}
