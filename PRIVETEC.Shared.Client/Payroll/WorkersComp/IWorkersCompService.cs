/*
 * Declares a call that fetches the WorkersComp integration CheckLink. The nested Endpoints class
 * joins its private controller name into the compile-time constant
 * "WorkersComp/GetIntegrationLink".
 */
using PRIVETEC.Shared.Client.Payroll.RetirementPlans;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Payroll.WorkersComp
{
    public interface IWorkersCompService
    {
        Task<HttpResult<CheckLink>> GetIntegrationLink();

        public static class Endpoints
        {
            private const string CONTROLLER = "WorkersComp";
            public const string GET_INTEGRATION_LINK = $"{CONTROLLER}/GetIntegrationLink";
        }
    }
}
