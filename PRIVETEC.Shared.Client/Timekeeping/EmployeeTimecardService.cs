/*
 * Sends employee timecard requests through the keyed ApiClient HttpClient and passes each response
 * to Read, which wraps it in an HttpResult. Add and AddChange post JSON bodies, while Get and
 * GetAll build query strings. Each method makes a single request, and the injected client is the
 * only state the methods share.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using Microsoft.Extensions.DependencyInjection;
using System.Globalization;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Timekeeping
{
    /// <summary>
    /// Employee timecards: create, change, fetch and list.
    /// </summary>
    public interface IEmployeeTimecardService
    {
        Task<HttpResult<EmployeeTimecardDto>> Add(EmployeeTimecardDto timecard);
        Task<HttpResult<EmployeeTimecardDto>> AddChange(AddEmployeeTimecardChangeRequest request);
        Task<HttpResult<EmployeeTimecardDto>> Get(Guid? timecardPId);
        Task<HttpResult<List<EmployeeTimecardDto>>> GetAll(GetAllEmployeeTimecardsRequest request);
    }

    public class EmployeeTimecardService(
        [FromKeyedServices(ClientSettings.ApiClient)]
        HttpClient client) : IEmployeeTimecardService
    {
        public async Task<HttpResult<EmployeeTimecardDto>> Add(EmployeeTimecardDto timecard)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.EmployeeTimecard}/Add", timecard);

            return await response.Read<EmployeeTimecardDto>();
        }

        public async Task<HttpResult<EmployeeTimecardDto>> AddChange(AddEmployeeTimecardChangeRequest request)
        {
            // The result is a whole timecard DTO, not just the change that was sent.
            var response = await client.PostAsJsonAsync($"{ControllerName.EmployeeTimecard}/AddChange", request);

            return await response.Read<EmployeeTimecardDto>();
        }

        /// <summary>
        /// A null timecardPId is sent as an empty query value.
        /// </summary>
        public async Task<HttpResult<EmployeeTimecardDto>> Get(Guid? timecardPId)
        {
            var response = await client.GetAsync($"{ControllerName.EmployeeTimecard}/Get?timecardPId={timecardPId}");

            return await response.Read<EmployeeTimecardDto>();
        }

        /// <summary>
        /// Employee and business ids are always present in the query, empty when null. Dates are
        /// appended only when set, so either end of the range can be left open.
        /// </summary>
        public async Task<HttpResult<List<EmployeeTimecardDto>>> GetAll(GetAllEmployeeTimecardsRequest request)
        {
            // The base URL already holds the "?", so each optional date below is added with "&"
            // and the order of the two checks does not matter.
            var url = $"{ControllerName.EmployeeTimecard}/GetAll?employeePId={request.EmployeePId}&businessPId={request.BusinessPId}";

            if (request.PeriodStart.HasValue)
                url = url + $"&startDate={Uri.EscapeDataString(request.PeriodStart.Value.ToString(CultureInfo.InvariantCulture))}";

            if (request.PeriodEnd.HasValue)
                url = url + $"&endDate={Uri.EscapeDataString(request.PeriodEnd.Value.ToString(CultureInfo.InvariantCulture))}";

            // The request goes out only after the URL is complete, so leaving out both dates sends
            // just the two id parameters.
            var response = await client.GetAsync(url);

            return await response.Read<List<EmployeeTimecardDto>>();
        }
    }
}
