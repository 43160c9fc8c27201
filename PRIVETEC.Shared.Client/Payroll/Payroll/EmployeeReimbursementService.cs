/*
 * Adds and removes employee reimbursements. Add posts the request and returns the created DTO
 * inside an HttpResult. Remove deletes by id. Requests are sent through the ApiService helpers
 * that this class inherits.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using static PRIVETEC.Shared.Client.Payroll.Payroll.EmployeeReimbursementService;

namespace PRIVETEC.Shared.Client.Payroll.Payroll
{
    public interface IEmployeeReimbursementService
    {
        Task<HttpResult<PayrollEmployeeReimbursementDto>> Add(AddEmployeeReimbursementRequest request);
        Task<HttpResult> Remove(Guid reimbursementPId);
    }

    public class EmployeeReimbursementService : ApiService, IEmployeeReimbursementService
    {
        public static class Endpoints
        {
            /// <summary>
            /// The controller segment is "Reimbursement" rather than the class name, so the routes
            /// are "Reimbursement/Add" and "Reimbursement/Remove".
            /// </summary>
            private const string Controller = "Reimbursement";
            public const string ADD = $"{Controller}/{nameof(Add)}";
            public const string REMOVE = $"{Controller}/{nameof(Remove)}";
        }

        public EmployeeReimbursementService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult<PayrollEmployeeReimbursementDto>> Add(AddEmployeeReimbursementRequest request)
        {
            return await PostAsync<AddEmployeeReimbursementRequest, PayrollEmployeeReimbursementDto>(Endpoints.ADD, request);
        }

        public async Task<HttpResult> Remove(Guid reimbursementPId)
        {
            // Sends DELETE "Reimbursement/Remove?reimbursementPId=<guid>", with the key taken from
            // the parameter name.
            return await DeleteAsync(Endpoints.REMOVE, $"{nameof(reimbursementPId)}={reimbursementPId}");
        }
    }
}
