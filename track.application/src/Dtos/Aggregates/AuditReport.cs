using System;
using System.Collections.Generic;
using System.Linq;

namespace track.application.Dtos.Aggregates;

public class AuditReport
{
    public string Action { get; set; }

    public string User { get; set; }

    public string App { get; set; }

    public string IpAddress { get; set; }

    public string Browser { get; set; }

    public string Device { get; set; }

    public DateTime Date { get; set; }

    public string Table { get; set; }

    public Guid RecordId { get; set; }

    public List<AuditReportItem> Changes { get; set; } = new();
  
    /// <summary>
    /// Computed on each read from Changes and Action, so it is never stored.
    /// </summary>
    public string ChangesSummary
    {
        get
        {
            // A null or empty Changes list gives an empty summary whatever the Action.
            if (Changes == null || Changes.Count == 0)
                return string.Empty;

            // Action must match exactly and case-sensitively. For example, an "Update" with field
            // Name changed from A to B gives "Name: A -> B", with pairs joined by "; ". "Insert"
            // shows only new values and "Delete" only old ones. Any other text gives an empty
            // string.
            return Action switch
            {
                "Insert" => string.Join("; ", Changes.Select(c => $"{c.FieldName}: {c.NewValue}")),
                "Update" => string.Join("; ", Changes.Select(c => $"{c.FieldName}: {c.OldValue} -> {c.NewValue}")),
                "Delete" => string.Join("; ", Changes.Select(c => $"{c.FieldName}: {c.OldValue}")),
                _ => string.Empty
            };
        }
    }
}

public class AuditReportItem
{
    public string FieldName { get; set; }
    public string OldValue { get; set; }
    public string NewValue { get; set; }
}
