/*
 * Blazor component for changing the account email. The user enters their password and a new
 * address, and a valid form sends a confirmation request through the account service, with a toast
 * for the outcome. Input lives in a NewEmail instance created in OnInitialized; both fields write
 * into it, and CanSubmit validates it on each render to enable the button. The render tree is
 * built by hand with fixed, literal sequence numbers.
 */
using PRIVETEC.BusinessPortal.Client.Helpers.Base;
using PRIVETEC.BusinessPortal.Client.Shared.Components;
using PRIVETEC.BusinessPortal.Client.Validation;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Validators;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Linq.Expressions;

namespace PRIVETEC.BusinessPortal.Client.Pages.Account.Options
{
    public class UpdateEmail : ComponentBase
    {
        #region - Dependency Injection -

        [Microsoft.AspNetCore.Components.Inject]
        public IAccountService AccountService { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        public IErrorHandler ErrorHandler { get; set; }

        #endregion - Dependency Injection -

        /// <summary>
        /// Public and settable. If it is null, the page shows the loading placeholder instead of
        /// the form.
        /// </summary>
        public NewEmail NewEmail { get; set; }

        /// <summary>
        /// Runs ModelValidator on every access; BuildRenderTree reads it only after its null check.
        /// </summary>
        public bool CanSubmit => ModelValidator.Validate(NewEmail).Succeeded;

        /// <summary>
        /// Runs before the first render, so the form appears on the first pass.
        /// </summary>
        protected override void OnInitialized()
        {
            NewEmail = new NewEmail();
            base.OnInitialized();
        }

        /// <summary>
        /// Returns silently when invalid. Whatever the outcome, the entered password and address
        /// stay in NewEmail, since nothing clears them.
        /// </summary>
        public async Task SendUpdateEmailConfirmation()
        {
            if (!CanSubmit)
                return;
            // The result's data is not used; only the toast reports success or failure.
            var result = await AccountService.SendUpdateEmailConfirmation(NewEmail);
            ErrorHandler.ShowResult_Snackbar(
                httpResult: result,
                successMessage: "New email confirmation sent. Check your new email address.");
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudText>(0);
            builder.AddAttribute(1, "Typo", Typo.h5);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(title =>
                title.AddMarkupContent(3, "Change Email")));
            builder.CloseComponent();

            builder.OpenComponent<MudText>(4);
            builder.AddAttribute(5, "Typo", Typo.body1);
            builder.AddAttribute(6, "Class", "mb-10");
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(description =>
                description.AddMarkupContent(8,
                    "Update your account's email. You will receive an email at the new address for confirmation.")));
            builder.CloseComponent();

            // The placeholder and early return skip the form and button while there is no model.
            if (NewEmail == null)
            {
                builder.OpenComponent<LoadingDataPlaceholder>(9);
                builder.AddAttribute(10, "Height", "100");
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<MudElement>(11);
            builder.AddAttribute(12, "HtmlTag", "div");
            builder.AddAttribute(13, "Class", "d-flex flex-column mb-8");
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(form =>
            {
                form.OpenComponent<MudTextField<string>>(15);
                form.AddAttribute(16, "Class", "mb-8");
                form.AddAttribute(17, "Label", "Password");
                // Inline messages for this field come from PasswordValidator's Validation
                // delegate.
                form.AddAttribute(18, "Validation", new PasswordValidator().Validation);
                // The password input type masks the typed characters.
                form.AddAttribute(19, "InputType", InputType.Password);
                form.AddAttribute(20, "AdornmentIcon",
                    "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M18 8h-1V6c0-2.76-2.24-5-5-5S7 3.24 7 6v2H6c-1.1 0-2 .9-2 2v10c0 1.1.9 2 2 2h12c1.1 0 2-.9 2-2V10c0-1.1-.9-2-2-2zm-6 9c-1.1 0-2-.9-2-2s.9-2 2-2 2 .9 2 2-.9 2-2 2zm3.1-9H8.9V6c0-1.71 1.39-3.1 3.1-3.1 1.71 0 3.1 1.39 3.1 3.1v2z\"/>");
                form.AddAttribute(21, "AdornmentColor", Color.Primary);
                form.AddAttribute(22, "Adornment", Adornment.End);
                // Immediate pushes each keystroke into NewEmail, so the button's state follows
                // typing.
                form.AddAttribute(23, "Immediate", true);
                form.AddAttribute(24, "Required", true);
                form.AddAttribute(25, "Value", NewEmail.Password);
                // With this component as receiver, each change re-renders it and re-evaluates
                // CanSubmit for the button.
                form.AddAttribute(26, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, value => NewEmail.Password = value));
                form.CloseComponent();

                form.OpenComponent<MudTextField<string>>(27);
                form.AddAttribute(28, "Class", "mb-8");
                form.AddAttribute(29, "Label", "New Email");
                // For ties the field to UpdatedEmail so validation messages attach to it.
                form.AddAttribute(30, "For", (Expression<Func<string>>)(() => NewEmail.UpdatedEmail));
                // Renders as a browser email input.
                form.AddAttribute(31, "InputType", InputType.Email);
                form.AddAttribute(32, "AdornmentIcon",
                    "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 4H4c-1.1 0-1.99.9-1.99 2L2 18c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6c0-1.1-.9-2-2-2zm0 4l-8 5-8-5V6l8 5 8-5v2z\"/>");
                form.AddAttribute(33, "AdornmentColor", Color.Primary);
                form.AddAttribute(34, "Adornment", Adornment.End);
                form.AddAttribute(35, "Immediate", true);
                form.AddAttribute(36, "Required", true);
                form.AddAttribute(37, "Value", NewEmail.UpdatedEmail);
                form.AddAttribute(38, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, value => NewEmail.UpdatedEmail = value));
                form.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudButton>(39);
            builder.AddAttribute(40, "Class", "mb-16");
            builder.AddAttribute(41, "Variant", Variant.Filled);
            builder.AddAttribute(42, "Color", Color.Primary);
            builder.AddAttribute(43, "FullWidth", true);
            // Recomputed on each render from CanSubmit, so an invalid form cannot be submitted by
            // clicking.
            builder.AddAttribute(44, "Disabled", !CanSubmit);
            // The same validity check runs again inside SendUpdateEmailConfirmation.
            builder.AddAttribute(45, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SendUpdateEmailConfirmation));
            builder.AddAttribute(46, "ChildContent", (RenderFragment)(label =>
                label.AddMarkupContent(47, "Update Email")));
            builder.CloseComponent();
        }
    }
}
