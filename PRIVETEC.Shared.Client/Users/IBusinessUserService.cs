/*
 * Declares calls for managing business users. A single user is addressed by the businessUserId
 * string and the list by an optional businessPId, and Delete returns only an untyped HttpResult.
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Account;
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.Client.Users
{
    public interface IBusinessUserService
    {
        Task<HttpResult<BusinessUserModel>> Add(BusinessUserModel businessUser);
        Task<HttpResult<BusinessUserModel>> Get(string businessUserId);
        Task<HttpResult<List<BusinessUserModel>>> GetAll(Guid? businessPId);
        Task<HttpResult<BusinessUserModel>> Update(BusinessUserModel businessUser);
        Task<HttpResult> Delete(string businessUserId);
    }
}
