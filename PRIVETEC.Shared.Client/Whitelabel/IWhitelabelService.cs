/*
 * Declares a call that fetches the WhitelabelConfig. The nested Endpoints constant combines the
 * private CONTROLLER name with the path and resolves at compile time to "whitelabel/config".
 */
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Partner;
using System.Net.Http.Json;

namespace PRIVETEC.Shared.Client.Whitelabel
{
    public interface IWhitelabelService
    {
        Task<HttpResult<WhitelabelConfig>> GetWhitelabelConfig();

        public static class Endpoints
        {
            private const string CONTROLLER = "whitelabel";
            public const string GET_WHITELABEL_CONFIG = $"{CONTROLLER}/config";
        }
    }
}
