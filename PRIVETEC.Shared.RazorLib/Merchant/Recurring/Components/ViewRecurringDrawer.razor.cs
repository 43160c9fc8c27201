/*
 * Displays one recurring payment in a drawer, refreshes it from the service when opened, and lets
 * the user edit, delete or submit it. Whether the drawer is open and whether it is in edit mode
 * both come from nullable fields: it is open while RecurringPayment is set and in edit mode while
 * UpdateRequest is set. Each action checks a role from the cascaded auth state, shows an overlay
 * during the service call and reports the result through the snackbar handler. On success it
 * dispatches Fluxor actions so the customer store and the recurring payment store both reflect the
 * change, then closes the drawer.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Recurring;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Recurring;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase.Actions;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;

namespace PRIVETEC.Shared.RazorLib.Merchant.Recurring.Components;

public partial class ViewRecurringDrawer
{
    [Inject] private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject] private IState<RecurringPaymentState> RecurringPaymentState { get; set; } = null!;
    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject] private IRecurringService RecurringService { get; set; } = null!;
    [Inject] private IDialogService DialogService { get; set; } = null!;
    [Inject] private IDispatcher Dispatcher { get; set; } = null!;
    
    [CascadingParameter] public AuthenticationState AuthState { get; set; } = null!;
    [CascadingParameter(Name = "CustomerRequest")] public bool CustomerRequest { get; set; }

    private RecurringPayment? RecurringPayment { get; set; }
    private UpdateRecurringPaymentRequest? UpdateRequest { get; set; }
    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }
    
    /// <summary>
    /// Setting true keeps the current values, and setting false clears both, so closing also leaves
    /// edit mode. Setting true while RecurringPayment is null leaves the drawer closed.
    /// </summary>
    public bool IsOpen 
    { 
        get => RecurringPayment is not null;
        set  
        {
            RecurringPayment = value ? RecurringPayment : null;
            UpdateRequest = value ? UpdateRequest : null;
        }
    }

    private bool EditMode 
    { 
        get => UpdateRequest is not null;
        // Entering edit mode builds a fresh request from the current payment. If no payment is
        // loaded the request stays null, so EditMode still reads false.
        set => UpdateRequest = value ? RecurringPayment?.UpdateRequest() : null;
    }

    /// <summary>
    /// The passed payment is shown at once, then replaced by the server's copy. If the fetch fails,
    /// the passed copy stays on screen and no message is shown. LoadingData is set only after the
    /// first render.
    /// </summary>
    public async Task OpenDrawer(RecurringPayment recurringPayment)
    {
        RecurringPayment = recurringPayment;
        // This line does not change what is shown: the assignment above already opens the drawer,
        // and setting true keeps existing values.
        IsOpen = true;
        StateHasChanged();

        LoadingData = true;
        var request = new QueryRecurringPaymentRequest(recurringPayment.PublicId);
        var result = await RecurringService.Get(request);
        
        if (result.Succeeded)
        {
            RecurringPayment = result.Data;
        }
        
        LoadingData = false;
        StateHasChanged();
    }

    private async Task Update()
    {
        // Without edit mode there is nothing to send.
        if (UpdateRequest is null)
            return;

        // A user without the role gets no request and no message.
        if (!AuthState.User.IsInRole(AuthRole.UpdateRecurring))
            return;
        
        LoadOverlay = true;
        StateHasChanged();

        var result = await RecurringService.Update(UpdateRequest);

        // The snackbar and overlay reset run before the success check, so failures are reported
        // and the overlay always clears.
        SnackbarErrorHandler.ShowResult(result,"Subscription Updated");
        LoadOverlay = false;
        StateHasChanged();

        if (!result.Succeeded)
            return;
        
        RecurringPayment = result.Data;
        
        // Both stores receive the updated payment so that customer views and list views stay
        // consistent.
        Dispatcher.Dispatch(new UpdateCustomerRecurringPaymentAction(result.Data));
        Dispatcher.Dispatch(new UpdateRecurringPaymentAction(result.Data));
        
        IsOpen = false;
        StateHasChanged();
    }
    
    /// <summary>
    /// The dialog receives Delete as its submit callback and the public id as the text the user
    /// must type to confirm.
    /// </summary>
    private void ConfirmDelete()
    {
        if (RecurringPayment is null)
            return;

        var parameters = new DialogParameters
        {
            {"SubmitActionAsync", Delete},
            {"SubmitColor", Color.Error},
            {"Verification", RecurringPayment.PublicId.ToString()!},
            {"ConfirmButtonText", "Delete Subscription"},
            {"Title", "Delete Subscription"},
            {"Message1", "Confirm deletion"},
            {"Message2", $"Enter the id below and confirm if you are sure you want to delete Subscription for {RecurringPayment.FullName}. This action cannot be reversed."},
            {"Message3", $"Subscription Id: {RecurringPayment.PublicId}"},
        };

        DialogService.Show<ConfirmDialog>(string.Empty, parameters);
    }
    
    private async Task Delete()
    {
        if (RecurringPayment is null)
            return;
        
        if (!AuthState.User.IsInRole(AuthRole.DeleteRecurring))
            return;
        
        LoadOverlay = true;
        StateHasChanged();

        var request = new DeleteRecurringPaymentRequest(RecurringPayment.PublicId);
        var result = await RecurringService.Delete(request);

        SnackbarErrorHandler.ShowResult(result, "Subscription Deleted");
        LoadOverlay = false;
        StateHasChanged();

        if (!result.Succeeded)
            return;

        // Each store's list is filtered by public id. If a list is null the result is null, and
        // that null is dispatched as the new list.
        var customerRecurring = CustomerState.Value.RecurringPayments
            ?.Delete(x => x.PublicId == RecurringPayment.PublicId);

        var recurring = RecurringPaymentState.Value.RecurringPayments
            ?.Delete(x => x.PublicId == RecurringPayment.PublicId);
        
        Dispatcher.Dispatch(new UpdateCustomerRecurringPaymentsAction(customerRecurring));
        Dispatcher.Dispatch(new UpdateRecurringPaymentsAction(recurring));

        IsOpen = false;
        StateHasChanged();
    }
    
    private async Task SubmitSale()
    {
        if (RecurringPayment is null)
            return;

        if (!AuthState.User.IsInRole(AuthRole.SubmitRecurring))
            return;
        
        LoadOverlay = true;
        StateHasChanged();

        var request = new SubmitRecurringPaymentRequest(RecurringPayment.PublicId);
        var result = await RecurringService.Submit(request);

        SnackbarErrorHandler.ShowResult(result, "Successful");
        LoadOverlay = false;
        StateHasChanged();
        
        if (!result.Succeeded)
            return;

        RecurringPayment = result.Data;
        
        Dispatcher.Dispatch(new UpdateCustomerRecurringPaymentAction(result.Data));
        Dispatcher.Dispatch(new UpdateRecurringPaymentAction(result.Data));
            
        // The drawer closes only on success. After a failure it stays open with the earlier data.
        IsOpen = false;
        StateHasChanged();
    }
}
