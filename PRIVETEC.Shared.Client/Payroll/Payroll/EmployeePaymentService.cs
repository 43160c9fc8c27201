/*
 * Adds and removes employee payments through the API. Add posts the request and reads back the
 * created payment DTO. Remove sends a DELETE with the payment id as a query parameter and returns
 * only status and errors. Both calls run through the shared ApiService helpers.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using static PRIVETEC.Shared.Client.Payroll.Payroll.EmployeePaymentService;

namespace PRIVETEC.Shared.Client.Payroll.Payroll
{
    public interface IEmployeePaymentService
    {
        Task<HttpResult<PayrollEmployeePaymentDto>> Add(AddEmployeePaymentRequest request);
        Task<HttpResult> Remove(Guid employeePaymentPId);
    }

    public class EmployeePaymentService : ApiService, IEmployeePaymentService
    {
        public static class Endpoints
        {
            private const string Controller = "EmployeePayment";
            /// <summary>
            /// Resolves to "EmployeePayment/Add", because nameof follows the method name.
            /// </summary>
            public const string ADD = $"{Controller}/{nameof(Add)}";
            public const string REMOVE = $"{Controller}/{nameof(Remove)}";
        }

        public EmployeePaymentService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult<PayrollEmployeePaymentDto>> Add(AddEmployeePaymentRequest request)
        {
            return await PostAsync<AddEmployeePaymentRequest, PayrollEmployeePaymentDto>(Endpoints.ADD, request);
        }

        public async Task<HttpResult> Remove(Guid employeePaymentPId)
        {
            // The query becomes "employeePaymentPId=<guid>", named after this parameter.
            return await DeleteAsync(Endpoints.REMOVE, $"{nameof(employeePaymentPId)}={employeePaymentPId}");
        }
    }
}
