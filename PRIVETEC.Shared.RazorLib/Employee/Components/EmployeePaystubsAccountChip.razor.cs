/*
 * Shows a small chip saying whether an employee already has a paystubs account, green when one
 * exists and amber otherwise. On each parameter set it asks IPaystubsAccountService for the
 * account status until one check succeeds. Clicking the chip while no account exists requests a
 * registration link and reports the outcome through the snackbar handler, with a LoadingOverlay
 * shown during the wait.
 */
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Client.Account;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.Components;

public class EmployeePaystubsAccountChip : ComponentBase
{
    [Inject] public IPaystubsAccountService PaystubsAccountService { get; set; }
    [Inject] public ISnackbarErrorHandler SnackbarErrorHandler { get; set; }
    [Parameter, EditorRequired] public EmployeeDto Employee { get; set; }
    
    
    /// <summary>
    /// Set once a check succeeds; after that LoadData returns immediately, so new parameters, even
    /// a different Employee, never trigger another lookup.
    /// </summary>
    private bool StopCheck { get; set; }
    private bool HasPaystubsUser { get; set; }
    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }


    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudChip<string>>(0);
        builder.AddComponentParameter(1, "Color", HasPaystubsUser ? Color.Success : Color.Warning);
        builder.AddComponentParameter(2, "Label", true);
        builder.AddComponentParameter(3, "Size", Size.Small);
        builder.AddComponentParameter(4, "OnClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, SendPaystubsPortalInvite));
        builder.AddComponentParameter(5, "ChildContent",
            (RenderFragment)(chip => chip.AddContent(6, HasPaystubsUser ? "User Created" : "No User")));
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(8);
        builder.AddComponentParameter(9, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    protected override async Task OnParametersSetAsync()
    {
        await LoadData();
        await base.OnParametersSetAsync();
    }
    
    private async Task LoadData()
    {
        if (StopCheck) return;

        LoadingData = true;

        var businessPublicId = Employee.CheckEmployeeId;
        
        var paystubsAccountResponse =
            await PaystubsAccountService.CheckPaystubsAccount(new CheckPaystubsAccountRequest(businessPublicId));
        
        // On failure HasPaystubsUser keeps its previous value (false at first) and StopCheck stays
        // false, so the next parameter set retries the check.
        if (paystubsAccountResponse.Succeeded)
            HasPaystubsUser = paystubsAccountResponse.Data.PaystubsAccountExists;

        StopCheck = paystubsAccountResponse.Succeeded;

        LoadingData = false;
        StateHasChanged();
    }

    private async Task SendPaystubsPortalInvite()
    {
        // Clicks do nothing once an account is known to exist, so a link is only requested while
        // the chip reads "No User".
        if (HasPaystubsUser) return;

        // StateHasChanged before the await renders the overlay at once; the second call after the
        // response hides it again.
        LoadOverlay = true;
        StateHasChanged();

        var response = await PaystubsAccountService.EmployeeRegistrationLink(
            new PaystubsAccountEmployeeRegistrationLinkRequest(Employee.BusinessPId, Employee.PublicId));

        SnackbarErrorHandler.ShowResult(response, "Registration Email Sent", true);

        LoadOverlay = false;
        StateHasChanged();
    }
}
