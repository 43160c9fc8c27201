/*
 * Declares role queries and role changes for users, all answered as lists of AuthRole values.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces
{
    public interface IAuthorizationService
    {
        Task<HttpResult<List<AuthRole>>> Get(string userId);
        Task<HttpResult<List<AuthRole>>> GetAll();
        /// <summary>
        /// Add, remove and update each take a UserRolesPair and return a list of AuthRole values.
        /// </summary>
        Task<HttpResult<List<AuthRole>>> AddRoles(UserRolesPair userRolesPair);
        Task<HttpResult<List<AuthRole>>> RemoveRoles(UserRolesPair userRolesPair);
        Task<HttpResult<List<AuthRole>>> UpdateRoles(UserRolesPair userRolesPair);
    }
}
