/*
 * Manages corporation users through the CorporationUser route, using the HttpClient injected under
 * the ClientSettings.ApiClient key. A single user is addressed by the userId string and the list
 * by the corporationPId Guid. Add and Update post the CorporationUserDto as JSON and read one
 * back, while reads and Delete are GETs with the id in the query string.
 */
using PRIVETEC.Shared.Corporation;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Users
{
    public interface ICorporationUserService
    {
        Task<HttpResult<CorporationUserDto>> Add(CorporationUserDto user);
        Task<HttpResult<CorporationUserDto>> Get(string userId);
        Task<HttpResult<List<CorporationUserDto>>> GetAll(Guid? corporationPId);
        Task<HttpResult<CorporationUserDto>> Update(CorporationUserDto businessUser);
        Task<HttpResult> Delete(string userId);
    }

    public class CorporationUserService(
        [FromKeyedServices(ClientSettings.ApiClient)]
        HttpClient client) : ICorporationUserService
    {
        public async Task<HttpResult<CorporationUserDto>> Add(CorporationUserDto user)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.CorporationUser}/Add", user);

            return await response.Read<CorporationUserDto>();
        }

        public async Task<HttpResult<CorporationUserDto>> Get(string userId)
        {
            // userId goes into the query unescaped, so it must not contain &, #, + or spaces,
            // which would split or alter the query.
            var response = await client.GetAsync($"{ControllerName.CorporationUser}/Get?userId={userId}");

            return await response.Read<CorporationUserDto>();
        }

        public async Task<HttpResult<List<CorporationUserDto>>> GetAll(Guid? corporationPId)
        {
            var response = await client.GetAsync($"{ControllerName.CorporationUser}/GetAll?corporationPId={corporationPId}");

            return await response.Read<List<CorporationUserDto>>();
        }

        public async Task<HttpResult<CorporationUserDto>> Update(CorporationUserDto businessUser)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.CorporationUser}/Update", businessUser);

            return await response.Read<CorporationUserDto>();
        }

        public async Task<HttpResult> Delete(string userId)
        {
            // Delete is sent as a GET like the reads and returns only the untyped result.
            var response = await client.GetAsync($"{ControllerName.CorporationUser}/Delete?userId={userId}");

            return await response.Read();
        }
    }
}
