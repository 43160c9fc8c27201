/*
 * Declares an immutable record of four terminal credential strings, plus three optional Guid query
 * filters.
 */
namespace PRIVETEC.Shared.Merchant.Merchants;

public record MerchantTerminalCredentials(string Mid, string AccountId, string UserId, string TerminalPin);

public class QueryMerchantsRequest
{
    public Guid? BusinessPId { get; set; }
    public Guid? CorporationPId { get; set; }
    public Guid? PartnerPId { get; set; }
}
