namespace PRIVETEC.Shared.Plaid.DTOs.Responses;

/// <summary>
/// The link token that opens Plaid Link, in create or update mode.
/// </summary>
public class CreateTokenResponse
{
    public string? LinkToken { get; set; }
}
