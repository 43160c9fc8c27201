/*
 * Reports a lending-process event by sending a GET whose query string carries the action value.
 * The reply holds only status and errors.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Tracking;

namespace PRIVETEC.Shared.Client.Tracking

{
    public class TrackingService : ApiService, ITrackingService
    {
        public TrackingService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult> LendingProcessInitiated(LendingProcessInitiatedAction action)
        {
            // The action is formatted into the query by interpolation, giving
            // "Tracking/LendingProcessInitiated?action=<value>".
            return await GetAsync("Tracking/LendingProcessInitiated", $"action={action}");
        }
    }
}
