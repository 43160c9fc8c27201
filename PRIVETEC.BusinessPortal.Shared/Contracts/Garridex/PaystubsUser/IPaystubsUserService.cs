/*
 * Declares one call that takes a check id string and returns an HttpResult wrapping a bool.
 */
using PRIVETEC.Shared.Models;

namespace PRIVETEC.BusinessPortal.Shared.Contracts.Garridex.PaystubsUser
{
    public interface IPaystubsUserService
    {
        public Task<HttpResult<bool>> CheckForUser(string checkId);
    }
}
