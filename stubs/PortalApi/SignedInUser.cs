// Part of the stand-in for the portal's API (see Program.cs), not the real API.
namespace PortalApi;

/// <summary>
/// Reads the bearer token of each request; a valid one puts its user in HttpContext.Items, where
/// SignedInUser.Of finds it. Routes that need a user answer 401 without one, which is what the
/// client's interceptor meets when a token has run out.
/// </summary>
public static class SignedInUser
{
    private const string Key = "PortalApi.User";

    public static async Task ReadBearerToken(HttpContext context, Func<Task> next)
    {
        var header = context.Request.Headers.Authorization.ToString();
        if (header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
        {
            var tokens = context.RequestServices.GetRequiredService<TokenIssuer>();
            var store = context.RequestServices.GetRequiredService<PortalStore>();
            var userId = tokens.ReadUserId(header["Bearer ".Length..].Trim());
            lock (store.Gate)
            {
                if (userId is not null && store.Users.TryGetValue(userId, out var user))
                    context.Items[Key] = user;
            }
        }
        await next();
    }

    public static UserAccount? Of(HttpContext context) => context.Items[Key] as UserAccount;
}
