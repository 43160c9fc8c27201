/*
 * Client for the EmployeeItem route, built on the keyed ClientSettings.ApiClient HttpClient.
 * Adding and updating items are JSON POSTs, removal is a GET that carries employeeItemPId in the
 * query, and Read turns each response into an HttpResult.
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Payroll.Payroll
{
    public class EmployeeItemService(
        [FromKeyedServices(ClientSettings.ApiClient)]
        HttpClient client) : IEmployeeItemService
    {
        public async Task<HttpResult<PayrollEmployeeItemDto>> Add(AddEmployeeItemRequest request)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.EmployeeItem}/Add", request);

            return await response.Read<PayrollEmployeeItemDto>();
        }

        public async Task<HttpResult<List<PayrollEmployeeItemDto>>> Update(UpdateEmployeeItemsRequest request)
        {
            // The body is request.Items alone, sent as a top-level JSON array, and the reply is
            // read back as a list of PayrollEmployeeItemDto.
            var response = await client.PostAsJsonAsync($"{ControllerName.EmployeeItem}/Update", request.Items);

            return await response.Read<List<PayrollEmployeeItemDto>>();
        }

        public async Task<HttpResult> Remove(Guid employeeItemPId)
        {
            var response = await client.GetAsync($"{ControllerName.EmployeeItem}/Remove?employeeItemPId={employeeItemPId}");

            return await response.Read<HttpResult>();
        }
    }
}
