/*
 * Declares create, update and delete for EmailModel records. Delete takes a nullable id and
 * returns only the outcome.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces
{
    public interface IEmailService
    {
        Task<HttpResult<EmailModel>> Create(EmailModel email);
        Task<HttpResult<EmailModel>> Update(EmailModel email);
        Task<HttpResult> Delete(Guid? emailPId);
    }
}
