/*
 * Renders a card listing four business products as full-width link buttons, each with a round icon
 * badge, a bold title and a one-line description. BuildRenderTree writes the card, heading and
 * divider directly, then calls the shared AddProductLink helper once per product with a region
 * number, a button class, a route URL, an SVG string and two texts. Each link sits in its own
 * render tree region, so the helper can reuse the same sequence numbers for every product. The
 * last product gets a class with no bottom margin, so the list ends flush with the card's padding.
 */
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.Shared.Client.Navigation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

#pragma warning disable 1591

namespace PRIVETEC.BusinessPortal.Client.Pages.Home.Components.Payroll
{
    /// <summary>
    /// Panel linking to the other products offered to a business
    /// </summary>
    public class OtherProducts : SessionStateComponent
    {
        /// <summary>
        /// The two button classes differ only by mb-3, the bottom margin that separates each button
        /// from the next one.
        /// </summary>
        private const string ProductButtonClass = "d-flex justify-start align-center pa-2 mb-3";
        private const string LastProductButtonClass = "d-flex justify-start align-center pa-2";

        /// <summary>
        /// These constants hold SVG markup rather than icon names, and AddProductLink hands each
        /// one straight to MudIcon's Icon parameter as that product's glyph.
        /// </summary>
        private const string LendingIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M6.5 10h-2v7h2v-7zm6 0h-2v7h2v-7zm8.5 9H2v2h19v-2zm-2.5-9h-2v7h2v-7zm-7-6.74L16.71 6H6.29l5.21-2.74m0-2.26L2 6v2h19V6l-9.5-5z\"/>";
        private const string WorkersCompIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M9 13.75c-2.34 0-7 1.17-7 3.5V19h14v-1.75c0-2.33-4.66-3.5-7-3.5zM4.34 17c.84-.58 2.87-1.25 4.66-1.25s3.82.67 4.66 1.25H4.34zM9 12c1.93 0 3.5-1.57 3.5-3.5S10.93 5 9 5 5.5 6.57 5.5 8.5 7.07 12 9 12zm0-5c.83 0 1.5.67 1.5 1.5S9.83 10 9 10s-1.5-.67-1.5-1.5S8.17 7 9 7zm7.04 6.81c1.16.84 1.96 1.96 1.96 3.44V19h4v-1.75c0-2.02-3.5-3.17-5.960-3.44zM15 12c1.93 0 3.5-1.57 3.5-3.5S16.93 5 15 5c-.54 0-1.04.13-1.5.35.63.89 1 1.98 1 3.15s-.37 2.26-1 3.15c.46.22.96.35 1.5.35z\"/>";
        private const string RetirementPlansIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M4,19V8h16v3.29c0.72,0.22,1.4,0.54,2,0.97V8c0-1.11-0.89-2-2-2h-4V4c0-1.11-0.89-2-2-2h-4C8.89,2,8,2.89,8,4v2H4 C2.89,6,2.01,6.89,2.01,8L2,19c0,1.11,0.89,2,2,2h7.68c-0.3-0.62-0.5-1.29-0.6-2H4z M10,4h4v2h-4V4z\"/><path d=\"M18,13c-2.76,0-5,2.24-5,5s2.24,5,5,5s5-2.24,5-5S20.76,13,18,13z M19.65,20.35l-2.15-2.15V15h1v2.79l1.85,1.85 L19.65,20.35z\"/></g></g>";
        private const string HealthInsuranceIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M10.5,13H8v-3h2.5V7.5h3V10H16v3h-2.5v2.5h-3V13z M12,2L4,5v6.09c0,5.05,3.41,9.76,8,10.91c4.59-1.15,8-5.86,8-10.91V5L12,2 z M18,11.09c0,4-2.55,7.7-6,8.83c-3.45-1.13-6-4.82-6-8.830v-4.7l6-2.25l6,2.25V11.09z\"/>";

        public OtherProducts() : base()
        {
        }

