namespace PRIVETEC.Shared.Plaid.DTOs.Requests;

/// <summary>
/// Sent after Plaid Link succeeds in update mode, to refresh the existing item PlaidItemId.
/// </summary>
public class UpdateExchangeTokenRequest
{
    public UpdateExchangeTokenRequest()
    {
    }

    public UpdateExchangeTokenRequest(Guid plaidItemId, string publicToken, LinkMetadata metadata)
    {
        PlaidItemId = plaidItemId;
        PublicToken = publicToken;
        Metadata = metadata;
    }

    public Guid PlaidItemId { get; set; }
    public string? PublicToken { get; set; }
    public LinkMetadata? Metadata { get; set; }
}
