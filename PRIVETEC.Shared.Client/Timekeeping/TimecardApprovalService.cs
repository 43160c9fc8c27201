/*
 * Posts a timecard approval request and returns the resulting employee timecards in an HttpResult,
 * using the ApiService helpers.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Timekeeping;

namespace PRIVETEC.Shared.Client.Timekeeping
{
    public class TimecardApprovalService : ApiService, ITimecardApprovalService
    {
        public static class Endpoints
        {
            private const string CONTROLLER = "TimecardApproval";
            public const string APPROVE_EMPLOYEE_TIMECARDS = $"{CONTROLLER}/ApproveEmployeeTimecards";
        }

        public TimecardApprovalService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult<List<EmployeeTimecardDto>>> ApproveEmployeeTimecards(ApproveTimecardsRequest request)
        {
            // The reply is a list, so one request may cover several timecards.
            return await PostAsync<ApproveTimecardsRequest, List<EmployeeTimecardDto>>(Endpoints.APPROVE_EMPLOYEE_TIMECARDS, request);
        }
    }
}
