/*
 * Renders a login card inside an EditForm and signs the user in through the injected
 * AuthenticationHandler. OnInitializedAsync creates the empty AuthenticationRequest model and
 * resolves the employee portal link. The two text fields write email and password into that model,
 * and a valid submit runs ExecuteLogin. ExecuteLogin sets LoadOverlay and ShowError, which the
 * render methods read to show the overlay and the error alert, and it navigates to the root on
 * success. The render tree is built by hand in three nested builders: the form shell, the paper
 * card, and the card contents.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using PRIVETEC.BusinessPortal.Client.Shared.Components;
using PRIVETEC.BusinessPortal.Shared.Authentication;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.RazorLib;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Shared.Forms
{
    public class LoginForm : ComponentBase
    {
        [Inject]
        public NavigationManager NavManager { get; set; } = default!;

        [Inject]
        public AuthenticationHandler AuthenticationHandler { get; set; } = default!;

        [Inject]
        private BrandingConfig BrandingConfig { get; set; } = default!;

        /// <summary>
        /// The form model is bound to the EditForm and mutated in place by the text fields'
        /// ValueChanged callbacks, so it must be created in OnInitializedAsync before the first
        /// render reads its Email and Password.
        /// </summary>
        public AuthenticationRequest UserAuthentication { get; set; } = default!;

        /// <summary>
        /// Passed to LoadingOverlay as its Loading parameter; it is true only while ExecuteLogin
        /// awaits the authentication call.
        /// </summary>
        public bool LoadOverlay { get; set; } = false;

        /// <summary>
        /// Gates the MudAlert in BuildLoginCard; ErrorMessage is only shown while this is true.
        /// </summary>
        public bool ShowError { get; set; } = false;
        public string ErrorMessage { get; set; } = default!;

        /// <summary>
        /// Left empty or whitespace, it hides the whole employee portal prompt in BuildLoginCard.
        /// </summary>
        public string EmployeePortalUrl { get; set; } = default!;

        protected override async Task OnInitializedAsync()
        {
            ShowError = false;

            UserAuthentication = new AuthenticationRequest();

            // When the branding domain flag is set, the link comes from the fixed external route;
            // otherwise it is fetched asynchronously from the branding config, and whatever comes
            // back decides whether the employee link is rendered.
            EmployeePortalUrl = BrandingConfig.IsNorraDorDomain
                ? ExternalRoutes.EmployeePortal.Url
                : await BrandingConfig.GetEmployeePortalBaseUrl();

            Console.WriteLine(EmployeePortalUrl);

            // Queues a render so the employee link condition is evaluated against the URL just
            // resolved.
            StateHasChanged();
        }

        /// <summary>
        /// Runs only from the EditForm's OnValidSubmit, so it is reached only after the form's
        /// validators accept the model.
        /// </summary>
        public async Task ExecuteLogin()
        {
            // Because the handler is an EventCallback bound to this component, Blazor re-renders
            // when the await below yields, so the overlay appears during authentication. Clearing
            // ShowError here also hides any alert left over from a previous failed attempt.
            LoadOverlay = true;
            ShowError = false;

            var result = await AuthenticationHandler.Authenticate(UserAuthentication);

            if (result.Succeeded)
            {
                // forceLoad false keeps this a client-side route change without reloading the app,
                // so in-memory state survives.
                NavManager.NavigateTo("/", forceLoad: false);
            }
            else
            {
                // The alert text comes straight from the failed result; it stays visible until the
                // next submit clears ShowError.
                ErrorMessage = result.Error.Message;
                ShowError = true;
            }

            // Reached on both outcomes so the overlay is removed; the render after the handler
            // completes picks up this value.
            LoadOverlay = false;
        }

        /// <summary>
        /// Sequence numbers passed to the builder are fixed constants per call site so the diffing
        /// algorithm can match frames between renders; they must stay unique and unchanged when
        /// editing, not be computed at runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(0);
            builder.AddComponentParameter(1, "Model", UserAuthentication);
            builder.AddComponentParameter(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, async () => await ExecuteLogin()));
            // EditForm's ChildContent expects a RenderFragment of EditContext; the context
            // argument is ignored and BuildFormContent renders inside the form, so its components
            // receive the form's cascaded EditContext.
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment<EditContext>)(context => new RenderFragment(BuildFormContent)));
            builder.CloseComponent();

            // Rendered as a sibling after the form rather than inside it, driven only by
            // LoadOverlay.
            builder.OpenComponent<LoadingOverlay>(4);
            builder.AddComponentParameter(5, "Loading", LoadOverlay);
            builder.CloseComponent();

            // Scoped styles for the card and header classes used in BuildFormContent and
            // BuildLoginCard, emitted as raw markup on every render.
            builder.AddMarkupContent(6,
                "<style>\n" +
                "    .login-card {\n" +
                "        background-color: white;\n" +
                "        border-radius: 0.4rem;\n" +
                "        width: 95vw;\n" +
                "        max-width: 450px;\n" +
                "        padding: 1.5rem;\n" +
                "    }\n\n" +
                "    .login-header {\n" +
                "        display: flex;\n" +
                "        flex-direction: column;\n" +
                "        justify-content: center;\n" +
                "    }\n\n" +
                "        .login-header .login-logo {\n" +
                "            max-width: 90%;\n" +
                "            margin-bottom: 1.75rem;\n" +
                "        }\n" +
                "</style>");
        }

        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // Hooks data annotation validation into the cascaded EditContext; OnValidSubmit fires
            // only when it reports no errors.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenComponent<MudPaper>(1);
            builder.AddComponentParameter(2, "Elevation", 8);
            builder.AddComponentParameter(3, "Class", "login-card");
            // The card body is passed as a method group fragment, so BuildLoginCard runs each time
            // MudPaper renders its content and sees the current ShowError and ErrorMessage.
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment)BuildLoginCard);
            builder.CloseComponent();
        }

        private void BuildLoginCard(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "Class", "login-header mb-16");

            builder.OpenElement(2, "img");
            builder.AddAttribute(3, "class", "login-logo mx-auto");
            builder.AddAttribute(4, "src", BrandingConfig.LogoPath);
            builder.AddAttribute(5, "alt", "Logo");
            builder.CloseElement();

            builder.OpenComponent<MudText>(6);
            builder.AddComponentParameter(7, "Class", "mx-auto");
            builder.AddComponentParameter(8, "Align", Align.Center);
            builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(0, "Welcome to the ");
                text.AddContent(1, BrandingConfig.CompanyName);
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudText>(10);
            builder.AddComponentParameter(11, "Class", "mx-auto");
            builder.AddComponentParameter(12, "Align", Align.Center);
            builder.AddComponentParameter(13, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Business Portal")));
            builder.CloseComponent();

            builder.CloseElement();

            // Sequence numbers 14 to 18 are skipped entirely when no error is pending; the fixed
            // numbering lets the diff add or drop the alert without disturbing the fields that
            // follow.
            if (ShowError)
            {
                builder.OpenComponent<MudAlert>(14);
                builder.AddComponentParameter(15, "Class", "mb-6");
                builder.AddComponentParameter(16, "Severity", Severity.Error);
                builder.AddComponentParameter(17, "Dense", true);
                builder.AddComponentParameter(18, "ChildContent", (RenderFragment)(alert => alert.AddContent(0, ErrorMessage)));
                builder.CloseComponent();
            }

            builder.OpenComponent<MudTextField<string>>(19);
            builder.AddComponentParameter(20, "Class", "mb-8");
            builder.AddComponentParameter(21, "Label", "Email");
            builder.AddComponentParameter(22, "Adornment", Adornment.End);
            builder.AddComponentParameter(23, "AdornmentIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 12c2.21 0 4-1.79 4-4s-1.79-4-4-4-4 1.79-4 4 1.79 4 4 4zm0 2c-2.67 0-8 1.34-8 4v2h16v-2c0-2.66-5.33-4-8-4z\"/>");
            builder.AddComponentParameter(24, "AdornmentColor", Color.Primary);
            builder.AddComponentParameter(25, "InputType", InputType.Email);
            // The For expression tells the field which model property to look up validation
            // messages for in the EditContext.
            builder.AddComponentParameter(26, "For", (Expression<Func<string>>)(() => UserAuthentication.Email));
            builder.AddComponentParameter(27, "Variant", Variant.Outlined);
            builder.AddComponentParameter(28, "Margin", Margin.Dense);
            // Value and ValueChanged together form a manual two-way binding: typing writes into
            // UserAuthentication, and the next render feeds the stored value back.
            builder.AddComponentParameter(29, "Value", UserAuthentication.Email);
            builder.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { UserAuthentication.Email = value; }));
            builder.CloseComponent();

            builder.OpenComponent<MudTextField<string>>(31);
            builder.AddComponentParameter(32, "Label", "Password");
            builder.AddComponentParameter(33, "Adornment", Adornment.End);
            builder.AddComponentParameter(34, "AdornmentIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M18 8h-1V6c0-2.76-2.24-5-5-5S7 3.24 7 6v2H6c-1.1 0-2 .9-2 2v10c0 1.1.9 2 2 2h12c1.1 0 2-.9 2-2V10c0-1.1-.9-2-2-2zm-6 9c-1.1 0-2-.9-2-2s.9-2 2-2 2 .9 2 2-.9 2-2 2zm3.1-9H8.9V6c0-1.71 1.39-3.1 3.1-3.1 1.71 0 3.1 1.39 3.1 3.1v2z\"/>");
            builder.AddComponentParameter(35, "AdornmentColor", Color.Primary);
            builder.AddComponentParameter(36, "InputType", InputType.Password);
            // Same binding pattern as the email field, targeting the Password property with masked
            // input.
            builder.AddComponentParameter(37, "For", (Expression<Func<string>>)(() => UserAuthentication.Password));
            builder.AddComponentParameter(38, "Variant", Variant.Outlined);
            builder.AddComponentParameter(39, "Margin", Margin.Dense);
            builder.AddComponentParameter(40, "Value", UserAuthentication.Password);
            builder.AddComponentParameter(41, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { UserAuthentication.Password = value; }));
            builder.CloseComponent();

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "d-flex justify-end mt-2");
            builder.OpenComponent<MudLink>(44);
            builder.AddComponentParameter(45, "Typo", Typo.body2);
            builder.AddComponentParameter(46, "Color", Color.Info);
            builder.AddComponentParameter(47, "Href", "/password-reset");
            builder.AddComponentParameter(48, "ChildContent", (RenderFragment)(link => link.AddContent(0, "Forgot Password?")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<MudButton>(49);
            builder.AddComponentParameter(50, "Class", "mt-10 mb-4");
            // A submit-type button triggers the EditForm's validation and, if it passes,
            // OnValidSubmit.
            builder.AddComponentParameter(51, "ButtonType", ButtonType.Submit);
            builder.AddComponentParameter(52, "Variant", Variant.Filled);
            builder.AddComponentParameter(53, "Color", Color.Primary);
            builder.AddComponentParameter(54, "FullWidth", true);
            builder.AddComponentParameter(55, "ChildContent", (RenderFragment)(button => button.AddMarkupContent(0, "\n            Login\n        ")));
            builder.CloseComponent();

            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "Class", "d-flex flex-column justify-center");

            // For example, a URL of null, empty or only spaces skips sequence numbers 58 to 62,
            // leaving just the sign-up prompt in this container.
            if (!string.IsNullOrWhiteSpace(EmployeePortalUrl))
            {
                builder.OpenComponent<MudText>(58);
                builder.AddComponentParameter(59, "Typo", Typo.body2);
                builder.AddComponentParameter(60, "Align", Align.Center);
                builder.AddComponentParameter(61, "Class", "mt-3");
                builder.AddComponentParameter(62, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddMarkupContent(0, "\n                    Are you an employee?\n                    ");
                    text.OpenComponent<MudLink>(1);
                    text.AddComponentParameter(2, "Typo", Typo.body2);
                    text.AddComponentParameter(3, "Color", Color.Info);
                    text.AddComponentParameter(4, "Href", EmployeePortalUrl);
                    // Opens the employee portal in a new browser tab, leaving this login page in
                    // place.
                    text.AddComponentParameter(5, "Target", "_blank");
                    text.AddComponentParameter(6, "ChildContent", (RenderFragment)(link => link.AddMarkupContent(0, "\n                        Employee Portal\n                    ")));
                    text.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenComponent<MudText>(63);
            builder.AddComponentParameter(64, "Typo", Typo.body2);
            builder.AddComponentParameter(65, "Align", Align.Center);
            builder.AddComponentParameter(66, "Class", "mt-3");
            builder.AddComponentParameter(67, "ChildContent", (RenderFragment)(text =>
            {
                text.AddMarkupContent(0, "\n                Don't have an account?\n                ");
                text.OpenComponent<MudLink>(1);
                text.AddComponentParameter(2, "Typo", Typo.body2);
                text.AddComponentParameter(3, "Color", Color.Info);
                // The sign-up link always renders, unlike the employee link, and points at the
                // shared register route.
                text.AddComponentParameter(4, "Href", GeneralRoutes.Register.Url);
                text.AddComponentParameter(5, "ChildContent", (RenderFragment)(link => link.AddMarkupContent(0, "\n                    Sign up\n                ")));
                text.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }
    }
}
