using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Lightbox;

/// <summary>
/// Lightbox service implementation
/// </summary>
public class LightboxService : ApiService, ILightboxService
{
    public LightboxService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Generates a sale token for Lightbox
    /// </summary>
    public async Task<HttpResult<string>> Sale(LightboxTokenRequest request)
    {
        // The token comes back as a bare string in the HttpResult, with no wrapper type.
        return await PostAsync<LightboxTokenRequest, string>("Lightbox/Sale", request);
    }

    /// <summary>
    /// Generates a preauthorization token for Lightbox
    /// </summary>
    public async Task<HttpResult<string>> Preauthorize(LightboxTokenRequest request)
    {
        // All three methods take the same LightboxTokenRequest; only the route picks sale,
        // preauthorization or plain token.
        return await PostAsync<LightboxTokenRequest, string>("Lightbox/Preauthorize", request);
    }

    /// <summary>
    /// Generates a token
    /// </summary>
    public async Task<HttpResult<string>> Token(LightboxTokenRequest request)
    {
        return await PostAsync<LightboxTokenRequest, string>("Lightbox/Token", request);
    }
}
