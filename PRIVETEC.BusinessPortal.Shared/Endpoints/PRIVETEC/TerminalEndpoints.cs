/*
 * Relative API routes for fetching one terminal or all terminals.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC;

internal class TerminalEndpoints
{
    private const string _controller = "Terminal";
    public const string Get = $"{_controller}/Get";
    public const string GetAll = $"{_controller}/GetAll";
}
