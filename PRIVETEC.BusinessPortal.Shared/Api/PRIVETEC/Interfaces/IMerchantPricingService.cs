/*
 * Declares one call that returns every MerchantPricingModel as a list, with no filter parameter.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Pricing;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces
{
    public interface IMerchantPricingService
    {
        Task<HttpResult<List<MerchantPricingModel>>> GetAll();
    }
}
