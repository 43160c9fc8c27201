/*
 * Posts token exchange requests to the "Plaid/Item" routes and returns the resulting
 * PlaidItemModel in an HttpResult. ExchangeToken and ExchangeUpdateToken are the same kind of call
 * and differ only in request type and route.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using PRIVETEC.BusinessPortal.Shared.Api.Plaid.Interfaces;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Plaid.DTOs;
using PRIVETEC.Shared.Plaid.DTOs.Requests;
using PRIVETEC.Shared.Plaid.DTOs.Responses;

namespace PRIVETEC.BusinessPortal.Shared.Api.Plaid;

public class PlaidItemService : ApiService, IPlaidItemService
{
    public PlaidItemService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<PlaidItemModel>> ExchangeToken(
        ExchangeTokenRequest request
    ) =>
        await PostAsync<ExchangeTokenRequest, PlaidItemModel>(
            "Plaid/Item/ExchangeToken",
            request
        );

    /// <summary>
    /// Takes an UpdateExchangeTokenRequest rather than an ExchangeTokenRequest and posts to its own
    /// route, but returns the same PlaidItemModel shape.
    /// </summary>
    public async Task<HttpResult<PlaidItemModel>> ExchangeUpdateToken(
        UpdateExchangeTokenRequest request
    ) => await PostAsync<UpdateExchangeTokenRequest, PlaidItemModel>(
        "Plaid/Item/ExchangeUpdateToken",
        request
    );
}
