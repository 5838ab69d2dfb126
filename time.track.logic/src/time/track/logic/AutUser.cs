/*
 * Turns three DataTables (roles, functions granted directly, and functions granted through roles)
 * into Hashtables keyed by id string, forming an authenticated user's permission snapshot. Each
 * row becomes a Function or Role, whose constructor picks an enum level by comparing the id with
 * AppIdentifiers values converted to strings. Ids, login, approval and 2FA settings are fixed at
 * construction, while the visibility flags can be changed afterwards. A null table yields an empty
 * Hashtable rather than a null property.
 */
#region

using System.Collections;
using System.Data;
using track.domain;

#endregion

namespace time.track.logic;

public class AutUser
{
    private readonly bool _adminApproval;
    private readonly bool _automaticApproval;
    private readonly string _idEmployee;
    private readonly string _idUser;
    private readonly string _login;
    private readonly bool _need2FA;
    private readonly bool _onlyIsData;
    private readonly Hashtable _rolesFunctions;
    private readonly Hashtable _userFunctions;
    private readonly Hashtable _userRoles;

    /// <summary>
    /// Only the three tables are transformed, each by its own builder; every other argument is
    /// stored unchanged.
    /// </summary>
    public AutUser(string idUser, string login, DataTable userRoles, DataTable userFunctions,
        DataTable rolesFunctions, bool onlyIsData, bool automaticApproval, bool adminApproval, string idEmployee,
        bool need2FA, bool allReasonsAvailable, bool allSectorsAvailable, bool allScalesAvailable, bool showAllTasks,
        bool allowCloseTasks, bool showAllSectorOnSectorsAddMovements, bool notAppearOnSectorsAddMovements)
    {
        _idEmployee = idEmployee;
        _idUser = idUser;
        _login = login;
        _userFunctions = BuildUserFunctions(userFunctions);
        _userRoles = BuildUserRoles(userRoles);
        _rolesFunctions = BuildRolesFunctions(rolesFunctions);
        _onlyIsData = onlyIsData;
        _automaticApproval = automaticApproval;
        _adminApproval = adminApproval;
        _need2FA = need2FA;
        // These seven flags are settable properties, so callers may override them after
        // construction, unlike the readonly values above.
        AllReasonsAvailable = allReasonsAvailable;
        AllSectorsAvailable = allSectorsAvailable;
        AllScalesAvailable = allScalesAvailable;
        ShowAllTasks = showAllTasks;
        AllowCloseTasks = allowCloseTasks;
        ShowAllSectorOnSectorsAddMovements = showAllSectorOnSectorsAddMovements;
        NotAppearOnSectorsAddMovements = notAppearOnSectorsAddMovements;
    }

    public Hashtable UserRoles => _userRoles;

    public string Login => _login;

    public string IdUser => _idUser;

    public string IdEmployee => _idEmployee;

    public Hashtable UserFunctions => _userFunctions;

    public Hashtable RolesFunctions => _rolesFunctions;

    public bool OnlyIsData => _onlyIsData;

    public bool AdminApproval => _adminApproval;

    public bool AutomaticApproval => _automaticApproval;

    public bool Need2FA => _need2FA;

    public bool AllReasonsAvailable { get; set; }

    public bool AllSectorsAvailable { get; set; }

    public bool AllScalesAvailable { get; set; }

    public bool ShowAllTasks { get; set; }

    public bool AllowCloseTasks { get; set; }

    public bool ShowAllSectorOnSectorsAddMovements { get; set; }

    public bool NotAppearOnSectorsAddMovements { get; set; }

    /// <summary>
    /// Each row must have idFunctions, name and description columns; a missing column makes the
    /// DataRow indexer throw, while a DBNull value becomes an empty string through ToString.
    /// </summary>
    private Hashtable BuildUserFunctions(DataTable userFunctions)
    {
        var list = new Hashtable();

        // Returning an empty Hashtable lets callers look up functions without checking for null.
        if (userFunctions == null) return list;

        foreach (DataRow row in userFunctions.Rows)
        {
            var idFunctions = row["idFunctions"].ToString();
            var name = row["name"].ToString();
            var description = row["description"].ToString();

            // A repeated id keeps the first row and skips later ones, so two rows with id "7"
            // leave only the first name; calling Hashtable.Add with the same key twice would
            // throw.
            if (!list.ContainsKey(idFunctions)) list.Add(idFunctions, new Function(idFunctions, name, description));
        }

        return list;
    }

