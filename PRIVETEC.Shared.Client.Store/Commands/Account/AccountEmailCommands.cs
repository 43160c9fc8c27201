/*
 * Wraps each account email call on IAccountEmailService so that its HttpResult goes to
 * ISnackbarErrorHandler.ShowResult with a fixed message before returning to the caller. Each
 * method awaits the service, reports the result, and then returns that same result unchanged, so
 * callers can still branch on it.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Client.Account;

namespace PRIVETEC.Shared.Client.Store.Commands.Account;
public class AccountEmailCommands
{
	private readonly ISnackbarErrorHandler _snackbarErrorHandler;
	private readonly IAccountEmailService _accountEmailService;

	public AccountEmailCommands(ISnackbarErrorHandler snackbarErrorHandler, IAccountEmailService accountEmailService)
	{
		_snackbarErrorHandler = snackbarErrorHandler;
		_accountEmailService = accountEmailService;
	}
		
	/// <summary>
	/// showSuccess defaults to true and is passed straight to ShowResult with the message. The
	/// result is returned whether or not it succeeded.
	/// </summary>
	public async Task<HttpResult> ChangeEmailLink(ChangeEmailLinkRequest request, bool showSuccess = true)
	{
		var x = await _accountEmailService.ChangeEmailLink(request);
		_snackbarErrorHandler.ShowResult(x, "New Email Confirmation Link Sent", showSuccess);
		return x;
	}

	public async Task<HttpResult> ChangeEmailConfirmation(ChangeEmailConfirmationRequest request, bool showSuccess = true)
	{
		var x = await _accountEmailService.ChangeEmailConfirmation(request);
		_snackbarErrorHandler.ShowResult(x, "New Email Confirmed", showSuccess);
		return x;
	}

	public async Task<HttpResult> EmailConfirmation(EmailConfirmationRequest request, bool showSuccess = true)
	{
		var x = await _accountEmailService.EmailConfirmation(request);
		_snackbarErrorHandler.ShowResult(x, "Email Confirmed", showSuccess);
		return x;
	}
}
