/*
 * Reads employee timesheets with GET requests: one timesheet for an employee in a payroll, or all
 * timesheets for a payroll. Both methods build their query strings from parameter names with
 * nameof and pass adjustPeriodStart through, which defaults to true.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;

namespace PRIVETEC.BusinessPortal.Shared.Timekeeping.Employee;

public class EmployeeTimesheetService : ApiService, IEmployeeTimesheetService
{
    public EmployeeTimesheetService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<EmployeeTimesheetModel>> GetTimesheet(
        Guid? employeePId, Guid? payrollPId, bool adjustPeriodStart = true)
    {
        // For example, a null payrollPId with the default flag gives
        // employeePId=<guid>&payrollPId=&adjustPeriodStart=True, because a bool interpolates as
        // True or False.
        return await GetAsync<EmployeeTimesheetModel>(
            Endpoints.GET,
            $"{nameof(employeePId)}={employeePId}" +
            $"&{nameof(payrollPId)}={payrollPId}" +
            $"&{nameof(adjustPeriodStart)}={adjustPeriodStart}");
    }

    public async Task<HttpResult<List<EmployeeTimesheetModel>>> GetAllTimesheets(Guid? payrollPId, bool adjustPeriodStart = true)
    {
        return await GetAsync<List<EmployeeTimesheetModel>>(
            Endpoints.GET_ALL,
            $"{nameof(payrollPId)}={payrollPId}" +
            $"&{nameof(adjustPeriodStart)}={adjustPeriodStart}");
    }

    public static class Endpoints
    {
        const string Controller = "EmployeeTimesheet";
        public const string GET = $"{Controller}/Get";
        public const string GET_ALL = $"{Controller}/GetAll";
    }
}
