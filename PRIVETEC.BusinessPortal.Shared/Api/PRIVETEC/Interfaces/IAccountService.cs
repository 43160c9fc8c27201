/*
 * Declares the account operations a client can call: creating, reading, updating and deleting
 * users, plus password and email flows. Each call returns an HttpResult; the generic form carries
 * a User or a list of users, and the plain form carries only the outcome.
 */
using PRIVETEC.Shared.Models;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces
{
    public interface IAccountService
    {
        Task<HttpResult> ConfirmEmail(EmailConfirmationData confirmationData);
        Task<HttpResult<User>> Create(NewAccount newAccount);
        Task<HttpResult> Delete(string userId);
        Task<HttpResult<User>> Get(string userId);
        Task<HttpResult<List<User>>> GetAll();
        Task<HttpResult> ResetPassword(ResetPasswordData resetPasswordData);
        Task<HttpResult> SendConfirmEmailLink();
        Task<HttpResult> SendPasswordResetLink(SendPasswordResetLinkData request);
        Task<HttpResult> SendUpdateEmailConfirmation(NewEmail newEmail);
        Task<HttpResult<User>> Update(User user);
        Task<HttpResult> UpdateEmail(NewEmailConfirmation newEmailConfirmation);
        Task<HttpResult> UpdatePassword(NewPassword newPassword);
    }
}
