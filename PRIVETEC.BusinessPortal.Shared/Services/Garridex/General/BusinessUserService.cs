/*
 * Wraps the BusinessUser routes for adding, reading, listing, updating and deleting business users
 * over HTTP through ApiService. Add and Update post the whole model and get a model back. Get and
 * Delete pass the id as a businessUserId query value, and GetAll calls its route with no query
 * string.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Client.Users;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Account;

namespace PRIVETEC.BusinessPortal.Shared.Services.Garridex.General;

public class BusinessUserService : ApiService, IBusinessUserService
{
    public BusinessUserService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<BusinessUserModel>> Add(BusinessUserModel businessUser)
    {
        return await PostAsync<BusinessUserModel, BusinessUserModel>(Endpoints.Add, businessUser);
    }

    public async Task<HttpResult<BusinessUserModel>> Get(string businessUserId)
    {
        // The id is inserted as given: "abc" becomes businessUserId=abc, and a null id gives
        // businessUserId= with an empty value.
        return await GetAsync<BusinessUserModel>(Endpoints.Get, $"businessUserId={businessUserId}");
    }

    public async Task<HttpResult<List<BusinessUserModel>>> GetAll(Guid? businessPId)
    {
        return await GetAsync<List<BusinessUserModel>>(Endpoints.GetAll);
    }

    public async Task<HttpResult<BusinessUserModel>> Update(BusinessUserModel businessUser)
    {
        return await PostAsync<BusinessUserModel, BusinessUserModel>(Endpoints.Update, businessUser);
    }

    public async Task<HttpResult> Delete(string businessUserId)
    {
        return await base.DeleteAsync(Endpoints.Delete, $"businessUserId={businessUserId}");
    }

    public static class Endpoints
    {
        /// <summary>
        /// Controller is private, so callers read routes only through the public constants, such as
        /// BusinessUser/Delete.
        /// </summary>
        const string Controller = "BusinessUser";
        public const string Add = $"{Controller}/Add";
        public const string Get = $"{Controller}/Get";
        public const string GetAll = $"{Controller}/GetAll";
        public const string Update = $"{Controller}/Update";
        public const string Delete = $"{Controller}/Delete";
    }
}
