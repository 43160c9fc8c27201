/*
 * Declares create, read, update and delete for MerchantApplication records.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Merchant;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces
{
    public interface IMerchantApplicationService
    {
        Task<HttpResult<MerchantApplication>> Create(MerchantApplication merchantApplication);
        /// <summary>
        /// Unlike the address, contact or email services, ids here are non-nullable Guid values, so
        /// callers must hold a value before calling Delete or Get.
        /// </summary>
        Task<HttpResult> Delete(Guid merchantApplicationId);
        Task<HttpResult<MerchantApplication>> Get(Guid merchantApplicationId);
        Task<HttpResult<List<MerchantApplication>>> GetAll();
        Task<HttpResult<MerchantApplication>> Update(MerchantApplication merchantApplication);
    }
}
