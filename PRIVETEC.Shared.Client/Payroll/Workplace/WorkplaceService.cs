/*
 * Reads and writes workplaces through the Workplace route, using the HttpClient injected under the
 * ClientSettings.ApiClient key. Writes post the whole WorkplaceDto as JSON and read a WorkplaceDto
 * back, and the single and list reads pass an optional id in the query string. Read converts each
 * response into the typed HttpResult, and no state is held between calls.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Payroll.Workplace
{
    public interface IWorkplaceService
    {
        Task<HttpResult<WorkplaceDto>> Add(WorkplaceDto workplace);
        Task<HttpResult<List<WorkplaceDto>>> Sync();
        Task<HttpResult<WorkplaceDto>> Get(Guid? workplacePId);
        Task<HttpResult<List<WorkplaceDto>>> GetAll(Guid? businessPId);
        Task<HttpResult<WorkplaceDto>> Update(WorkplaceDto workplace);
    }

    public class WorkplaceService(
        [FromKeyedServices(ClientSettings.ApiClient)]
        HttpClient client) : IWorkplaceService
    {
        public async Task<HttpResult<WorkplaceDto>> Add(WorkplaceDto workplace)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.Workplace}/Add", workplace);

            return await response.Read<WorkplaceDto>();
        }

        public async Task<HttpResult<List<WorkplaceDto>>> Sync()
        {
            // Sync carries no id and no body, because the request names only the route, and the
            // reply is read as a list of workplaces.
            var response = await client.GetAsync($"{ControllerName.Workplace}/Sync");

            return await response.Read<List<WorkplaceDto>>();
        }

        public async Task<HttpResult<WorkplaceDto>> Get(Guid? workplacePId)
        {
            // A null workplacePId leaves the query value empty rather than leaving the parameter
            // out.
            var response = await client.GetAsync($"{ControllerName.Workplace}/Get?workplacePId={workplacePId}");

            return await response.Read<WorkplaceDto>();
        }

        public async Task<HttpResult<List<WorkplaceDto>>> GetAll(Guid? businessPId)
        {
            var response = await client.GetAsync($"{ControllerName.Workplace}/GetAll?businessPId={businessPId}");

            return await response.Read<List<WorkplaceDto>>();
        }

        public async Task<HttpResult<WorkplaceDto>> Update(WorkplaceDto workplace)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.Workplace}/Update", workplace);

            return await response.Read<WorkplaceDto>();
        }
    }
}
