/*
 * Starts contractor self-onboarding in the browser and refreshes the Fluxor contractor state when
 * the browser reports it closed. SelfOnboardContractor stores the contractor, fetches its
 * onboarding link and passes JS the URL plus a reference to this instance. JS then calls
 * OnboardClosed through that reference, which reloads the contractor from the server. Both calls
 * must reach the same instance in that order.
 */
using PRIVETEC.Shared.Client.Payroll.Onboard;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase.Actions;
using PRIVETEC.Shared.DTOs.Check.Onboard;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models;
using Fluxor;
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

public class ContractorOnboardJsInterop
{
    public ContractorOnboardJsInterop(
        IState<ContractorState> contractorState,
        IDispatcher dispatcher,
        IJSRuntime jsRuntime,
        IOnboardService onboardService,
        ContractorQueries contractorQueries)
    {
        _contractorState = contractorState;
        _dispatcher = dispatcher;
        _jsRuntime = jsRuntime;
        _contractorQueries = contractorQueries;
        _onboardService = onboardService;
    }

    /// <summary>
    /// Set by SelfOnboardContractor and read by OnboardClosed to pick the contractor to reload.
    /// </summary>
    private ContractorDto? Contractor { get; set; }

    private readonly IState<ContractorState> _contractorState;
    private readonly IDispatcher _dispatcher;
    private readonly IJSRuntime _jsRuntime;
    private readonly IOnboardService _onboardService;
    private readonly ContractorQueries _contractorQueries;

    public async Task<HttpResult<CheckOnboardLink>> SelfOnboardContractor(ContractorDto contractor)
    {
        Contractor = contractor;
        var response = await _onboardService.GetContractorOnboardLink(contractor.PublicId);
        // A failed link lookup is returned to the caller unchanged, and JS is not called.
        if (!response.Succeeded)
            return response;

        var componentRef = DotNetObjectReference.Create(this);
        await _jsRuntime.InvokeVoidAsync("CheckOnboard.onboard", componentRef, response.Data.Url);

        return response;
    }

    [JSInvokable("OnboardClosed")]
    public async Task OnboardClosed()
    {
        var response = await _contractorQueries.Get(Contractor.PublicId);
        if (!response.Succeeded)
            return;

        // With a contractor selected, only the selection is replaced by the fresh record and the
        // list is not touched.
        if (_contractorState.Value.SelectedContractor is not null)
        {
            _dispatcher.Dispatch(new SelectContractorAction(response.Data));
            return;
        }

        // Replace is given a match on PublicId and the fresh record; a null list makes null the
        // dispatched value.
        var contractors = _contractorState.Value.Contractors?.Replace(x => x.PublicId == response.Data.PublicId, response.Data);
        _dispatcher.Dispatch(new UpdateContractorsAction(contractors));
    }
}
