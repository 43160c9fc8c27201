/*
 * Calls the PaySchedule route of the API to list, read, add, update and toggle pay schedules and
 * to fetch paydays. A single HttpClient, injected under the ClientSettings.ApiClient key, serves
 * every method. Reads go as GET with ids in the query string and writes go as POST with a JSON
 * body, and Read converts each response into the typed HttpResult.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.PaySchedule;
using Microsoft.Extensions.DependencyInjection;
using System.Globalization;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Payroll.PaySchedule
{
    public interface IPayScheduleService
    {
        Task<HttpResult<PayScheduleDto>> Add(AddPayScheduleRequest request);
        Task<HttpResult<PayScheduleDto>> Get(Guid paySchedulePId);
        Task<HttpResult<List<PayScheduleDto>>> GetAll(Guid? businessPId);
        Task<HttpResult<PayScheduleDto>> Update(UpdatePayScheduleRequest request);
        Task<HttpResult<PayScheduleDto>> UpdateActiveStatus(Guid paySchedulePId);
        Task<HttpResult<List<CheckPayday>>> Paydays(Guid paySchedulePId, DateTime? startDate = null);
    }

    public class PayScheduleService(
        [FromKeyedServices(ClientSettings.ApiClient)]
        HttpClient client) : IPayScheduleService
    {
        public async Task<HttpResult<List<PayScheduleDto>>> GetAll(Guid? businessPId)
        {
            var response = await client.GetAsync($"{ControllerName.PaySchedule}/GetAll?businessPId={businessPId}");

            return await response.Read<List<PayScheduleDto>>();
        }

        public async Task<HttpResult<PayScheduleDto>> Get(Guid paySchedulePId)
        {
            var response = await client.GetAsync($"{ControllerName.PaySchedule}/Get?paySchedulePId={paySchedulePId}");

            return await response.Read<PayScheduleDto>();
        }

        public async Task<HttpResult<PayScheduleDto>> Add(AddPayScheduleRequest request)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.PaySchedule}/Add", request);

            return await response.Read<PayScheduleDto>();
        }

        public async Task<HttpResult<PayScheduleDto>> Update(UpdatePayScheduleRequest request)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.PaySchedule}/Update", request);

            return await response.Read<PayScheduleDto>();
        }

        public async Task<HttpResult<PayScheduleDto>> UpdateActiveStatus(Guid paySchedulePId)
        {
            // The bare Guid is serialized as the whole JSON body, so the body is just that quoted
            // id and not an object with a named property.
            var response = await client.PostAsJsonAsync($"{ControllerName.PaySchedule}/UpdateActiveStatus", paySchedulePId);

            return await response.Read<PayScheduleDto>();
        }

        public async Task<HttpResult<List<CheckPayday>>> Paydays(Guid paySchedulePId, DateTime? startDate = null)
        {
            var url = $"{ControllerName.PaySchedule}/Paydays?paySchedulePId={paySchedulePId}";

            // startDate is optional, and without it the query carries only paySchedulePId.
            if (startDate.HasValue)
                url = url + $"&startDate={Uri.EscapeDataString(startDate.Value.ToString(CultureInfo.InvariantCulture))}";

            var response = await client.GetAsync(url);

            return await response.Read<List<CheckPayday>>();
        }
    }
}
