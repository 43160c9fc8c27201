/*
 * Exposes the authorization endpoints for reading and changing a user's roles, each method a
 * single call through the inherited GetAsync or PostAsync helpers. Get takes the user id in the
 * query string, GetAll sends nothing, and the three role changes post a UserRolesPair and receive
 * a role list back.
 */
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

public class AuthorizationService : ApiService, IAuthorizationService
{
    public AuthorizationService(HttpClient httpClient)
        : base(httpClient) { }

    /// <summary>
    /// userId is interpolated as it stands, so a null userId yields "userId=" with an empty value.
    /// </summary>
    public async Task<HttpResult<List<AuthRole>>> Get(string userId) =>
        await GetAsync<List<AuthRole>>(
            "Authorization/Get",
            $"userId={userId}"
        );

    public async Task<HttpResult<List<AuthRole>>> GetAll() =>
        await GetAsync<List<AuthRole>>("Authorization/GetAll");

    /// <summary>
    /// AddRoles, RemoveRoles and UpdateRoles share the same request and response types and differ
    /// only in route, so the route alone selects the kind of change.
    /// </summary>
    public async Task<HttpResult<List<AuthRole>>> AddRoles(
        UserRolesPair userRolesPair
    ) =>
        await PostAsync<UserRolesPair, List<AuthRole>>(
            "Authorization/AddRoles",
            userRolesPair
        );

    public async Task<HttpResult<List<AuthRole>>> RemoveRoles(
        UserRolesPair userRolesPair
    ) =>
        await PostAsync<UserRolesPair, List<AuthRole>>(
            "Authorization/RemoveRoles",
            userRolesPair
        );

    public async Task<HttpResult<List<AuthRole>>> UpdateRoles(
        UserRolesPair userRolesPair
    ) =>
        await PostAsync<UserRolesPair, List<AuthRole>>(
            "Authorization/UpdateRoles",
            userRolesPair
        );
}
