/*
 * Adds and removes employee reimbursements on the EmployeeReimbursement route, using the keyed
 * ClientSettings.ApiClient HttpClient. Add posts the request as JSON and reads back a
 * PayrollEmployeeReimbursementDto, and Remove sends the id as reimbursementPId in a GET query.
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Payroll.Payroll
{
    public class EmployeeReimbursementService(
        [FromKeyedServices(ClientSettings.ApiClient)]
        HttpClient client) : IEmployeeReimbursementService
    {
        public async Task<HttpResult<PayrollEmployeeReimbursementDto>> Add(AddEmployeeReimbursementRequest request)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.EmployeeReimbursement}/Add", request);

            return await response.Read<PayrollEmployeeReimbursementDto>();
        }

        public async Task<HttpResult> Remove(Guid reimbursementPId)
        {
            var response = await client.GetAsync($"{ControllerName.EmployeeReimbursement}/Remove?reimbursementPId={reimbursementPId}");

            // The body is read through the generic Read with HttpResult as its type argument, not
            // through the non-generic Read.
            return await response.Read<HttpResult>();
        }
    }
}
