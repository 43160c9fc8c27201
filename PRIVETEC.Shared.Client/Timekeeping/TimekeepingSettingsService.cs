/*
 * Creates, reads and updates a business's timekeeping settings through the TimekeepingSettings
 * route, using the HttpClient injected under the ClientSettings.ApiClient key. Add and Update post
 * the full TimekeepingSettingsDto as JSON, and GetByBusiness passes businessPId in the query. Each
 * call reads a single TimekeepingSettingsDto back through Read.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Timekeeping
{
    public interface ITimekeepingSettingsService
    {
        Task<HttpResult<TimekeepingSettingsDto>> Add(TimekeepingSettingsDto timekeepingSettings);
        Task<HttpResult<TimekeepingSettingsDto>> GetByBusiness(Guid? businessPId);
        Task<HttpResult<TimekeepingSettingsDto>> Update(TimekeepingSettingsDto timekeepingSettings);
    }

    public class TimekeepingSettingsService(
        [FromKeyedServices(ClientSettings.ApiClient)]
        HttpClient client) : ITimekeepingSettingsService
    {
        public async Task<HttpResult<TimekeepingSettingsDto>> Add(TimekeepingSettingsDto timekeepingSettings)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.TimekeepingSettings}/Add", timekeepingSettings);

            return await response.Read<TimekeepingSettingsDto>();
        }

        public async Task<HttpResult<TimekeepingSettingsDto>> GetByBusiness(Guid? businessPId)
        {
            // Settings are looked up by business rather than by their own id, and a single DTO
            // comes back per call. A null businessPId is sent as an empty value.
            var response = await client.GetAsync($"{ControllerName.TimekeepingSettings}/GetByBusiness?businessPId={businessPId}");

            return await response.Read<TimekeepingSettingsDto>();
        }

        public async Task<HttpResult<TimekeepingSettingsDto>> Update(TimekeepingSettingsDto timekeepingSettings)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.TimekeepingSettings}/Update", timekeepingSettings);

            return await response.Read<TimekeepingSettingsDto>();
        }
    }
}
