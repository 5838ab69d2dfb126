/*
 * Converts a time string from the report into whole minutes, returning 0 for empty, "00:00" or
 * unparseable text.
 */
using DevExpress.XtraReports.UI;
using System;
using track.application.Dtos.Aggregates;
using track.application.Dtos;
using track.application.ViewModels;
using track.domain.Entities;


namespace time.track.logic.Reporting
{
    public partial class WorkResumeReport : ReportBase
    {

        #region Util
        internal static int TimeToMinutes(string timeStr)
        {
            if (string.IsNullOrEmpty(timeStr) || timeStr == "00:00")
            {
                return 0;
            }

            // For example, "01:30" becomes 90. The int cast drops leftover seconds, and a failed
            // parse also returns 0, so bad input looks like zero time.
            if (TimeSpan.TryParse(timeStr, out var time))
            {
                return (int)time.TotalMinutes;
            }

            return 0;
        }
        #endregion
    }
}
