/*
 * Wraps the Partner API: Add and Update post a PartnerDto and read one back, while Get sends the
 * id as a query string. All three return the inherited ApiService helpers' HttpResult as is.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Partner;

namespace PRIVETEC.Shared.Client.Partner
{
    /// <summary>
    /// Adds, reads and updates a partner.
    /// </summary>
    public class PartnerService : ApiService, IPartnerService
    {
        public PartnerService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult<PartnerDto>> Add(PartnerDto partner)
        {
            return await PostAsync<PartnerDto, PartnerDto>("Partner/Add", partner);
        }

        public async Task<HttpResult<PartnerDto>> Get(Guid? partnerPId)
        {
            // A null partnerPId is written as nothing by the interpolation, giving "partnerPId="
            // with an empty value.
            return await GetAsync<PartnerDto>("Partner/Get", $"partnerPId={partnerPId}");
        }

        public async Task<HttpResult<PartnerDto>> Update(PartnerDto partner)
        {
            return await PostAsync<PartnerDto, PartnerDto>("Partner/Update", partner);
        }
    }
}
