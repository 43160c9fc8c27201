/*
 * Drawer for editing the request that filters the payroll list, which is held in Fluxor state.
 * Edits go to a copy taken when the drawer opens. GetPayrolls dispatches that copy into state,
 * runs the list query, and closes the drawer only if the query succeeds.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using PRIVETEC.Shared.Requests.Payroll;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Drawers;

public partial class EditGetAllPayrollsRequestDrawer : ComponentBase
{
    [Inject]
    public IDispatcher Dispatcher { get; set; } = default!;

    [Inject]
    public PayrollQueries PayrollQueries { get; set; } = default!;

    [Inject]
    public IState<PayrollState> PayrollState { get; set; } = default!;

    private GetAllPayrollRequest GetAllPayrollRequest => PayrollState.Value.GetAllPayrollsRequest;

    private GetAllPayrollRequest GetAllPayrollRequestCopy { get; set; }

    public bool LoadOverlay { get; set; }

    public bool IsOpen
    {
        get => GetAllPayrollRequestCopy is not null;
        // Opening copies the current request, so edits stay out of state until applied; if the
        // state request is null, the copy is null and the drawer stays closed.
        set => GetAllPayrollRequestCopy = value is true
            ? GetAllPayrollRequest?.Copy()
            : null;
    }

    public void OpenDrawer()
    {
        IsOpen = true;
        StateHasChanged();
    }

    private async Task GetPayrolls()
    {
        if (GetAllPayrollRequestCopy is null)
            return;

        LoadOverlay = true;

        Dispatcher.Dispatch(
            new UpdateGetAllPayrollsRequestAction(GetAllPayrollRequestCopy));

        var response = await PayrollQueries.GetAll(
            request: null,
            showSuccess: true);

        if (response.Succeeded)
        {
            IsOpen = false;
        }

        // Cleared whether or not the query succeeded; on failure the drawer stays open with the
        // edited copy.
        LoadOverlay = false;
        StateHasChanged();
    }
}
