/*
 * Wraps the Payroll route of the API to create, copy, read, preview, update, reopen, approve and
 * delete payrolls, using one HttpClient injected under the ClientSettings.ApiClient key. Payrolls
 * are addressed by the checkPayrollId string everywhere except Delete, which takes the payrollPId
 * Guid, so a caller needs both identifiers. Each method sends one request, either a GET with the
 * id in the query or a POST with a JSON body. It then returns the typed HttpResult produced by
 * Read, and nothing is cached between calls.
 */
using System.Net.Http.Json;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Requests.Payroll;
using Microsoft.Extensions.DependencyInjection;

namespace PRIVETEC.Shared.Client.Payroll.Payroll
{
    public interface IPayrollService
    {
        Task<HttpResult<AddPayrollResponse>> Add(AddPayrollRequest request);
        Task<HttpResult<AddPayrollResponse>> Copy(string checkPayrollId);
        Task<HttpResult<PayrollDto>> Get(string checkPayrollId);
        Task<HttpResult<CheckPayrollStatus>> GetStatus(string checkPayrollId);
        Task<HttpResult<FetchCheckPayrollResponse>> GetCheckPayroll(string checkPayrollId);
        Task<HttpResult<List<CheckPayroll>>> GetAllCheckPayrolls(GetAllPayrollRequest request);
        Task<HttpResult<UpdatePayrollResponse>> Update(UpdatePayrollRequest payroll);
        Task<HttpResult<FetchCheckPayrollResponse>> Preview(string checkPayrollId);
        Task<HttpResult<CheckPayroll>> Reopen(string checkPayrollId);
        Task<HttpResult<CheckPayroll>> Approve(string checkPayrollId);
        Task<HttpResult<CheckLink>> PaperChecks(string checkPayrollId);
        Task<HttpResult> Delete(Guid payrollPId);
    }

    public class PayrollService(
        [FromKeyedServices(ClientSettings.ApiClient)]
        HttpClient client) : IPayrollService
    {
        public async Task<HttpResult<AddPayrollResponse>> Add(AddPayrollRequest request)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.Payroll}/Add", request);

            return await response.Read<AddPayrollResponse>();
        }

        public async Task<HttpResult<AddPayrollResponse>> Copy(string checkPayrollId)
        {
            // checkPayrollId is posted as the entire JSON body, a single quoted string rather than
            // a property of an object; Approve does the same.
            var response = await client.PostAsJsonAsync($"{ControllerName.Payroll}/Copy", checkPayrollId);

            return await response.Read<AddPayrollResponse>();
        }

        public async Task<HttpResult<PayrollDto>> Get(string checkPayrollId)
        {
            // The id string goes into the query without escaping, so it must not contain
            // characters such as &, # or spaces, which would change how the URL is parsed.
            var response = await client.GetAsync($"{ControllerName.Payroll}/Get?checkPayrollId={checkPayrollId}");

            return await response.Read<PayrollDto>();
        }

        public async Task<HttpResult<CheckPayrollStatus>> GetStatus(string checkPayrollId)
        {
            // The route here is GetCheckPayrollStatus rather than the method's own name, and the
            // reply is read as a CheckPayrollStatus value.
            var response = await client.GetAsync($"{ControllerName.Payroll}/GetCheckPayrollStatus?checkPayrollId={checkPayrollId}");

            return await response.Read<CheckPayrollStatus>();
        }

        public async Task<HttpResult<FetchCheckPayrollResponse>> GetCheckPayroll(string checkPayrollId)
        {
            var response = await client.GetAsync($"{ControllerName.Payroll}/GetCheckPayroll?checkPayrollId={checkPayrollId}");

            return await response.Read<FetchCheckPayrollResponse>();
        }

        public async Task<HttpResult<List<CheckPayroll>>> GetAllCheckPayrolls(GetAllPayrollRequest request)
        {
            // The filter travels as a POST body instead of query parameters, and the reply is a
            // list of CheckPayroll records rather than PayrollDto.
            var response = await client.PostAsJsonAsync($"{ControllerName.Payroll}/GetAllCheckPayrolls", request);

            return await response.Read<List<CheckPayroll>>();
        }
        
        public async Task<HttpResult<UpdatePayrollResponse>> Update(UpdatePayrollRequest payroll)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.Payroll}/Update", payroll);

            return await response.Read<UpdatePayrollResponse>();
        }

        public async Task<HttpResult<FetchCheckPayrollResponse>> Preview(string checkPayrollId)
        {
            var response = await client.GetAsync($"{ControllerName.Payroll}/Preview?checkPayrollId={checkPayrollId}");

            return await response.Read<FetchCheckPayrollResponse>();
        }

        public async Task<HttpResult<CheckPayroll>> Reopen(string checkPayrollId)
        {
            // Reopen is sent as a GET with the id in the query, whereas Approve below posts the id
            // as a JSON body, so the verb differs per endpoint.
            var response = await client.GetAsync($"{ControllerName.Payroll}/Reopen?checkPayrollId={checkPayrollId}");

            return await response.Read<CheckPayroll>();
        }

        public async Task<HttpResult<CheckPayroll>> Approve(string checkPayrollId)
        {
            var response = await client.PostAsJsonAsync($"{ControllerName.Payroll}/Approve", checkPayrollId);

            return await response.Read<CheckPayroll>();
        }

        public async Task<HttpResult<CheckLink>> PaperChecks(string checkPayrollId)
        {
            var response = await client.GetAsync($"{ControllerName.Payroll}/PaperChecks?checkPayrollId={checkPayrollId}");

            return await response.Read<CheckLink>();
        }

        public async Task<HttpResult> Delete(Guid payrollPId)
        {
            // Delete identifies the payroll by the payrollPId Guid and expects no typed body, so
            // it uses the non-generic Read.
            var response = await client.GetAsync($"{ControllerName.Payroll}/Delete?payrollPId={payrollPId}");

            return await response.Read();
        }
    }
}
