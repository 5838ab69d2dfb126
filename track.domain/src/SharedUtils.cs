using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using track.domain;
using track.domain.Enums;

/// <summary>
/// Conversions, date and movement-type rules shared by every part. Declared outside any namespace,
/// like ObjectExtensions, because its callers import no common namespace.
/// </summary>
public static class SharedUtils
{
    /// <summary>The base date on which times of day (schedule hours, totals) are stored.</summary>
    public static DateTime GetMinimunDate()
    {
        return new DateTime(2000, 1, 1);
    }

    /// <summary>The last second of the given day.</summary>
    public static DateTime GetEndDay(this DateTime date)
    {
        return date.Date.AddDays(1).AddSeconds(-1);
    }

    public static string DateTimeToString(this DateTime date, string format = "yyyy-MM-dd HH:mm:ss")
    {
        return date.ToString(format, CultureInfo.InvariantCulture);
    }

    /// <summary>Now as text; without seconds when withSeconds is false.</summary>
    public static string DateTimeNowToString(string format = "yyyy-MM-dd HH:mm:ss", bool withSeconds = true)
    {
        DateTime now = DateTime.Now;
        return (withSeconds ? now : IgnoreSeconds(now)).ToString(format, CultureInfo.InvariantCulture);
    }

    public static string DateTimeToStringOnlyDate(this DateTime date)
    {
        return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>"HH:mm"; the minimum date (no value) gives an empty text unless fillEmptyValues asks for "00:00".</summary>
    public static string DateTimeToStringOnlyHourAbbreviated(this DateTime date, bool fillEmptyValues = false)
    {
        if (date == GetMinimunDate() && !fillEmptyValues) return "";
        return date.ToString("HH:mm", CultureInfo.InvariantCulture);
    }

    public static DateTime IgnoreSeconds(DateTime date)
    {
        return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0, date.Kind);
    }

    /// <summary>Text, DateTime or null to a date; what cannot be read gives the minimum date.</summary>
    public static DateTime GetDateTime(object value, bool ignoreSeconds = false)
    {
        DateTime result;
        if (value is DateTime date)
            result = date;
        else if (value == null || value == DBNull.Value
            || !DateTime.TryParse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            return GetMinimunDate();
        return ignoreSeconds ? IgnoreSeconds(result) : result;
    }

    /// <summary>Text, DateTime or null to a date; what cannot be read gives defaultValue.</summary>
    public static DateTime GetDateTime(object value, DateTime defaultValue, bool ignoreSeconds)
    {
        DateTime result = GetDateTime(value, ignoreSeconds);
        return result == GetMinimunDate() && !(value is DateTime) ? defaultValue : result;
    }

    /// <summary>A movement's date, without its seconds when the parameter says so.</summary>
    public static DateTime GetCorrectMovementDate(bool ignoreSeconds, track.domain.Entities.MovementDto movement)
    {
        return ignoreSeconds ? IgnoreSeconds(movement.Date) : movement.Date;
    }

    /// <summary>
    /// Places a time of day (stored on the minimum date) inside the working day that runs from
    /// startOfDay to endOfDay, which may cross midnight.
    /// </summary>
    public static DateTime CorrectDate(this DateTime hour, DateTime startOfDay, DateTime endOfDay)
    {
        DateTime result = startOfDay.Date.Add(hour.TimeOfDay);
        if (result < startOfDay) result = result.AddDays(1);
        if (result > endOfDay) result = result.AddDays(-1);
        return result;
    }

    /// <summary>Whole years from date to endDate.</summary>
    public static int CalculateYearsToDate(DateTime date, DateTime endDate)
    {
        int years = endDate.Year - date.Year;
        if (endDate.Month < date.Month || (endDate.Month == date.Month && endDate.Day < date.Day)) years--;
        return years < 0 ? 0 : years;
    }

    /// <summary>Day code of the day-list settings (WeekDayDto): "1" Sunday to "7" Saturday, "8" a holiday.</summary>
    public static string GetDayOhWeek(bool isHoliday, DateTime date)
    {
        return isHoliday ? "8" : ((int)date.DayOfWeek + 1).ToString();
    }

    public static bool GetBool(object value, bool defaultValue = false)
    {
        if (value == null || value == DBNull.Value) return defaultValue;
        if (value is bool b) return b;
        string text = value.ToString().Trim();
        if (text == "1") return true;
        if (text == "0") return false;
        return bool.TryParse(text, out bool result) ? result : defaultValue;
    }

    public static int GetInt(object value, int defaultValue = 0)
    {
        if (value == null || value == DBNull.Value) return defaultValue;
        if (int.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int result)) return result;
        return double.TryParse(value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out double d) ? (int)d : defaultValue;
    }

