/*
 * Fetches payroll pricing through the inherited ApiService GetAsync and returns its HttpResult as
 * is. Both methods call the same "PayrollPricing/Get" route, one with a payrollPricingPId query
 * and one with none.
 */
using PRIVETEC.Shared.Client.Pricing;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Pricing;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Pricing;

public class PayrollPricingService : ApiService, IPayrollPricingService
{
	public PayrollPricingService(HttpClient httpClient)
		: base(httpClient) { }

	/// <summary>
	/// A null payrollPricingPId still adds the key, giving "payrollPricingPId=" with an empty
	/// value.
	/// </summary>
	public async Task<HttpResult<PayrollPricingModel>> Get(Guid? payrollPricingPId) =>
		await GetAsync<PayrollPricingModel>(Endpoints.GET, $"payrollPricingPId={payrollPricingPId}");

	/// <summary>
	/// The businessPId argument is not sent; the request carries no query string.
	/// </summary>
	public async Task<HttpResult<PayrollPricingModel>> GetByBusiness(Guid? businessPId) =>
		await GetAsync<PayrollPricingModel>(Endpoints.GET, parameters: null);

	public static class Endpoints
	{
		private const string CONTROLLER = "PayrollPricing";

		public const string GET = $"{CONTROLLER}/Get";
	}
}
