/*
 * Relative API route for listing all merchants.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC;

internal class MerchantEndpoints
{
    private const string _controller = "Merchant";
    public const string GetAll = $"{_controller}/GetAll";
}
