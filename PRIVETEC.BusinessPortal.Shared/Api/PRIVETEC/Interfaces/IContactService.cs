/*
 * Declares contact operations: create, read, update and delete on ContactModel, listing by a
 * nullable customer id, and three primary-item updates.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Models.Merchant;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces
{
    public interface IContactService
    {
        Task<HttpResult<ContactModel>> Create(ContactModel contact);
        Task<HttpResult<ContactModel>> Get(Guid? contactPId);
        Task<HttpResult<List<ContactModel>>> GetAll(Guid? customerPId);
        Task<HttpResult<ContactModel>> Update(ContactModel contact);
        Task<HttpResult> Delete(Guid? contactPId);
        /// <summary>
        /// All three primary updates take the same UpdatePrimaryData type and differ only in the
        /// model they return: address, email or phone.
        /// </summary>
        Task<HttpResult<AddressModel>> UpdatePrimaryAddress(UpdatePrimaryData data);
        Task<HttpResult<EmailModel>> UpdatePrimaryEmail(UpdatePrimaryData data);
        Task<HttpResult<PhoneModel>> UpdatePrimaryPhone(UpdatePrimaryData data);
    }
}
