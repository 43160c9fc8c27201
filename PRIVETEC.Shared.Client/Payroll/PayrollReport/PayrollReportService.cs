/*
 * Fetches payroll report data. Payrolls posts a filter request and returns a list of payrolls.
 * EmployeeEarnings issues a GET whose query string carries optional business and employee ids.
 * Both calls go through ApiService, which unwraps the JSON envelope into an HttpResult.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Reports.Responses;
using PRIVETEC.Shared.Requests.Payroll;
using static PRIVETEC.Shared.Client.Payroll.PayrollReport.PayrollReportService;

namespace PRIVETEC.Shared.Client.Payroll.PayrollReport
{
    public class PayrollReportService : ApiService, IPayrollReportService
    {
        public static class Endpoints
        {
            private const string CONTROLLER = "PayrollReport";
            /// <summary>
            /// These routes are fixed strings, not built with nameof, so renaming the methods
            /// leaves the URLs unchanged.
            /// </summary>
            public const string PAYROLLS = $"{CONTROLLER}/Payrolls";
            public const string EMPLOYEE_EARNINGS = $"{CONTROLLER}/EmployeeEarnings";
        }

        public PayrollReportService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult<List<CheckPayroll>>> Payrolls(GetAllPayrollRequest request)
        {
            return await PostAsync<GetAllPayrollRequest, List<CheckPayroll>>(Endpoints.PAYROLLS, request);
        }

        public async Task<HttpResult<EmployeeEarningsReportResponse>> EmployeeEarnings(Guid? businessPId, Guid? employeePId)
        {
            // A null Guid? interpolates as an empty string. With only an employee id, the query is
            // "businessPId=&employeePId=<guid>", and both keys are always present.
            return await GetAsync<EmployeeEarningsReportResponse>(Endpoints.EMPLOYEE_EARNINGS, $"{nameof(businessPId)}={businessPId}&{nameof(employeePId)}={employeePId}");
        }
    }
}
