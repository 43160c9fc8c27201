/*
 * Relative API routes for stored Plaid items.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC;

internal static class PlaidEndpoints
{
    private const string _controller = "Plaid";
    /// <summary>
    /// Get and Delete append the item id as a query value, so they are methods rather than
    /// constants.
    /// </summary>
    public static string Get(string plaidItemId) => $"{_controller}/Get?plaidItemId=" + plaidItemId;
    public static string Delete(string plaidItemId) => $"{_controller}/Delete?plaidItemId=" + plaidItemId;
    public const string GetAll = $"{_controller}/GetAll";
    public const string Update = $"{_controller}/Update";
}
