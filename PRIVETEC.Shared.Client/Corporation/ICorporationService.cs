/*
 * Declares add, fetch-by-id and update for corporations, each exchanging a CorporationDto wrapped
 * in HttpResult.
 */
using PRIVETEC.Shared.Corporation;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Corporation;

public interface ICorporationService
{
    Task<HttpResult<CorporationDto>> Add(CorporationDto corporation);

    Task<HttpResult<CorporationDto>> Get(Guid? corporationPId);

    Task<HttpResult<CorporationDto>> Update(CorporationDto corporation);
}
