/*
 * Relative API routes for fetching one billing statement or all of them.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC;

internal class BillingStatementEndpoints
{
    private const string _controller = "BillingStatement";
    public const string Get = $"{_controller}/Get";
    public const string GetAll = $"{_controller}/GetAll";
}
