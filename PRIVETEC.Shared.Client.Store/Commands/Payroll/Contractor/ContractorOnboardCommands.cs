/*
 * Sends a contractor onboarding link through the onboard service and reports the outcome with the
 * snackbar handler. No store state is read or dispatched, so there is no updateState flag, and the
 * result is returned whether or not it succeeded.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Onboard;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Contractor;

public class ContractorOnboardCommands
{
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IOnboardService _onboardService;

    public ContractorOnboardCommands(ISnackbarErrorHandler snackbarErrorHandler, IOnboardService onboardService)
    {
        _snackbarErrorHandler = snackbarErrorHandler;
        _onboardService = onboardService;
    }

    public async Task<Models.HttpResult> SendOnboardLink(Guid? contractorPId, bool showSuccess = true)
    {
        var result = await _onboardService.SendContractorOnboardLink(contractorPId);

        _snackbarErrorHandler.ShowResult(result, "Onboarding Link Sent", showSuccess);

        return result;
    }
}
