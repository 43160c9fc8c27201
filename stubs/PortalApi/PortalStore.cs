// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using PRIVETEC.Shared.Models.Account;
using PRIVETEC.Shared.Models.General;

namespace PortalApi;

/// <summary>
/// Everything the stand-in has been sent, in memory. Handlers take Gate while they read or change it.
/// </summary>
public class PortalStore
{
    public object Gate { get; } = new();

    public Dictionary<string, UserAccount> Users { get; } = new();
    public Dictionary<Guid, BusinessModel> Businesses { get; } = new();

    /// <summary>Refresh token -> user id.</summary>
    public Dictionary<string, string> RefreshTokens { get; } = new();

    /// <summary>One-time tokens sent in links, by (user id, purpose).</summary>
    public Dictionary<(string UserId, string Purpose), LinkToken> LinkTokens { get; } = new();

    /// <summary>Payrolls by business, then by the provider's payroll id.</summary>
    public Dictionary<Guid, Dictionary<string, PortalApi.Routes.PayrollRecord>> Payrolls { get; } = new();

    /// <summary>Plaid items by business, then by item id; link tokens handed out, by business.</summary>
    public Dictionary<Guid, Dictionary<Guid, PRIVETEC.Shared.Plaid.DTOs.PlaidItemModel>> PlaidItems { get; } = new();
    public Dictionary<Guid, Dictionary<string, Guid?>> PlaidLinkTokens { get; } = new();

    /// <summary>Merchant customers by business, then by customer id.</summary>
    public Dictionary<Guid, Dictionary<Guid, PRIVETEC.Shared.Merchant.Customers.Customer>> Customers { get; } = new();

    /// <summary>Records of the other controllers, by collection name, then by id.</summary>
    public Dictionary<string, Dictionary<string, JsonObject>> Records { get; } = new(StringComparer.OrdinalIgnoreCase);

    public UserAccount? FindByEmail(string? email) =>
        string.IsNullOrWhiteSpace(email)
            ? null
            : Users.Values.FirstOrDefault(u => string.Equals(u.Profile.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));

    public LinkToken IssueLinkToken(string userId, string purpose, string? newEmail = null)
    {
        var token = new LinkToken(userId, purpose, TokenIssuer.NewRefreshToken(), newEmail, DateTime.UtcNow.AddDays(1));
        LinkTokens[(userId, purpose)] = token;
        return token;
    }

    /// <summary>Takes the token out when it matches, so a link works once.</summary>
    public LinkToken? RedeemLinkToken(string? userId, string purpose, string? token)
    {
        if (userId is null || token is null || !LinkTokens.TryGetValue((userId, purpose), out var issued))
            return null;
        if (issued.Token != token || issued.ExpiresUtc < DateTime.UtcNow)
            return null;
        LinkTokens.Remove((userId, purpose));
        return issued;
    }

    public Dictionary<string, JsonObject> Collection(string name)
    {
        if (!Records.TryGetValue(name, out var collection))
            Records[name] = collection = new Dictionary<string, JsonObject>();
        return collection;
    }
}

public record LinkToken(string UserId, string Purpose, string Token, string? NewEmail, DateTime ExpiresUtc);

/// <summary>
/// A portal user: the shared BusinessUserModel, plus the salted PBKDF2 hash of the password (none yet
/// for a user added by an admin until they set one through the link they are sent).
/// </summary>
public class UserAccount
{
    public UserAccount(BusinessUserModel profile) => Profile = profile;

    public BusinessUserModel Profile { get; }
    public string? Title { get; set; }
    private byte[] _salt = [];
    private byte[] _hash = [];

    public bool HasPassword => _hash.Length > 0;

    public void SetPassword(string password)
    {
        _salt = RandomNumberGenerator.GetBytes(16);
        _hash = Hash(password, _salt);
    }

    public bool PasswordMatches(string? password) =>
        HasPassword && password is not null && CryptographicOperations.FixedTimeEquals(Hash(password, _salt), _hash);

    private static byte[] Hash(string password, byte[] salt) =>
        Rfc2898DeriveBytes.Pbkdf2(password, salt, 10_000, HashAlgorithmName.SHA256, 32);
}
