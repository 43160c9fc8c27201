/*
 * Implements IContractorItemService over the ContractorItem route, using the HttpClient registered
 * under ClientSettings.ApiClient. Add and Update post JSON, Remove sends a GET with the id in the
 * query, and every response goes through Read.
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Payroll.Payroll
{
    public class ContractorItemService(
        [FromKeyedServices(ClientSettings.ApiClient)]
        HttpClient client) : IContractorItemService
    {
        public async Task<HttpResult<PayrollContractorItemDto>> Add(AddContractorItemRequest request)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.ContractorItem}/Add", request);

            return await response.Read<PayrollContractorItemDto>();
        }

        public async Task<HttpResult<List<PayrollContractorItemDto>>> Update(UpdateContractorItemsRequest request)
        {
            // Only request.Items is serialized, so the body is a bare JSON array and nothing else
            // from the request is sent.
            var response = await client.PostAsJsonAsync($"{ControllerName.ContractorItem}/Update", request.Items);

            return await response.Read<List<PayrollContractorItemDto>>();
        }

        public async Task<HttpResult> Remove(Guid contractorItemPId)
        {
            var response = await client.GetAsync($"{ControllerName.ContractorItem}/Remove?contractorItemPId={contractorItemPId}");

            return await response.Read<HttpResult>();
        }
    }
}
