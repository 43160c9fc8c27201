/*
 * Sends an employee onboarding link through IOnboardService, reports the outcome with the snackbar
 * handler and returns the service result unchanged; this class holds no store state, so nothing is
 * dispatched.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Onboard;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Store.Commands.Payroll.Employee;

public class EmployeeOnboardCommands
{
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly IOnboardService _onboardService;

    public EmployeeOnboardCommands(ISnackbarErrorHandler snackbarErrorHandler, IOnboardService onboardService)
    {
        _snackbarErrorHandler = snackbarErrorHandler;
        _onboardService = onboardService;
    }
    public async Task<HttpResult> SendOnboardLink(Guid? employeePId, bool showSuccess = true)
    {
        // employeePId is passed through as given, including null.
        var response = await _onboardService.SendEmployeeOnboardLink(employeePId);
        _snackbarErrorHandler.ShowResult(response, "Onboarding Link Sent", showSuccess);
        return response;
    }
}
