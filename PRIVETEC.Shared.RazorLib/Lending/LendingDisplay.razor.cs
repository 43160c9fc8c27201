/*
 * Builds a business financing page by hand in C#. BuildRenderTree opens a large container, calls
 * the title, logo, option and loan-type helpers in that order on the same child builder, then
 * appends a style block. Two injected services supply the brand values and record button clicks:
 * the prequalify and apply buttons each carry a tracking handler and an external link that opens
 * in a new tab. The static loan list drives one LoanTypeCard per entry, so editing that array is
 * how cards are added, removed or reordered.
 */
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Tracking;
using PRIVETEC.Shared.RazorLib.Lending.Components;
using PRIVETEC.Shared.Tracking;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Lending;

public class LendingDisplay : ComponentBase
{
    /// <summary>
    /// Array order is display order, because RenderLoanTypes walks it front to back and the first
    /// tuple becomes the first card. Descriptions are added with AddContent, so any HTML in them
    /// would show literally.
    /// </summary>
    private static readonly (string Title, string Description)[] LoanTypes =
    [
        ("Business Term Loans", "Cover major expenses up to $10 million within a week for general business needs."),
        ("Short-term Loans", "Accelerate operations with up to $750,000 in funding within 48 hours."),
        ("Commercial Real Estate", "Secure up to $150 million for commercial real estate properties within 90 days."),
        ("Working Capital Loans", "Cover short-term operational needs with up to $750,000 in funding."),
        ("Consolidation Loans", "Streamline your finances and reduce overall debt with funding up to $750,000."),
        ("Lines of Credit", "Access up to $20 million in funding but with the convenience of a credit card."),
        ("Invoice Financing", "Improve cash flow with up to $10 million in funding per month."),
        ("SBA Loans", "Leverage government-backed loans up to $5 million within 90 days."),
        ("Business Cash Advance", "Access funds against future revenue up to $20 million within 3 days."),
        ("Equipment Financing", "Finance new or used equipment up to $20 million within 3 days.")
    ];

    /// <summary>
    /// Emitted as raw markup after the container. Its class rules back the header, btn-prequalify,
    /// btn-apply, text-lg and text-md classes set in the helpers below, and the img rule sets the
    /// height of both logo images to 45px.
    /// </summary>
    private const string Styles = @"<style scoped>
    .header {
        font-size: 2.25rem;
    }
    
    .btn-prequalify {
        font-size: 1.4em;
        font-weight: 700;
        letter-spacing: 0.15ch;
    }
    
    .btn-apply {
        font-size: 1.3em;
        font-weight: 700;
        letter-spacing: 0.1ch;
    }
    
    .text-lg {
        font-size: 1.3rem;
        font-weight: 500;
        line-height: 1.4;
    }
    
    .text-md {
        font-size: 1.2rem;
        font-weight: 400;
        line-height: 1.6;
    }
    
    img {
        height: 45px;
    }
</style>";

    /// <summary>
    /// Supplies the logo path for RenderLogos and the company name in the prequalify text.
    /// </summary>
    [Inject]
    private BrandingConfig BrandingConfig { get; set; } = null!;

    /// <summary>
    /// Receives one LendingProcessInitiated call per handled click, through OnPrequalification or
    /// OnApplication.
    /// </summary>
    [Inject]
    private ITrackingService TrackingService { get; set; } = null!;

