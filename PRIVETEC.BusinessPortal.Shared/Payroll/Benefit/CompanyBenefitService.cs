/*
 * Turns company-benefit operations into HTTP calls through the inherited ApiService helpers. Each
 * method pairs one route from the nested Endpoints table with either a posted CheckCompanyBenefit
 * or a query string. Results come back as HttpResult values built by those base helpers.
 */
using PRIVETEC.Shared.Client.Payroll.Benefit;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.Models;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Payroll.Benefit;

public class CompanyBenefitService : ApiService, ICompanyBenefitService
{
    public CompanyBenefitService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<CheckCompanyBenefit>> Create(CheckCompanyBenefit benefit) => await PostAsync<CheckCompanyBenefit, CheckCompanyBenefit>(Endpoints.ADD, benefit);
    /// <summary>
    /// The id is concatenated as given, so "42" sends "benefitId=42". A null id sends "benefitId="
    /// with nothing after it, because string concatenation treats null as empty.
    /// </summary>
    public async Task<HttpResult<CheckCompanyBenefit>> Get(string benefitId) => await GetAsync<CheckCompanyBenefit>(Endpoints.GET, "benefitId=" + benefitId);
    public async Task<HttpResult<List<CheckCompanyBenefit>>> GetAll(Guid? businessPId) => await GetAsync<List<CheckCompanyBenefit>>(Endpoints.GET_ALL);
    public async Task<HttpResult<CheckCompanyBenefit>> Update(CheckCompanyBenefit benefit) => await PostAsync<CheckCompanyBenefit, CheckCompanyBenefit>(Endpoints.UPDATE, benefit);
    public async Task<HttpResult> Delete(string benefitId) => await DeleteAsync(Endpoints.DELETE, "benefitId=" + benefitId);

    /// <summary>
    /// Each route is the controller name joined to an action with a slash, so ADD is
    /// "CompanyBenefit/Add". These stay compile-time constants because every part of the
    /// interpolation is itself a constant.
    /// </summary>
    public new static class Endpoints
    {
        private const string Controller = "CompanyBenefit";
        public const string ADD = $"{Controller}/Add";
        public const string GET = $"{Controller}/Get";
        public const string GET_ALL = $"{Controller}/GetAll";
        public const string UPDATE = $"{Controller}/Update";
        public const string DELETE = $"{Controller}/Delete";
    }
}
