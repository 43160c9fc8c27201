/*
 * Routes under "Plaid/Link" for creating link tokens.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.Plaid;

public class LinkEndpoints
{
    private const string _controller = "Plaid/Link";
    public const string CreateToken = $"{_controller}/CreateToken";
    /// <summary>
    /// Appends the item id as the plaidItemId query value.
    /// </summary>
    public static string UpdateToken(string plaidItemId) => $"{_controller}/UpdateToken?plaidItemId=" + plaidItemId;
}
