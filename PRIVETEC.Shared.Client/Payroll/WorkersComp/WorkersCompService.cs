/*
 * Retrieves the workers' compensation integration link through a GET to a fixed route, with no
 * query string. The result is a CheckLink inside an HttpResult.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;

namespace PRIVETEC.Shared.Client.Payroll.WorkersComp
{
    public class WorkersCompService : ApiService, IWorkersCompService
    {
        public WorkersCompService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult<CheckLink>> GetIntegrationLink()
        {
            return await GetAsync<CheckLink>("WorkersComp/GetIntegrationLink");
        }
    }
}
