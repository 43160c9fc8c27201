/*
 * Declares report calls. Payrolls takes the same GetAllPayrollRequest filter as the payroll list
 * call and returns CheckPayroll records, and EmployeeEarnings returns an earnings report scoped by
 * optional business and employee ids.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Threading.Tasks;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Reports.Responses;
using PRIVETEC.Shared.Requests.Payroll;

namespace PRIVETEC.Shared.Client.Payroll.PayrollReport
{
    public interface IPayrollReportService
    {
        Task<HttpResult<List<CheckPayroll>>> Payrolls(GetAllPayrollRequest request);
        Task<HttpResult<EmployeeEarningsReportResponse>> EmployeeEarnings(Guid? businessPId, Guid? employeePId);
    }
}
