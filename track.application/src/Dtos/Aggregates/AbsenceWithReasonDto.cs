/*
 * Combines an absence and its reason into one object for employee-facing views. Most properties
 * read and write straight through to the wrapped Absence or Reason objects. Number,
 * JustificationsCount and the name, photo and department fields are stored on this object itself.
 * Absence and Reason must both be set before any pass-through property is read or assigned, or a
 * NullReferenceException follows.
 */
using System;
using System.ComponentModel.DataAnnotations;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.Dtos.Aggregates;

public class AbsenceWithReasonDto : IHasEmployeeDisplayInfo
{
    public AbsenceDto Absence { get; set; }
    public ReasonDto Reason { get; set; }

    /// <summary>
    /// IdEmployee maps to the absence's IdEmployees property, so the names differ on the two sides.
    /// </summary>
    public Guid IdEmployee { get => Absence.IdEmployees; set => Absence.IdEmployees = value; }
    public Guid IdAbsences { get => Absence.IdAbsences; set => Absence.IdAbsences = value; }
    public DateTime StartDate { get => Absence.StartDate; set => Absence.StartDate = value; }
    public DateTime EndDate { get => Absence.EndDate; set => Absence.EndDate = value; }
    public int Hours { get => Absence.Hours; set => Absence.Hours = value; }
    public int Minutes { get => Absence.Minutes; set => Absence.Minutes = value; }
    public string Justify { get => Absence.Justify; set => Absence.Justify = value; }

    public Guid IdReasons { get => Reason.IdReasons; set => Reason.IdReasons = value; }
    /// <summary>
    /// ReasonName maps to the reason's Name and is separate from this object's own Name property.
    /// </summary>
    public string ReasonName { get => Reason.Name; set => Reason.Name = value; }
    public string ReasonCode { get => Reason.Code; set => Reason.Code = value; }
    public string Abbreviation { get => Reason.Abbreviation; set => Reason.Abbreviation = value; }
    public int Number { get; set; }
    public int JustificationsCount { get; set; } = 0;
    public string Name { get; set; } = string.Empty;
    public string PhotoUrl { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
}
