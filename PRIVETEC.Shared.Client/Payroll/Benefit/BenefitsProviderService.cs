/*
 * Fetches a component link for the benefits provider through the inherited GetAsync and returns
 * the HttpResult wrapping that link object; the nested Endpoints class names the same path as a
 * constant.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;

namespace PRIVETEC.Shared.Client.Payroll.Benefit
{
    public class BenefitsProviderService : ApiService, IBenefitsProviderService
    {
        #region Constructor
        public BenefitsProviderService(HttpClient httpClient) : base(httpClient)
        {
        }
        #endregion

        #region API Calls
        public async Task<HttpResult<CheckLink>> GetComponentLink()
        {
            return await GetAsync<CheckLink>("BenefitsProvider/GetComponentLink");
        }
        #endregion

        #region Constants
        public static class Endpoints
        {
            private const string Controller = "BenefitsProvider";

            /// <summary>
            /// GET_COMPONENT_LINK repeats the literal used in GetComponentLink, so renaming the
            /// endpoint means changing both.
            /// </summary>
            public const string GET_COMPONENT_LINK = Controller + "/GetComponentLink";
        }
        #endregion
    }
}
