/*
 * Client for the employee benefit API. Each method forwards to an ApiService GET, POST or DELETE
 * helper with a route from the nested Endpoints constants and, where needed, a query string built
 * by interpolation. Create and Update post the whole CheckBenefit and return the server's copy.
 * Results come back as the helper's HttpResult with no further handling.
 */
using PRIVETEC.Shared.Client.Payroll.Benefit;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.Models;
using System.Net.Http.Json;

namespace PRIVETEC.BusinessPortal.Shared.Payroll.Benefit;

public class EmployeeBenefitService : ApiService, IEmployeeBenefitService
{
    public EmployeeBenefitService(HttpClient httpClient) : base(httpClient) { }

    public async Task<HttpResult<CheckBenefit>> Create(CheckBenefit benefit) => await base.PostAsync<CheckBenefit, CheckBenefit>(Endpoints.ADD, benefit);

    /// <summary>
    /// The id is interpolated as is, giving "benefitId=" followed by the value.
    /// </summary>
    public async Task<HttpResult<CheckBenefit>> Get(string benefitId) => await base.GetAsync<CheckBenefit>(Endpoints.GET, $"benefitId={benefitId}");

    public async Task<HttpResult<List<CheckBenefit>>> GetAll(Guid? businessPId) => await base.GetAsync<List<CheckBenefit>>(Endpoints.GET_ALL, null);

    /// <summary>
    /// A null employeePId interpolates as an empty string, giving "employeePId=".
    /// </summary>
    public async Task<HttpResult<List<CheckBenefit>>> GetAllByEmployee(Guid? employeePId) => await base.GetAsync<List<CheckBenefit>>(Endpoints.GET_ALL_BY_EMPLOYEE, $"employeePId={employeePId}");

    public async Task<HttpResult<CheckBenefit>> Update(CheckBenefit benefit) => await base.PostAsync<CheckBenefit, CheckBenefit>(Endpoints.UPDATE, benefit);
    
    /// <summary>
    /// Returns the non-generic HttpResult because a delete carries no response body.
    /// </summary>
    public async Task<HttpResult> Delete(string benefitId) => await base.DeleteAsync(Endpoints.DELETE, $"benefitId={benefitId}");

    public static class Endpoints
    {
        private const string Controller = "EmployeeBenefit";
        public const string ADD = $"{Controller}/Add";
        public const string GET = $"{Controller}/Get";
        public const string GET_ALL = $"{Controller}/GetAll";
        public const string GET_ALL_BY_EMPLOYEE = $"{Controller}/GetAllByEmployee";
        public const string UPDATE = $"{Controller}/Update";
        public const string DELETE = $"{Controller}/Delete";
    }
}
