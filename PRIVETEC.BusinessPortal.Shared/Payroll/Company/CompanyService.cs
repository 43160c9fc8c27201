/*
 * Maps add, read and update for the company record onto the inherited ApiService helpers, using
 * routes from the nested Endpoints class. Add posts a CreateCompanyRequest but gets a CheckCompany
 * back, so its request and response shapes differ. Update posts and receives the same type.
 */
using PRIVETEC.Shared.Client.Payroll.Company;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Company;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Models;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Payroll.Company;

public class CompanyService : ApiService, ICompanyService
{
    public CompanyService(HttpClient httpClient) : base(httpClient)
    {
    }

	public async Task<HttpResult<CheckCompany>> Add(CreateCompanyRequest request) => await PostAsync<CreateCompanyRequest, CheckCompany>(Endpoints.ADD, request);
	/// <summary>
	/// No query string is built here; only the fixed route is sent.
	/// </summary>
	public async Task<HttpResult<CheckCompany>> Get(Guid? businessPId) => await GetAsync<CheckCompany>(Endpoints.GET);
    public async Task<HttpResult<CheckCompany>> Update(CheckCompany company) => await PostAsync<CheckCompany, CheckCompany>(Endpoints.UPDATE, company);

	public new static class Endpoints
    {
        private const string Controller = "Company";
        public const string ADD = $"{Controller}/Add";
        public const string GET = $"{Controller}/Get";
        public const string UPDATE = $"{Controller}/Update";
    }
}
