/*
 * Frame for login pages: puts the branded favicon in the document head, then centers the page body
 * on a gray, full-size background using three nested divs and an inline style block. Like
 * RegistrationLayout, it derives from LayoutComponentBase, so no business, user or token work
 * happens here.
 */
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.RazorLib;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace PRIVETEC.BusinessPortal.RazorLib.Layouts;

public class LoginLayout : LayoutComponentBase
{
    [Inject] private BrandingConfig BrandingConfig { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // HeadContent moves the link into the page head; FaviconPath comes from the injected
        // BrandingConfig, so each brand supplies its own icon.
        __builder.OpenComponent<HeadContent>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.OpenElement(2, "link");
            __builder2.AddAttribute(3, "rel", "icon");
            __builder2.AddAttribute(4, "type", "image/x-icon");
            __builder2.AddAttribute(5, "href", BrandingConfig.FaviconPath);
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(6, "\n\n");
        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "frame");
        __builder.OpenElement(9, "div");
        __builder.AddAttribute(10, "class", "login-bg");
        // login-content is a flex box with min-height 100vh, which centers the body both ways
        // whatever its height.
        __builder.OpenElement(11, "div");
        __builder.AddAttribute(12, "class", "login-content");
        __builder.AddContent(13, Body);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(14, "\n\n");
        __builder.AddMarkupContent(15, "<style>\n    .frame {\n        height: 100%;\n        width: 100%;\n    }\n\n    .login-bg {\n        background-color: #a4a4a4;\n        height: 100%;\n        width: 100%;\n    }\n\n    .login-content {\n        display: flex;\n        justify-content: center;\n        align-items: center;\n        min-height: 100vh;\n        width: 100%;\n    }\n</style>");
    }
}
