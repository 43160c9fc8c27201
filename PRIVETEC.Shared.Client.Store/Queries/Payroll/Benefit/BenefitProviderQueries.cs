/*
 * Fetches a benefit-provider link through the provider service, hands the response to the snackbar
 * handler, and by default opens the returned URL. The class keeps no state of its own. Each call
 * runs the service, then the handler, then the optional navigation, and returns the response
 * unchanged.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Payroll.Benefit;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;

namespace PRIVETEC.Shared.Client.Store.Queries.Payroll.Benefit;

public class BenefitProviderQueries
{
    private readonly ISnackbarErrorHandler _snackbarErrorHandler;
    private readonly INavigationInterop _navigationInterop;
    private readonly IBenefitsProviderService _benefitsProviderService;

    public BenefitProviderQueries(ISnackbarErrorHandler snackbarErrorHandler, INavigationInterop navigationInterop, IBenefitsProviderService benefitsProviderService)
    {
        _snackbarErrorHandler = snackbarErrorHandler;
        _navigationInterop = navigationInterop;
        _benefitsProviderService = benefitsProviderService;
    }

    /// <summary>
    /// autoNavigate defaults to true, so a caller that only wants the link must pass false.
    /// Navigation happens only after a successful response.
    /// </summary>
    public async Task<HttpResult<CheckLink>> GetComponentLink(bool showSuccess = false, bool autoNavigate = true)
    {
        var response = await _benefitsProviderService.GetComponentLink();
        _snackbarErrorHandler.ShowResult(response, "Benefit Provider Link fetched",
            showSuccess);

        if (response.Succeeded && autoNavigate)
        {
            // Opens response.Data.Url with the "_blank" target, which is a new browser tab or
            // window.
            await _navigationInterop.NavigateTo(response.Data.Url, "_blank");
        }
        
        return response;
    }
}
