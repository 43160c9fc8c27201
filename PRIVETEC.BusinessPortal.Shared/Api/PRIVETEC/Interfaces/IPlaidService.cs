/*
 * Declares get, list, update and delete for stored PlaidItemModel records, keyed by non-nullable
 * Guid ids. PlaidService implements it over HTTP.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Merchant;
using PRIVETEC.Shared.Plaid.DTOs;
using PRIVETEC.Shared.Plaid.DTOs.Requests;
using PRIVETEC.Shared.Plaid.DTOs.Responses;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces
{
    public interface IPlaidService
    {
        Task<HttpResult> Delete(Guid plaidItemId);
        Task<HttpResult<PlaidItemModel>> Get(Guid plaidItemId);
        Task<HttpResult<List<PlaidItemModel>>> GetAll();
        Task<HttpResult<PlaidItemModel>> Update(PlaidItemModel plaidItem);
    }
}
