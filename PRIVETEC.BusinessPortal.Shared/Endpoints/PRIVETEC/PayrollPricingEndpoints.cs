/*
 * Relative API route for fetching payroll pricing.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC;

internal class PayrollPricingEndpoints
{
    private const string _controller = "PayrollPricing";
    public const string Get = $"{_controller}/Get";
}
