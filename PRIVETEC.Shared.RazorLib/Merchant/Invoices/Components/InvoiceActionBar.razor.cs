/*
 * Renders the bar above a single invoice: a header with its number and public id, then four round
 * buttons for payment link, send, edit and delete, each gated by a role from the cascaded
 * authentication state. Edit only calls the parent's callback; the other buttons open a
 * confirmation dialog whose submit callback runs one of the async handlers below, except that a
 * non-draft invoice fetches its payment link at once. Each handler shows a loading overlay around
 * the service call and reports the result through the snackbar handler. On success it updates the
 * invoice and dispatches actions to both the customer and invoice stores, and delete then
 * navigates to a list chosen by the cascaded CustomerRequest flag.
 */
namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;

using Contracts;
using Client.Handlers;
using Client.Navigation;
using Client.Merchant.Invoices;
using Client.Store.Store.Merchant.CustomerCase;
using Client.Store.Store.Merchant.CustomerCase.Actions.Invoices;
using Client.Store.Store.Merchant.InvoiceCase.Actions;
using Dialogs;
using PRIVETEC.Shared.Extensions;
using Fluxor;
using PRIVETEC.Shared.Merchant.Invoices;
using Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Shared.Auth;
using Shared.Components;
using Shared.Dialogs;
using PRIVETEC.Shared.Enums;

// Used When InvoiceState is solely modified by the Customer FeatureState functionality.
// In other words, when CustomerState modifies the Selected Invoice, it IS
// synced with InvoiceState. However, when InvoiceState modifies the Selected
// Invoice, it IS NOT synced with CustomerState.

