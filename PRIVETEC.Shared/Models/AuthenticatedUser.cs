/*
 * Holds a signed-in session: access and refresh tokens, optionally with the business and user they
 * belong to. The parameterless constructor leaves every property null for initializers or
 * deserializers.
 */
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.Shared.Models;

public class AuthenticatedUser
{
    public AuthenticatedUser(){}

    public AuthenticatedUser(string accessToken, string refreshToken)
    {
        AccessToken = accessToken;
        RefreshToken = refreshToken;
    }

    public AuthenticatedUser(BusinessModel business, User user, string accessToken, string refreshToken)
    {
        Business = business;
        User = user;
        AccessToken = accessToken;
        RefreshToken = refreshToken;
    }

    public BusinessModel Business { get; set; }
    public User User { get; set; }
    public string AccessToken { get; set; }
    public string RefreshToken { get; set; }
    /// <summary>
    /// No constructor sets this, so it stays null unless assigned.
    /// </summary>
    public Guid? IdempotencyKey { get; set; }
}
