/*
 * Renders a change-email panel in code: a heading, a MudForm bound to a ChangeEmailLinkRequest
 * with new-email and password fields, a submit button, an optional success alert and a loading
 * overlay. Field edits flow into the request through ValueChanged callbacks and are validated by
 * the request's own Validator. The resulting ValidationResult is handed to the button and checked
 * again in SendChangeEmailLink. Sending calls the account email service and reports the result
 * through the snackbar handler; on success it replaces the request with an empty one and turns on
 * the success alert.
 */
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Client.Account;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Account.Components;

public class UpdateEmail : ComponentBase
{
    [Inject] public IAccountEmailService AccountEmailService { get; set; } = null!;
    [Inject] public ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;

    /// <summary>
    /// Set to true after a successful send and never reset in this class, so once shown the alert
    /// stays visible for the component's lifetime, even through later edits or a failed retry.
    /// </summary>
    private bool ShowSuccessMessage { get; set; }

    /// <summary>
    /// Passed to the LoadingOverlay at the end of the tree; it is true only from just before the
    /// service call until after its result is handled.
    /// </summary>
    private bool LoadOverlay { get; set; }


    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h5);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(content => content.AddContent(3, "Change Email")));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(4);
        builder.AddComponentParameter(5, "Typo", Typo.body1);
        builder.AddComponentParameter(6, "Class", "mb-10");
        builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(content =>
            content.AddContent(8, "Update your account's email. You will receive an email at the new address for confirmation.")));
        builder.CloseComponent();

        builder.OpenComponent<MudForm>(9);
        builder.AddComponentParameter(10, "Model", ChangeEmailLinkRequest);
        // The cast turns the Validator's ValidateValue method group into the delegate type MudForm
        // calls with the model and a property name.
        builder.AddComponentParameter(11, "Validation",
            (Func<object, string, Task<IEnumerable<string>>>)ChangeEmailLinkRequest.Validator.ValidateValue);
        builder.AddComponentParameter(12, "ChildContent", (RenderFragment)(form =>
        {
            // The fields are written inline, so sequence numbers 13 to 36 run straight through
            // without regions; each must stay unique within this fragment.
            form.OpenComponent<MudTextField<string>>(13);
            form.AddComponentParameter(14, "Class", "mb-8");
            form.AddComponentParameter(15, "Label", "New Email");
            form.AddComponentParameter(16, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => ChangeEmailLinkRequest.Email));
            form.AddComponentParameter(17, "InputType", InputType.Email);
            form.AddComponentParameter(18, "AdornmentIcon", Icons.Material.Filled.Email);
            form.AddComponentParameter(19, "AdornmentColor", Color.Primary);
            form.AddComponentParameter(20, "Adornment", Adornment.End);
            form.AddComponentParameter(21, "Immediate", true);
            form.AddComponentParameter(22, "Required", true);
            form.AddComponentParameter(23, "Value", ChangeEmailLinkRequest.Email);
            // The callback has this as its receiver, so each change re-renders the component; with
            // Immediate set that happens on every keystroke, keeping Value and the
            // ValidationResult given to the button current.
            form.AddComponentParameter(24, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => ChangeEmailLinkRequest.Email = value));
            form.CloseComponent();

            form.OpenComponent<MudTextField<string>>(25);
            form.AddComponentParameter(26, "Class", "mb-8");
            form.AddComponentParameter(27, "Label", "Password");
            form.AddComponentParameter(28, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => ChangeEmailLinkRequest.Password));
            form.AddComponentParameter(29, "InputType", InputType.Password);
            form.AddComponentParameter(30, "AdornmentIcon", Icons.Material.Filled.Lock);
            form.AddComponentParameter(31, "AdornmentColor", Color.Primary);
            form.AddComponentParameter(32, "Adornment", Adornment.End);
            form.AddComponentParameter(33, "Immediate", true);
            form.AddComponentParameter(34, "Required", true);
            form.AddComponentParameter(35, "Value", ChangeEmailLinkRequest.Password);
            form.AddComponentParameter(36, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => ChangeEmailLinkRequest.Password = value));
            form.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenElement(37, "div");
        builder.AddAttribute(38, "class", "mt-8");
        builder.OpenComponent<SubmitFormButton>(39);
        builder.AddComponentParameter(40, "ValidationResult", ChangeEmailLinkRequest.ValidationResult);
        builder.AddComponentParameter(41, "OnSubmitAsync", new Func<Task>(SendChangeEmailLink));
        builder.AddComponentParameter(42, "ButtonText", "Send Email Confirmation");
        builder.CloseComponent();
        builder.CloseElement();

        // When the flag is false, sequence numbers 43 to 49 are absent from the tree, and the diff
        // removes the alert if it was shown before.
        if (ShowSuccessMessage)
        {
            builder.OpenComponent<MudAlert>(43);
            builder.AddComponentParameter(44, "Severity", Severity.Success);
            builder.AddComponentParameter(45, "ChildContent", (RenderFragment)(alert =>
            {
                alert.OpenComponent<MudText>(46);
                alert.AddComponentParameter(47, "Typo", Typo.subtitle1);
                alert.AddComponentParameter(48, "ChildContent", (RenderFragment)(content =>
                    content.AddContent(49, "Check your new email to confirm this change. We will not change the email until the new email confirmation is completed.")));
                alert.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<LoadingOverlay>(50);
        builder.AddComponentParameter(51, "Loading", LoadOverlay);
        builder.CloseComponent();
    }


    /// <summary>
    /// Submit handler given to SubmitFormButton: it returns silently when the request fails
    /// validation; otherwise it shows the overlay, awaits the service, reports the result and
    /// updates the local form state.
    /// </summary>
    private async Task SendChangeEmailLink()
    {
        if (!ChangeEmailLinkRequest.ValidationResult.IsValid)
            return;

        LoadOverlay = true;

        var result = await AccountEmailService.ChangeEmailLink(ChangeEmailLinkRequest);

        // The result goes to the snackbar handler whether or not it succeeded, together with the
        // success text and a true flag; the branch below only adjusts the form and the alert.
        SnackbarErrorHandler.ShowResult((IHttpResult)result, "New Email Confirmation Sent", true);

        if (result.Succeeded)
        {
            // A new request empties both fields on the next render, so the entered password does
            // not stay in the model after a success.
            ChangeEmailLinkRequest = new ChangeEmailLinkRequest();
            ShowSuccessMessage = true;
        }

        LoadOverlay = false;
        // Queues the render that hides the overlay and, after a success, shows the empty fields
        // and the alert.
        StateHasChanged();
    }


    /// <summary>
    /// The single model shared by the MudForm, both field bindings, the button's ValidationResult
    /// and the service call; it is reassigned rather than cleared after a success.
    /// </summary>
    private ChangeEmailLinkRequest ChangeEmailLinkRequest { get; set; } = new();
}
