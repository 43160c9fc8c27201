/*
 * Covers create, read, update and delete for employee deductions, each method delegating to one
 * ApiService helper with a route from the nested Endpoints table. Single-item calls are keyed by a
 * string deductionId, while GetAllByEmployee filters by the employee's Guid. Adds and updates post
 * a CheckDeduction and expect a CheckDeduction back.
 */
using PRIVETEC.Shared.Client.Payroll.Deduction;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.Models;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Payroll.Deduction;

public class EmployeeDeductionService : ApiService, IEmployeeDeductionService
{
    public EmployeeDeductionService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<CheckDeduction>> Add(CheckDeduction deduction)
        => await PostAsync<CheckDeduction, CheckDeduction>(Endpoints.ADD, deduction);

    public async Task<HttpResult<CheckDeduction>> Get(string deductionId)
        => await GetAsync<CheckDeduction>(Endpoints.GET, "deductionId=" + deductionId);

    public async Task<HttpResult<List<CheckDeduction>>> GetAll(Guid? businessPId)
        => await GetAsync<List<CheckDeduction>>(Endpoints.GET_ALL);

    /// <summary>
    /// Unlike GetAll, this call sends a query: "employeePId=" followed by the Guid. A null Guid
    /// yields an empty value after the equals sign.
    /// </summary>
    public async Task<HttpResult<List<CheckDeduction>>> GetAllByEmployee(Guid? employeePId) => await GetAsync<List<CheckDeduction>>(Endpoints.GET_ALL_BY_EMPLOYEE, $"employeePId={employeePId}");

    public async Task<HttpResult<CheckDeduction>> Update(CheckDeduction deduction) => await PostAsync<CheckDeduction, CheckDeduction>(Endpoints.UPDATE, deduction);
	/// <summary>
	/// Delete yields a plain HttpResult with no payload type. The id travels in the query string,
	/// not in the route path.
	/// </summary>
	public async Task<HttpResult> Delete(string deductionId) => await DeleteAsync(Endpoints.DELETE, "deductionId=" + deductionId);

	public new static class Endpoints
    {
        private const string Controller = "EmployeeDeduction";
        public const string ADD = $"{Controller}/Add";
        public const string GET = $"{Controller}/Get";
        public const string GET_ALL = $"{Controller}/GetAll";
        public const string GET_ALL_BY_EMPLOYEE = $"{Controller}/GetAllByEmployee";
        public const string UPDATE = $"{Controller}/Update";
        public const string DELETE = $"{Controller}/Delete";
    }
}
