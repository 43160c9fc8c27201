/*
 * Builds a full-height decorative panel for the registration page in C# render-tree code. The
 * panel is a borderless square MudPaper wrapping a gradient flex column that stacks the brand
 * logo, three feature blurbs and a sign-in prompt. BuildRenderTree only sets up the paper and
 * hands its body to RenderPanelContent. That method calls RenderFeature once per blurb and
 * RenderSignInPrompt for the footer text. Styling comes from the CSS strings declared as members,
 * and the only outside input is the injected BrandingConfig's dark logo path.
 */
using PRIVETEC.BusinessPortal.Client.Store.RegistrationUseCase;
using PRIVETEC.Shared.RazorLib;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Register.Components;

public class InfoPanel : ComponentBase
{
    /// <summary>
    /// Raw SVG inner markup passed straight to MudIcon's Icon parameter for the first feature
    /// blurb; the next two constants play the same role for the second and third blurbs.
    /// </summary>
    private const string PlatformIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M11.99 18.54l-7.37-5.73L3 14.07l9 7 9-7-1.63-1.27-7.38 5.74zM12 16l7.36-5.73L21 9l-9-7-9 7 1.63 1.27L12 16z\"/>";

    private const string AnalyticsIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><rect height=\"11\" width=\"4\" x=\"4\" y=\"9\"/><rect height=\"4\" width=\"4\" x=\"4\" y=\"4\"/><rect height=\"4\" width=\"4\" x=\"10\" y=\"7\"/><rect height=\"4\" width=\"4\" x=\"16\" y=\"10\"/><rect height=\"5\" width=\"4\" x=\"16\" y=\"15\"/><rect height=\"8\" width=\"4\" x=\"10\" y=\"12\"/></g></g>";

    private const string SupportIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M21,12.22C21,6.73,16.74,3,12,3c-4.69,0-9,3.65-9,9.28C2.4,12.62,2,13.26,2,14v2c0,1.1,0.9,2,2,2h1v-6.1 c0-3.87,3.13-7,7-7s7,3.13,7,7V19h-8v2h8c1.1,0,2-0.9,2-2v-1.22c0.59-0.31,1-0.92,1-1.64v-2.3C22,13.14,21.59,12.53,21,12.22z\"/><circle cx=\"9\" cy=\"13\" r=\"1\"/><circle cx=\"15\" cy=\"13\" r=\"1\"/><path d=\"M18,11.03C17.52,8.18,15.04,6,12.05,6c-3.03,0-6.29,2.51-6.03,6.45c2.47-1.01,4.33-3.21,4.86-5.89 C12.19,9.19,14.88,11,18,11.03z\"/></g></g>";

    /// <summary>
    /// Expression-bodied, so the string is rebuilt on each read; it styles the feature titles and
    /// the footer prompt, while the fields below are built once per component instance.
    /// </summary>
    private string _leftPanelTextCss => $"color: {Colors.Shades.White}";
    private string _leftPanelSubtextCss = $"color: {Colors.Gray.Lighten2};";
    private string _leftPanelTextLinkCss = $"color: {Colors.Green.Lighten4} !important";
    private string _leftPanelIconCss = $"fill: {Colors.Green.Darken1}";
    /// <summary>
    /// Gradient background for the column; height: 100% lets it fill the MudPaper, which is itself
    /// given Height 100%, so the mt-auto footer can sink to the bottom.
    /// </summary>
    private string _leftPanelCss = $"background: linear-gradient(135deg, rgba(40,81,58,1) 0%, rgba(15,40,26,1) 100%); height: 100%;";

