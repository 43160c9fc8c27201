/*
 * Client for the PaySchedule controller. Each method passes a route from Endpoints, plus a query
 * string or a request body, to the GET or POST helpers inherited from ApiService, and returns
 * their HttpResult unchanged. Add and Update post the request object, while the id-based reads put
 * paySchedulePId in the query.
 */
using PRIVETEC.Shared.Client.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.PaySchedule;
using System.Globalization;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Payroll.PaySchedule;

public class PayScheduleService : ApiService, IPayScheduleService
{
	/// <summary>
	/// The HttpClient is handed to ApiService, which sends every request below.
	/// </summary>
	public PayScheduleService(HttpClient httpClient)
		: base(httpClient) { }

	public async Task<HttpResult<PayScheduleDto>> Add(AddPayScheduleRequest request) =>
		await base.PostAsync<AddPayScheduleRequest, PayScheduleDto>(Endpoints.ADD, request);

	public async Task<HttpResult<PayScheduleDto>> Get(Guid paySchedulePId) =>
		await base.GetAsync<PayScheduleDto>(Endpoints.GET, $"paySchedulePId={paySchedulePId}");

	public async Task<HttpResult<List<PayScheduleDto>>> GetAll(Guid? businessPId) =>
		await base.GetAsync<List<PayScheduleDto>>(Endpoints.GET_ALL, parameters: null);

	public async Task<HttpResult<PayScheduleDto>> Update(UpdatePayScheduleRequest request) =>
		await base.PostAsync<UpdatePayScheduleRequest, PayScheduleDto>(Endpoints.UPDATE, request);

	/// <summary>
	/// Uses GET even though the call changes the schedule's active status.
	/// </summary>
	public async Task<HttpResult<PayScheduleDto>> UpdateActiveStatus(Guid paySchedulePId) =>
		await base.GetAsync<PayScheduleDto>(Endpoints.UPDATE_ACTIVE_STATUS, $"paySchedulePId={paySchedulePId}");

	/// <summary>
	/// When startDate is null, the query still carries startDate with an empty value. A date that
	/// is set is written in invariant culture, so the text does not depend on the user's locale.
	/// </summary>
	public async Task<HttpResult<List<CheckPayday>>> Paydays(Guid paySchedulePId, DateTime? startDate = null) =>
		await base.GetAsync<List<CheckPayday>>(Endpoints.PAYDAYS, $"paySchedulePId={paySchedulePId}&startDate={startDate?.ToString(CultureInfo.InvariantCulture)}");

	public static class Endpoints
	{
		/// <summary>
		/// Every route below is this name, a slash and the action, e.g. PaySchedule/Paydays.
		/// </summary>
		private const string Controller = "PaySchedule";

		public const string ADD = $"{Controller}/Add";
		public const string GET = $"{Controller}/Get";
		public const string GET_ALL = $"{Controller}/GetAll";
		public const string UPDATE = $"{Controller}/Update";
		public const string UPDATE_ACTIVE_STATUS = $"{Controller}/UpdateActiveStatus";
		public const string PAYDAYS = $"{Controller}/Paydays";
	}
}
