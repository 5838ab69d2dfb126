namespace track.application.Helpers
{
    // Declared inside the namespace, so that "resources" names this alias and not the namespace track.resources.
    using resources = track.resources.Resources.Localization;

    /// <summary>
    /// Static class for centralized handling of weekday texts
    /// </summary>
    public static class DayOfWeekTextHelper
    {
        /// <summary>
        /// Gets the text of the week day based on the day of the week
        /// </summary>
        /// <param name="dayOfWeek">Day of the week (DayOfWeek)</param>
        /// <param name="all">If true, returns the full text; if false, returns the abbreviated version</param>
        /// <returns>Text of the week day</returns>
        public static string GetDayOfWeekText(DayOfWeek dayOfWeek, bool all = false)
        {
            // Any value outside the seven DayOfWeek members yields an empty string rather than
            // throwing. With all false the Monday3-style short names are used, otherwise the full
            // names.
            return dayOfWeek switch
            {
                DayOfWeek.Monday => all ? resources.Resx.Monday : resources.Resx.Monday3,
                DayOfWeek.Tuesday => all ? resources.Resx.Tuesday : resources.Resx.Tuesday3,
                DayOfWeek.Wednesday => all ? resources.Resx.Wednesday : resources.Resx.Wednesday3,
                DayOfWeek.Thursday => all ? resources.Resx.Thursday : resources.Resx.Thursday3,
                DayOfWeek.Friday => all ? resources.Resx.Friday : resources.Resx.Friday3,
                DayOfWeek.Saturday => all ? resources.Resx.Saturday : resources.Resx.Saturday3,
                DayOfWeek.Sunday => all ? resources.Resx.Sunday : resources.Resx.Sunday3,
                _ => string.Empty
            };
        }
    }
}
