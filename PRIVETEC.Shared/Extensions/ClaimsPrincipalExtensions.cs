/*
 * Role checks on a ClaimsPrincipal that take enum values instead of strings. Each enum value is
 * turned into its name with ToString and handed to the standard string IsInRole, so role claims
 * are compared against the enum member names.
 */
using PRIVETEC.Shared.Enums;
using System.Security.Claims;

namespace PRIVETEC.Shared.Extensions;

public static class ClaimsPrincipalExtensions
{
    public static bool IsInRole(this ClaimsPrincipal claimsPrincipal, AuthRole role)
    {
        return claimsPrincipal.IsInRole(role.ToString());
    }

    public static bool IsInAnyRole(this ClaimsPrincipal claimsPrincipal, IEnumerable<AuthRole>? roles)
    {
        // A null list matches no role and gives false, and an empty list also gives false because
        // Any finds nothing.
        if (roles == null) return false;
        return roles?.Select(role => claimsPrincipal.IsInRole(role.ToString()))?.Any(isInRole => isInRole) == true;
    }

    public static bool IsInRole<TRole>(this ClaimsPrincipal claimsPrincipal, TRole role)
        where TRole : Enum
    {
        return claimsPrincipal.IsInRole(role.ToString());
    }

    public static bool IsInAnyRole<TRole>(this ClaimsPrincipal claimsPrincipal, IEnumerable<TRole>? roles)
        where TRole : Enum
    {
        if (roles == null) return false;
        return roles.Select(role => claimsPrincipal.IsInRole(role.ToString()))
            .Any(isInRole => isInRole);
    }
}
