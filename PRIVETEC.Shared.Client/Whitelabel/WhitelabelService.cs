/*
 * Loads the white-label configuration with a parameterless GET to the lower-case route
 * "whitelabel/config". The config is returned inside an HttpResult produced by the ApiService
 * helper.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using Whitelabel = PRIVETEC.Shared.Client.Whitelabel;

namespace PRIVETEC.Shared.Client.Whitelabel
{
    public class WhitelabelService : ApiService, IWhitelabelService
    {
        public WhitelabelService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult<Shared.Partner.WhitelabelConfig>> GetWhitelabelConfig()
        {
            return await GetAsync<Shared.Partner.WhitelabelConfig>("whitelabel/config");
        }
    }
}
