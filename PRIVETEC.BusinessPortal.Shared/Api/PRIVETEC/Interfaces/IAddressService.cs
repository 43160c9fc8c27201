/*
 * Declares create, update and delete for AddressModel records. Create and update return the
 * resulting model, while delete takes a nullable id and returns only the outcome.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces
{
    public interface IAddressService
    {
        Task<HttpResult<AddressModel>> Create(AddressModel address);
        Task<HttpResult<AddressModel>> Update(AddressModel address);
        Task<HttpResult> Delete(Guid? addressPId);
    }
}
