/*
 * Renders a text-variant MudButton labelled Download, with an inline SVG start icon; the icon and
 * text are both coloured Info. A click invokes the required DownloadAction through an
 * EventCallback whose receiver is this component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class TableDownloadButton : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::MudBlazor.MudButton>(0);
        // The callback's receiver is this button, not the parent. When the returned task
        // completes, the button re-renders itself; the page that owns DownloadAction re-renders
        // only if that delegate causes it.
        __builder.AddComponentParameter(1, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object) this, this.DownloadAction)));
        __builder.AddComponentParameter(2, "StartIcon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M5,20h14v-2H5V20z M19,9h-4V3H9v6H5l7,7L19,9z\"/></g>"));
        __builder.AddComponentParameter(3, "IconColor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Info));
        __builder.AddComponentParameter(4, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>(global::MudBlazor.Variant.Text));
        __builder.AddComponentParameter(5, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Info));
        __builder.AddAttribute(6, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => __builder2.AddMarkupContent(7, "\n    Download\n")));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Required. Its returned task is awaited by the EventCallback before the button re-renders.
    /// </summary>
    [Parameter, EditorRequired] public Func<Task> DownloadAction { get; set; } = null!;
}
