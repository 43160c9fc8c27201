/*
 * Fetches the signed-in user's details with a GET to Account/GetLoggedInUser through ApiService
 * and returns them as HttpResult<LoggedInUser>.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Client.Users;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Users;

namespace PRIVETEC.BusinessPortal.Shared.Services.Users;

public class LoggedInUserService : ApiService, ILoggedInUserService
{
    public LoggedInUserService(HttpClient httpClient) : base(httpClient) { }

    public async Task<HttpResult<LoggedInUser>> Get()
    {
        return await base.GetAsync<LoggedInUser>(Endpoints.GET_LOGGED_IN_USER);
    }

    public static class Endpoints
    {
        /// <summary>
        /// The route sits under the Account controller, not under a controller of its own.
        /// </summary>
        const string Controller = "Account";
        public const string GET_LOGGED_IN_USER = $"{Controller}/GetLoggedInUser";
    }
}
