/*
 * Adapts a MovementAggregateDto, which bundles a movement with its employee, user, device, type
 * and zone, into a flat row for employee lists. Most properties read and write straight through to
 * the nested Movement.Movement object, so edits here change the wrapped DTO. Name, PhotoUrl,
 * DepartmentName and Number are stored on the view model itself. Movement starts as null! and must
 * be assigned before any pass-through or computed property is read, or a NullReferenceException
 * follows.
 */
using System;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.application.ViewModels;

public class MovementAggregateViewModel : IHasEmployeeDisplayInfo
{
    public MovementAggregateDto Movement { get; set; } = null!;
    /// <summary>
    /// Writes go into Movement.Employee, not into a field of this class.
    /// </summary>
    public Guid IdEmployee { get => Movement.Employee.IdEmployees; set => Movement.Employee.IdEmployees = value; }
    public string Name { get; set; } = string.Empty;
    public string PhotoUrl { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
    public int Number { get; set; }

    public DateTime Date { get => Movement.Movement.Date; set => Movement.Movement.Date = value; }
    public Guid Device { get => Movement.Movement.Device; set => Movement.Movement.Device = value; }
    public Guid IdUser { get => Movement.Movement.IdUser; set => Movement.Movement.IdUser = value; }
    public Guid MovimentType { get => Movement.Movement.MovimentType; set => Movement.Movement.MovimentType = value; }
    public Guid IdMovimentsDirection { get => Movement.Movement.IdMovimentsDirection; set => Movement.Movement.IdMovimentsDirection = value; }
    public string Justification { get => Movement.Movement.Justification; set => Movement.Movement.Justification = value; }
    public string StreetName { get => Movement.Movement.StreetName; set => Movement.Movement.StreetName = value; }
    public Guid IdMoviments { get => Movement.Movement.IdMoviments; set => Movement.Movement.IdMoviments = value; }
    public double? Latitude { get => Movement.Movement.Latitude; set => Movement.Movement.Latitude = value; }
    public double? Longitude { get => Movement.Movement.Longitude; set => Movement.Movement.Longitude = value; }
    public bool Approved { get => Movement.Movement.Approved; set => Movement.Movement.Approved = value; }
    public bool ApprovedBySuperior { get => Movement.Movement.ApprovedBySuperior; set => Movement.Movement.ApprovedBySuperior = value; }
    public bool Ignored { get => Movement.Movement.Ignored; set => Movement.Movement.Ignored = value; }
    public bool IsTelework { get => Movement.Movement.IsTelework; set => Movement.Movement.IsTelework = value; }

    public string DeviceName
    {
        get
        {
            // The else branches nest as written. When Device equals AppIdentifiers.idDevices,
            // either admin id gives "(M) " plus the localized Administrator text. Any other user
            // gives "(M) " plus User.Name, or User.Username when Name is blank. Any other device
            // gives the device's own Name.
            if (Movement.Movement.Device == AppIdentifiers.idDevices)
                if (Movement.Movement.IdUser == AppIdentifiers.idUsers || Movement.Movement.IdUser == AppIdentifiers.idUsersLP)
                    return "(M) " + Resx.Administrator;
                else
                    if (String.IsNullOrWhiteSpace(Movement.User.Name))
                    return "(M) " + Movement.User.Username;
                else
                    return "(M) " + Movement.User.Name;
            else return Movement.Device.Name;
        }
    }

    public String MovementTypeName
    {
        get { return Movement.MovimentType.Name; }
        set { Movement.MovimentType.Name = value; }
    }

    /// <summary>
    /// Commas become dots because ToString uses the current culture, and a comma would clash with
    /// the separator. A missing value prints as "0". For example, Latitude 38,7 under a comma
    /// culture with Longitude null gives "38.7,0".
    /// </summary>
    public string Coordinates => (Movement.Movement.Latitude?.ToString().Replace(",", ".") ?? "0") + "," + (Movement.Movement.Longitude?.ToString().Replace(",", ".") ?? "0");

    /// <summary>
    /// An empty string is returned when the aggregate has no zone.
    /// </summary>
    public string ZoneName => Movement.Zone?.Name ?? string.Empty;
}