    private Hashtable BuildUserRoles(DataTable userRoles)
    {
        var list = new Hashtable();

        if (userRoles == null) return list;

        foreach (DataRow row in userRoles.Rows)
        {
            // The key comes from the idRoles column, so roles and functions never share a
            // Hashtable.
            var idFunctions = row["idRoles"].ToString();
            var name = row["name"].ToString();
            var description = row["description"].ToString();
            // Every role built here gets isSystem true, whatever the row holds.
            var isSystem = true;

            if (!list.ContainsKey(idFunctions))
                list.Add(idFunctions, new Role(idFunctions, name, description, isSystem));
        }

        return list;
    }

    /// <summary>
    /// Reads the same columns as BuildUserFunctions; because results are keyed by function id, a
    /// function reached through several roles is stored once, with the first row's name and
    /// description.
    /// </summary>
    private Hashtable BuildRolesFunctions(DataTable rolesFunctions)
    {
        var list = new Hashtable();

        if (rolesFunctions == null) return list;

        foreach (DataRow row in rolesFunctions.Rows)
        {
            var idFunctions = row["idFunctions"].ToString();
            var name = row["name"].ToString();
            var description = row["description"].ToString();

            if (!list.ContainsKey(idFunctions)) list.Add(idFunctions, new Function(idFunctions, name, description));
        }

        return list;
    }
}

public class Function
{
    private readonly string _description;
    private readonly string _idFunctions;
    private readonly string _name;
    private readonly UserFunctions _userFunction;

    public Function(string idFunctions, string name, string description)
    {
        _idFunctions = idFunctions;
        _name = name;
        _description = description;

        // The access level is fixed once from the id and not recomputed later.
        _userFunction = GetUserFunctions(idFunctions);
    }

    public UserFunctions UserFuncion => _userFunction;

    public string IdFunctions => _idFunctions;

    public string Name => _name;

    public string Description => _description;

    private UserFunctions GetUserFunctions(string idFunctions)
    {
        // Only the idFunctionsManager id yields READ_ONLY; the total-control id, and any
        // unrecognised id, fall through to FULL_CONTROL.
        if (idFunctions == AppIdentifiers.idFunctionsTotal.ToString())
            return UserFunctions.FULL_CONTROL;

        if (idFunctions == AppIdentifiers.idFunctionsManager.ToString())
            return UserFunctions.READ_ONLY;

        return UserFunctions.FULL_CONTROL;
    }


    /// <summary>
    /// The explicit values 1 and 2 keep the numbers stable if members are reordered.
    /// </summary>
    public enum UserFunctions
    {
        FULL_CONTROL = 1,
        READ_ONLY = 2
    }
}

public class Role
{
    private readonly string _description;
    private readonly string _idRoles;
    private readonly bool _isSystem;
    private readonly string _name;
    private readonly UserRoles _userRole;

    public Role(string idRoles, string name, string description, bool isSystem)
    {
        _idRoles = idRoles;
        _name = name;
        _description = description;
        _isSystem = isSystem;
        // The role level is derived once from the id string at construction.
        _userRole = GetUserRole(idRoles);
    }

    public UserRoles UserRole => _userRole;

    public string IdRoles => _idRoles;

    public string Name => _name;

    public string Description => _description;

    private UserRoles GetUserRole(string idRoles)
    {
        // Checks run top to bottom and the first match wins; an id matching none of the six, such
        // as an empty string from a DBNull cell, falls back to FUNC, the same result as the
        // employee role.
        if (idRoles == AppIdentifiers.idRolesAdmin.ToString())
            return UserRoles.ADMIN;

        if (idRoles == AppIdentifiers.idRolesEmployee.ToString())
            return UserRoles.FUNC;

        if (idRoles == AppIdentifiers.idRolesManager.ToString())
            return UserRoles.MANAG;

        if (idRoles == AppIdentifiers.idRolesManagerRH.ToString())
            return UserRoles.RHMANAG;

        if (idRoles == AppIdentifiers.idRolesManagerAbsences.ToString())
            return UserRoles.MANAGER_ABSENCES_VACATIONS;

        if (idRoles == AppIdentifiers.idRolesRegisterManager.ToString())
            return UserRoles.REGMANAGER;

        return UserRoles.FUNC;
    }

    /// <summary>
    /// The explicit values 1 to 6 keep each role's number stable regardless of member order.
    /// </summary>
    public enum UserRoles
    {
        ADMIN = 1,
        FUNC = 2,
        MANAG = 3,
        RHMANAG = 4,
        MANAGER_ABSENCES_VACATIONS = 5,
        REGMANAGER = 6
    }
}
