/*
 * Renders an Info-coloured MudIconButton with an inline SVG icon, inside a tooltip reading Refresh
 * Data. A click awaits the parent's RefreshData, and Loading disables the button while the parent
 * reports a refresh in progress.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class TableRefreshButton : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::MudBlazor.MudTooltip>(0);
        __builder.AddComponentParameter(1, "Text", "Refresh Data");
        __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
        {
          __builder2.OpenComponent<global::MudBlazor.MudIconButton>(3);
          __builder2.AddComponentParameter(4, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object) this, this.RefreshData)));
          __builder2.AddComponentParameter(5, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.650 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>".Replace("5.650", "5.65")));
          __builder2.AddComponentParameter(6, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Info));
          // Disabled follows Loading directly. Repeated clicks are blocked only if the parent sets
          // Loading to true before awaiting its fetch and back to false afterwards.
          __builder2.AddComponentParameter(7, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.Loading));
          __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    [Parameter, EditorRequired] public Func<Task> RefreshData { get; set; } = null!;
    /// <summary>
    /// Required, but it has no initializer, so it is false until set and the button starts enabled.
    /// </summary>
    [Parameter, EditorRequired] public bool Loading { get; set; }
}
