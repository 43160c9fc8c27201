/*
 * Declares calls that read one PayrollPricingModel, either directly by payrollPricingPId or by the
 * business it belongs to through businessPId.
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Pricing;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Pricing
{
    public interface IPayrollPricingService
    {
        Task<HttpResult<PayrollPricingModel>> Get(Guid? payrollPricingPId);
        Task<HttpResult<PayrollPricingModel>> GetByBusiness(Guid? businessPId);
    }
}
