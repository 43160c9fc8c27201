/*
 * Frame for registration pages: adds the branded favicon to the head and centers the page body on
 * a gray, full-size background like LoginLayout, but wraps the body in a MudContainer capped at
 * medium width. It derives from LayoutComponentBase, so no authentication or business loading
 * runs.
 */
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.RazorLib;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.RazorLib.Layouts;

public class RegistrationLayout : LayoutComponentBase
{
    [Inject] private BrandingConfig BrandingConfig { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<HeadContent>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.OpenElement(2, "link");
            __builder2.AddAttribute(3, "rel", "icon");
            __builder2.AddAttribute(4, "type", "image/x-icon");
            // FaviconPath from the injected BrandingConfig lets each brand supply its own icon in
            // the page head.
            __builder2.AddAttribute(5, "href", BrandingConfig.FaviconPath);
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(6, "\n\n");
        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "frame");
        __builder.OpenElement(9, "div");
        __builder.AddAttribute(10, "class", "register-bg");
        __builder.OpenElement(11, "div");
        __builder.AddAttribute(12, "class", "register-content");
        // MaxWidth.Medium limits the body's width, while register-content's flex box with
        // min-height 100vh centers the container vertically and horizontally.
        __builder.OpenComponent<MudContainer>(13);
        __builder.AddComponentParameter(14, "MaxWidth", MaxWidth.Medium);
        __builder.AddAttribute(15, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.AddContent(16, Body);
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(17, "\n\n");
        __builder.AddMarkupContent(18, "<style>\n    .frame {\n        height: 100%;\n        width: 100%;\n    }\n\n    .register-bg {\n        background-color: #a4a4a4;\n        height: 100%;\n        width: 100%;\n    }\n\n    .register-content {\n        display: flex;\n        justify-content: center;\n        align-items: center;\n        min-height: 100vh;\n        width: 100%;\n    }\n</style>");
    }
}
