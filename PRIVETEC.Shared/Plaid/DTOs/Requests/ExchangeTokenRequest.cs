namespace PRIVETEC.Shared.Plaid.DTOs.Requests;

/// <summary>
/// Sent after Plaid Link succeeds, to exchange its public token for a new linked item.
/// </summary>
public class ExchangeTokenRequest
{
    public ExchangeTokenRequest()
    {
    }

    public ExchangeTokenRequest(string publicToken, LinkMetadata metadata)
    {
        PublicToken = publicToken;
        Metadata = metadata;
    }

    public string? PublicToken { get; set; }
    public LinkMetadata? Metadata { get; set; }
}
