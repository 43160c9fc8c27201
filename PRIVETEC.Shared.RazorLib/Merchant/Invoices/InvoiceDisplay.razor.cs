/*
 * Loads an invoice on every parameter change, and also its customer when the cascaded
 * CustomerRequest flag is set, then pushes the results into Fluxor stores and renders the invoice
 * either read-only or as editable forms. The flag decides which store the displayed invoice comes
 * from: the customer store's selected invoice or the invoice store's. OnParametersSetAsync sets
 * LoadingData so a loading indicator shows until its fetches and dispatches finish, and it also
 * looks up a payment transaction when the invoice carries a transaction id. ToggleEditMode
 * switches views and gives the forms a copy of the invoice to edit. The totals form is refreshed
 * through a captured reference whenever the invoice form reports a change.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Invoices;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.InvoiceCase.Actions;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Merchant.Invoices.Components;
using PRIVETEC.Shared.RazorLib.Merchant.Invoices.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.Client.Merchant.Transactions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Invoices;

namespace PRIVETEC.Shared.RazorLib.Merchant.Invoices;

public partial class InvoiceDisplay : FluxorComponent
{
    [Inject]
    private IState<CustomerState> CustomerState { get; set; } = null!;

    [Inject]
    private IState<InvoiceState> InvoiceState { get; set; } = null!;

    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;

    [Inject]
    private ITransactionService TransactionService { get; set; } = null!;

    [Inject]
    private ICustomerService CustomerService { get; set; } = null!;

    [Inject]
    private IInvoiceService InvoiceService { get; set; } = null!;

    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    /// <summary>
    /// When true, the component also loads the customer, and it reads and writes the invoice
    /// through customer-state actions instead of invoice-state actions.
    /// </summary>
    [CascadingParameter(Name = nameof(CustomerRequest))]
    public bool CustomerRequest { get; set; }

    [Parameter]
    [EditorRequired]
    public Guid? CustomerPId { get; set; }

    [Parameter]
    [EditorRequired]
    public Guid? InvoicePId { get; set; }

    /// <summary>
    /// A clone made on entering edit mode and shared by both forms, so they edit a copy rather than
    /// the store's invoice; it is null outside edit mode.
    /// </summary>
    private PRIVETEC.Shared.Merchant.Invoices.Invoice? InvoiceCopy { get; set; }

    /// <summary>
    /// The payment found for the invoice's transaction id; OnParametersSetAsync resets it to null
    /// on each load so an earlier invoice's payment is not shown.
    /// </summary>
    private ConvergeTransaction? Transaction { get; set; }

    /// <summary>
    /// While true, BuildAuthorizedContent renders only the loading indicator.
    /// </summary>
    private bool LoadingData { get; set; }

    /// <summary>
    /// Drives the page-wide overlay while ToggleEditMode saves a status change.
    /// </summary>
    private bool LoadOverlay { get; set; }

    private bool EditMode { get; set; }

    /// <summary>
    /// Reads from the same store that OnParametersSetAsync dispatches the loaded invoice to, chosen
    /// by the same flag.
    /// </summary>
    private PRIVETEC.Shared.Merchant.Invoices.Invoice? Invoice => !CustomerRequest
        ? InvoiceState.Value.SelectedInvoice
        : CustomerState.Value.SelectedInvoice;

    private Customer? Customer => CustomerState.Value.SelectedCustomer;

    /// <summary>
    /// Set by the reference capture in BuildEditGrid and null until the edit grid has rendered,
    /// hence the null-conditional call in UpdateTotalsForm.
    /// </summary>
    private InvoiceTotalsForm? _invoiceTotalsForm;

    /// <summary>
    /// The overlay is a sibling of the container and sits outside the authorization view, so it
    /// renders whatever the user's role.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudContainer>(0);
        builder.AddComponentParameter(1, "Class", "h-100");
        builder.AddComponentParameter(2, "MaxWidth", MaxWidth.ExtraExtraLarge);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(containerBuilder =>
        {
            containerBuilder.OpenComponent<AuthorizationView<AuthRole>>(4);
            containerBuilder.AddComponentParameter(5, "Role", AuthRole.ViewInvoice);
            containerBuilder.AddComponentParameter(6, "AuthorizedContent", (RenderFragment)BuildAuthorizedContent);
            containerBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(7);
        builder.AddComponentParameter(8, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    /// <summary>
    /// Checks run in order and each early return renders a single placeholder. For example, with
    /// CustomerRequest true and no customer, "Customer" not found is shown even if an invoice is
    /// selected.
    /// </summary>
    private void BuildAuthorizedContent(RenderTreeBuilder builder)
    {
        if (LoadingData)
        {
            builder.OpenComponent<PRIVETEC.Shared.RazorLib.Shared.Components.LoadingData>(0);
            builder.AddComponentParameter(1, "Size", Size.Large);
            builder.CloseComponent();
            return;
        }

        if (CustomerRequest && Customer is null)
        {
            builder.OpenComponent<ObjectNotFound>(2);
            builder.AddComponentParameter(3, "ObjectName", "Customer");
            builder.CloseComponent();
            return;
        }

        if (Invoice is null)
        {
            builder.OpenComponent<ObjectNotFound>(4);
            builder.AddComponentParameter(5, "ObjectName", "Invoice");
            builder.CloseComponent();
            return;
        }

        if (EditMode)
        {
            builder.OpenComponent<MudGrid>(6);
            builder.AddComponentParameter(7, "ChildContent", (RenderFragment)BuildEditGrid);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<MudGrid>(8);
            builder.AddComponentParameter(9, "ChildContent", (RenderFragment)BuildDisplayGrid);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Layout on the 12-column grid: the action bar spans all 12, an optional payment row follows,
    /// then details (9) sit beside totals (3).
    /// </summary>
    private void BuildDisplayGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 12);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(itemBuilder =>
        {
            itemBuilder.OpenComponent<InvoiceActionBar>(3);
            itemBuilder.AddComponentParameter(4, "Invoice", Invoice);
            itemBuilder.AddComponentParameter(5, "SetToggleEditMode", new Func<bool, Task>(ToggleEditMode));
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        // The payment row appears only when the transaction lookup found a record.
        if (Transaction is not null)
        {
            builder.OpenComponent<MudItem>(6);
            builder.AddComponentParameter(7, "xs", 12);
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenComponent<InvoicePaymentDetails>(9);
                itemBuilder.AddComponentParameter(10, "Transaction", Transaction);
                itemBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<MudItem>(11);
        builder.AddComponentParameter(12, "xs", 9);
        builder.AddComponentParameter(13, "ChildContent", (RenderFragment)(itemBuilder =>
        {
            itemBuilder.OpenComponent<InvoiceDetails>(14);
            itemBuilder.AddComponentParameter(15, "Invoice", Invoice);
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(16);
        builder.AddComponentParameter(17, "xs", 3);
        builder.AddComponentParameter(18, "ChildContent", (RenderFragment)(itemBuilder =>
        {
            itemBuilder.OpenComponent<InvoiceTotalsDetails>(19);
            itemBuilder.AddComponentParameter(20, "Invoice", Invoice);
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Both forms receive the same InvoiceCopy instance, and the invoice form's change callback
    /// runs UpdateTotalsForm so the totals panel is refreshed against that shared copy.
    /// </summary>
    private void BuildEditGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 9);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(itemBuilder =>
        {
            itemBuilder.OpenComponent<InvoiceForm>(3);
            itemBuilder.AddComponentParameter(4, "InvoiceCopy", InvoiceCopy);
            itemBuilder.AddComponentParameter(5, "OnInvoiceChanged", new Action(UpdateTotalsForm));
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(6);
        builder.AddComponentParameter(7, "xs", 3);
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(itemBuilder =>
        {
            itemBuilder.OpenComponent<InvoiceTotalsForm>(9);
            itemBuilder.AddComponentParameter(10, "InvoiceCopy", InvoiceCopy);
            itemBuilder.AddComponentParameter(11, "SetToggleEditMode", new Func<bool, Task>(ToggleEditMode));
            itemBuilder.AddComponentReferenceCapture(12, value => _invoiceTotalsForm = (InvoiceTotalsForm)value);
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs on each parameter set, so changing either id reloads everything.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();

        LoadingData = true;

        if (CustomerRequest)
        {
            // The customer is dispatched as returned, right after the result is shown to the user.
            var customerRequest = new QueryCustomerRequest(CustomerPId);
            var response = await CustomerService.Get(customerRequest);
            SnackbarErrorHandler.ShowResult(response);
            Dispatcher.Dispatch(new SelectCustomerAction(response.Data));
        }

        var invoiceRequest = new QueryInvoiceRequest(InvoicePId);
        var invoiceResponse = await InvoiceService.Get(invoiceRequest);
        SnackbarErrorHandler.ShowResult(invoiceResponse);

        Transaction = null;

        // If the invoice has a transaction.
        if (!string.IsNullOrWhiteSpace(invoiceResponse.Data?.TransactionId))
        {
            // Query the transaction.
            var transactionRequest = new QueryTransactionsRequest
            {
                TerminalPId = invoiceResponse.Data.TerminalPId,
                TransactionId = invoiceResponse.Data.TransactionId
            };

            // Only the first matching transaction is kept; a null or empty result leaves
            // Transaction null.
            var transactionResponse = await TransactionService.Query(transactionRequest);
            Transaction = transactionResponse.Data?.FirstOrDefault();
        }

        // Dispatches to the store the Invoice property reads from in the same mode.
        if (CustomerRequest)
            Dispatcher.Dispatch(new SelectCustomerInvoiceAction(invoiceResponse.Data!));
        else
            Dispatcher.Dispatch(new SelectInvoiceAction(invoiceResponse.Data!));

        // Clearing the flag and re-rendering replaces the loading indicator with the loaded
        // content.
        LoadingData = false;
        StateHasChanged();
    }

    /// <summary>
    /// Passed as SetToggleEditMode to the action bar and the totals form. The argument is the
    /// target mode.
    /// </summary>
    private async Task ToggleEditMode(bool editMode)
    {
        if (Invoice is null)
            return;

        // Runs only when leaving the current edit session on an invoice still InProgress. Example:
        // an InProgress invoice is saved with status Draft before the mode changes.
        if (EditMode && Invoice.Status == InvoiceStatus.InProgress)
        {
            LoadOverlay = true;
            StateHasChanged();

            // The update is sent on a copy, so the stored invoice changes only through the
            // dispatched update action.
            var invoice = Invoice.Copy();
            invoice.Status = InvoiceStatus.Draft;
            var response = await InvoiceService.Update(invoice);

            LoadOverlay = false;
            StateHasChanged();

            // On failure the method returns early, leaving EditMode and InvoiceCopy as they were.
            if (!response.Succeeded)
                return;

            if (CustomerRequest)
                Dispatcher.Dispatch(new UpdateCustomerInvoiceAction(response.Data!));
            else
                Dispatcher.Dispatch(new UpdateInvoiceAction(response.Data!));
        }

        EditMode = editMode;
        // Entering edit mode takes a fresh copy each time, so discarded edits from an earlier
        // session do not carry over.
        InvoiceCopy = editMode ? Invoice.Copy() : null;
        StateHasChanged();
    }

    /// <summary>
    /// Wired to InvoiceForm's OnInvoiceChanged.
    /// </summary>
    private void UpdateTotalsForm()
    {
        _invoiceTotalsForm?.RefreshComponent();
    }
}
