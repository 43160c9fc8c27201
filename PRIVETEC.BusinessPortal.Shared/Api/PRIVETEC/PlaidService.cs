/*
 * Implements IPlaidService by turning each call into one HTTP request through the ApiService
 * helpers on the injected HttpClient. Each method returns the helper's HttpResult unchanged.
 */
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.BusinessPortal.Shared.Endpoints.PRIVETEC;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Merchant;
using PRIVETEC.Shared.Plaid.DTOs;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC
{
    public class PlaidService : ApiService, IPlaidService
    {
        public PlaidService(HttpClient httpClient) : base(httpClient)
        {

        }

        public async Task<HttpResult<PlaidItemModel>> Get(Guid plaidItemId)
        {
            // The id is first formatted with Guid.ToString(), which gives the hyphenated 32-digit
            // form, and PlaidEndpoints then builds the path from it.
            return await GetAsync<PlaidItemModel>(PlaidEndpoints.Get(plaidItemId.ToString()));
        }

        public async Task<HttpResult<List<PlaidItemModel>>> GetAll()
        {
            // The list and update paths are string literals rather than PlaidEndpoints members, so
            // a route rename must also be edited here.
            return await GetAsync<List<PlaidItemModel>>("Plaid/GetAll");
        }

        public async Task<HttpResult<PlaidItemModel>> Update(PlaidItemModel plaidItem)
        {
            return await PostAsync<PlaidItemModel, PlaidItemModel>("Plaid/Update", plaidItem);
        }

        public async Task<HttpResult> Delete(Guid plaidItemId)
        {
            return await DeleteAsync(PlaidEndpoints.Delete(plaidItemId.ToString()));
        }
    }
}
