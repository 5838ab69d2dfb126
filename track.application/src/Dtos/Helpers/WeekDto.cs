/*
 * Splits a month into Monday-to-Sunday weeks for selection. Weeks that start in the previous month
 * or end in the next are included, so the month's first and last days always fall inside a week.
 * Each week gets a running Id from 1, its start and end dates, and a Portuguese label built from
 * day numbers and capitalized month names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace track.application.Dtos.Helpers;

public class WeekDto
{
    [Key]
    public int Id { get; set; } = 1;
    public string Name { get; set; } = string.Empty;
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }

    public static List<WeekDto> GetData(int year, int month)
    {
        // The culture is fixed to pt-PT, so labels are in Portuguese whatever the current thread
        // culture is.
        var culture = new CultureInfo("pt-PT");
        var firstDayOfMonth = new DateTime(year, month, 1);
        var lastDayOfMonth = new DateTime(year, month, DateTime.DaysInMonth(year, month));

        // Encontrar a segunda-feira da semana que contém o primeiro dia do mês
        int diff = (int)firstDayOfMonth.DayOfWeek - (int)DayOfWeek.Monday;
        if (diff < 0) diff += 7; // Ajustar para domingo = 6

        // Worked example: if the 1st is a Sunday, diff is 0 - 1 = -1, which becomes 6, so the
        // first week starts six days earlier in the previous month.
        var current = firstDayOfMonth.AddDays(-diff);


        var list = new List<WeekDto>();
        int weekNumber = 1;

        // The loop runs while a week's Monday is not past the month's last day. A 31-day month
        // starting on a Sunday gives weeks starting at offsets -6, +1, +8, +15, +22 and +29 from
        // the 1st, which is six weeks in all.
        while (current <= lastDayOfMonth)
        {
            // EndDate is the Sunday six days later and keeps the time of day of the start, which
            // is midnight.
            var end = current.AddDays(6);

            // Obter nomes de mês (primeira letra maiúscula)
            string startMonth = GetMonthName(current, culture);
            string endMonth = GetMonthName(end, culture);

            // Formato: "1 Junho a 2 Junho"
            string name = $"{current.Day} {startMonth} a {end.Day} {endMonth}";

            list.Add(new WeekDto
            {
                Id = weekNumber,
                Name = name,
                StartDate = current,
                EndDate = end
            });
            current = current.AddDays(7);
            weekNumber++;
        }


        return list;
    }

    private static string GetMonthName(DateTime date, CultureInfo culture)
    {
        // The "MMMM" format gives the full month name in the given culture. Portuguese month names
        // come back lower-case, so the first letter is raised below.
        string month = date.ToString("MMMM", culture);
        if (string.IsNullOrEmpty(month))
        {
            return month;
        }
        return char.ToUpper(month[0], culture) + month.Substring(1);
    }
}
