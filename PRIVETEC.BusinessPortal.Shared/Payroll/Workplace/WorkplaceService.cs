/*
 * Wraps the workplace HTTP routes: each method hands a route from Endpoints and either a
 * WorkplaceDto body or a query string to the inherited ApiService GetAsync or PostAsync, and
 * returns that HttpResult as is. Add and Update post the full DTO and expect one back, while Get,
 * GetAll and Sync are GET calls.
 */
using PRIVETEC.Shared.Client.Payroll.Workplace;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Models;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Payroll.Workplace;

public class WorkplaceService : ApiService, IWorkplaceService
{
	public WorkplaceService(HttpClient httpClient)
		: base(httpClient) { }

	public async Task<HttpResult<WorkplaceDto>> Add(WorkplaceDto workplace) =>
		await base.PostAsync<WorkplaceDto, WorkplaceDto>(Endpoints.ADD, workplace);

	public async Task<HttpResult<List<WorkplaceDto>>> Sync() =>
		await base.GetAsync<List<WorkplaceDto>>(Endpoints.SYNC, parameters: null);

	/// <summary>
	/// A null workplacePId interpolates as empty text, so the query becomes "workplacePId=" with no
	/// value.
	/// </summary>
	public async Task<HttpResult<WorkplaceDto>> Get(Guid? workplacePId) =>
		await base.GetAsync<WorkplaceDto>(Endpoints.GET, $"workplacePId={workplacePId}");

	/// <summary>
	/// The businessPId argument is not sent; the request carries no query string.
	/// </summary>
	public async Task<HttpResult<List<WorkplaceDto>>> GetAll(Guid? businessPId) =>
		await GetAsync<List<WorkplaceDto>>(Endpoints.GET_ALL, parameters: null);

	public async Task<HttpResult<WorkplaceDto>> Update(WorkplaceDto workplace) =>
		await base.PostAsync<WorkplaceDto, WorkplaceDto>(Endpoints.UPDATE, workplace);

	public static class Endpoints
	{
		private const string Controller = "Workplace";

		/// <summary>
		/// Each route is the controller name plus an action, so ADD is "Workplace/Add".
		/// </summary>
		public const string ADD = $"{Controller}/Add";
		public const string SYNC = $"{Controller}/Sync";
		public const string GET = $"{Controller}/Get";
		public const string GET_ALL = $"{Controller}/GetAll";
		public const string UPDATE = $"{Controller}/Update";
	}
}
