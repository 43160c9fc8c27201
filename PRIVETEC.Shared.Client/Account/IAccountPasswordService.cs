/*
 * Declares the password calls: updating a password, requesting a recovery link, and resetting a
 * password through recovery.
 */
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Account;

public interface IAccountPasswordService
{
    Task<HttpResult> UpdatePassword(UpdatePasswordRequest request);

    Task<HttpResult> PasswordRecoveryLink(PasswordRecoveryLinkRequest request);

    Task<HttpResult> PasswordRecoveryReset(PasswordRecoveryResetRequest request);
}
