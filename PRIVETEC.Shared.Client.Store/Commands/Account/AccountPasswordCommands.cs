/*
 * Applies the same pattern to password flows. Each method awaits IAccountPasswordService, passes
 * the HttpResult, a fixed message and the showSuccess flag to ShowResult, and returns that result
 * unchanged.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Client.Account;

namespace PRIVETEC.Shared.Client.Store.Commands.Account;
public class AccountPasswordCommands
{
	private readonly ISnackbarErrorHandler _snackbarErrorHandler;
	private readonly IAccountPasswordService _accountPasswordService;

	public AccountPasswordCommands(ISnackbarErrorHandler snackbarErrorHandler, IAccountPasswordService accountPasswordService)
	{
		_snackbarErrorHandler = snackbarErrorHandler;
		_accountPasswordService = accountPasswordService;
	}

	/// <summary>
	/// Unlike the other two methods, showSuccess defaults to false here, so ShowResult receives
	/// false unless the caller passes true explicitly.
	/// </summary>
	public async Task<HttpResult> PasswordRecoveryLink(PasswordRecoveryLinkRequest request, bool showSuccess = false)
	{
		var x = await _accountPasswordService.PasswordRecoveryLink(request);
		_snackbarErrorHandler.ShowResult(x, "Password Recovery Link Sent", showSuccess);
		return x;
	}

	public async Task<HttpResult> PasswordRecoveryReset(PasswordRecoveryResetRequest request, bool showSuccess = true)
	{
		var x = await _accountPasswordService.PasswordRecoveryReset(request);
		_snackbarErrorHandler.ShowResult(x, "Password Changed", showSuccess);
		return x;
	}

	/// <summary>
	/// Uses the same "Password Changed" text as PasswordRecoveryReset, so both flows hand
	/// ShowResult an identical message.
	/// </summary>
	public async Task<HttpResult> UpdatePassword(UpdatePasswordRequest request, bool showSuccess = true)
	{
		var x = await _accountPasswordService.UpdatePassword(request);
		_snackbarErrorHandler.ShowResult(x, "Password Changed", showSuccess);
		return x;
	}
}
