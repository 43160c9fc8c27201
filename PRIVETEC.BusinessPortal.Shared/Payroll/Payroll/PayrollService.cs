/*
 * Client for the payroll endpoints. Most calls are GETs keyed by a checkPayrollId string in the
 * query, including Copy, Reopen, Approve and PaperChecks. Add, Update and the filtered list are
 * POSTs that carry a request body. Delete goes through the base DeleteAsync and is keyed by a Guid
 * instead. Every method hands back the HttpResult from the ApiService helper without inspecting
 * it.
 */
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Requests.Payroll;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Payroll.Payroll;

public class PayrollService : ApiService, IPayrollService
{
	public PayrollService(HttpClient httpClient)
		: base(httpClient) { }

	public async Task<HttpResult<AddPayrollResponse>> Add(AddPayrollRequest request) =>
		await base.PostAsync<AddPayrollRequest, AddPayrollResponse>(Endpoints.ADD, request);

	/// <summary>
	/// Copy is a GET, yet it returns the same AddPayrollResponse type as Add.
	/// </summary>
	public async Task<HttpResult<AddPayrollResponse>> Copy(string checkPayrollId) =>
		await base.GetAsync<AddPayrollResponse>(Endpoints.COPY, $"checkPayrollId=" + checkPayrollId);

	public async Task<HttpResult<PayrollDto>> Get(string checkPayrollId) =>
		await base.GetAsync<PayrollDto>(Endpoints.GET, $"checkPayrollId=" + checkPayrollId);

	public async Task<HttpResult<CheckPayrollStatus>> GetStatus(string checkPayrollId) =>
		await base.GetAsync<CheckPayrollStatus>(Endpoints.GET_STATUS, $"checkPayrollId=" + checkPayrollId);

	/// <summary>
	/// GetCheckPayroll and Preview both return FetchCheckPayrollResponse but call different routes,
	/// Payroll/GetCheckPayroll and Payroll/Preview.
	/// </summary>
	public async Task<HttpResult<FetchCheckPayrollResponse>> GetCheckPayroll(string checkPayrollId) =>
		await base.GetAsync<FetchCheckPayrollResponse>(Endpoints.GET_AS_CHECK_PAYROLL, $"checkPayrollId=" + checkPayrollId);

	/// <summary>
	/// The list call uses POST so the GetAllPayrollRequest filter travels in the body. Its route is
	/// Payroll/GetCheckPayrolls, not a route named GetAll.
	/// </summary>
	public async Task<HttpResult<List<CheckPayroll>>> GetAllCheckPayrolls(GetAllPayrollRequest request) =>
		await base.PostAsync<GetAllPayrollRequest, List<CheckPayroll>>(Endpoints.GET_ALL, request);

	public async Task<HttpResult<UpdatePayrollResponse>> Update(UpdatePayrollRequest request) =>
		await base.PostAsync<UpdatePayrollRequest, UpdatePayrollResponse>(Endpoints.UPDATE, request);

	public async Task<HttpResult<FetchCheckPayrollResponse>> Preview(string checkPayrollId) =>
		await base.GetAsync<FetchCheckPayrollResponse>(Endpoints.PREVIEW, $"checkPayrollId=" + checkPayrollId);

	/// <summary>
	/// Reopen and Approve are sent as GET requests, the same as the read calls, and both return a
	/// CheckPayroll.
	/// </summary>
	public async Task<HttpResult<CheckPayroll>> Reopen(string checkPayrollId) =>
		await base.GetAsync<CheckPayroll>(Endpoints.REOPEN, $"checkPayrollId=" + checkPayrollId);

	public async Task<HttpResult<CheckPayroll>> Approve(string checkPayrollId) =>
		await base.GetAsync<CheckPayroll>(Endpoints.APPROVE, $"checkPayrollId=" + checkPayrollId);

	public async Task<HttpResult<CheckLink>> PaperChecks(string checkPayrollId) =>
		await base.GetAsync<CheckLink>(Endpoints.PAPER_CHECKS, $"checkPayrollId=" + checkPayrollId);

	/// <summary>
	/// Unlike the other calls, this one takes a Guid named payrollPId. Interpolation uses the
	/// Guid's default hyphenated format, e.g. payrollPId=00000000-0000-0000-0000-000000000001. The
	/// non-generic HttpResult carries no response body.
	/// </summary>
	public async Task<HttpResult> Delete(Guid payrollPId) =>
		await base.DeleteAsync(Endpoints.DELETE, $"payrollPId={payrollPId}");

	public static class Endpoints
	{
		private const string Controller = "Payroll";

		public const string ADD = $"{Controller}/Add";
		public const string COPY = $"{Controller}/Copy";
		public const string GET = $"{Controller}/Get";
		public const string GET_STATUS = $"{Controller}/GetStatus";
		/// <summary>
		/// Two constant names differ from their routes: GET_AS_CHECK_PAYROLL maps to
		/// Payroll/GetCheckPayroll, and GET_ALL maps to Payroll/GetCheckPayrolls.
		/// </summary>
		public const string GET_AS_CHECK_PAYROLL = $"{Controller}/GetCheckPayroll";
		public const string GET_ALL = $"{Controller}/GetCheckPayrolls";
		public const string UPDATE = $"{Controller}/Update";
		public const string DELETE = $"{Controller}/Delete";
		public const string PREVIEW = $"{Controller}/Preview";
		public const string REOPEN = $"{Controller}/Reopen";
		public const string APPROVE = $"{Controller}/Approve";
		public const string PAPER_CHECKS = $"{Controller}/PaperChecks";
	}
}
