/*
 * Declares asynchronous add, get and update of PartnerDto records, with Get keyed by a nullable
 * Guid.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Partner;

namespace PRIVETEC.Shared.Client.Partner;

public interface IPartnerService
{
    Task<HttpResult<PartnerDto>> Add( PartnerDto partner );
    Task<HttpResult<PartnerDto>> Get( Guid? partnerPId );
    Task<HttpResult<PartnerDto>> Update( PartnerDto partner );
}
