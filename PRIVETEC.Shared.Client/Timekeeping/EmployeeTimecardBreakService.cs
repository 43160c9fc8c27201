/*
 * Posts timecard breaks and break changes to the EmployeeTimecardBreak route, using the keyed
 * ClientSettings.ApiClient HttpClient. Both calls send their argument as a JSON body. Each reads
 * back a whole EmployeeTimecardDto instead of a break DTO, so callers receive timecard-level data
 * after either call.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Timekeeping
{
    public interface IEmployeeTimecardBreakService
    {
        Task<HttpResult<EmployeeTimecardDto>> Add(EmployeeTimecardBreakDto timecardBreak);
        Task<HttpResult<EmployeeTimecardDto>> AddChange(AddEmployeeTimecardBreakChangeRequest request);
    }

    public class EmployeeTimecardBreakService(
        [FromKeyedServices(ClientSettings.ApiClient)]
        HttpClient client) : IEmployeeTimecardBreakService
    {
        public async Task<HttpResult<EmployeeTimecardDto>> Add(EmployeeTimecardBreakDto timecardBreak)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.EmployeeTimecardBreak}/Add", timecardBreak);

            return await response.Read<EmployeeTimecardDto>();
        }

        public async Task<HttpResult<EmployeeTimecardDto>> AddChange(AddEmployeeTimecardBreakChangeRequest request)
        {
            // AddChange posts a change request rather than a break DTO, yet it returns the same
            // timecard type as Add.
            var response = await client.PostAsJsonAsync($"{ControllerName.EmployeeTimecardBreak}/AddChange", request);

            return await response.Read<EmployeeTimecardDto>();
        }
    }
}
