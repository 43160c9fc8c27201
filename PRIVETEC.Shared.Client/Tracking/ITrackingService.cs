/*
 * Declares a call that reports a LendingProcessInitiatedAction and returns only an untyped
 * HttpResult. Its endpoint constant concatenates to "Tracking/LendingProcessInitiated" at compile
 * time.
 */
using System.Net.Http.Json;
using System.Threading.Tasks;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Tracking;

namespace PRIVETEC.Shared.Client.Tracking
{
    public interface ITrackingService
    {
        Task<HttpResult> LendingProcessInitiated(LendingProcessInitiatedAction action);

        public static class Endpoints
        {
            private const string CONTROLLER = "Tracking";
            public const string LENDING_PROCESS_INITIATED = $"{CONTROLLER}/LendingProcessInitiated";
        }
    }
}
