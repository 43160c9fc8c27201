/*
 * Turns the payload of a JWT into claims: the middle segment is base64url-decoded and parsed as a
 * JSON object, role values become one claim per role, and every other top-level key becomes one
 * claim holding its value as text.
 */
using System.Security.Claims;
using System.Text.Json;

namespace PRIVETEC.Shared.Client.Jwt;

public static class JwtParser
{
    public static IEnumerable<Claim> ParseClaimsFromJwt(string jwt)
    {
        var claims = new List<Claim>();
        // Index 1 is the payload between the first and second dots; a string without a dot throws
        // IndexOutOfRangeException here.
        var keyValuePairs = ParseBase64WithoutPadding(jwt.Split('.')[1]);

        var obj = JsonSerializer.Deserialize<Dictionary<string, object>>(keyValuePairs);

        // Runs before the AddRange below because it removes the role key, so the roles are not
        // added a second time as one combined claim.
        ExtractRolesFromJwt(claims, obj);


        // Values deserialize as JsonElement, so nested objects and arrays become their raw JSON
        // text in the claim value.
        claims.AddRange(obj.Select(kvp => new Claim(kvp.Key, kvp.Value.ToString())));

        return claims;
    }

    static void ExtractRolesFromJwt(List<Claim> claims, Dictionary<string, object> keyValuePairs)
    {
        keyValuePairs.TryGetValue(ClaimTypes.Role, out object roles);

        if (roles is null)
            return;

        // Example: an array value has raw text ["Admin","User"]; removing the brackets and
        // splitting on commas gives "Admin" and "User" once the quotes are trimmed. A plain string
        // value has no brackets or quotes and gives one role.
        var parsedRoles = roles.ToString()
            .Trim()
            .TrimStart('[')
            .TrimEnd(']')
            .Split(',');

        if (parsedRoles.Length > 1)
        {
            foreach (var parsedRole in parsedRoles)
            {
                claims.Add(new Claim(ClaimTypes.Role, parsedRole.Trim('"')));
            }
        }
        else
        {
            claims.Add(new Claim(ClaimTypes.Role, parsedRoles[0].Trim('"')));
        }

        keyValuePairs.Remove(ClaimTypes.Role);
    }

    static byte[] ParseBase64WithoutPadding(string base64)
    {
        // Base64url drops the trailing '=' padding: a remainder of 2 gets "==" and 3 gets "=", so
        // a 10-character segment becomes 12. A remainder of 1 is left as is, and
        // Convert.FromBase64String then throws FormatException.
        switch (base64.Length % 4)
        {
            case 2:
                base64 += "==";
                break;
            case 3:
                base64 += "=";
                break;
        }

        // Maps the URL-safe characters back to the standard alphabet, '-' to '+' and '_' to '/',
        // before decoding.
        return Convert.FromBase64String(base64.Replace('-', '+').Replace('_', '/'));
    }
}
