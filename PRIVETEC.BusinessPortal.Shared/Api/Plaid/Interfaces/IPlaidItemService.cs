/*
 * Declares two token exchange calls that each return a PlaidItemModel. One takes an
 * ExchangeTokenRequest and the other takes an UpdateExchangeTokenRequest.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Plaid.DTOs;
using PRIVETEC.Shared.Plaid.DTOs.Requests;
using PRIVETEC.Shared.Plaid.DTOs.Responses;

namespace PRIVETEC.BusinessPortal.Shared.Api.Plaid.Interfaces
{
    public interface IPlaidItemService
    {
        Task<HttpResult<PlaidItemModel>> ExchangeToken(ExchangeTokenRequest request);
        Task<HttpResult<PlaidItemModel>> ExchangeUpdateToken(UpdateExchangeTokenRequest request);
    }
}
