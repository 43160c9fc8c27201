/*
 * Posts paystubs-account requests to the server through the ApiService base. One call checks an
 * account and returns a typed response. The other two send registration links for employees or
 * contractors and return only an untyped HttpResult. Routes come from the nested Endpoints class.
 */
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Client.Account;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.BusinessPortal.Shared.Services.Account;

public class PaystubsAccountService : ApiService, IPaystubsAccountService
{
    public PaystubsAccountService(HttpClient httpClient) : base(httpClient) { }

    public async Task<HttpResult<CheckPaystubsAccountResponse>> CheckPaystubsAccount(CheckPaystubsAccountRequest request)
    {
        return await base.PostAsync<CheckPaystubsAccountRequest, CheckPaystubsAccountResponse>(Endpoints.CHECK_PAYSTUBS_ACCOUNT, request);
    }

    public async Task<HttpResult> EmployeeRegistrationLink(PaystubsAccountEmployeeRegistrationLinkRequest request)
    {
        return await base.PostAsync(Endpoints.EMPLOYEE_REGISTRATION_LINK, request);
    }

    public async Task<HttpResult> ContractorRegistrationLink(PaystubsAccountContractorRegistrationLinkRequest request)
    {
        return await base.PostAsync(Endpoints.CONTRACTOR_REGISTRATION_LINK, request);
    }

    public class Endpoints
    {
        /// <summary>
        /// Unlike the Controller/Action routes in the other services, these constants start with
        /// /api/, for example /api/PaystubsAccount/CheckPaystubsAccount.
        /// </summary>
        public const string CONTROLLER = "/api/PaystubsAccount";
        public const string CHECK_PAYSTUBS_ACCOUNT = $"{CONTROLLER}/CheckPaystubsAccount";
        public const string EMPLOYEE_REGISTRATION_LINK = $"{CONTROLLER}/EmployeeRegistrationLink";
        public const string CONTRACTOR_REGISTRATION_LINK = $"{CONTROLLER}/ContractorRegistrationLink";
    }

}
