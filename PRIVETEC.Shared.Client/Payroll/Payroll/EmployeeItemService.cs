/*
 * Gives typed client calls for the API's employee-item routes, mirroring the contractor-item
 * client. Add posts one new item and returns its DTO. Update posts a batch request and returns a
 * list. Remove issues a DELETE that names the item in the query string. Every call goes through
 * the ApiService helpers and yields an HttpResult instead of throwing on error bodies.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using static PRIVETEC.Shared.Client.Payroll.Payroll.EmployeeItemService;

namespace PRIVETEC.Shared.Client.Payroll.Payroll
{
    public interface IEmployeeItemService
    {
        Task<HttpResult<PayrollEmployeeItemDto>> Add(AddEmployeeItemRequest request);
        Task<HttpResult<List<PayrollEmployeeItemDto>>> Update(UpdateEmployeeItemsRequest request);
        Task<HttpResult> Remove(Guid employeeItemPId);
    }

    public class EmployeeItemService : ApiService, IEmployeeItemService
    {
        public static class Endpoints
        {
            private const string Controller = "EmployeeItem";
            /// <summary>
            /// The routes come from the method names via nameof, for example "EmployeeItem/Update",
            /// so renaming a method moves its route.
            /// </summary>
            public const string ADD = $"{Controller}/{nameof(Add)}";
            public const string UPDATE = $"{Controller}/{nameof(Update)}";
            public const string REMOVE = $"{Controller}/{nameof(Remove)}";
        }

        public EmployeeItemService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult<PayrollEmployeeItemDto>> Add(AddEmployeeItemRequest request)
        {
            return await PostAsync<AddEmployeeItemRequest, PayrollEmployeeItemDto>(Endpoints.ADD, request);
        }

        public async Task<HttpResult<List<PayrollEmployeeItemDto>>> Update(UpdateEmployeeItemsRequest request)
        {
            return await PostAsync<UpdateEmployeeItemsRequest, List<PayrollEmployeeItemDto>>(Endpoints.UPDATE, request);
        }

        public async Task<HttpResult> Remove(Guid employeeItemPId)
        {
            // Produces "EmployeeItem/Remove?employeeItemPId=<guid>"; the query key is taken from
            // the parameter name.
            return await DeleteAsync(Endpoints.REMOVE, $"{nameof(employeeItemPId)}={employeeItemPId}");
        }
    }
}
