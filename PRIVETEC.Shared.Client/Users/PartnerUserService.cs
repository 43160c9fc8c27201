/*
 * Manages partner users through the PartnerUser route, using the HttpClient injected under the
 * ClientSettings.ApiClient key, in the same shape as the corporation user client. A single user is
 * keyed by the userId string and the list by partnerPId. Writes post a PartnerUserDto as JSON and
 * read one back, while reads and deletes are GETs with the id in the query.
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Partner;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Users
{
    public interface IPartnerUserService
    {
        Task<HttpResult<PartnerUserDto>> Add(PartnerUserDto user);
        Task<HttpResult<PartnerUserDto>> Get(string userId);
        Task<HttpResult<List<PartnerUserDto>>> GetAll(Guid? partnerPId);
        Task<HttpResult<PartnerUserDto>> Update(PartnerUserDto businessUser);
        Task<HttpResult> Delete(string userId);
    }

    public class PartnerUserService(
        [FromKeyedServices(ClientSettings.ApiClient)]
        HttpClient client) : IPartnerUserService
    {
        public async Task<HttpResult<PartnerUserDto>> Add(PartnerUserDto user)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.PartnerUser}/Add", user);

            return await response.Read<PartnerUserDto>();
        }

        public async Task<HttpResult<PartnerUserDto>> Get(string userId)
        {
            // userId is interpolated without escaping, so an id containing &, # or a space would
            // change the query the server receives.
            var response = await client.GetAsync($"{ControllerName.PartnerUser}/Get?userId={userId}");

            return await response.Read<PartnerUserDto>();
        }

        public async Task<HttpResult<List<PartnerUserDto>>> GetAll(Guid? partnerPId)
        {
            var response = await client.GetAsync($"{ControllerName.PartnerUser}/GetAll?partnerPId={partnerPId}");

            return await response.Read<List<PartnerUserDto>>();
        }

        public async Task<HttpResult<PartnerUserDto>> Update(PartnerUserDto businessUser)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.PartnerUser}/Update", businessUser);

            return await response.Read<PartnerUserDto>();
        }

        public async Task<HttpResult> Delete(string userId)
        {
            var response = await client.GetAsync($"{ControllerName.PartnerUser}/Delete?userId={userId}");

            // Delete reads no typed body and returns only the outcome.
            return await response.Read();
        }
    }
}
