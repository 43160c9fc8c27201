/*
 * Relative API routes for fetching one batch or all batches.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC;

internal class BatchEndpoints
{
    private const string _controller = "Batch";
    public const string Get = $"{_controller}/Get";
    public const string GetAll = $"{_controller}/GetAll";
}