        /// <summary>
        /// The sequence numbers here are fixed literals so Blazor's diffing can match frames
        /// between renders; they must stay constant for each call site and never be computed at
        /// runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudPaper>(0);
            builder.AddComponentParameter(1, "Class", "pa-5");
            builder.AddComponentParameter(2, "Elevation", 8);
            builder.AddComponentParameter(3, "Height", "100%");
            // The card body is a RenderFragment lambda that runs with its own builder, content,
            // when MudPaper renders its child content, so everything below nests inside the paper.
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(5, "div");
                content.AddAttribute(6, "class", "d-flex align-center gap-2");
                content.OpenComponent<MudText>(7);
                content.AddComponentParameter(8, "Typo", Typo.h6);
                content.AddComponentParameter(9, "ChildContent", (RenderFragment)(heading => heading.AddContent(10, "Our Products")));
                content.CloseComponent();
                content.CloseElement();

                content.OpenComponent<MudDivider>(11);
                content.AddComponentParameter(12, "Class", "mt-1 mb-5");
                content.CloseComponent();

                // Each product passes a different region number, 13 to 16. Numbering restarts
                // inside a region, so all four calls can share the helper's 0 to 28 sequence
                // without colliding.
                AddProductLink(content, 13, ProductButtonClass, GeneralRoutes.Lending.Url, LendingIcon,
                    "Business Financing", "Loans for equipment, real estate, and more");
                AddProductLink(content, 14, ProductButtonClass, GeneralRoutes.WorkersComp.Url, WorkersCompIcon,
                    "Workers Compensation", "Insure your business against accidents");
                AddProductLink(content, 15, ProductButtonClass, GeneralRoutes.RetirementPlans.Url, RetirementPlansIcon,
                    "Retirement Plans", "Invest in your company with 401(k)s");
                // Only this final entry uses LastProductButtonClass, which drops mb-3 so no extra
                // gap sits below the last button.
                AddProductLink(content, 16, LastProductButtonClass, GeneralRoutes.HealthInsurance.Url, HealthInsuranceIcon,
                    "Health Insurance", "Provide best-in-class health benefits");
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits one MudButton whose Href is link, wrapping a circular icon badge and a two-line
        /// text block. The region argument becomes the sequence number of the whole link within the
        /// caller's fragment.
        /// </summary>
        private static void AddProductLink(RenderTreeBuilder builder, int region, string buttonClass, string link, string icon, string title, string description)
        {
            // Opening a region scopes the following literals 0 to 28 to this call, and the
            // CloseRegion at the end must pair with it.
            builder.OpenRegion(region);
            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, "class", buttonClass);
            builder.AddComponentParameter(2, "FullWidth", true);
            builder.AddComponentParameter(3, "Color", Color.Info);
            builder.AddComponentParameter(4, "Href", link);
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(6, "div");
                content.AddAttribute(7, "class", "d-flex align-center justify-center");
                // The colour string is concatenated into inline CSS, and border-radius 50% turns
                // the wrapper div into a circle around the icon.
                content.AddAttribute(8, "style", "background-color: " + Colors.LightBlue.Lighten5 + "; border-radius: 50%;");
                content.OpenComponent<MudIcon>(9);
                // The ma-4 margin on the icon creates the space between the glyph and the circle's
                // edge, so changing it resizes the badge.
                content.AddComponentParameter(10, "class", "ma-4");
                content.AddComponentParameter(11, "Icon", icon);
                content.AddComponentParameter(12, "Color", Color.Primary);
                content.AddComponentParameter(13, "Size", Size.Large);
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(14, "div");
                content.AddAttribute(15, "class", "ml-8");
                content.OpenComponent<MudText>(16);
                content.AddComponentParameter(17, "Color", Color.Dark);
                content.AddComponentParameter(18, "Align", Align.Left);
                content.AddComponentParameter(19, "Typo", Typo.subtitle1);
                content.AddComponentParameter(20, "ChildContent", (RenderFragment)(text =>
                {
                    // The title is wrapped in a b element inside the subtitle1 text so it renders
                    // bold, while the description below uses body1 with no emphasis.
                    text.OpenElement(21, "b");
                    text.AddContent(22, title);
                    text.CloseElement();
                }));
                content.CloseComponent();
                content.OpenComponent<MudText>(23);
                content.AddComponentParameter(24, "Color", Color.Dark);
                content.AddComponentParameter(25, "Align", Align.Left);
                content.AddComponentParameter(26, "Typo", Typo.body1);
                content.AddComponentParameter(27, "ChildContent", (RenderFragment)(text => text.AddContent(28, description)));
                content.CloseComponent();
                content.CloseElement();
            }));
            // The button is closed before the region because frames must close in the reverse
            // order they were opened.
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
