/*
 * Fetches every upcoming payroll from UpcomingPayroll/GetAll as one list in a single GET with no
 * query string, returning the inherited helper's HttpResult as is.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Payroll;

namespace PRIVETEC.Shared.Client.Payroll.Payroll
{
    /// <summary>
    /// Lists the payrolls still to run.
    /// </summary>
    public class UpcomingPayrollService : ApiService, IUpcomingPayrollService
    {
        public UpcomingPayrollService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult<List<UpcomingPayroll>>> GetAll()
        {
            return await GetAsync<List<UpcomingPayroll>>("UpcomingPayroll/GetAll");
        }
    }
}
