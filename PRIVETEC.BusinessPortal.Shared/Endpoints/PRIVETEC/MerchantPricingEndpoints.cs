/*
 * Relative API route for listing all merchant pricing.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC;

internal class MerchantPricingEndpoints
{
    private const string _controller = "MerchantPricing";
    public const string GetAll = $"{_controller}/GetAll";
}
