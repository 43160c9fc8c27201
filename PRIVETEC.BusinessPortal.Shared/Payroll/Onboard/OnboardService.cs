/*
 * Drives onboarding steps over HTTP. The two Send methods issue a GET with no response payload
 * type. Each Get...Link method returns a CheckOnboardLink, either for a company setup page or for
 * one employee or contractor. The company-level calls pass at most an optional signerTitle in the
 * query, while the person-level calls pass the person's Guid. Routes come from the nested
 * Endpoints table, and a few route names differ from their method names.
 */
using PRIVETEC.Shared.Client.Payroll.Onboard;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs.Check.Onboard;
using PRIVETEC.Shared.Models;
namespace PRIVETEC.BusinessPortal.Shared.Payroll.Onboard
{
    public class OnboardService : ApiService, IOnboardService
    {
        public OnboardService(HttpClient httpClient) : base(httpClient)
        {
        }

        /// <summary>
        /// Uses the non-generic GetAsync, so only an HttpResult comes back and no payload type is
        /// requested.
        /// </summary>
        public async Task<HttpResult> SendEmployeeOnboardLink(Guid? employeePId) => await GetAsync(Endpoints.SEND_EMPLOYEE_ONBOARD_LINK, $"employeePId={employeePId}");
        public async Task<HttpResult> SendContractorOnboardLink(Guid? contractorPId) => await GetAsync(Endpoints.SEND_CONTRACTOR_ONBOARD_LINK, $"contractorPId={contractorPId}");
        /// <summary>
        /// signerTitle is concatenated after "signerTitle=", so "Owner" sends "signerTitle=Owner"
        /// and the default null sends "signerTitle=" with nothing after it. The leading $ has no
        /// placeholders, so it changes nothing.
        /// </summary>
        public async Task<HttpResult<CheckOnboardLink>> GetCompanyOnboardLink(Guid? businessPId, string? signerTitle = null) => await GetAsync<CheckOnboardLink>(Endpoints.GET_COMPANY_ONBOARD_LINK, $"signerTitle=" + signerTitle);
		public async Task<HttpResult<CheckOnboardLink>> GetBankAccountSetupLink(Guid? businessPId, string? signerTitle = null) => await GetAsync<CheckOnboardLink>(Endpoints.GET_BANK_ACCOUNT_SETUP_LINK, $"signerTitle=" + signerTitle);
        public async Task<HttpResult<CheckOnboardLink>> GetCompanyTaxSetupLink(Guid? businessPId, string? signerTitle = null) => await GetAsync<CheckOnboardLink>(Endpoints.GET_COMPANY_TAX_SETUP_LINK, $"signerTitle=" + signerTitle);
        /// <summary>
        /// This call and the accounting-integration call send no query, so no signer title can be
        /// supplied.
        /// </summary>
        public async Task<HttpResult<CheckOnboardLink>> GetCompanyEmployeeSetupLink(Guid? businessPId) => await GetAsync<CheckOnboardLink>(Endpoints.GET_COMPANY_EMPLOYEE_SETUP_LINK);
        public async Task<HttpResult<CheckOnboardLink>> GetFilingAuthorizationLink(Guid? businessPId, string? signerTitle = null) => await GetAsync<CheckOnboardLink>(Endpoints.GET_FILING_AUTHORIZATION_LINK, $"signerTitle=" + signerTitle);
        public async Task<HttpResult<CheckOnboardLink>> GetCompanyAccountingIntegrationLink(Guid? businessPId) => await GetAsync<CheckOnboardLink>(Endpoints.GET_COMPANY_ACCOUNTING_INTEGRATION_LINK);

        public async Task<HttpResult<CheckOnboardLink>> GetEmployeeOnboardLink(Guid? employeePId) => await GetAsync<CheckOnboardLink>(Endpoints.GET_EMPLOYEE_ONBOARD_LINK, $"employeePId={employeePId}");
        public async Task<HttpResult<CheckOnboardLink>> GetContractorOnboardLink(Guid? contractorPId) => await GetAsync<CheckOnboardLink>(Endpoints.GET_CONTRACTOR_ONBOARD_LINK, $"contractorPId={contractorPId}");
		public new static class Endpoints
        {
            private const string Controller = "Onboard";
            public const string SEND_EMPLOYEE_ONBOARD_LINK = $"{Controller}/SendEmployeeOnboardLink";
            public const string SEND_CONTRACTOR_ONBOARD_LINK = $"{Controller}/SendContractorOnboardLink";
            public const string GET_COMPANY_ONBOARD_LINK = $"{Controller}/GetCompanyOnboardLink";
            /// <summary>
            /// Here the route differs from the constant name: GET_BANK_ACCOUNT_SETUP_LINK points at
            /// "Onboard/GetCompanyBankAccountSetupLink". Likewise, GET_FILING_AUTHORIZATION_LINK
            /// points at "Onboard/GetCompanyFilingAuthorizationLink". Searching the server by
            /// method name alone will miss both.
            /// </summary>
            public const string GET_BANK_ACCOUNT_SETUP_LINK = $"{Controller}/GetCompanyBankAccountSetupLink";
            public const string GET_COMPANY_TAX_SETUP_LINK = $"{Controller}/GetCompanyTaxSetupLink";
            public const string GET_COMPANY_EMPLOYEE_SETUP_LINK = $"{Controller}/GetCompanyEmployeeSetupLink";
            public const string GET_FILING_AUTHORIZATION_LINK = $"{Controller}/GetCompanyFilingAuthorizationLink";
			public const string GET_COMPANY_ACCOUNTING_INTEGRATION_LINK = $"{Controller}/GetCompanyAccountingIntegrationLink";
			public const string GET_EMPLOYEE_ONBOARD_LINK = $"{Controller}/GetEmployeeOnboardLink";
	        public const string GET_CONTRACTOR_ONBOARD_LINK = $"{Controller}/GetContractorOnboardLink";
        }
	}
}
