/*
 * Credentials posted to the authenticate endpoint; both fields default to empty strings.
 */
namespace PRIVETEC.BusinessPortal.Shared.Authentication;

public class AuthenticationRequest
{
    public string Email { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;
}