    /// <summary>
    /// Supplied by dependency injection; the null! only silences nullable warnings, and
    /// LogoPathDark is read on every render.
    /// </summary>
    [Inject] BrandingConfig BrandingConfig { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Elevation", 0);
        builder.AddComponentParameter(2, "Class", "pa-0 ma-0");
        builder.AddComponentParameter(3, "Outlined", false);
        builder.AddComponentParameter(4, "Square", true);
        builder.AddComponentParameter(5, "Height", "100%");
        // Casting the method group to RenderFragment makes the panel body render inside the paper
        // as its child content.
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)RenderPanelContent);
        builder.CloseComponent();
    }

    private void RenderPanelContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column py-8 px-12");
        builder.AddAttribute(2, "style", _leftPanelCss);

        // The logo source comes from BrandingConfig, so the image follows the configured brand;
        // mr-auto keeps it left-aligned in the column.
        builder.OpenElement(3, "img");
        builder.AddAttribute(4, "class", "mb-16 mr-auto");
        builder.AddAttribute(5, "alt", "Logo");
        builder.AddAttribute(6, "style", "max-width: 17rem;");
        builder.AddAttribute(7, "src", BrandingConfig.LogoPathDark);
        builder.CloseElement();

        // Each blurb takes one outer sequence number; because RenderFeature opens a region, its
        // own numbers start at 0 again without clashing with the numbers used here.
        RenderFeature(builder, 8, PlatformIcon,
            "Unified Financial Platform",
            "All-in-one business software for payroll, payment processing, and business lending.");
        RenderFeature(builder, 9, AnalyticsIcon,
            "Detailed Business Analytics",
            "Advanced analytics tools for a deep-dive into your business' financial health.");
        RenderFeature(builder, 10, SupportIcon,
            "Excellent Customer Support",
            "Best-in-business remote and in-person technical customer support.");

        // mt-auto takes up the free space in the flex column, pushing this prompt to the bottom of
        // the panel.
        builder.OpenComponent<MudText>(11);
        builder.AddComponentParameter(12, "Align", Align.Center);
        builder.AddComponentParameter(13, "Class", "pt-12 mt-auto");
        builder.AddComponentParameter(14, "Style", _leftPanelTextCss);
        builder.AddComponentParameter(15, "ChildContent", (RenderFragment)RenderSignInPrompt);
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Emits one blurb: an icon, a subtitle-sized title and lighter body text, capped at 24rem
    /// wide. The region keeps the fixed inner numbers 0 to 15 apart for every call, so the diffing
    /// algorithm can match each blurb's elements across renders.
    /// </summary>
    private void RenderFeature(RenderTreeBuilder builder, int sequence, string icon, string title, string description)
    {
        builder.OpenRegion(sequence);

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mb-16 pr-14");
        builder.AddAttribute(2, "style", "max-width: 24rem;");

        builder.OpenComponent<MudIcon>(3);
        builder.AddComponentParameter(4, "Class", "mr-4");
        builder.AddComponentParameter(5, "Icon", icon);
        builder.AddComponentParameter(6, "Size", Size.Large);
        builder.AddComponentParameter(7, "Style", _leftPanelIconCss);
        builder.CloseComponent();

        builder.OpenComponent<MudText>(8);
        builder.AddComponentParameter(9, "Typo", Typo.subtitle1);
        builder.AddComponentParameter(10, "Style", _leftPanelTextCss);
        // The lambda captures title, so each blurb's MudText shows its own string.
        builder.AddComponentParameter(11, "ChildContent", (RenderFragment)(text => text.AddContent(0, title)));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(12);
        builder.AddComponentParameter(13, "Typo", Typo.body1);
        builder.AddComponentParameter(14, "Style", _leftPanelSubtextCss);
        builder.AddComponentParameter(15, "ChildContent", (RenderFragment)(text => text.AddContent(0, description)));
        builder.CloseComponent();

        builder.CloseElement();

        builder.CloseRegion();
    }

    private void RenderSignInPrompt(RenderTreeBuilder builder)
    {
        // The trailing space separates the plain text from the link, which navigates to /login
        // with the light green link style.
        builder.AddContent(0, "Already have an account? ");
        builder.OpenComponent<MudLink>(1);
        builder.AddComponentParameter(2, "Href", "/login");
        builder.AddComponentParameter(3, "Style", _leftPanelTextLinkCss);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(link => link.AddContent(0, "Sign in")));
        builder.CloseComponent();
    }
}
