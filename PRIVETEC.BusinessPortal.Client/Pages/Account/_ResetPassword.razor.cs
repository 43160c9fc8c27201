/*
 * Renders a password reset page with two modes, building its MudBlazor components by hand in
 * BuildRenderTree. When the tokenId and token query values are both present, they are copied into
 * ResetPasswordData, and the page shows a new-password form that submits through
 * AccountService.ResetPassword. Otherwise it shows an email form that submits through
 * AccountService.SendPasswordResetLink. Each submit stores the result's Succeeded flag, and on the
 * next render the form is replaced by a matching confirmation view. OnInitialized must create both
 * data objects before OnParametersSetAsync writes into ResetPasswordData and before any render
 * reads them.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.BusinessPortal.Client.Helpers.Base;
using PRIVETEC.BusinessPortal.Client.Validation;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Validators;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Account;

/// <summary>
/// Shown inside LoginLayout at /password-reset. Both query values below are optional, and when
/// either is missing or blank the page uses its email-request mode.
/// </summary>
[Layout(typeof(LoginLayout))]
[Route("/password-reset")]
public class _ResetPassword : ComponentBase
{
    [Inject] public ISnackbar Snackbar { get; set; } = default!;
    [Inject] public IAccountService AccountService { get; set; } = default!;
    [Inject] public IErrorHandler ErrorHandler { get; set; } = default!;

    /// <summary>
    /// Filled from the tokenId query value, whatever the property name suggests. On this page it is
    /// read only by AreParametersValid and to fill ResetPasswordData.TokenId.
    /// </summary>
    [Parameter, SupplyParameterFromQuery(Name = "tokenId")] public string UserId { get; set; } = default!;
    [Parameter, SupplyParameterFromQuery(Name = "token")] public string Token { get; set; } = default!;
    public SendPasswordResetLinkData SendPasswordResetLinkData { get; set; } = default!;
    /// <summary>
    /// Picks the page mode on every render. Both values must be non-null and contain a
    /// non-whitespace character, so ?tokenId=abc&amp;token= (empty token) falls back to the email
    /// form.
    /// </summary>
    public bool AreParametersValid =>
        !string.IsNullOrWhiteSpace(UserId) 
        && !string.IsNullOrWhiteSpace(Token);
    /// <summary>
    /// Read through the reset button's Disabled attribute on each render, so each keystroke that
    /// updates ResetPasswordData runs ModelValidator.Validate again on the whole object.
    /// </summary>
    public bool CanSubmitReset => ModelValidator.Validate(ResetPasswordData).Succeeded;
    /// <summary>
    /// Passes only the email string to the validator, not the whole SendPasswordResetLinkData
    /// object. The send button stays disabled until that check succeeds.
    /// </summary>
    public bool CanSubmitSend => ModelValidator.Validate(SendPasswordResetLinkData.Email).Succeeded;
    public ResetPasswordData ResetPasswordData { get; set; } = default!;
    /// <summary>
    /// Both flags start false in OnInitialized and are set only from a service result's Succeeded
    /// value, so a failed call keeps the form view.
    /// </summary>
    public bool PasswordResetSucceeded { get; set; } = default!;
    public bool SendResetLinkSucceeded { get; set; } = default!;

    /// <summary>
    /// Runs once, before the first parameter pass and render. The data objects must exist by then,
    /// because OnParametersSetAsync and the render code use them without null checks.
    /// </summary>
    protected override void OnInitialized()
    {
        ResetPasswordData = new();
        PasswordResetSucceeded = false;
        SendResetLinkSucceeded = false;
        SendPasswordResetLinkData = new();
        base.OnInitialized();
    }

    /// <summary>
    /// Runs after every parameter set, including the first. Copying here picks up the query values
    /// that Blazor supplies as parameters.
    /// </summary>
    protected async override Task OnParametersSetAsync()
    {
        if (AreParametersValid)
        {
            ResetPasswordData.TokenId = UserId;
            ResetPasswordData.Token = Token;
        }
        await base.OnParametersSetAsync();
    }

    /// <summary>
    /// Bound to the reset button's OnClick. The EventCallback is created with this component as
    /// receiver, so Blazor re-renders after the task completes; that is how a true
    /// PasswordResetSucceeded replaces the form with the confirmation.
    /// </summary>
    public async Task ResetPassword()
    {
        // Sends the token pair copied in OnParametersSetAsync together with the two passwords
        // typed into the form.
        var result = await AccountService.ResetPassword(ResetPasswordData);
        // The result goes to ErrorHandler for snackbar display, with a custom success text in this
        // case.
        ErrorHandler.ShowResult_Snackbar(result, successMessage: "Password reset sucessfully");
        PasswordResetSucceeded = result.Succeeded;
    }

    /// <summary>
    /// Works like ResetPassword but gives no custom success text. After success the next render
    /// shows BuildSendSucceeded, because AreParametersValid is false in this mode.
    /// </summary>
    public async Task SendPasswordResetLink()
    {
        var result = await AccountService.SendPasswordResetLink(SendPasswordResetLinkData);
        ErrorHandler.ShowResult_Snackbar(result);
        SendResetLinkSucceeded = result.Succeeded;
    }

    /// <summary>
    /// Sequence numbers are constants tied to each source position, so the renderer can match
    /// frames between renders. The four helper methods write into the same fragment and use
    /// non-overlapping ranges (4–27, 29–76, 78–86, 88–124), so switching branches is seen as
    /// different content.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddAttribute(1, "Elevation", 8);
        builder.AddAttribute(2, "Class", "pa-8 ma-0");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
        {
            // Example: /password-reset?tokenId=a&token=b shows the reset form, or its confirmation
            // once PasswordResetSucceeded is true. /password-reset shows the email form until
            // SendResetLinkSucceeded turns it into the notice.
            if (AreParametersValid)
            {
                if (PasswordResetSucceeded)
                    BuildResetSucceeded(paper);
                else
                    BuildResetForm(paper);
            }
            else if (SendResetLinkSucceeded)
            {
                BuildSendSucceeded(paper);
            }
            else
            {
                BuildSendForm(paper);
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps plain text as a RenderFragment for ChildContent. Sequence 0 does not clash with the
    /// outer numbers, because each fragment builds its own frame sequence.
    /// </summary>
    private static RenderFragment Text(string text) => builder => builder.AddContent(0, text);

    /// <summary>
    /// Confirmation after a successful reset: a heading, an explanation, and a button whose Href
    /// navigates to /login.
    /// </summary>
    private void BuildResetSucceeded(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudElement>(4);
        builder.AddAttribute(5, "HtmlTag", "div");
        builder.AddAttribute(6, "Class", "d-flex flex-column");
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudText>(8);
            content.AddAttribute(9, "Typo", Typo.h5);
            content.AddAttribute(10, "Align", Align.Center);
            content.AddAttribute(11, "Color", Color.Success);
            content.AddAttribute(12, "Class", "mb-8");
            content.AddAttribute(13, "ChildContent", Text("Password Reset"));
            content.CloseComponent();

            content.OpenComponent<MudText>(16);
            content.AddAttribute(17, "Typo", Typo.body1);
            content.AddAttribute(18, "Align", Align.Center);
            content.AddAttribute(19, "ChildContent", Text("Your account's password has been reset and you can continue to use your PRIVETEC portal account."));
            content.CloseComponent();

            content.OpenComponent<MudButton>(22);
            content.AddAttribute(23, "Class", "mt-16 mx-auto");
            content.AddAttribute(24, "Variant", Variant.Filled);
            content.AddAttribute(25, "Color", Color.Primary);
            content.AddAttribute(26, "Href", "/login");
            content.AddAttribute(27, "ChildContent", Text("Go To Login"));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Two password inputs stacked in an inner flex column, followed by a submit button that is
    /// disabled while CanSubmitReset is false.
    /// </summary>
    private void BuildResetForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudElement>(29);
        builder.AddAttribute(30, "HtmlTag", "div");
        builder.AddAttribute(31, "Class", "d-flex flex-column");
        builder.AddAttribute(32, "Style", "max-width: 350px;");
        builder.AddAttribute(33, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudText>(34);
            content.AddAttribute(35, "Typo", Typo.h5);
            content.AddAttribute(36, "Align", Align.Center);
            content.AddAttribute(37, "Class", "mb-12");
            content.AddAttribute(38, "ChildContent", Text("Reset Password"));
            content.CloseComponent();

            content.OpenComponent<MudElement>(41);
            content.AddAttribute(42, "HtmlTag", "div");
            content.AddAttribute(43, "Class", "d-flex flex-column");
            content.AddAttribute(44, "ChildContent", (RenderFragment)(fields =>
            {
                fields.OpenComponent<MudTextField<string>>(45);
                fields.AddAttribute(46, "Class", "mb-8");
                fields.AddAttribute(47, "Label", "New Password");
                // Passes PasswordValidator's Validation member as the field's validation function,
                // so MudBlazor can check the typed value and show field errors.
                fields.AddAttribute(48, "Validation", new PasswordValidator().Validation);
                fields.AddAttribute(49, "InputType", InputType.Password);
                fields.AddAttribute(50, "AdornmentIcon", Icons.Material.Filled.Lock);
                fields.AddAttribute(51, "AdornmentColor", Color.Primary);
                fields.AddAttribute(52, "Adornment", Adornment.End);
                fields.AddAttribute(53, "Immediate", true);
                fields.AddAttribute(54, "Required", true);
                fields.AddAttribute(55, "Value", ResetPasswordData.Password);
                // Writes straight into ResetPasswordData. With Immediate set, the value updates as
                // the user types, so CanSubmitReset sees the current text on the next render.
                fields.AddAttribute(56, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ResetPasswordData.Password = value));
                fields.CloseComponent();

                fields.OpenComponent<MudTextField<string>>(58);
                fields.AddAttribute(59, "Class", "mb-8");
                fields.AddAttribute(60, "Label", "Confirm New Password");
                fields.AddAttribute(61, "InputType", InputType.Password);
                fields.AddAttribute(62, "AdornmentIcon", Icons.Material.Filled.Lock);
                fields.AddAttribute(63, "AdornmentColor", Color.Primary);
                fields.AddAttribute(64, "Adornment", Adornment.End);
                fields.AddAttribute(65, "Immediate", true);
                fields.AddAttribute(66, "Required", true);
                fields.AddAttribute(67, "Value", ResetPasswordData.ConfirmPassword);
                fields.AddAttribute(68, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ResetPasswordData.ConfirmPassword = value));
                fields.CloseComponent();
            }));
            content.CloseComponent();

            content.OpenComponent<MudButton>(70);
            content.AddAttribute(71, "Class", "mt-16 mx-auto");
            content.AddAttribute(72, "Variant", Variant.Filled);
            content.AddAttribute(73, "Color", Color.Primary);
            // Negated because MudButton takes a Disabled flag. The value is computed once per
            // render, so it reflects the fields only as of the latest re-render.
            content.AddAttribute(74, "Disabled", !CanSubmitReset);
            content.AddAttribute(75, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ResetPassword));
            content.AddAttribute(76, "ChildContent", Text("Reset Password"));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Shown after SendPasswordResetLink succeeds. The wording does not say whether the email
    /// belongs to an account.
    /// </summary>
    private void BuildSendSucceeded(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudElement>(78);
        builder.AddAttribute(79, "HtmlTag", "div");
        builder.AddAttribute(80, "Class", "d-flex flex-column");
        builder.AddAttribute(81, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudText>(82);
            content.AddAttribute(83, "Class", "mb-8");
            content.AddAttribute(84, "Typo", Typo.body1);
            content.AddAttribute(85, "Align", Align.Center);
            content.AddAttribute(86, "ChildContent", Text("If an account with this email exists, we will send an email with a link to reset the password."));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Email request form, used when the page has no valid token pair. The field writes into
    /// SendPasswordResetLinkData.Email and the button calls SendPasswordResetLink.
    /// </summary>
    private void BuildSendForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudElement>(88);
        builder.AddAttribute(89, "HtmlTag", "div");
        builder.AddAttribute(90, "Class", "d-flex flex-column");
        builder.AddAttribute(91, "Style", "max-width: 350px;");
        builder.AddAttribute(92, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudText>(93);
            content.AddAttribute(94, "Class", "mb-8");
            content.AddAttribute(95, "Typo", Typo.h5);
            content.AddAttribute(96, "Align", Align.Center);
            content.AddAttribute(97, "ChildContent", Text("Account email"));
            content.CloseComponent();

            content.OpenComponent<MudText>(100);
            content.AddAttribute(101, "Class", "mb-8");
            content.AddAttribute(102, "Typo", Typo.body1);
            content.AddAttribute(103, "ChildContent", Text("If an account with the email provided exists, we will send an email with a link to reset the password."));
            content.CloseComponent();

            content.OpenComponent<MudTextField<string>>(106);
            content.AddAttribute(107, "Class", "mb-4");
            content.AddAttribute(108, "Label", "Account Email");
            // Gives MudBlazor the bound member as an expression, so it can link validation for
            // SendPasswordResetLinkData.Email to this input.
            content.AddAttribute(109, "For", (Expression<Func<string>>)(() => SendPasswordResetLinkData.Email));
            content.AddAttribute(110, "AdornmentIcon", Icons.Material.Filled.Email);
            content.AddAttribute(111, "AdornmentColor", Color.Primary);
            content.AddAttribute(112, "Adornment", Adornment.End);
            content.AddAttribute(113, "Immediate", true);
            content.AddAttribute(114, "Required", true);
            content.AddAttribute(115, "Value", SendPasswordResetLinkData.Email);
            content.AddAttribute(116, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SendPasswordResetLinkData.Email = value));
            content.CloseComponent();

            content.OpenComponent<MudButton>(118);
            content.AddAttribute(119, "Class", "mx-auto mt-16");
            content.AddAttribute(120, "Variant", Variant.Filled);
            content.AddAttribute(121, "Color", Color.Primary);
            // Stays disabled until CanSubmitSend passes. It is checked again on each re-render
            // caused by the email field's ValueChanged callback.
            content.AddAttribute(122, "Disabled", !CanSubmitSend);
            content.AddAttribute(123, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SendPasswordResetLink));
            content.AddAttribute(124, "ChildContent", Text("Reset Password"));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

}
