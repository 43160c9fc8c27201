/*
 * Client for the contractor payment endpoints. Each method forwards to the inherited ApiService
 * GET or POST helper, using a route from the nested Endpoints class, and returns that helper's
 * HttpResult as is. PaperCheck sends an id in the query, and UpdateCheckNumber posts a request
 * body.
 */
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Payroll;
using PRIVETEC.Shared.Responses.Payroll;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Payroll.Payroll;

public class ContractorPaymentService : ApiService, IContractorPaymentService
{
	public ContractorPaymentService(HttpClient httpClient)
		: base(httpClient) { }

	/// <summary>
	/// The query fragment is the literal text contractorPaymentId= followed by the id as passed, so
	/// "42" becomes contractorPaymentId=42.
	/// </summary>
	public async Task<HttpResult<FileData>> PaperCheck(string contractorPaymentId) =>
		await base.GetAsync<FileData>(Endpoints.PAPER_CHECK, $"contractorPaymentId=" + contractorPaymentId);

	public async Task<HttpResult<UpdateContractorPaymentCheckNumberResponse>> UpdateCheckNumber(UpdateContractorPaymentCheckNumberRequest request) =>
		await base.PostAsync<UpdateContractorPaymentCheckNumberRequest, UpdateContractorPaymentCheckNumberResponse>(Endpoints.UPDATE_CHECK_NUMBER, request);

	public static class Endpoints
	{
		/// <summary>
		/// Every route starts with this controller name, so UPDATE_CHECK_NUMBER is
		/// ContractorPayment/UpdateCheckNumber and PAPER_CHECK is ContractorPayment/PaperCheck.
		/// </summary>
		private const string Controller = "ContractorPayment";

		public const string UPDATE_CHECK_NUMBER = $"{Controller}/UpdateCheckNumber";
		public const string PAPER_CHECK = $"{Controller}/PaperCheck";
	}
}
