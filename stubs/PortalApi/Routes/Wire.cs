// Part of the stand-in for the portal's API (see Program.cs), not the real API.
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Models.Account;
using PRIVETEC.Shared.Models.General;

namespace PortalApi.Routes;

// The sign-in and registration bodies are classes of part 003 (PRIVETEC.BusinessPortal.Shared:
// AuthenticationRequest, RefreshTokenRequest, AuthenticationResponse, RefreshTokenResponse,
// RegistrationRequest, RegistrationResponse), a client library this server does not reference. These
// records carry the same JSON members; everything inside them is a PRIVETEC.Shared class.

public record SignInRequest(string Email, string Password);

public record RefreshRequest(string AccessToken, string RefreshToken);

/// <summary>The body of both AuthenticationResponse and RegistrationResponse.</summary>
public record SignInAnswer(BusinessModel Business, BusinessUserModel BusinessUser, string AccessToken, string RefreshToken);

public record RefreshAnswer(string AccessToken);

public class RegistrationBody
{
    public RegistrationUserBody User { get; set; } = new();
    public RegistrationBusinessBody Business { get; set; } = new();
    public string? ReferralCode { get; set; }
}

public class RegistrationUserBody : IPassword, IConfirmPassword
{
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    public string Password { get; set; }
    public string ConfirmPassword { get; set; }
    public bool TermsAccepted { get; set; }
}

public class RegistrationBusinessBody
{
    public string LegalName { get; set; }
    public string DbaName { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    /// <summary>The client sends a PRIVETEC.Shared Address; AddressModel has the same members.</summary>
    public AddressModel Address { get; set; } = new();
}
