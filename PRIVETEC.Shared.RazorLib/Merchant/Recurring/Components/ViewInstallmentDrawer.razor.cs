/*
 * Shows one installment payment in a drawer, refreshes it from the installment service when
 * opened, and lets the user edit, delete or submit it. Whether the drawer is open and whether it
 * is in edit mode both come from two nullable properties: it is open while InstallmentPayment is
 * set and editing while UpdateRequest is set. Each changing action checks a role on the cascaded
 * authentication state, shows an overlay during the service call and reports the result in a
 * snackbar. On success it dispatches Fluxor actions so the customer and installment-payment stores
 * match, then closes.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Installment;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using Fluxor;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Installment;
using PRIVETEC.Shared.Client.Merchant.Installment;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InstallmentPaymentCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InstallmentPaymentCase;

namespace PRIVETEC.Shared.RazorLib.Merchant.Recurring.Components;

public partial class ViewInstallmentDrawer
{
    [CascadingParameter] public AuthenticationState AuthState { get; set; } = null!;
    [CascadingParameter(Name = "CustomerRequest")] public bool CustomerRequest { get; set; }

    [Inject] private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject] private IState<InstallmentPaymentState> InstallmentPaymentState { get; set; } = null!;
    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject] private IInstallmentService InstallmentService { get; set; } = null!;
    [Inject] private IDialogService DialogService { get; set; } = null!;
    [Inject] private IDispatcher Dispatcher { get; set; } = null!;

    private InstallmentPayment? InstallmentPayment { get; set; }
    private UpdateInstallmentPaymentRequest? UpdateRequest { get; set; }
    
    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }

    /// <summary>
    /// There is no stored flag behind this property. Setting it true keeps the current values, and
    /// setting it false clears both the payment and any pending update request, so closing also
    /// leaves edit mode.
    /// </summary>
    public bool IsOpen
    {
        get => InstallmentPayment != null;
        set
        {
            InstallmentPayment = value ? InstallmentPayment : null;
            UpdateRequest = value ? UpdateRequest : null;
        }
    }

    private bool EditMode
    {
        get => UpdateRequest != null;
        // Turning edit mode on builds a new update request from the current payment. If there is
        // no payment, the request stays null and EditMode still reads false.
        set => UpdateRequest = value ? InstallmentPayment?.UpdateRequest() : null;
    }
    
    public async Task OpenDrawer(InstallmentPayment installmentPayment)
    {
        // The payment must be assigned before setting IsOpen, because IsOpen only reads true once
        // InstallmentPayment is non-null.
        InstallmentPayment = installmentPayment;
        IsOpen = true;
        StateHasChanged();

        LoadingData = true;
        
        var request = new QueryInstallmentPaymentRequest(installmentPayment.PublicId);
        // The passed payment is shown right away. If the fetch fails, that copy stays displayed;
        // otherwise the service's copy replaces it.
        var result = await InstallmentService.Get(request);

        if (result.Succeeded)
        {
            InstallmentPayment = result.Data!;
        }

        LoadingData = false;
        StateHasChanged();
    }

    private async Task Update()
    {
        if (UpdateRequest == null) return;
        // A user without the role gets no snackbar or other feedback; the method simply returns.
        if (!AuthState.User.IsInRole(AuthRole.UpdateInstallment)) return;

        LoadOverlay = true;
        StateHasChanged();

        var result = await InstallmentService.Update(UpdateRequest);

        // The result is shown before the success check, so failures are reported as well as
        // successes.
        SnackbarErrorHandler.ShowResult(result, "Installment Payment Updated");

        LoadOverlay = false;
        StateHasChanged();

        if (!result.Succeeded) return;

        InstallmentPayment = result.Data!;
            
        // Both stores hold installment payments, so each gets the updated item.
        Dispatcher.Dispatch(new UpdateCustomerInstallmentPaymentAction(result.Data!));
        Dispatcher.Dispatch(new UpdateInstallmentPaymentAction(result.Data!));
            
        IsOpen = false;
        StateHasChanged();
    }

    private void ConfirmDelete()
    {
        if (InstallmentPayment == null) return;
        
        // The dialog gets Delete as its submit callback, so deletion runs only from the dialog.
        // The public id is passed as Verification and repeated in Message3, matching the prompt to
        // enter the id.
        var parameters = new DialogParameters
        {
            { "SubmitActionAsync", new Func<Task>(Delete) },
            { "SubmitColor", Color.Error },
            { "Verification", InstallmentPayment.PublicId.ToString() },
            { "ConfirmButtonText", "Delete Installment Payment" },
            { "Title", "Delete Payment" },
            { "Message1", "Confirm deletion" },
            { "Message2", $"Enter the id below and confirm if you are sure you want to delete Payment for {InstallmentPayment.FullName}. This action cannot be reversed."},
            { "Message3", $"Payment Id: {InstallmentPayment.PublicId}"}
        };

        DialogService.Show<ConfirmDialog>(string.Empty, parameters);
    }

    private async Task Delete()
    {
        if (InstallmentPayment == null) return;
        if (!AuthState.User.IsInRole(AuthRole.DeleteInstallment)) return;

        LoadOverlay = true;
        StateHasChanged();

        var request = new DeleteInstallmentPaymentRequest(InstallmentPayment.PublicId);
        var result = await InstallmentService.Delete(request);

        SnackbarErrorHandler.ShowResult(result, "Installment Payment Deleted");

        LoadOverlay = false;
        StateHasChanged();

        if (!result.Succeeded) return;

        // Each store list is filtered by public id. If a store has no list, the null-conditional
        // yields null, and that null is what gets dispatched.
        var customerInstallments = CustomerState.Value.InstallmentPayments?
            .Delete(x => x.PublicId == InstallmentPayment.PublicId);
            
        var installmentPayments = InstallmentPaymentState.Value.InstallmentPayments?
            .Delete(x => x.PublicId == InstallmentPayment.PublicId);
            
        Dispatcher.Dispatch(new UpdateCustomerInstallmentPaymentsAction(customerInstallments!));
        Dispatcher.Dispatch(new UpdateInstallmentPaymentsAction(installmentPayments!));
            
        // Closing clears the payment, which was already removed from both stores.
        IsOpen = false;
        StateHasChanged();
    }
    
    /// <summary>
    /// Works like Update but sends only the payment's public id. The returned payment is pushed to
    /// both stores before the drawer closes.
    /// </summary>
    private async Task SubmitSale()
    {
        if (InstallmentPayment == null) return;
        if (!AuthState.User.IsInRole(AuthRole.SubmitInstallment)) return;
        
        LoadOverlay = true;
        StateHasChanged();

        var request = new SubmitInstallmentPaymentRequest(InstallmentPayment.PublicId);
        var result = await InstallmentService.Submit(request);
            
        SnackbarErrorHandler.ShowResult(result, "Successful");
            
        LoadOverlay = false;
        StateHasChanged();

        if (!result.Succeeded) return;
            
        InstallmentPayment = result.Data!;
            
        Dispatcher.Dispatch(new UpdateCustomerInstallmentPaymentAction(result.Data!));
        Dispatcher.Dispatch(new UpdateInstallmentPaymentAction(result.Data!));
            
        IsOpen = false;
        StateHasChanged();
    }
}
