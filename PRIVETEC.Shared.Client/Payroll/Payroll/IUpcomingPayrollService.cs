/*
 * Declares a single call, GetAll, which takes no filter argument and returns the list of
 * UpcomingPayroll entries.
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Payroll.Payroll
{
    public interface IUpcomingPayrollService
    {
        Task<HttpResult<List<UpcomingPayroll>>> GetAll();
    }
}
