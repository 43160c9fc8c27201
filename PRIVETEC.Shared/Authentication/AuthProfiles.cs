using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Authentication;

/// <summary>
/// Role sets granted when an account or user is first created.
/// </summary>
public static class AuthProfiles
{
    /// <summary>
    /// Authorizations provided to new Accounts
    /// </summary>
    public static List<AuthRole> GetRoles_NewAccountProfile()
    {
        // Grants every value defined in AuthRole, so any role added to the enum later is given to
        // new accounts automatically.
        return Enum.GetValues<AuthRole>().ToList();
    }

    /// <summary>
    /// Authorizations provided to new users
    /// </summary>
    public static List<AuthRole> GetRoles_NewUserProfile()
    {
        // New users start with no roles; each call returns a new list, so callers may add roles to
        // it.
        return new List<AuthRole>();
    }
}
