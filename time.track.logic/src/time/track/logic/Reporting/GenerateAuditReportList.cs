/*
 * Turns audit log records into report entries that list only the fields whose values differ. For
 * each record it looks up the employee's name and translates the action, table and field names
 * through Utils. It parses the old and new JSON snapshots into dictionaries and drops a leading
 * "Id" key. It then skips the timestamp fields and the NotMapped properties of the entity type
 * matched to the table name. Records left with no differing fields are discarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using time.track.logic;
using track.application.Dtos.Aggregates;

namespace time.track.logic.Reporting
{
    public class GenerateAuditReportList
    {

        /// <summary>
        /// Fields that should be ignored between changes
        /// </summary>
        private static readonly List<string> fieldsToIgnore = new List<string>
        {
             "CreatedAt", "UpdatedAt", "DeletedAt"
        };

        /// <summary>
        /// The three filters are passed unchanged to GetAuditLogDto. An empty log list gives an
        /// empty result.
        /// </summary>
        public static List<AuditReport> GetData(Logic pLogic, DateTime? startDate = null, DateTime? endDate = null, string? actionFilter = null)
        {
            var auditLogs = pLogic.Database.GetAuditLogDto(startDate, endDate, actionFilter);
            var auditReports = new List<AuditReport>();

            foreach (var auditLog in auditLogs)
            {
                // Searches the cached employee list once per log. An employee id with no match is
                // reported as "Unknown".
                var user = pLogic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == auditLog.IdEmployees);
                var auditReport = new AuditReport
                {
                    Action = Utils.GetTranslatedName(auditLog.Action),
                    User = user?.Name ?? "Unknown",
                    App = auditLog.App,
                    IpAddress = auditLog.IpAddress,
                    Browser = auditLog.Browser,
                    Device = auditLog.Device,
                    Date = auditLog.ActionDate,
                    Table = Utils.GetTranslatedName(auditLog.TableName),
                    RecordId = auditLog.RecordId
                };

                // A null or empty JSON string leaves the dictionary null, and that null decides
                // which comparison branch runs below.
                var oldValues = !string.IsNullOrEmpty(auditLog.OldValues)
                    ? JsonConvert.DeserializeObject<Dictionary<string, object>>(auditLog.OldValues)
                    : null;
                
                var newValues = !string.IsNullOrEmpty(auditLog.NewValues)
                    ? JsonConvert.DeserializeObject<Dictionary<string, object>>(auditLog.NewValues)
                    : null;

                // Removes only the first key as enumerated, and only when its name begins with
                // "Id". Any other Id-prefixed keys stay and are compared normally.
                if(oldValues?.Count > 0)
                {
                    if(oldValues.Keys.First().StartsWith("Id"))
                    {
                        oldValues.Remove(oldValues.Keys.First());
                    }
                }

                if (newValues?.Count > 0)
                {
                    if (newValues.Keys.First().StartsWith("Id"))
                    {
                        newValues.Remove(newValues.Keys.First());
                    }
                }

                // A table name with no known entity type gives an empty set, so no property is
                // filtered out for it.
                var notMappedFields = GetNotMappedProperties(auditLog.TableName);
                
                // With both snapshots present, the union of keys is compared and a key missing on
                // one side counts as an empty string. For example, old {"Name":"Ana"} and new
                // {"Name":"Ana","Phone":"123"} yield a single Phone change from "" to "123".
                if (oldValues != null && newValues != null)
                {
                    foreach (var key in oldValues.Keys.Union(newValues.Keys).Where(k => !notMappedFields.Contains(k)))
                    {
                        if (fieldsToIgnore.Contains(key))
                            continue;

                        var oldValue = oldValues.ContainsKey(key) ? oldValues[key]?.ToString() ?? string.Empty : string.Empty;
                        var newValue = newValues.ContainsKey(key) ? newValues[key]?.ToString() ?? string.Empty : string.Empty;

                        // Values are compared as their ToString text. A null value and a missing
                        // key both become "" and so count as equal.
                        if (oldValue != newValue)
                        {
                            auditReport.Changes.Add(new AuditReportItem
                            {
                                FieldName = Utils.GetTranslatedName(key),
                                OldValue = oldValue,
                                NewValue = newValue
                            });
                        }
                    }
                }
                else if (newValues != null)
                {
                    // With only new values present, every remaining field is listed with an empty
                    // old value.
                    foreach (var key in newValues.Keys.Where(k => !notMappedFields.Contains(k)))
                    {
                        if (fieldsToIgnore.Contains(key))
                            continue;

                        auditReport.Changes.Add(new AuditReportItem
                        {
                            FieldName = Utils.GetTranslatedName(key),
                            OldValue = string.Empty,
                            NewValue = newValues[key]?.ToString() ?? string.Empty
                        });
                    }
                }
                else if (oldValues != null)
                {
                    // With only old values present, every remaining field is listed with an empty
                    // new value.
                    foreach (var key in oldValues.Keys.Where(k => !notMappedFields.Contains(k)))
                    {
                        if (fieldsToIgnore.Contains(key))
                            continue;

                        auditReport.Changes.Add(new AuditReportItem
                        {
                            FieldName = Utils.GetTranslatedName(key),
                            OldValue = oldValues[key]?.ToString() ?? string.Empty,
                            NewValue = string.Empty
                        });
                    }
                }

                // A log whose fields all matched or were filtered out produces no report entry.
                if (auditReport.Changes.Count > 0)
                {
                    auditReports.Add(auditReport);
                }
            }

            return auditReports;
        }

        /// <summary>
        /// Despite its name, returns only the public properties that carry NotMappedAttribute. A
        /// null type yields an empty sequence.
        /// </summary>
        private static IEnumerable<PropertyInfo> GetProperties(Type entityType)
        {
            if (entityType == null)
            {
                return Enumerable.Empty<PropertyInfo>();
            }
            return entityType.GetProperties()
                .Where(p => p.GetCustomAttribute<NotMappedAttribute>() != null)
                .ToList();
        }

        /// <summary>
        /// The lookup ignores case and covers four table names. Any other name returns null. The
        /// dictionary is rebuilt on every call.
        /// </summary>
        private static Type? GetEntityTypeByTableName(string tableName)
        {
            var knowTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
            {
                { "Employees", typeof(global::track.domain.Entities.EmployeeDto) },
                { "AuditLogs", typeof(global::track.domain.Entities.AuditLogDto) },
                { "Absences", typeof(global::track.domain.Entities.AbsenceDto) },
                { "Schedules", typeof(global::track.domain.Entities.ScheduleDto) }
            };
            return knowTypes.TryGetValue(tableName, out var type) ? type : null;
        }

        /// <summary>
        /// Combines the type lookup and the attribute filter into a set of property names, which
        /// the key filters above use for membership checks.
        /// </summary>
        private static HashSet<string> GetNotMappedProperties(string tableName)
        {
            HashSet<string> notMappedProperties = new HashSet<string>();

            var entityType = GetEntityTypeByTableName(tableName);

            if (entityType == null)
            {
                return notMappedProperties;
            }

            notMappedProperties = GetProperties(entityType).Select(p => p.Name).ToHashSet();

            return notMappedProperties;
        }
    }
}