public class InvoiceActionBar : ComponentBase
{
    /// <summary>
    /// Both stores are injected, so that a delete builds each one's list from its own state. The
    /// invoice store is written only through dispatched actions, which matches the one-way sync
    /// described above.
    /// </summary>
    [Inject] private IState<CustomerState> CustomerState { get; set; } = null!;
    [Inject] private IState<Client.Store.Store.Merchant.InvoiceCase.InvoiceState> InvoiceState { get; set; } = null!;
    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject] private IInvoiceService InvoiceService { get; set; } = null!;
    [Inject] private IDialogService DialogService { get; set; } = null!;
    [Inject] private IDispatcher Dispatcher { get; set; } = null!;
    [Inject] private NavigationManager NavigationManager { get; set; } = null!;

    /// <summary>
    /// Read on every render by BuildAction to decide whether each button is live, so an ancestor
    /// must cascade it.
    /// </summary>
    [CascadingParameter] public AuthenticationState AuthState { get; set; } = null!;
    /// <summary>
    /// True sends the user to the selected customer's invoice list after a delete; false sends them
    /// to the general invoices list.
    /// </summary>
    [CascadingParameter(Name="CustomerRequest")] public bool CustomerRequest { get; set; }

    [Parameter, EditorRequired] public Invoice Invoice { get; set; } = null!;
    /// <summary>
    /// Owned by the parent, which switches the edit view; this component only ever passes true.
    /// </summary>
    [Parameter, EditorRequired] public Func<bool, Task> SetToggleEditMode { get; set; } = null!;

    /// <summary>
    /// A payment link or send needs a valid invoice whose status is not Sent. Edit and delete
    /// check only the Sent status.
    /// </summary>
    private bool CannotSendInvoice
        => !Invoice.ValidationResult.IsValid || Invoice.Status == InvoiceStatus.Sent;
    /// <summary>
    /// Set true before each service call and false once its result is shown, with a re-render after
    /// each change so the overlay is visible while the call is pending.
    /// </summary>
    private bool LoadOverlay { get; set; }
    
    /// <summary>
    /// The overlay is a sibling that follows the paper rather than content inside it, which is why
    /// it takes its own sequence numbers 4 and 5.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "d-flex align-center gap-5 pa-6");
        builder.AddComponentParameter(2, "Elevation", 8);
        // BuildActions runs against the paper's own child builder, so its sequence numbers start
        // again at 0 without clashing with these.
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)BuildActions);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(4);
        builder.AddComponentParameter(5, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void BuildActions(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mr-auto");

        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Class", "mb-1");
        builder.AddComponentParameter(4, "Typo", Typo.h5);
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(0, "Invoice #");
            content.AddContent(1, Invoice.InvoiceNumber);
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(6);
        builder.AddComponentParameter(7, "Class", "");
        builder.AddComponentParameter(8, "Typo", Typo.body1);
        builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(0, "Invoice Id: ");
            content.AddContent(1, Invoice.PublicId);
        }));
        builder.CloseComponent();

        builder.CloseElement();

        // Each button gets its own outer sequence number, 10 to 13, and BuildAction wraps it in a
        // region, so the inner numbers 0 to 6 can repeat across the four calls. Creating the
        // callbacks with this component as receiver re-renders it after each handler finishes.
        BuildAction(builder, 10, AuthRole.SendInvoice, "Get Payment Link", Icons.Material.Filled.Link,
            Color.Primary, CannotSendInvoice, EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmLink));
        BuildAction(builder, 11, AuthRole.SendInvoice, "Send Invoice", Icons.Material.Filled.Send,
            Color.Primary, CannotSendInvoice, EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmSend));
        BuildAction(builder, 12, AuthRole.UpdateInvoice, "Edit Invoice", Icons.Material.Filled.Edit,
            Color.Info, Invoice.Status == InvoiceStatus.Sent, EventCallback.Factory.Create<MouseEventArgs>(this, ToggleEditMode));
        BuildAction(builder, 13, AuthRole.DeleteInvoice, "Delete Invoice", Icons.Material.Filled.Delete,
            Color.Error, Invoice.Status == InvoiceStatus.Sent, EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmDelete));
    }

    private void BuildAction(RenderTreeBuilder builder, int sequence, AuthRole role, string text, string icon,
        Color color, bool disabled, EventCallback<MouseEventArgs> onClick)
    {
        // The region gives both branches below their own sequence space under the single outer
        // number.
        builder.OpenRegion(sequence);

        // A user without the role still sees the button, but it is forced disabled, has no click
        // handler, and sits in the authorization tooltip. For example, a user without
        // DeleteInvoice sees a disabled delete button even on a draft invoice.
        if (AuthState.User.IsInRole(role))
        {
            builder.OpenComponent<MudTooltip>(0);
            builder.AddComponentParameter(1, "Text", text);
            builder.AddComponentParameter(2, "ChildContent", BuildFab(icon, color, disabled, onClick));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<AuthorizationToolTip<AuthRole>>(3);
            builder.AddComponentParameter(4, "Role", role);
            builder.AddComponentParameter(5, "Placement", (Placement?)Placement.Start);
            builder.AddComponentParameter(6, "ChildContent", BuildFab(icon, color, true, null));
            builder.CloseComponent();
        }

        builder.CloseRegion();
    }

    private static RenderFragment BuildFab(string icon, Color color, bool disabled, EventCallback<MouseEventArgs>? onClick)
        => builder =>
        {
            builder.OpenComponent<MudFab>(0);
            builder.AddComponentParameter(1, "StartIcon", icon);
            builder.AddComponentParameter(2, "Color", color);
            builder.AddComponentParameter(3, "Size", Size.Medium);
            builder.AddComponentParameter(4, "Disabled", disabled);
            // OnClick is left unset when no callback is given, which is the case in the
            // unauthorised branch.
            if (onClick.HasValue)
                builder.AddComponentParameter(5, "OnClick", onClick.Value);
            builder.CloseComponent();
        };
    
    /// <summary>
    /// Only a draft asks for confirmation, because getting a link moves it to pending. For other
    /// statuses the link is fetched straight away.
    /// </summary>
    private async Task ConfirmLink()
    {
        if (Invoice.Status != InvoiceStatus.Draft)
        {
            await GetPaymentLink();
            return;
        }
        
        // The dialog receives GetPaymentLink as its submit action, so the link is fetched only if
        // the user confirms.
        var parameters = new DialogParameters
        {
            { "SubmitActionAsync", new Func<Task>(GetPaymentLink) },
            { "SubmitColor", Color.Warning },
            { "ConfirmButtonText", "Get Payment Link" },
            { "Title", "Get Payment Link" },
            { "Message1", "Move to pending status" },
            { "Message2", 
                $"Confirm if you are sure you want to get the invoice payment link for " +
                $"invoice #{Invoice.InvoiceNumber} to {Invoice.Customer.Name}. " +
                $"This action cannot be reversed and you will no longer be able " +
                $"to edit the invoice."
            }
        };

        // The keys in the parameters are matched by name to the dialog's parameters, so they must
        // keep the same spelling as the dialog's properties.
        await DialogService.ShowAsync<ConfirmDialog>("", parameters);
    }
    
    private void ConfirmSend()
    {
        var parameters = new DialogParameters
        {
            { "SubmitActionAsync", new Func<Task>(SendInvoice) },
            { "SubmitColor", Color.Warning },
            { "ConfirmButtonText", "Send Invoice" },
            { "Title", "Send invoice" },
            { "Message1", "Confirm send" },
            { "Message2", 
                $"Confirm if you are sure you want to send " +
                $"invoice #{Invoice.InvoiceNumber} to {Invoice.Customer.Name}. " +
                $"This action cannot be reversed and you will no longer be able " +
                $"to edit the invoice."
            }
        };

        // Not awaited: the method returns once the dialog opens, and SendInvoice runs later when
        // the dialog submits.
        DialogService.Show<ConfirmDialog>("", parameters);
    }
    
    private void ConfirmDelete()
    {
        var parameters = new DialogParameters
        {
            { "SubmitActionAsync", new Func<Task>(DeleteInvoice) },
            { "SubmitColor", Color.Error },
            { "ConfirmButtonText", "Delete Invoice" },
            { "Verification", Invoice.PublicId.ToString() },
            { "Title", "Delete invoice" },
            { "Message1", "Confirm deletion" },
            { "Message2", 
                $"Enter the invoice id below and confirm if you are sure you want " +
                $"to delete invoice #{Invoice.InvoiceNumber} for {Invoice.Customer.Name}. " +
                $"This action cannot be reversed."
            },
            { "Message3", $"Invoice Id: {Invoice.PublicId}" }
        };

        DialogService.Show<ConfirmDialog>("", parameters);
    }

    private async Task ToggleEditMode()
    {
        await SetToggleEditMode.Invoke(true);
    }

    private async Task GetPaymentLink()
    {
        LoadOverlay = true;
        
        StateHasChanged();

        var request = new InvoicePaymentLinkRequest(Invoice.PublicId);

        // The request carries only the invoice's public id.
        var response = await InvoiceService.GetPaymentLink(request);
        
        // Passes no success text and false, unlike the send and delete handlers, which pass a
        // message and true.
        SnackbarErrorHandler.ShowResult(response, null, false);

        // The overlay is cleared before the success check, so it also hides when the call fails.
        LoadOverlay = false;
        
        StateHasChanged();

        if (!response.Succeeded)
            return;

        var parameters = new DialogParameters
        {
            { "Invoice", Invoice },
            { "PaymentLinkResponse", response.Data }
        };
        
        // The link dialog gets the invoice and the response data, and the status change below
        // follows only after this call returns.
        await DialogService.ShowAsync<Dialogs.PaymentLinkDialog>("", parameters);
        
        // The invoice object is changed in place and then dispatched to both stores, so both hold
        // the new status. A valid draft becomes Pending here, and because only Sent disables the
        // send and edit actions, they stay enabled.
        Invoice.Status = InvoiceStatus.Pending;

        // Both stores need their own dispatch, because a change made through the invoice store
        // does not reach the customer store.
        Dispatcher.Dispatch(new UpdateCustomerInvoiceAction(Invoice));
        Dispatcher.Dispatch(new Client.Store.Store.Merchant.InvoiceCase.Actions.UpdateInvoiceAction(Invoice));
    }
    
    private async Task SendInvoice()
    {
        LoadOverlay = true;
        
        StateHasChanged();

        var request = new InvoicePaymentLinkRequest(Invoice.PublicId);
        var response = await InvoiceService.SendPaymentLink(request);
        
        SnackbarErrorHandler.ShowResult(response, "Invoice Payment Link Sent", true);

        LoadOverlay = false;
        
        StateHasChanged();

        if (!response.Succeeded)
            return;
        
        // A successful send moves the invoice to Pending as well, the same status that a fetched
        // link gives.
        Invoice.Status = InvoiceStatus.Pending;

        Dispatcher.Dispatch(new UpdateCustomerInvoiceAction(Invoice));
        Dispatcher.Dispatch(new Client.Store.Store.Merchant.InvoiceCase.Actions.UpdateInvoiceAction(Invoice));
    }
    
    private async Task DeleteInvoice()
    {
        LoadOverlay = true;
        
        StateHasChanged();

        var request = new DeleteInvoiceRequest(Invoice.PublicId);
        // The request carries only the invoice's public id.
        var response = await InvoiceService.Delete(request);
        
        SnackbarErrorHandler.ShowResult(response, "Invoice Deleted", true);

        LoadOverlay = false;
        
        StateHasChanged();
        
        if (!response.Succeeded)
            return;
        
        // The selection is cleared directly on the customer state value before any dispatch.
        CustomerState.Value.SelectedInvoice = null;
        CustomerState.Value.SelectedInvoice = null;
        // Each store's list is built from its own state. If a store's Invoices is null, its result
        // is null and that null is dispatched as is.
        var invoices1 = CustomerState.Value.Invoices?.Delete(x => x.PublicId == Invoice.PublicId);

        var invoices2 = InvoiceState.Value.Invoices?.Delete(x => x.PublicId == Invoice.PublicId);
        
        // Each store receives the list built from its own state, so their invoice lists can differ
        // after the delete.
        Dispatcher.Dispatch(new UpdateCustomerInvoicesAction(invoices1));
        Dispatcher.Dispatch(new Client.Store.Store.Merchant.InvoiceCase.Actions.UpdateInvoicesAction(invoices2));
        
        // SelectedCustomer is read only after the dispatches. It is dereferenced only when
        // CustomerRequest is true, which needs a selected customer in that case.
        var customer = CustomerState.Value.SelectedCustomer;
        
        // Navigation comes last, after both stores have received their updated lists.
        NavigationManager.NavigateTo(CustomerRequest
            ? MerchantRoutes.CustomerInvoices(customer.PublicId).Url
            : MerchantRoutes.Invoices.Url);
    }
}
