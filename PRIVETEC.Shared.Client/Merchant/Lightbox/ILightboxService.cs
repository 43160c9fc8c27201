/*
 * Declares three asynchronous Lightbox operations, sale, preauthorize and token, which all take a
 * LightboxTokenRequest and return a string inside an HttpResult.
 */
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Lightbox;

public interface ILightboxService
{
    Task<HttpResult<string>> Sale( LightboxTokenRequest request );
    Task<HttpResult<string>> Preauthorize( LightboxTokenRequest request );
    Task<HttpResult<string>> Token( LightboxTokenRequest request );

    public static class Endpoints
    {
        /// <summary>
        /// SALE, for example, resolves to "Lightbox/Sale".
        /// </summary>
        private const string CONTROLLER = "Lightbox";
        public const string SALE = CONTROLLER + "/Sale";
        public const string PREAUTHORIZE = CONTROLLER + "/Preauthorize";
        public const string TOKEN = CONTROLLER + "/Token";
    }
}
