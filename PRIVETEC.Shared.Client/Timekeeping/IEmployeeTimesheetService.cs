/*
 * Declares calls that load timesheets for a payroll, either one employee's timesheet or the whole
 * list. Both calls take adjustPeriodStart, which defaults to true, so a caller must pass false
 * explicitly to turn it off.
 */
using System;
using System.Net.Http.Json;
using System.Threading.Tasks;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using Microsoft.Extensions.DependencyInjection;

namespace PRIVETEC.Shared.Client.Timekeeping
{
    public interface IEmployeeTimesheetService
    {
        Task<HttpResult<EmployeeTimesheetModel>> GetTimesheet(Guid? employeePId, Guid? payrollPId, bool adjustPeriodStart = true);
        Task<HttpResult<List<EmployeeTimesheetModel>>> GetAllTimesheets(Guid? payrollPId, bool adjustPeriodStart = true);
    }
}
