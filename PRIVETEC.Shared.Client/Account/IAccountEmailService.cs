/*
 * Declares the account email calls: requesting an email-change link, confirming that change, and
 * confirming an email address.
 */
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Account;

public interface IAccountEmailService
{
    Task<HttpResult> ChangeEmailLink(ChangeEmailLinkRequest request);

    Task<HttpResult> ChangeEmailConfirmation(ChangeEmailConfirmationRequest request);

    Task<HttpResult> EmailConfirmation(EmailConfirmationRequest request);
}
