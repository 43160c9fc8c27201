/*
 * Bare MudBlazor frame for invoice pages: a MudLayout whose main content has no top padding and
 * holds a full-height div padded with pa-5 around the page body. It derives from
 * LayoutComponentBase, not LayoutBase, so nothing is loaded or refreshed before the body renders.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.RazorLib.Layouts;

public class InvoiceLayout : LayoutComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudLayout>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<MudMainContent>(2);
            __builder2.AddComponentParameter(3, "Class", "main pt-0");
            __builder2.AddAttribute(4, "ChildContent", (RenderFragment)((__builder3) =>
            {
                __builder3.OpenElement(5, "div");
                __builder3.AddAttribute(6, "class", "pa-5");
                __builder3.AddAttribute(7, "style", "height: 100%");
                __builder3.AddContent(8, Body);
                __builder3.CloseElement();
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
