/*
 * Requests link tokens from the server with GET calls, either a fresh one or one tied to an
 * existing item id.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using PRIVETEC.BusinessPortal.Shared.Api.Plaid.Interfaces;
using PRIVETEC.BusinessPortal.Shared.Endpoints.Plaid;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Plaid.DTOs.Responses;

namespace PRIVETEC.BusinessPortal.Shared.Api.Plaid;

public class PlaidLinkService : ApiService, IPlaidLinkService
{
    public PlaidLinkService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<CreateTokenResponse>> CreateToken() =>
        await GetAsync<CreateTokenResponse>("Plaid/Link/CreateToken");

    /// <summary>
    /// The route comes from LinkEndpoints.UpdateToken rather than a literal, given the Guid in its
    /// default 36-character hyphenated form.
    /// </summary>
    public async Task<HttpResult<CreateTokenResponse>> UpdateToken(Guid plaidItemId) =>
        await GetAsync<CreateTokenResponse>(LinkEndpoints.UpdateToken(plaidItemId.ToString()));
}
