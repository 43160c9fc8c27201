/*
 * Client for the preauthorization steps. Each method posts its request to a Preauth endpoint
 * through the inherited PostAsync and returns the typed HttpResult. No state is kept, so nothing
 * here checks the order of authorize, increment, complete and delete.
 */
using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Preauth;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Preauth;

/// <summary>
/// Preauth service implementation
/// </summary>
public class PreauthService : ApiService, IPreauthService
{
    /// <summary>
    /// The HttpClient goes to ApiService, which makes every call below.
    /// </summary>
    public PreauthService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Authorizes a preauthorization
    /// </summary>
    public async Task<HttpResult<ConvergeTransaction>> Preauthorize(PreauthorizeRequest request)
    {
        return await PostAsync<PreauthorizeRequest, ConvergeTransaction>("Preauth/Preauthorize", request);
    }

    /// <summary>
    /// Increments a preauthorization
    /// </summary>
    public async Task<HttpResult<PreauthIncrementResponse>> Increment(PreauthIncrementRequest request)
    {
        return await PostAsync<PreauthIncrementRequest, PreauthIncrementResponse>("Preauth/Increment", request);
    }

    /// <summary>
    /// Completes a preauthorization
    /// </summary>
    public async Task<HttpResult<PreauthCompleteResponse>> Complete(PreauthCompleteRequest request)
    {
        return await PostAsync<PreauthCompleteRequest, PreauthCompleteResponse>("Preauth/Complete", request);
    }

    /// <summary>
    /// Deletes a preauthorization
    /// </summary>
    public async Task<HttpResult<PreauthDeleteResponse>> Delete(PreauthDeleteRequest request)
    {
        // Unlike the delete calls in the other services, which return a bare HttpResult, this one
        // deserializes a PreauthDeleteResponse.
        return await PostAsync<PreauthDeleteRequest, PreauthDeleteResponse>("Preauth/Delete", request);
    }
}
