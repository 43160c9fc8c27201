using PRIVETEC.BusinessPortal.RazorLib.Layouts.Base;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.RazorLib.Layouts;

/// <summary>
/// Full-bleed layout with no app bar or padding, used for products outside the main set.
/// </summary>
public class OtherProductLayout : LayoutBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<LayoutWrapper>(0);
        __builder.AddComponentParameter(1, "HideAppbar", true);
        __builder.AddComponentParameter(2, "RemoveMainPadding", true);
        __builder.AddAttribute(3, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<LoadableComponent>(4);
            __builder2.AddComponentParameter(5, "LoadingData", LoadingData);
            __builder2.AddAttribute(6, "ChildContent", (RenderFragment)((__builder3) =>
            {
                __builder3.AddContent(7, Body);
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Loads what LayoutBase does (the selected business, whose payroll company id the product pages
    /// read) and shows the loader until that finishes, as MainLayout does.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        LoadingData = true;
        await base.OnInitializedAsync();
        LoadingData = false;
    }
}
