/*
 * Declares a call that fetches the RetirementPlans integration CheckLink. The nested constant
 * GET_INTEGRATION_LINK resolves at compile time to "RetirementPlans/GetIntegrationLink".
 */
using System.Net.Http.Json;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;

namespace PRIVETEC.Shared.Client.Payroll.RetirementPlans
{
    public interface IRetirementPlansService
    {
        Task<HttpResult<CheckLink>> GetIntegrationLink();

        public static class Endpoints
        {
            private const string CONTROLLER = "RetirementPlans";
            public const string GET_INTEGRATION_LINK = $"{CONTROLLER}/GetIntegrationLink";
        }
    }
}
