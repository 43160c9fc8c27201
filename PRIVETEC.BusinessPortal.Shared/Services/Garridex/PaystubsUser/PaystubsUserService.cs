/*
 * Asks the server whether a paystubs user exists, using a GET to PaystubsUser/CheckForUser with a
 * checkId query value, and returns the answer as HttpResult<bool>.
 */
using PRIVETEC.BusinessPortal.Shared.Contracts.Garridex.PaystubsUser;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.BusinessPortal.Shared.Services.Garridex.PaystubsUser;

public class PaystubsUserService : ApiService, IPaystubsUserService
{
    public PaystubsUserService(HttpClient httpClient) : base(httpClient) { }

    public async Task<HttpResult<bool>> CheckForUser(string checkId)
    {
        return await GetAsync<bool>(Endpoints.CheckForUser, $"checkId={checkId}");
    }

    public static class Endpoints
    {
        const string Controller = "PaystubsUser";
        public const string CheckForUser = $"{Controller}/CheckForUser";
    }
}
