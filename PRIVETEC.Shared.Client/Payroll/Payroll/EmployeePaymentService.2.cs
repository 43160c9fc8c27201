/*
 * Adds and removes payroll employee payments through the EmployeePayment route, using the
 * HttpClient injected under the ClientSettings.ApiClient key. Add posts the request as JSON and
 * reads back a PayrollEmployeePaymentDto, and Remove sends a GET with employeePaymentPId in the
 * query.
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Payroll.Payroll
{
    public class EmployeePaymentService(
        [FromKeyedServices(ClientSettings.ApiClient)]
        HttpClient client) : IEmployeePaymentService
    {
        public async Task<HttpResult<PayrollEmployeePaymentDto>> Add(AddEmployeePaymentRequest request)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.EmployeePayment}/Add", request);

            return await response.Read<PayrollEmployeePaymentDto>();
        }

        public async Task<HttpResult> Remove(Guid employeePaymentPId)
        {
            var response = await client.GetAsync($"{ControllerName.EmployeePayment}/Remove?employeePaymentPId={employeePaymentPId}");

            // The non-generic Read is used because only the outcome is returned.
            return await response.Read();
        }
    }
}
