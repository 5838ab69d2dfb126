/*
 * Flattens a MovementDto into an employee list row, reading and writing its fields straight
 * through to the wrapped DTO. Display fields and the approval-status fields are held only on the
 * view model. Movement starts as null! and must be set before any pass-through property is used.
 */
using System;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels;

public class MovementsViewModel : IHasEmployeeDisplayInfo
{
    public MovementDto Movement { get; set; } = null!;
    public Guid IdEmployee { get => Movement.IdEmployee; set => Movement.IdEmployee = value; }
    public string Name { get; set; } = string.Empty;
    public string PhotoUrl { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
    public int Number { get; set; }

    public DateTime Date { get => Movement.Date; set => Movement.Date = value; }
    public Guid Device { get => Movement.Device; set => Movement.Device = value; }
    public Guid IdUser { get => Movement.IdUser; set => Movement.IdUser = value; }
    public Guid MovimentType { get => Movement.MovimentType; set => Movement.MovimentType = value; }
    public Guid IdMovimentsDirection { get => Movement.IdMovimentsDirection; set => Movement.IdMovimentsDirection = value; }
    public string Justification { get => Movement.Justification; set => Movement.Justification = value; }
    public Guid IdMoviments { get => Movement.IdMoviments; set => Movement.IdMoviments = value; }
    public bool Approved { get => Movement.Approved; set => Movement.Approved = value; }
    public bool ApprovedBySuperior { get => Movement.ApprovedBySuperior; set => Movement.ApprovedBySuperior = value; }
    public bool Ignored { get => Movement.Ignored; set => Movement.Ignored = value; }
    /// <summary>
    /// These four values are not part of MovementDto, so whoever builds the row must fill them
    /// separately. Without that they keep their defaults of false and empty strings.
    /// </summary>
    public bool AlreadyApproved { get; set; }
    public bool AlreadyApprovedByLower { get; set; }
    public string WhoApproved { get; set; } = string.Empty;
    public string Zone { get; set; } = string.Empty;
}
