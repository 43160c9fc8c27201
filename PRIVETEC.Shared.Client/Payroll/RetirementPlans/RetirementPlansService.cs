/*
 * Requests a retirement-plan integration link with a parameterless GET to a fixed route. The
 * CheckLink reply comes back wrapped in an HttpResult by the ApiService helper.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;

namespace PRIVETEC.Shared.Client.Payroll.RetirementPlans
{
    public class RetirementPlansService : ApiService, IRetirementPlansService
    {
        public RetirementPlansService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult<CheckLink>> GetIntegrationLink()
        {
            return await GetAsync<CheckLink>("RetirementPlans/GetIntegrationLink");
        }
    }
}
