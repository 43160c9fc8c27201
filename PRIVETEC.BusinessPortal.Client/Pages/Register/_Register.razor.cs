/*
 * Registration page at /register, drawn from the Fluxor registration state. It lays out a
 * two-column grid: an info panel on one side, and on the other a form column with the step
 * timeline, the form for the current step, a terms checkbox and a sign-in link. The request object
 * is read from the state on each access and edited in place by the query-string referral code and
 * by the checkbox. As a FluxorComponent it re-renders when the injected state changes, so a new
 * step swaps the form that is shown.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.BusinessPortal.Client.Pages.Register.Components;
using PRIVETEC.BusinessPortal.Client.Pages.Register.Forms;
using PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.BusinessPortal.Shared.Registration;

namespace PRIVETEC.BusinessPortal.Client.Pages.Register;

[Layout(typeof(RegistrationLayout))]
[Route("/register")]
public class _Register : FluxorComponent
{
    /// <summary>
    /// Read through Value on every render, so the step and request shown come from the latest
    /// state.
    /// </summary>
    [Inject] public IState<RegistrationState> RegistrationState { get; set; }
    [Inject] public IDispatcher Dispatcher { get; set; }
    [CascadingParameter] public MudTheme Theme { get; set; }

    /// <summary>
    /// Filled from the query-string value named after this property, and null when the URL has no
    /// such key.
    /// </summary>
    [Parameter] [SupplyParameterFromQuery] public string? ReferralCode { get; set; }

    /// <summary>
    /// This is not a stored copy: each access returns the request held by the current state value,
    /// so writes through it change that object.
    /// </summary>
    public RegistrationRequest RegistrationRequest => RegistrationState.Value.RegistrationRequest;

    protected override void OnParametersSet()
    {
        // This runs on every parameter set, not just the first, so the referral code mirrors the
        // current query. With no referral code in the URL it is set to null, replacing any earlier
        // value.
        RegistrationRequest.ReferralCode = ReferralCode;
        base.OnParametersSet();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // An outer square paper with elevation 12 and no padding or margin wraps the whole layout.
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Elevation", 12);
        builder.AddComponentParameter(2, "Class", "pa-0 ma-0 w-100");
        builder.AddComponentParameter(3, "Outlined", false);
        builder.AddComponentParameter(4, "Square", true);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderGrid);
        builder.CloseComponent();
    }

    private void RenderGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            // Left column: hidden below the md breakpoint (d-none d-md-block) and half width from
            // md up, so small screens show only the form column.
            grid.OpenComponent<MudItem>(2);
            grid.AddComponentParameter(3, "Class", "d-none d-md-block pa-0");
            grid.AddComponentParameter(4, "md", 6);
            grid.AddComponentParameter(5, "xs", 12);
            grid.AddAttribute(6, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<InfoPanel>(7);
                item.CloseComponent();
            }));
            grid.CloseComponent();

            // The right column is shown at every size, full width on xs and half width from md. It
            // holds a full-height paper for the form.
            grid.OpenComponent<MudItem>(8);
            grid.AddComponentParameter(9, "Class", "pa-0");
            grid.AddComponentParameter(10, "md", 6);
            grid.AddComponentParameter(11, "xs", 12);
            grid.AddAttribute(12, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudPaper>(13);
                item.AddComponentParameter(14, "Elevation", 0);
                item.AddComponentParameter(15, "Class", "pa-0 ma-0");
                item.AddComponentParameter(16, "Outlined", false);
                item.AddComponentParameter(17, "Square", true);
                item.AddComponentParameter(18, "Height", "100%");
                item.AddAttribute(19, "ChildContent", (RenderFragment)RenderForm);
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderForm(RenderTreeBuilder builder)
    {
        // A vertical flex column that fills the height, with children in order: timeline, step
        // form, terms row, then the sign-in row.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column py-8 px-6");
        builder.AddAttribute(2, "style", "height: 100%;");

        builder.OpenComponent<RegisterStepsTimeline>(3);
        // The timeline gets the same step value that is used below to pick the form, so the two
        // change together.
        builder.AddComponentParameter(4, "RegistrationStep", RegistrationState.Value.RegistrationStep);
        builder.CloseComponent();

        // Only the form for the current step is rendered. Any step other than LoginInfo or
        // BusinessInfo shows neither form, but the terms and sign-in rows below are still shown.
        if (RegistrationState.Value.RegistrationStep == RegistrationStep.LoginInfo)
        {
            builder.OpenComponent<AccountInfo>(5);
            builder.AddComponentParameter(6, "RegistrationRequest", RegistrationRequest);
            builder.CloseComponent();
        }
        else if (RegistrationState.Value.RegistrationStep == RegistrationStep.BusinessInfo)
        {
            builder.OpenComponent<BusinessInfoForm>(7);
            builder.AddComponentParameter(8, "RegistrationRequest", RegistrationRequest);
            builder.CloseComponent();
        }

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "d-flex align-center justify-center gap-2 mt-2");
        // The checkbox value is TermsAccepted on the request's User, so User must be non-null
        // before this renders.
        builder.OpenComponent<MudCheckBox<bool>>(11);
        builder.AddComponentParameter(12, "Color", Color.Info);
        builder.AddComponentParameter(13, "Size", Size.Small);
        builder.AddComponentParameter(14, "Value", RegistrationRequest.User.TermsAccepted);
        // The callback writes the choice straight into the request held in the state. Its receiver
        // is this component, so the page re-renders after the change and the checkbox shows the
        // new value.
        builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<bool>(this, accepted =>
        {
            RegistrationRequest.User.TermsAccepted = accepted;
        }));
        builder.CloseComponent();
        builder.OpenComponent<MudText>(16);
        builder.AddComponentParameter(17, "Typo", Typo.body2);
        builder.AddAttribute(18, "ChildContent", (RenderFragment)(text =>
        {
            text.AddMarkupContent(19, "I agree to the ");
            // Each policy link takes its url and title from ExternalRoutes and is built by
            // PolicyLink, so it opens in a new tab.
            text.AddContent(20, PolicyLink(ExternalRoutes.TermsAndConditions.Url, ExternalRoutes.TermsAndConditions.Title));
            text.AddMarkupContent(21, " and ");
            text.AddContent(22, PolicyLink(ExternalRoutes.PrivacyPolicy.Url, ExternalRoutes.PrivacyPolicy.Title));
            text.AddMarkupContent(23, ".");
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(24, "div");
        // Shown only below md (d-block d-md-none), where the left info panel is hidden and this
        // row offers the way back to sign-in.
        builder.AddAttribute(25, "class", "d-block d-md-none mt-2");
        builder.OpenComponent<MudText>(26);
        builder.AddComponentParameter(27, "Align", Align.Center);
        builder.AddComponentParameter(28, "Class", "pt-6");
        builder.AddAttribute(29, "ChildContent", (RenderFragment)(text =>
        {
            text.AddMarkupContent(30, "Already have an account? ");
            text.OpenComponent<MudLink>(31);
            text.AddComponentParameter(32, "Href", GeneralRoutes.Login.Url);
            text.AddAttribute(33, "ChildContent", (RenderFragment)(link => link.AddMarkupContent(34, "Sign in")));
            text.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Returns a fragment for an info-coloured body2 link with Target _blank. The url and title are
    /// captured, so each call yields its own link.
    /// </summary>
    private static RenderFragment PolicyLink(string url, string title) => builder =>
    {
        builder.OpenComponent<MudLink>(0);
        builder.AddComponentParameter(1, "Href", url);
        builder.AddComponentParameter(2, "Target", "_blank");
        builder.AddComponentParameter(3, "Typo", Typo.body2);
        builder.AddComponentParameter(4, "Color", Color.Info);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(link => link.AddContent(6, title)));
        builder.CloseComponent();
    };
}
