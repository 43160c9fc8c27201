/*
 * A Blazor dialog takes an email address and asks the transaction service to send a receipt for
 * one transaction to it. The render tree is built by hand inside the MudBlazor dialog. Each
 * keystroke updates Email, and the component re-renders, so CanSubmit is checked again each time.
 * That check sets the field's adornment and enables or disables the send button. Submit shows a
 * loading overlay while the request runs. It closes the dialog only on success; a failed send
 * leaves the dialog open with the address kept for another try.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Transactions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Shared.Validators;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.RazorLib.Merchant.Transactions.Dialogs;

public class SendTransactionReceiptDialog : ComponentBase
{
    /// <summary>
    /// The two constants are SVG markup passed as the text field's adornment icon; CanSubmit picks
    /// which one is shown.
    /// </summary>
    private const string ValidEmailIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm-2 15-5-5 1.41-1.41L10 14.17l7.59-7.59L19 8l-9 9z\"/>";
    private const string InvalidEmailIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M12,2C6.47,2,2,6.47,2,12c0,5.53,4.47,10,10,10s10-4.47,10-10C22,6.47,17.53,2,12,2z M12,20c-4.42,0-8-3.58-8-8 c0-4.42,3.58-8,8-8s8,3.58,8,8C20,16.42,16.42,20,12,20z\"/></g>";

    /// <summary>
    /// Supplied by the enclosing MudBlazor dialog; used to set the dialog's options and to close
    /// it.
    /// </summary>
    [CascadingParameter]
    private MudDialogInstance MudDialog { get; set; } = null!;

    #region Inject Properties
    [Inject]
    private IState<MerchantTerminalState> MerchantTerminalState { get; set; } = null!;
    [Inject]
    private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject]
    private ITransactionService TransactionService { get; set; } = null!;
    #endregion

    #region Parameters
    [Parameter, EditorRequired]
    public ConvergeTransaction Transaction { get; set; } = null!;

    [Parameter, EditorRequired]
    public bool CustomerRequest { get; set; }

    /// <summary>
    /// The Required and EmailAddress attributes give the rules that CanSubmit checks and that the
    /// text field's For expression points at.
    /// </summary>
    [Parameter]
    [Required(ErrorMessage = "Email is required")]
    [EmailAddress(ErrorMessage = "Must use a valid email")]
    public string Email { get; set; } = string.Empty;
    #endregion
    private bool LoadOverlay { get; set; }

    #region Database Properties
    private MerchantTerminal? SelectedTerminal => MerchantTerminalState.Value.SelectedMerchantTerminal;
    #endregion

    /// <summary>
    /// Runs validation on every read, so one render runs it three times, and Submit runs it once
    /// more.
    /// </summary>
    private bool CanSubmit => ModelValidator.ValidateProperty(this, Email, nameof(Email)).Succeeded;

    #region Lifecycle Methods
    /// <summary>
    /// Options are set here, before the first render, so the dialog opens at small maximum width,
    /// full width, with a close button.
    /// </summary>
    protected override void OnInitialized()
    {
        MudDialog.SetOptions(new DialogOptions { MaxWidth = MaxWidth.Small, CloseButton = true, FullWidth = true });
        base.OnInitialized();
    }
    #endregion

    #region Rendering
    /// <summary>
    /// Sequence numbers are fixed literals that increase through the method; the renderer diffs by
    /// them, so a new node needs a new unique number rather than reused ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ScrollableDialog>(0);
        builder.AddAttribute(1, "TitleContent", (RenderFragment)(title =>
        {
            title.OpenComponent<MudText>(2);
            title.AddComponentParameter(3, "Typo", Typo.h6);
            title.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddContent(5, "Email Receipt")));
            title.CloseComponent();
        }));
        builder.AddAttribute(6, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenElement(7, "div");
            content.AddAttribute(8, "class", "mt-3 mb-5");

            content.OpenComponent<MudText>(9);
            content.AddComponentParameter(10, "Class", "mb-4");
            content.AddComponentParameter(11, "Typo", Typo.subtitle1);
            content.AddAttribute(12, "ChildContent", (RenderFragment)(text =>
            {
                text.AddMarkupContent(13, "\n                Enter the email you want to send a transaction receipt to.\n                ");
                text.OpenElement(14, "b");
                // The customer's name comes from the Transaction parameter, which must be set
                // before the first render or this line throws.
                text.AddContent(15, Transaction.FullName);
                text.CloseElement();
                text.AddMarkupContent(16, " will receive an email from us with the transaction\n                details. ");
                text.AddMarkupContent(17, "<b>NOTE: We send receipts automatically when you submit a payment</b>");
            }));
            content.CloseComponent();

            content.AddMarkupContent(18, "\n\n            ");

            Expression<Func<string>> forEmail = () => Email;
            content.OpenComponent<MudTextField<string>>(19);
            content.AddComponentParameter(20, "Class", "mt-8 mb-10");
            content.AddComponentParameter(21, "Label", "Customer Email");
            content.AddComponentParameter(22, "Required", true);
            // Immediate makes the field push its value on each keystroke instead of on blur, so
            // the icon and button update while typing.
            content.AddComponentParameter(23, "Immediate", true);
            content.AddComponentParameter(24, "For", forEmail);
            content.AddComponentParameter(25, "Variant", Variant.Outlined);
            content.AddComponentParameter(26, "Margin", Margin.Dense);
            content.AddComponentParameter(27, "Adornment", Adornment.End);
            content.AddComponentParameter(28, "AdornmentColor", CanSubmit ? Color.Success : Color.Default);
            content.AddComponentParameter(29, "AdornmentIcon", CanSubmit ? ValidEmailIcon : InvalidEmailIcon);
            content.AddComponentParameter(30, "Value", Email);
            // The callback is created with this component as receiver, so after Email is assigned
            // the component re-renders and CanSubmit is evaluated again.
            content.AddComponentParameter(31, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Email = value; }));
            content.CloseComponent();

            content.CloseElement();
        }));
        builder.AddAttribute(32, "DialogActions", (RenderFragment)(actions =>
        {
            actions.OpenComponent<MudButton>(33);
            actions.AddComponentParameter(34, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            actions.AddAttribute(35, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(36, "\n            Cancel\n        ")));
            actions.CloseComponent();

            actions.AddMarkupContent(37, "\n        ");

            actions.OpenComponent<MudButton>(38);
            actions.AddComponentParameter(39, "Class", "ml-5 px-4");
            actions.AddComponentParameter(40, "Color", Color.Primary);
            actions.AddComponentParameter(41, "Variant", Variant.Filled);
            actions.AddComponentParameter(42, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Submit));
            // Enabled only while the current Email passes validation.
            actions.AddComponentParameter(43, "Disabled", !CanSubmit);
            actions.AddAttribute(44, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(45, "\n            Send Receipt\n        ")));
            actions.CloseComponent();
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(46, "\n\n");

        builder.OpenComponent<LoadingOverlay>(47);
        builder.AddComponentParameter(48, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
    #endregion

    /// <summary>
    /// Checks CanSubmit again before sending, so an invalid address is not sent even when the call
    /// does not come from an enabled button.
    /// </summary>
    private async Task Submit()
    {
        if (!CanSubmit)
            return;

        LoadOverlay = true;
        // Forces a render before the await so the overlay is visible while the request is in
        // flight.
        StateHasChanged();

        var request = new SendEmailReceiptRequest
        {
            TerminalPId = SelectedTerminal?.PublicId,
            TransactionId = Transaction.TransactionId,
            CustomerEmail = Email,
        };
        var result = await TransactionService.SendEmailReceipt(request);
        // The result is shown whether it succeeded or failed.
        SnackbarErrorHandler.ShowResult(result, "Receipt Sent", true);
        // The overlay is cleared before the success check, so a failed send returns the user to an
        // editable dialog.
        LoadOverlay = false;
        StateHasChanged();
        if (!result.Succeeded)
            return;

        MudDialog.Close(DialogResult.Ok(true));
    }

    /// <summary>
    /// Closes the dialog without sending any request.
    /// </summary>
    private void Cancel()
    {
        MudDialog.Close(DialogResult.Ok(true));
    }
}
