namespace PRIVETEC.Shared.Authentication;

/// <summary>
/// Record, so two instances with the same token compare equal.
/// </summary>
public record SessionTokens(string AccessToken)
{
    /// <summary>
    /// Access Token is used to access protected resources such as API Endpoints.
    /// </summary>
    public string AccessToken { get; init; } = AccessToken;
}
