/*
 * Declares a paystubs-account check that returns a typed response, and two link requests, one for
 * employees and one for contractors.
 */
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Account;

public interface IPaystubsAccountService
{
    Task<HttpResult<CheckPaystubsAccountResponse>> CheckPaystubsAccount(CheckPaystubsAccountRequest request);

    Task<HttpResult> EmployeeRegistrationLink(PaystubsAccountEmployeeRegistrationLinkRequest request);

    Task<HttpResult> ContractorRegistrationLink(PaystubsAccountContractorRegistrationLinkRequest request);
}
