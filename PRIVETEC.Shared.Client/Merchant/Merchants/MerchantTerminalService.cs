using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Merchants;

/// <summary>
/// MerchantTerminal service implementation
/// </summary>
public class MerchantTerminalService : ApiService, IMerchantTerminalService
{
    public MerchantTerminalService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Gets a merchant terminal by terminalPId
    /// </summary>
    public async Task<HttpResult<MerchantTerminal>> Get(Guid? terminalPId)
    {
        // A null terminalPId interpolates as an empty value, so the server receives "terminalPId="
        // with nothing after it.
        var queryString = $"terminalPId={terminalPId}";
        return await GetAsync<MerchantTerminal>("MerchantTerminal/Get", queryString);
    }

    /// <summary>
    /// Queries a list of merchant terminals with pagination support.
    /// </summary>
    public async Task<HttpResult<List<MerchantTerminal>>> Query(QueryMerchantTerminalsRequest request)
    {
        // Query posts a body, while Get above sends its id in the query string.
        return await PostAsync<QueryMerchantTerminalsRequest, List<MerchantTerminal>>("MerchantTerminal/Query", request);
    }
}
