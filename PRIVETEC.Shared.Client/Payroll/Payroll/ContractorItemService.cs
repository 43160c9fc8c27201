/*
 * Wraps the API's contractor-item routes in typed calls. Each method takes its route from
 * Endpoints and passes it to an ApiService helper, which sends the request and turns the JSON
 * reply into an HttpResult. Add and Update post a request body. Remove sends a DELETE that carries
 * the item id in the query string.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using static PRIVETEC.Shared.Client.Payroll.Payroll.ContractorItemService;

namespace PRIVETEC.Shared.Client.Payroll.Payroll
{
    public interface IContractorItemService
    {
        Task<HttpResult<PayrollContractorItemDto>> Add(AddContractorItemRequest request);
        Task<HttpResult<List<PayrollContractorItemDto>>> Update(UpdateContractorItemsRequest request);
        Task<HttpResult> Remove(Guid contractorItemPId);
    }

    public class ContractorItemService : ApiService, IContractorItemService
    {
        public static class Endpoints
        {
            private const string Controller = "ContractorItem";
            /// <summary>
            /// nameof ties each route to its method name, so ADD is "ContractorItem/Add". Renaming
            /// Add, Update or Remove changes the URL that is sent.
            /// </summary>
            public const string ADD = $"{Controller}/{nameof(Add)}";
            public const string UPDATE = $"{Controller}/{nameof(Update)}";
            public const string REMOVE = $"{Controller}/{nameof(Remove)}";
        }

        public ContractorItemService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult<PayrollContractorItemDto>> Add(AddContractorItemRequest request)
        {
            return await PostAsync<AddContractorItemRequest, PayrollContractorItemDto>(Endpoints.ADD, request);
        }

        public async Task<HttpResult<List<PayrollContractorItemDto>>> Update(UpdateContractorItemsRequest request)
        {
            // One posted request can change several items, and the reply is the list of resulting
            // item DTOs.
            return await PostAsync<UpdateContractorItemsRequest, List<PayrollContractorItemDto>>(Endpoints.UPDATE, request);
        }

        public async Task<HttpResult> Remove(Guid contractorItemPId)
        {
            // The query key is the parameter's own name, giving
            // "ContractorItem/Remove?contractorItemPId=<guid>". Renaming the parameter changes the
            // key that is sent.
            return await DeleteAsync(Endpoints.REMOVE, $"{nameof(contractorItemPId)}={contractorItemPId}");
        }
    }
}
