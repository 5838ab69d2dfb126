using System;
using System.Linq;

/// <summary>Helpers of the portal pages.</summary>
public static class ApplicationWebUtils
{
    /// <summary>
    /// True when the text is a list that can go into an SQL IN clause as it is: one or more
    /// comma-separated ids, each in single quotes ("'id1','id2'").
    /// </summary>
    public static bool IsListableSql(string list)
    {
        if (string.IsNullOrWhiteSpace(list))
        {
            return false;
        }
        return list.Split(',').All(item =>
        {
            string text = item.Trim();
            return text.Length > 2 && text[0] == '\'' && text[text.Length - 1] == '\''
                && Guid.TryParse(text.Substring(1, text.Length - 2), out _);
        });
    }
}
