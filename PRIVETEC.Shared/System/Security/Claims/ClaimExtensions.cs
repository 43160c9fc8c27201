/*
 * Extension readers that pull one value out of a claim set by claim type: name identifier, name,
 * email and a custom "BusinessId" type. The two id readers pass the string through ToGuid, and
 * Single throws when a claim type is absent or repeated.
 */
using PRIVETEC.Shared.Extensions;

namespace System.Security.Claims;
public static class ClaimExtensions
{
    public static Guid UserId(this IEnumerable<Claim> claims)
    {
        return claims.Where(x => x.Type == ClaimTypes.NameIdentifier).Select(x => x.Value).Single().ToGuid();
    }

    public static string Username(this IEnumerable<Claim> claims)
    {
        return claims.Where(x => x.Type == ClaimTypes.Name).Select(x => x.Value).Single();
    }

    public static string Email(this IEnumerable<Claim> claims)
    {
        return claims.Where(x => x.Type == ClaimTypes.Email).Select(x => x.Value).Single();
    }

    public static Guid BusinessId(this IEnumerable<Claim> claims)
    {
        return claims.Where(x => x.Type == "BusinessId").Select(x => x.Value).Single().ToGuid();
    }
}
