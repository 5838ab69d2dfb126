/*
 * Compares an original and a current list of scale-service schedules or rules and sorts each item
 * into inserts, updates or deletes. DiffBy does the generic work by matching items by key. Inserts
 * are keys found only in current, deletes are keys found only in original, and updates are shared
 * keys whose content differs under a comparer. DiffSchedules and DiffRules supply the key selector
 * and a private content comparer for each DTO type. They treat null lists as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;

namespace track.application.Dtos.Helpers;

public static class ScaleServiceDiffUtils
{
    /// <summary>
    /// Holds the three output lists. Each starts empty and is only filled by DiffBy.
    /// </summary>
    public sealed class DiffResult<T>
    {
        public List<T> ToInsert { get; } = new();
        public List<T> ToUpdate { get; } = new();
        public List<T> ToDelete { get; } = new();
    }

    /// <summary>
    /// Updates and inserts take the item from current, and deletes take the item from original. For
    /// example, with original {A, B} and current {B', C} keyed the same way, C is inserted and A is
    /// deleted. B' is updated only if the comparer finds it differs from B.
    /// </summary>
    public static DiffResult<T> DiffBy<T, TKey>(
        IEnumerable<T> original,
        IEnumerable<T> current,
        Func<T, TKey> keySelector,
        IEqualityComparer<T> contentComparer)
    {
        // ToDictionary throws if a list holds two items with the same key or a null key, so each
        // side must have unique, non-null keys.
        var originalDict = original.ToDictionary(keySelector);
        var currentDict = current.ToDictionary(keySelector);

        var result = new DiffResult<T>();

        // New items
        foreach (var kv in currentDict)
        {
            if (!originalDict.ContainsKey(kv.Key))
                result.ToInsert.Add(kv.Value);
        }

        // Deleted items
        foreach (var kv in originalDict)
        {
            if (!currentDict.ContainsKey(kv.Key))
                result.ToDelete.Add(kv.Value);
        }

        // Modified items
        foreach (var kv in currentDict)
        {
            // Only keys present on both sides reach the content check. An unchanged item lands in
            // no list.
            if (originalDict.TryGetValue(kv.Key, out var origItem))
            {
                var newItem = kv.Value;

                // DiffBy calls only the comparer's Equals. GetHashCode is not used here.
                if (!contentComparer.Equals(origItem, newItem))
                    result.ToUpdate.Add(newItem);
            }
        }

        return result;
    }

    /// <summary>
    /// Compares every field except the row key, IdScalesServicesSchedules. Two rows with the same
    /// key and equal fields count as unchanged.
    /// </summary>
    private sealed class ScaleServiceScheduleContentComparer : IEqualityComparer<ScaleServiceScheduleDto>
    {
        public bool Equals(ScaleServiceScheduleDto x, ScaleServiceScheduleDto y)
        {
            // Same reference, or both null, counts as equal. Only one null counts as different.
            if (ReferenceEquals(x, y))
                return true;

            if (x is null || y is null)
                return false;

            return x.Id_ScalesServices == y.Id_ScalesServices
                && x.IdSchedules == y.IdSchedules
                && x.Seg == y.Seg
                && x.Ter == y.Ter
                && x.Qua == y.Qua
                && x.Qui == y.Qui
                && x.Sex == y.Sex
                && x.Sab == y.Sab
                && x.Dom == y.Dom
                && x.Fer == y.Fer
                && x.VFer == y.VFer
                && x.AFer == y.AFer
                && x.NumberOfEmpl == y.NumberOfEmpl
                && x.NumberOfHoursCompensation == y.NumberOfHoursCompensation;
        }

        /// <summary>
        /// Hashes the same fields that Equals compares, so equal objects get equal hashes. The
        /// unchecked block lets the multiply-and-add wrap on overflow instead of throwing.
        /// </summary>
        public int GetHashCode(ScaleServiceScheduleDto obj)
        {
            unchecked
            {
                var hash = 17;
                hash = hash * 23 + obj.Id_ScalesServices.GetHashCode();
                hash = hash * 23 + obj.IdSchedules.GetHashCode();
                hash = hash * 23 + obj.Seg.GetHashCode();
                hash = hash * 23 + obj.Ter.GetHashCode();
                hash = hash * 23 + obj.Qua.GetHashCode();
                hash = hash * 23 + obj.Qui.GetHashCode();
                hash = hash * 23 + obj.Sex.GetHashCode();
                hash = hash * 23 + obj.Sab.GetHashCode();
                hash = hash * 23 + obj.Dom.GetHashCode();
                hash = hash * 23 + obj.Fer.GetHashCode();
                hash = hash * 23 + obj.VFer.GetHashCode();
                hash = hash * 23 + obj.AFer.GetHashCode();
                hash = hash * 23 + obj.NumberOfEmpl.GetHashCode();
                hash = hash * 23 + obj.NumberOfHoursCompensation.GetHashCode();
                return hash;
            }
        }
    }

    /// <summary>
    /// Compares the rule's fields except its row key, IdScalesServicesRules.
    /// </summary>
    private sealed class ScaleServiceRuleContentComparer : IEqualityComparer<ScaleServiceRuleDto>
    {
        public bool Equals(ScaleServiceRuleDto x, ScaleServiceRuleDto y)
        {
            if (ReferenceEquals(x, y))
                return true;

            if (x is null || y is null)
                return false;

            // Null and empty strings count as equal because both become string.Empty. Otherwise
            // matching is ordinal, so case and culture are not ignored.
            return x.IdScalesServices == y.IdScalesServices
                && x.IdScalesRules == y.IdScalesRules
                && string.Equals(x.Restrictions ?? string.Empty, y.Restrictions ?? string.Empty, StringComparison.Ordinal)
                && string.Equals(x.TextColor ?? string.Empty, y.TextColor ?? string.Empty, StringComparison.Ordinal)
                && string.Equals(x.BackColor ?? string.Empty, y.BackColor ?? string.Empty, StringComparison.Ordinal);
        }

        public int GetHashCode(ScaleServiceRuleDto obj)
        {
            unchecked
            {
                var hash = 17;
                hash = hash * 23 + obj.IdScalesServices.GetHashCode();
                hash = hash * 23 + obj.IdScalesRules.GetHashCode();
                // Null strings are hashed as empty, matching how Equals treats them.
                hash = hash * 23 + (obj.Restrictions ?? string.Empty).GetHashCode();
                hash = hash * 23 + (obj.TextColor ?? string.Empty).GetHashCode();
                hash = hash * 23 + (obj.BackColor ?? string.Empty).GetHashCode();
                return hash;
            }
        }
    }

    /// <summary>
    /// A null original makes every current item an insert, and a null current makes every original
    /// item a delete.
    /// </summary>
    public static DiffResult<ScaleServiceScheduleDto> DiffSchedules(
        List<ScaleServiceScheduleDto> original,
        List<ScaleServiceScheduleDto> current)
    {
        // Rows are matched by IdScalesServicesSchedules, so a row whose key changed is seen as one
        // delete plus one insert.
        return DiffBy(
            original ?? new List<ScaleServiceScheduleDto>(),
            current ?? new List<ScaleServiceScheduleDto>(),
            x => x.IdScalesServicesSchedules,
            new ScaleServiceScheduleContentComparer()
        );
    }

    /// <summary>
    /// Same pattern as DiffSchedules, matching rule rows by IdScalesServicesRules.
    /// </summary>
    public static DiffResult<ScaleServiceRuleDto> DiffRules(
        List<ScaleServiceRuleDto> original,
        List<ScaleServiceRuleDto> current)
    {
        return DiffBy(
            original ?? new List<ScaleServiceRuleDto>(),
            current ?? new List<ScaleServiceRuleDto>(),
            x => x.IdScalesServicesRules,
            new ScaleServiceRuleContentComparer()
        );
    }
}
