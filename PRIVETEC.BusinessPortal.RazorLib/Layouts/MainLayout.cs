/*
 * Default portal layout: wraps the page body in LayoutWrapper and a LoadableComponent that shows
 * the loader while LayoutBase's startup runs.
 */
using PRIVETEC.BusinessPortal.RazorLib.Layouts.Base;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.RazorLib.Layouts;

public class MainLayout : LayoutBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<LayoutWrapper>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<LoadableComponent>(2);
            __builder2.AddComponentParameter(3, "LoadingData", LoadingData);
            __builder2.AddAttribute(4, "ChildContent", (RenderFragment)((__builder3) =>
            {
                __builder3.AddContent(5, Body);
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // Set before awaiting the base so the render Blazor does while initialization is pending
        // shows the loader; it is cleared once the base finishes, so the render after completion
        // shows the body.
        LoadingData = true;
        await base.OnInitializedAsync();
        LoadingData = false;
    }
}
