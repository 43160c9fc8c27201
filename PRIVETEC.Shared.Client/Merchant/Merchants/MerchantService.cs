using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Merchants;

/// <summary>
/// Merchant service implementation
/// </summary>
public class MerchantService : ApiService, IMerchantService
{
    public MerchantService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Queries a list of merchants with pagination support.
    /// </summary>
    public async Task<HttpResult<List<MerchantDto>>> Query(QueryMerchantsRequest request)
    {
        // Paging values travel inside the request body; this method adds no page handling of its
        // own.
        return await PostAsync<QueryMerchantsRequest, List<MerchantDto>>("Merchant/Query", request);
    }
}
