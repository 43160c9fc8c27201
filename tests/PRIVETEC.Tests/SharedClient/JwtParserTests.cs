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
    private static string Token(string payload) =>
        "e30." + Convert.ToBase64String(Encoding.UTF8.GetBytes(payload)).TrimEnd('=') + ".sig";

    [Fact]
    public void Splits_a_role_array_into_one_claim_per_role()
    {
        var claims = JwtParser.ParseClaimsFromJwt(Token($$"""{"{{ClaimTypes.Role}}":["Admin","ViewReports"],"email":"a@b.co"}""")).ToList();

        Assert.Equal(["Admin", "ViewReports"], claims.Where(c => c.Type == ClaimTypes.Role).Select(c => c.Value));
        Assert.Equal("a@b.co", Assert.Single(claims, c => c.Type == "email").Value);
    }
}
