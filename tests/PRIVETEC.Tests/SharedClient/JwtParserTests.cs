/*
 * Feeds hand-built tokens to JwtParser.ParseClaimsFromJwt and checks the claims it returns for
 * role arrays and base64url payloads.
 */
using System.Security.Claims;
using System.Text;
using PRIVETEC.Shared.Client.Jwt;
using Xunit;

namespace PRIVETEC.Tests.SharedClient;

/// <summary>
/// The login's authentication state is built from these claims.
/// </summary>
public class JwtParserTests
{
    /// <summary>
    /// Only the payload segment varies; it is base64 with the '=' padding trimmed, since JWT
    /// segments carry none.
    /// </summary>
    private static string Token(string payload) =>
        "e30." + Convert.ToBase64String(Encoding.UTF8.GetBytes(payload)).TrimEnd('=') + ".sig";

    [Fact]
    public void Splits_a_role_array_into_one_claim_per_role()
    {
        // The $$ prefix makes {{...}} interpolate ClaimTypes.Role while single braces stay literal
        // JSON.
        var claims = JwtParser.ParseClaimsFromJwt(Token($$"""{"{{ClaimTypes.Role}}":["Admin","ViewReports"],"email":"a@b.co"}""")).ToList();

        Assert.Equal(["Admin", "ViewReports"], claims.Where(c => c.Type == ClaimTypes.Role).Select(c => c.Value));
        Assert.Equal("a@b.co", Assert.Single(claims, c => c.Type == "email").Value);
    }

    [Fact]
    public void Reads_a_payload_whose_base64url_holds_url_safe_characters()
    {
        // Swapping + and / for - and _ gives base64url; the next assert shows the payload really
        // holds a url-safe character.
        var payload = Convert.ToBase64String(Encoding.UTF8.GetBytes("""{"name":"???"}""")).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        Assert.Contains('_', payload);

        var claims = JwtParser.ParseClaimsFromJwt("e30." + payload + ".sig");

        Assert.Equal("???", Assert.Single(claims, c => c.Type == "name").Value);
    }
}
