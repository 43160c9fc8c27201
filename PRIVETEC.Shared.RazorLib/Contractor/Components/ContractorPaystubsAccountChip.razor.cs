/*
 * Shows a small chip telling whether a contractor already has a paystubs portal account. Clicking
 * the chip for a contractor without an account sends a registration link. Every parameter set
 * calls LoadData, which queries the service until the first successful reply and then stops. A
 * failed check leaves the chip in its warning state and is tried again on the next parameter set.
 * A loading overlay is shown while the invite request runs.
 */
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Client.Account;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Contractor.Components;

public class ContractorPaystubsAccountChip : ComponentBase
{
    [Inject] public IPaystubsAccountService PaystubsAccountService { get; set; }
    [Inject] public ISnackbarErrorHandler SnackbarErrorHandler { get; set; }
    
    [Parameter, EditorRequired] public ContractorDto Contractor { get; set; }
    
    /// <summary>
    /// Set once a check succeeds; after that LoadData returns at once, so a new Contractor value is
    /// not checked again.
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
        builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SendPaystubsPortalInvite));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(6, HasPaystubsUser ? "User Created" : "No User");
        }));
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
        if(StopCheck)
            return;
        
        LoadingData = true;

        // The check is keyed on the check contractor id, while the invite below uses the business
        // and contractor public ids.
        var contractorId = Contractor.CheckContractorId;
        
        // Check if Paystubs user already exists
        var request = new CheckPaystubsAccountRequest(contractorId);
        HttpResult<CheckPaystubsAccountResponse> response = await PaystubsAccountService.CheckPaystubsAccount(request);

        if (response.Succeeded)
        {
            HasPaystubsUser = response.Data.PaystubsAccountExists;
        }
        // Only success stops further checks; on failure HasPaystubsUser keeps its earlier value,
        // which starts as false.
        StopCheck = response.Succeeded;
        
        LoadingData = false;
        StateHasChanged();
    }

    private async Task SendPaystubsPortalInvite()
    {
        // Clicking does nothing once the account exists.
        if (HasPaystubsUser)
            return;

        LoadOverlay = true;
        // Renders before the await so the overlay appears while the request is pending.
        StateHasChanged();
        
        // Paystubs user doesn't exist, and it's waiting for a signup
        PaystubsAccountContractorRegistrationLinkRequest request = new (Contractor.BusinessPId, Contractor.PublicId);
        HttpResult response = await PaystubsAccountService.ContractorRegistrationLink(request);
        // HasPaystubsUser is left unchanged after sending, so the chip still reads No User and a
        // second click sends another link.
        SnackbarErrorHandler.ShowResult(response, "Registration Email Sent", true);
        
        LoadOverlay = false;
        StateHasChanged();
    }
}
