/*
 * Combines a UserDto and its RoleDto into a row for a user list that also carries employee display
 * info. Identity, login and permission flags all read and write straight through to User, so
 * changing a row changes the DTO. Only IdRoles touches Role. Both DTOs start as null!, so User and
 * Role must both be assigned before any pass-through property is read. The display fields are
 * stored on the view model and filled separately.
 */
using System;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels;

public class UserListViewModel : IHasEmployeeDisplayInfo
{
    public UserDto User { get; set; } = null!;
    public RoleDto Role { get; set; } = null!;
    public string Name { get; set; } = string.Empty;
    public string PhotoUrl { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
    public int Number { get; set; }

    /// <summary>
    /// This is the only member that reaches into Role. Other role details stay on the Role object.
    /// </summary>
    public Guid IdRoles { get => Role.IdRoles; set => Role.IdRoles = value; }
    public Guid IdUsers { get => User.IdUsers; set => User.IdUsers = value; }
    /// <summary>
    /// The interface's IdEmployee maps to the user's IdEmployees, linking the user account to its
    /// employee.
    /// </summary>
    public Guid IdEmployee { get => User.IdEmployees; set => User.IdEmployees = value; }
    public string Username { get => User.Username; set => User.Username = value; }
    public string UsernameAD { get => User.UsernameAD; set => User.UsernameAD = value; }
    public Boolean Active { get => User.Active; set => User.Active = value; }
    public Boolean AutomaticApproval { get => User.AutomaticApproval; set => User.AutomaticApproval = value; }
    public Boolean ChangePasswordNextLogin { get => User.ChangePasswordNextLogin; set => User.ChangePasswordNextLogin = value; }
    /// <summary>
    /// AdminApproval is an int rather than a flag, and its values are passed through without any
    /// checks.
    /// </summary>
    public int AdminApproval { get => User.AdminApproval; set => User.AdminApproval = value; }
    public bool Need2FA { get => User.Need2FA; set => User.Need2FA = value; }
    public bool AllReasonsAvailable { get => User.AllReasonsAvailable; set => User.AllReasonsAvailable = value; }
    public bool AllSectorsAvailable { get => User.AllSectorsAvailable; set => User.AllSectorsAvailable = value; }
    public bool AllowCloseTasks { get => User.AllowCloseTasks; set => User.AllowCloseTasks = value; }
    public bool AllScalesAvailable { get => User.AllScalesAvailable; set => User.AllScalesAvailable = value; }
    public bool ShowAllTasks { get => User.ShowAllTasks; set => User.ShowAllTasks = value; }
    public bool ShowAllSectorOnSectorsAddMovements { get => User.ShowAllSectorOnSectorsAddMovements; set => User.ShowAllSectorOnSectorsAddMovements = value; }
    public bool NotAppearOnSectorsAddMovements { get => User.NotAppearOnSectorsAddMovements; set => User.NotAppearOnSectorsAddMovements = value; }

}
