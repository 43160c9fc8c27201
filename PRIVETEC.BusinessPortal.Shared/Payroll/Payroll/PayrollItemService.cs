/*
 * Client for the payroll item endpoints, with the same shape as the contractor payment client.
 * PaperCheck sends an id through the inherited GET helper, and UpdateCheckNumber posts a request
 * body through the POST helper. Both return the helper's HttpResult.
 */
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Payroll;
using PRIVETEC.Shared.Responses.Payroll;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Payroll.Payroll;

public class PayrollItemService : ApiService, IPayrollItemService
{
	public PayrollItemService(HttpClient httpClient)
		: base(httpClient) { }

	/// <summary>
	/// Builds the fragment by concatenation, so an id "7" is sent as payrollItemId=7.
	/// </summary>
	public async Task<HttpResult<FileData>> PaperCheck(string payrollItemId) =>
		await base.GetAsync<FileData>(Endpoints.PAPER_CHECK, $"payrollItemId=" + payrollItemId);

	public async Task<HttpResult<UpdatePayrollItemCheckNumberResponse>> UpdateCheckNumber(UpdatePayrollItemCheckNumberRequest request) =>
		await base.PostAsync<UpdatePayrollItemCheckNumberRequest, UpdatePayrollItemCheckNumberResponse>(Endpoints.UPDATE_CHECK_NUMBER, request);

	public static class Endpoints
	{
		/// <summary>
		/// Routes resolve to PayrollItem/UpdateCheckNumber and PayrollItem/PaperCheck.
		/// </summary>
		private const string Controller = "PayrollItem";

		public const string UPDATE_CHECK_NUMBER = $"{Controller}/UpdateCheckNumber";
		public const string PAPER_CHECK = $"{Controller}/PaperCheck";
	}
}
