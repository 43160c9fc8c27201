/*
 * Blazor component that lets the logged-in user edit their first and last name. It loads the user
 * into the Fluxor store on init, binds the text fields straight to the store's LoggedInUser
 * object, and on submit sends a User built from it to the account service. On success the returned
 * user is dispatched back to the store, and a toast reports the outcome. The render tree is built
 * by hand, so its sequence numbers must stay fixed literals for Blazor's diffing.
 */
using PRIVETEC.BusinessPortal.Client.Helpers.Base;
using PRIVETEC.BusinessPortal.Client.Shared.Components;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared;
using PRIVETEC.Shared.Client.Store.Queries.Users;
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase;
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase.Actions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Users;
using PRIVETEC.Shared.Validators;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Linq.Expressions;

namespace PRIVETEC.BusinessPortal.Client.Pages.Account.Options
{
    public class UpdateAccountInfo : ComponentBase
    {
        #region - Dependency Injection -

        [Inject]
        public ISnackbar Snackbar { get; set; }

        [Inject]
        public IAccountService AccountService { get; set; }

        [Inject]
        public IErrorHandler ErrorHandler { get; set; }

        [Inject]
        public IDispatcher Dispatcher { get; set; }

        [Inject]
        public LoggedInUserQueries LoggedInUserQueries { get; set; }

        [Inject]
        public IState<LoggedInUserState> LoggedInUserState { get; set; }

        #endregion - Dependency Injection -

        /// <summary>
        /// Read from the store on every access. It is null until the user has loaded, and
        /// BuildRenderTree shows a placeholder in that case.
        /// </summary>
        public LoggedInUser LoggedInUser => LoggedInUserState.Value.LoggedInUser;

        /// <summary>
        /// Validates a User built from the current values on each access. BuildRenderTree reads it
        /// only after its null check, so it is not evaluated while loading.
        /// </summary>
        public bool CanSubmit => ModelValidator.Validate(new User(LoggedInUser)).Succeeded;

        protected override async Task OnInitializedAsync()
        {
            // Fetches the user into the store. Blazor can render before this await finishes, which
            // is why the render tree copes with a null user.
            await LoggedInUserQueries.Get(false, true);
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Re-checks validity because the method can run apart from the button's Disabled state.
        /// Invalid input returns with no request and no toast.
        /// </summary>
        public async Task UpdateUser()
        {
            if (!CanSubmit)
                return;
            var userUpdate = new User(LoggedInUser);
            var result = await AccountService.Update(userUpdate);
            ErrorHandler.ShowResult_Snackbar(
                httpResult: result,
                successMessage: "User's account updated successfully");
            // On success the server's user is converted and dispatched to the store. On failure
            // nothing is dispatched, and the locally typed names stay in the store object.
            if (result.Succeeded)
            {
                var loggedInUser = result.Data.ToLoggedInUser();
                Dispatcher.Dispatch(new UpdateLoggedInUserAction(loggedInUser));
            }
        }

        /// <summary>
        /// Sequence numbers are literals in source order so Blazor can match nodes between renders;
        /// computed or reused numbers defeat that matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudText>(0);
            builder.AddAttribute(1, "Typo", Typo.h5);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(title =>
                title.AddMarkupContent(3, "Update Account")));
            builder.CloseComponent();

            builder.OpenComponent<MudText>(4);
            builder.AddAttribute(5, "Typo", Typo.body1);
            builder.AddAttribute(6, "Class", "mb-16");
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(description =>
                description.AddMarkupContent(8,
                    "For password and email changes, use the \"Change Password\" and \"Change Email\"\n    options tabs instead.")));
            builder.CloseComponent();

            // While loading, only the heading, description and placeholder render; the early
            // return skips the form and the button.
            if (LoggedInUser == null)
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
                form.OpenElement(15, "div");
                form.AddAttribute(16, "class", "d-flex");

                form.OpenComponent<MudTextField<string>>(17);
                form.AddAttribute(18, "Class", "mb-14");
                form.AddAttribute(19, "Label", "First Name");
                // For links the field to FirstName so validation messages attach to it.
                form.AddAttribute(20, "For", (Expression<Func<string>>)(() => LoggedInUser.FirstName));
                // Immediate sends each keystroke through ValueChanged, so the button's state
                // follows typing instead of waiting for blur.
                form.AddAttribute(21, "Immediate", true);
                form.AddAttribute(22, "Required", true);
                form.AddAttribute(23, "Value", LoggedInUser.FirstName);
                // Writes straight into the store's user object, not a local copy. The store gets
                // no action until a successful submit dispatches one.
                form.AddAttribute(24, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, value => LoggedInUser.FirstName = value));
                form.CloseComponent();

                form.OpenComponent<MudTextField<string>>(25);
                form.AddAttribute(26, "Class", "mb-14");
                form.AddAttribute(27, "Label", "Last Name");
                form.AddAttribute(28, "For", (Expression<Func<string>>)(() => LoggedInUser.LastName));
                form.AddAttribute(29, "AdornmentIcon",
                    "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 12c2.21 0 4-1.79 4-4s-1.79-4-4-4-4 1.79-4 4 1.79 4 4 4zm0 2c-2.67 0-8 1.34-8 4v2h16v-2c0-2.66-5.33-4-8-4z\"/>");
                form.AddAttribute(30, "AdornmentColor", Color.Primary);
                form.AddAttribute(31, "Adornment", Adornment.End);
                form.AddAttribute(32, "Immediate", true);
                form.AddAttribute(33, "Required", true);
                form.AddAttribute(34, "Value", LoggedInUser.LastName);
                form.AddAttribute(35, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, value => LoggedInUser.LastName = value));
                form.CloseComponent();

                form.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudButton>(36);
            builder.AddAttribute(37, "Class", "mb-16");
            builder.AddAttribute(38, "Variant", Variant.Filled);
            builder.AddAttribute(39, "Color", Color.Primary);
            builder.AddAttribute(40, "FullWidth", true);
            // Evaluated during render. Each edit re-renders this component because the callbacks
            // use it as receiver, which refreshes this value.
            builder.AddAttribute(41, "Disabled", !CanSubmit);
            builder.AddAttribute(42, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, UpdateUser));
            builder.AddAttribute(43, "ChildContent", (RenderFragment)(label =>
                label.AddMarkupContent(44, "Update Account")));
            builder.CloseComponent();
        }
    }
}