    public static double GetDouble(this object value, double defaultValue = 0)
    {
        if (value == null || value == DBNull.Value) return defaultValue;
        string text = value.ToString().Replace(',', '.');
        return double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out double result) ? result : defaultValue;
    }

    public static Guid GetGuid(object value, Guid defaultValue = default(Guid))
    {
        if (value == null || value == DBNull.Value) return defaultValue;
        if (value is Guid g) return g;
        return Guid.TryParse(value.ToString(), out Guid result) ? result : defaultValue;
    }

    public static int BoolToInt(bool value)
    {
        return value ? 1 : 0;
    }

    /// <summary>"'g1','g2'" for an SQL IN list; an empty list gives "''", which matches no key.</summary>
    public static string ListGuidToStringSql(IEnumerable<Guid> list)
    {
        if (list == null || !list.Any()) return "''";
        return string.Join(",", list.Select(g => "'" + g + "'"));
    }

    /// <summary>"HH:mm" of a time span; hours go past 24 and a negative span gets a leading "-".</summary>
    public static string TimeSpanToHourFormat(this TimeSpan ts)
    {
        string sign = ts < TimeSpan.Zero ? "-" : "";
        ts = ts.Duration();
        return sign + ((int)ts.TotalHours).ToString("00") + ":" + ts.Minutes.ToString("00");
    }

    public static string MinutesToHourFormat(int minutes)
    {
        return TimeSpanToHourFormat(TimeSpan.FromMinutes(minutes));
    }

    public static string HoursToHourFormat(this double hours)
    {
        return TimeSpanToHourFormat(TimeSpan.FromMinutes(Math.Round(hours * 60)));
    }

    /// <summary>"HH:mm" (hours may pass 24) to a time span; unreadable text gives zero.</summary>
    public static TimeSpan GetTimeSpanFromString(string value)
    {
        if (string.IsNullOrWhiteSpace(value)) return TimeSpan.Zero;
        string[] parts = value.Trim().Split(':');
        int.TryParse(parts[0], out int hours);
        int minutes = 0;
        if (parts.Length > 1) int.TryParse(parts[1], out minutes);
        return new TimeSpan(hours, minutes, 0);
    }

    /// <summary>
    /// Rounds to whole blocks of minMinutes: down, or up when roundUp is set. A block of 0 leaves
    /// the span as it is.
    /// </summary>
    public static TimeSpan RoundTimeSpan(TimeSpan ts, int minMinutes, bool roundUp)
    {
        if (minMinutes <= 0) return ts;
        double blocks = ts.TotalMinutes / minMinutes;
        blocks = roundUp ? Math.Ceiling(blocks) : Math.Floor(blocks);
        return TimeSpan.FromMinutes(blocks * minMinutes);
    }

    /// <summary>Entries: to work, after a break, after exterior work, for extra hours, and (unless told not to) a task start.</summary>
    public static bool IsEntryMovement(Guid movimentType, bool includeTasks = true)
    {
        return movimentType == AppIdentifiers.idMovimentsTypeEntryWork
            || movimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak
            || movimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork
            || movimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours
            || (includeTasks && movimentType == AppIdentifiers.idMovimentsTypeTaskStart);
    }

    public static bool IsEntryMovement(string movimentType, bool includeTasks = true)
    {
        return IsEntryMovement(GetGuid(movimentType), includeTasks);
    }

    /// <summary>Exits: from work, for a break, to exterior work, from extra hours, and (unless told not to) a task stop.</summary>
    public static bool IsExitMovement(Guid movimentType, bool includeTasks = true)
    {
        return movimentType == AppIdentifiers.idMovimentsTypeExitWork
            || movimentType == AppIdentifiers.idMovimentsTypeExitForBreak
            || movimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork
            || movimentType == AppIdentifiers.idMovimentsTypeExitExtraHours
            || (includeTasks && movimentType == AppIdentifiers.idMovimentsTypeTaskStop);
    }

    public static bool IsExitMovement(string movimentType, bool includeTasks = true)
    {
        return IsExitMovement(GetGuid(movimentType), includeTasks);
    }

    public static bool IsTaskMovement(Guid movimentType)
    {
        return movimentType == AppIdentifiers.idMovimentsTypeTaskStart || movimentType == AppIdentifiers.idMovimentsTypeTaskStop;
    }

    /// <summary>Work codes 0 to 9 are the device's plain in/out keys; any other code names a task.</summary>
    public static bool IsWorkCodeMovement(string workCode)
    {
        if (string.IsNullOrWhiteSpace(workCode)) return false;
        return !(workCode.Trim().Length == 1 && char.IsDigit(workCode.Trim()[0])) && workCode.Trim() != "-1";
    }

    public static bool IsManualMovement(MovementSource source)
    {
        return source == MovementSource.Manual || source == MovementSource.SourceManual || source == MovementSource.Portal || source == MovementSource.PortalRequest;
    }

    public static bool IsMobileMovement(MovementSource source)
    {
        return source == MovementSource.Mobile;
    }

    /// <summary>Punches collected while disconnected and sent later (by a collector).</summary>
    public static bool IsOfflineMovement(MovementSource source)
    {
        return source == MovementSource.Coletor;
    }

    private static IEnumerable<Guid> SystemFaultReasons(bool includeLateAndEarlyExit)
    {
        yield return AppIdentifiers.idReasonsFault;
        yield return AppIdentifiers.idReasonsFaultFixedSchedule;
        yield return AppIdentifiers.idReasonsMonthAbsence;
        if (includeLateAndEarlyExit)
        {
            yield return AppIdentifiers.idReasonsLate;
            yield return AppIdentifiers.idReasonsEarlyExit;
        }
    }

    /// <summary>Whether an absence reason is one the system creates itself (faults, and lateness and early exits).</summary>
    public static bool IsSystemFault(Guid idReason, bool includeLateAndEarlyExit = true)
    {
        return SystemFaultReasons(includeLateAndEarlyExit).Contains(idReason);
    }

    public static bool IsSystemFault(string idReason, bool includeLateAndEarlyExit = true)
    {
        return IsSystemFault(GetGuid(idReason), includeLateAndEarlyExit);
    }

    /// <summary>The system fault reasons as an SQL IN list.</summary>
    public static string GetQuerySystemFault()
    {
        return ListGuidToStringSql(SystemFaultReasons(true));
    }

    /// <summary>Extra-hour types counted without approval: those of work on days off, Sundays and holidays.</summary>
    public static bool IsTypeExtraHoursToIgnoreApproved(Guid idTypeExtraHours)
    {
        return idTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnHolidays
            || idTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSundays
            || idTypeExtraHours == AppIdentifiers.idTypeExtraHoursWorkOnSaturdays;
    }

    /// <summary>Copy through JSON, so the copy shares no reference with the original.</summary>
    public static T DeepClone<T>(this T source)
    {
        if (source == null) return default(T);
        return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
    }

    /// <summary>Names of the readable properties whose values differ between the two objects.</summary>
    public static List<string> GetModifiedProperties<T>(T oldObject, T newObject)
    {
        var result = new List<string>();
        foreach (PropertyInfo prop in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (!prop.CanRead || prop.GetIndexParameters().Length > 0 || prop.IsDefined(typeof(NotMappedAttribute))) continue;
            object oldValue = oldObject == null ? null : prop.GetValue(oldObject);
            object newValue = newObject == null ? null : prop.GetValue(newObject);
            if (!Equals(oldValue, newValue)) result.Add(prop.Name);
        }
        return result;
    }

    /// <summary>A new T whose writable properties take the row's columns of the same name (any case); DBNull leaves the default.</summary>
    public static T MapDataRowToObject<T>(System.Data.DataRow row) where T : new()
    {
        T result = new T();
        foreach (PropertyInfo prop in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (!prop.CanWrite || !row.Table.Columns.Contains(prop.Name) || row[prop.Name] == DBNull.Value) continue;
            Type target = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            object value = row[prop.Name];
            prop.SetValue(result, target == typeof(Guid) ? GetGuid(value) : target.IsEnum ? Enum.ToObject(target, value) : Convert.ChangeType(value, target, CultureInfo.InvariantCulture));
        }
        return result;
    }

    /// <summary>MD5 of the text as lowercase hex, the form in which user passwords are stored.</summary>
    public static string GetMd5Hash(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
            return string.Concat(hash.Select(b => b.ToString("x2")));
        }
    }

    /// <summary>The browser of the current web request, empty outside one.</summary>
    public static string GetBrowserInfo()
    {
        return System.Web.HttpContext.Current?.Request.UserAgent ?? "";
    }

    /// <summary>The client address of the current web request, empty outside one.</summary>
    public static string GetDeviceInfo()
    {
        return System.Web.HttpContext.Current?.Request.UserHostAddress ?? "";
    }
}
