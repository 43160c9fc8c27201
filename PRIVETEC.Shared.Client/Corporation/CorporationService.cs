/*
 * Wraps the Corporation API for the client. Each method passes a route, plus a query string for
 * Get, to the inherited ApiService helpers and returns their HttpResult unchanged. Add and Update
 * post the whole DTO and read a CorporationDto back.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Corporation;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Corporation
{
    /// <summary>
    /// Adds, reads and updates a corporation.
    /// </summary>
    public class CorporationService : ApiService, ICorporationService
    {
        public CorporationService(HttpClient httpClient) : base(httpClient)
        {
        }

        public async Task<HttpResult<CorporationDto>> Add(CorporationDto corporation)
        {
            return await PostAsync<CorporationDto, CorporationDto>("Corporation/Add", corporation);
        }

        public async Task<HttpResult<CorporationDto>> Get(Guid? corporationPId)
        {
            // A null id interpolates as nothing, so the request then carries an empty
            // corporationPId value.
            return await GetAsync<CorporationDto>("Corporation/Get", $"corporationPId={corporationPId}");
        }

        public async Task<HttpResult<CorporationDto>> Update(CorporationDto corporation)
        {
            return await PostAsync<CorporationDto, CorporationDto>("Corporation/Update", corporation);
        }
    }
}
