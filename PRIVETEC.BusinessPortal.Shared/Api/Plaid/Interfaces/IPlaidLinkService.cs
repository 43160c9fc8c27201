/*
 * Declares two calls that return a CreateTokenResponse. CreateToken needs no input, while
 * UpdateToken needs the id of an existing Plaid item.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Plaid.DTOs.Requests;
using PRIVETEC.Shared.Plaid.DTOs.Responses;

namespace PRIVETEC.BusinessPortal.Shared.Api.Plaid.Interfaces
{
    public interface IPlaidLinkService
    {
        Task<HttpResult<CreateTokenResponse>> CreateToken();
        Task<HttpResult<CreateTokenResponse>> UpdateToken(Guid plaidItemId);
    }
}
