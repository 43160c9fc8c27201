/*
 * Filter for weekly sales breakdown, selecting businesses and merchant identifiers.
 */
namespace PRIVETEC.Shared.Merchant.Analytics.WeeklySalesBreakdown;

public class WeeklySalesBreakdownRequest
{
    public List<Guid?> BusinessPIds { get; set; } = [];
    public List<string> MerchantIds { get; set; } = [];
}
