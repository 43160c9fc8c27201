/*
 * Declares create, update and delete for PhoneModel records. Delete takes a nullable id and
 * returns only the outcome.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces
{
    public interface IPhoneService
    {
        Task<HttpResult<PhoneModel>> Create(PhoneModel phone);
        Task<HttpResult<PhoneModel>> Update(PhoneModel phone);
        Task<HttpResult> Delete(Guid? phonePId);
    }
}
