/*
 * Renders one navigation menu entry as a MudNavLink whose Href comes from a UrlRoute. Inside the
 * link, an optional pair of dividers marks the indent and an optional icon sits before the text.
 * The title falls back to the route's own title. The Indent flag drives both the dividers and the
 * padding classes built in Css.
 */
using PRIVETEC.Shared.Client.Navigation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using MudBlazor;
using MudBlazor.Utilities;

namespace PRIVETEC.BusinessPortal.RazorLib.Navigation;

public class NavMenuLink : ComponentBase
{
    /// <summary>
    /// Gets or sets the route the link points to.
    /// </summary>
    [Parameter, EditorRequired]
    public UrlRoute Route { get; set; } = default!;

    /// <summary>
    /// Gets or sets the display title of the link.
    /// </summary>
    [Parameter]
    public string? Title { get; set; }

    /// <summary>
    /// Gets or sets the material icon that is shown to the left of the link.
    /// </summary>
    [Parameter]
    public string? Icon { get; set; }

    /// <summary>
    /// Gets or sets whether the link should be indented.
    /// </summary>
    [Parameter]
    public bool Indent { get; set; }

    /// <summary>
    /// Gets the css classes of the title.
    /// </summary>
    private string? Css => new CssBuilder()
        .AddClass("py-1", Indent)
        .AddClass("py-3", !Indent)
        .AddClass("fw-500", !Indent)
        .AddClass("fw-500", !Indent)
        .AddClass("my-auto")
        .Build();

    /// <summary>
    /// Gets the style of the container.
    /// </summary>
    private string? Style => new StyleBuilder()
            .AddStyle("padding", "0 !important")
            .AddStyle("margin", "0 !important")
            .Build();

    /// <summary>
    /// Sequence numbers are fixed per source position, including those inside the if blocks. This
    /// lets Blazor's diff match frames when Indent or Icon changes between renders; numbers
    /// assigned by a counter or loop would break that matching.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudNavLink>(0);
        // All makes the link active only when the current URL matches Route.Url in full, so an
        // entry for /merchant is not highlighted on /merchant/reports.
        builder.AddComponentParameter(1, "Match", NavLinkMatch.All);
        builder.AddComponentParameter(2, "Href", Route.Url);
        builder.AddComponentParameter(3, "ActiveClass", "active-link");
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(5, "div");
            content.AddAttribute(6, "class", "d-flex align-center mx-n4 my-n2");
            // Indented links get a vertical divider followed by a 20px-wide horizontal one before
            // the content; top-level links skip both.
            if (Indent)
            {
                content.OpenComponent<MudDivider>(7);
                content.AddComponentParameter(8, "Class", "ml-0");
                content.AddComponentParameter(9, "Vertical", true);
                content.AddComponentParameter(10, "FlexItem", true);
                content.CloseComponent();
                content.OpenComponent<MudDivider>(11);
                content.AddComponentParameter(12, "Class", "mr-1");
                content.AddComponentParameter(13, "Style", "width: 20px");
                content.CloseComponent();
            }
            content.OpenElement(14, "div");
            content.AddAttribute(15, "class", "d-flex align-center w-100");
            // An empty or whitespace Icon renders no MudIcon, so its ml-1 mr-3 spacing is dropped
            // as well.
            if (!string.IsNullOrWhiteSpace(Icon))
            {
                content.OpenComponent<MudIcon>(16);
                content.AddComponentParameter(17, "Class", "ml-1 mr-3");
                content.AddComponentParameter(18, "Color", Color.Secondary);
                content.AddComponentParameter(19, "Icon", Icon);
                content.CloseComponent();
            }
            content.OpenComponent<MudText>(20);
            // Css is rebuilt on each render from Indent: an indented entry gets py-1 and my-auto,
            // while a top-level one gets py-3, fw-500 and my-auto.
            content.AddComponentParameter(21, "Class", Css);
            content.AddComponentParameter(22, "Typo", Typo.body1);
            content.AddComponentParameter(23, "Color", Color.Default);
            content.AddComponentParameter(24, "ChildContent", (RenderFragment)(text =>
            {
                // Title wins whenever it is set, even to an empty string, because ?? replaces only
                // null.
                text.AddContent(25, Title ?? Route.Title);
            }));
            content.CloseComponent();
            content.CloseElement();
            content.CloseElement();
        }));
        builder.CloseComponent();
    }
}
