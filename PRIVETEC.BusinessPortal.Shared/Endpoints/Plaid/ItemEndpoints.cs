/*
 * Routes under "Plaid/Item" for exchanging a link token and an update token.
 */
namespace PRIVETEC.BusinessPortal.Shared.Endpoints.Plaid;

public class ItemEndpoints
{
    const string _controller = "Plaid/Item";
    public const string ExchangeToken = $"{_controller}/ExchangeToken";
    public const string ExchangeUpdateToken = $"{_controller}/ExchangeUpdateToken";
}
