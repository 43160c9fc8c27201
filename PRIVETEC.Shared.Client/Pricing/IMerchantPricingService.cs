/*
 * Declares a call that fetches the list of MerchantPricingModel for a business, given an optional
 * businessPId.
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Pricing;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Pricing
{
    public interface IMerchantPricingService
    {
        Task<HttpResult<List<MerchantPricingModel>>> GetByBusiness(Guid? businessPId);
    }
}
