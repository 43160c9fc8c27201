/*
 * API client for the two authentication calls. Each method posts its request to a relative route
 * built from the nested Endpoints constants and returns the ApiService result unchanged. The same
 * route constants are read by the HTTP interceptor, which skips its refresh check for them.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using System.Net.Http.Json;

namespace PRIVETEC.BusinessPortal.Shared.Authentication;

public class AuthenticationService : ApiService
{
    public AuthenticationService(HttpClient httpClient) : base(httpClient){}
    public async Task<HttpResult<AuthenticationResponse>> Authenticate(AuthenticationRequest request) => await base.PostAsync<AuthenticationRequest, AuthenticationResponse>(Endpoints.AUTHENTICATE, request);
    public async Task<HttpResult<RefreshTokenResponse>> Refresh(RefreshTokenRequest request) => await base.PostAsync<RefreshTokenRequest, RefreshTokenResponse>(Endpoints.REFRESH, request);
    public static class Endpoints
    {
        private const string CONTROLLER = "Authentication";
        /// <summary>
        /// The routes resolve to "Authentication/Authenticate" and "Authentication/Refresh".
        /// </summary>
        public const string AUTHENTICATE = $"{CONTROLLER}/Authenticate";
        public const string REFRESH = $"{CONTROLLER}/Refresh";
    }
}
