/*
 * Declares a single parameterless call that returns one PayrollPricingModel.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Pricing;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces
{
    public interface IPayrollPricingService
    {
        Task<HttpResult<PayrollPricingModel>> Get();
    }
}