    /// <summary>
    /// Frame sequence numbers are literals that rise through each method. The renderer uses them to
    /// match frames between renders, so each number must stay tied to its source position rather
    /// than be computed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudContainer>(0);
        builder.AddComponentParameter(1, "MaxWidth", MaxWidth.Large);
        builder.AddComponentParameter(2, "Class", "pt-8 pb-5");
        // All four helpers write into this one child builder, so each helper owns its own sequence
        // range to keep frames distinct: the title uses the 10s, the logos the 20s, the options
        // the 40s and the loan types the 130s.
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(content =>
        {
            RenderTitle(content);
            RenderLogos(content);
            RenderOptions(content);
            RenderLoanTypes(content);
        }));
        builder.CloseComponent();
        // Added at sequence 4 as a sibling after the container, so the style block follows the
        // page content once per render.
        builder.AddMarkupContent(4, Styles);
    }

    private void RenderTitle(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(10);
        builder.AddComponentParameter(11, "Typo", Typo.body1);
        builder.AddComponentParameter(12, "Class", "mb-3");
        builder.AddComponentParameter(13, "ChildContent", (RenderFragment)(text => text.AddContent(14, "Business Financing")));
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out the brand logo, a large plus sign and a partner logo in one horizontal row. The
    /// brand logo path comes from BrandingConfig, while the partner image path is fixed markup.
    /// </summary>
    private void RenderLogos(RenderTreeBuilder builder)
    {
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "d-flex align-center gap-7 mb-12");
        builder.OpenElement(22, "img");
        builder.AddAttribute(23, "src", BrandingConfig.LogoPath);
        builder.AddAttribute(24, "alt", "Logo");
        builder.CloseElement();
        builder.OpenComponent<MudText>(25);
        builder.AddComponentParameter(26, "Class", "ma-0 pa-0");
        builder.AddComponentParameter(27, "Typo", Typo.h4);
        builder.AddComponentParameter(28, "ChildContent", (RenderFragment)(text => text.AddContent(29, "+")));
        builder.CloseComponent();
        builder.AddMarkupContent(30, "<img src=\"_content/PRIVETEC.Shared.Razorlib/img/logos/mibelio-logo.png\" alt=\"Mibelio Logo\">");
        builder.CloseElement();
    }

    private void RenderOptions(RenderTreeBuilder builder)
    {
        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "mb-16");
        builder.OpenComponent<MudGrid>(42);
        // On sm and up, the 12-column grid splits 6 + 1 + 5 across prequalify, separator and
        // apply. On xs each item takes all 12 columns, so the three stack vertically.
        builder.AddComponentParameter(43, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(44);
            grid.AddComponentParameter(45, "sm", 6);
            grid.AddComponentParameter(46, "xs", 12);
            grid.AddComponentParameter(47, "ChildContent", (RenderFragment)RenderPrequalifyOption);
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(48);
            grid.AddComponentParameter(49, "sm", 1);
            grid.AddComponentParameter(50, "xs", 12);
            grid.AddComponentParameter(51, "ChildContent", (RenderFragment)RenderSeparator);
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(52);
            grid.AddComponentParameter(53, "sm", 5);
            grid.AddComponentParameter(54, "xs", 12);
            grid.AddComponentParameter(55, "ChildContent", (RenderFragment)RenderApplyOption);
            grid.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderPrequalifyOption(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(60);
        builder.AddComponentParameter(61, "Class", "header fw-bold mb-5");
        builder.AddComponentParameter(62, "Color", Color.Success);
        builder.AddComponentParameter(63, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(64, "Easy access to flexible financing")));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(65);
        builder.AddComponentParameter(66, "Class", "text-lg mb-7");
        // The company name is added with AddContent, so it is encoded as plain text, and the fixed
        // sentence after it is appended as markup in the same text block.
        builder.AddComponentParameter(67, "ChildContent", (RenderFragment)(text =>
        {
            text.AddContent(68, BrandingConfig.CompanyName);
            text.AddMarkupContent(69, " has partnered with Mibelio to bring small businesses' access to flexible, best-in-class business financing.");
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(70);
        builder.AddComponentParameter(71, "Class", "text-md mb-10");
        // Added as markup content, so the b and u tags render as formatting rather than as literal
        // text.
        builder.AddComponentParameter(72, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(73,
            "We're making access to <b><u>high-value loans</u></b> easy, whether you need financing for new equipment, to cover operational costs, or for commercial real estate.")));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(74);
        // Passing this as the receiver makes the component re-render once the task returned by
        // OnPrequalification completes.
        builder.AddComponentParameter(75, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnPrequalification));
        // Href comes from the shared external route table, and Target _blank opens it in a new
        // browser tab.
        builder.AddComponentParameter(76, "Href", ExternalRoutes.LendingPrequalify.Url);
        builder.AddComponentParameter(77, "Class", "btn-prequalify py-2 px-10");
        builder.AddComponentParameter(78, "Variant", Variant.Filled);
        builder.AddComponentParameter(79, "Color", Color.Success);
        builder.AddComponentParameter(80, "Target", "_blank");
        builder.AddComponentParameter(81, "ChildContent", (RenderFragment)(button => button.AddMarkupContent(82, "Prequalify")));
        builder.CloseComponent();
    }

    private void RenderSeparator(RenderTreeBuilder builder)
    {
        builder.OpenElement(90, "div");
        // A column flexbox centres OR between two vertical dividers. flex-grow-1 on each divider
        // splits the leftover height equally, within the 300px max-height.
        builder.AddAttribute(91, "class", "d-flex flex-column align-center justify-center h-100 py-16 mt-10");
        builder.AddAttribute(92, "style", "max-height: 300px;");

        builder.OpenComponent<MudDivider>(93);
        builder.AddComponentParameter(94, "Class", "flex-grow-1 mx-auto");
        builder.AddComponentParameter(95, "Vertical", true);
        builder.CloseComponent();

        builder.OpenComponent<MudText>(96);
        builder.AddComponentParameter(97, "Class", "fw-bold mx-auto");
        builder.AddComponentParameter(98, "Typo", Typo.subtitle1);
        builder.AddComponentParameter(99, "Align", Align.Center);
        builder.AddComponentParameter(100, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(101, "OR")));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(102);
        builder.AddComponentParameter(103, "Class", "flex-grow-1 mx-auto");
        builder.AddComponentParameter(104, "Vertical", true);
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Mirrors RenderPrequalifyOption in structure but uses the Info colour and an outlined button,
    /// with its own sequence range starting at 110.
    /// </summary>
    private void RenderApplyOption(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(110);
        builder.AddComponentParameter(111, "Class", "header fw-bold mb-3");
        builder.AddComponentParameter(112, "Color", Color.Info);
        builder.AddComponentParameter(113, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(114, "Ready to apply?")));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(115);
        builder.AddComponentParameter(116, "Class", "text-lg mb-12");
        builder.AddComponentParameter(117, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(118,
            "Apply now, if you already know which type of financing you want and are ready to start the application process.")));
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(119);
        // Records the Application action through OnApplication, and the link points at the apply
        // route instead of the prequalify route.
        builder.AddComponentParameter(120, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnApplication));
        builder.AddComponentParameter(121, "Href", ExternalRoutes.LendingApply.Url);
        builder.AddComponentParameter(122, "Class", "btn-apply py-2 px-10");
        builder.AddComponentParameter(123, "Variant", Variant.Outlined);
        builder.AddComponentParameter(124, "Color", Color.Info);
        builder.AddComponentParameter(125, "Target", "_blank");
        builder.AddComponentParameter(126, "ChildContent", (RenderFragment)(button => button.AddMarkupContent(127, "Apply Now")));
        builder.CloseComponent();
    }

    private void RenderLoanTypes(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(130);
        builder.AddComponentParameter(131, "Class", "pt-16");
        builder.AddComponentParameter(132, "ChildContent", (RenderFragment)(grid =>
        {
            // Every iteration reuses sequences 133 to 136 and sets no key, so the renderer matches
            // cards to array entries by position; the ten fixed entries yield ten cards in array
            // order.
            foreach (var (title, description) in LoanTypes)
            {
                grid.OpenComponent<LoanTypeCard>(133);
                grid.AddComponentParameter(134, nameof(LoanTypeCard.Title), title);
                // The description is wrapped in a fragment because LoanTypeCard takes ChildContent
                // as a RenderFragment, and AddContent inserts it as encoded text.
                grid.AddComponentParameter(135, nameof(LoanTypeCard.ChildContent), (RenderFragment)(card => card.AddContent(136, description)));
                grid.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Awaited so that the tracking call finishes, or throws, inside the event callback created in
    /// RenderPrequalifyOption.
    /// </summary>
    public async Task OnPrequalification()
    {
        await TrackingService.LendingProcessInitiated(LendingProcessInitiatedAction.Prequalification);
    }

    /// <summary>
    /// Works like OnPrequalification but reports the Application action, and is wired to the apply
    /// button's OnClick.
    /// </summary>
    public async Task OnApplication()
    {
        await TrackingService.LendingProcessInitiated(LendingProcessInitiatedAction.Application);
    }
}
