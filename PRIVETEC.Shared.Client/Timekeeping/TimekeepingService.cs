/*
 * Asks the API to regenerate a timekeeping code. The route comes from
 * ITimekeepingService.Endpoints.Code with the business id. The request goes out as a PATCH, and
 * the reply is read as a string.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Contracts.Payroll.Timekeeping;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Timekeeping;
using Task = System.Threading.Tasks.Task;

namespace PRIVETEC.Shared.Client.Timekeeping
{
    public class TimekeepingService : ApiService, ITimekeepingService
    {
        public TimekeepingService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult<string>> RegenerateCode(Guid? businessId)
        {
            var endpoint = ITimekeepingService.Endpoints.Code(businessId);
            // PatchNoBodyAsync sends "{}" as the body and returns the regenerated code inside an
            // HttpResult<string>.
            return await PatchNoBodyAsync<string>(endpoint);
        }
    }
}
