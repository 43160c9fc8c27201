/*
 * Renders a small floating action button inside a tooltip for one row of a MudBlazor table. The
 * row item comes from a cascaded CellContext, and both the click and the href are resolved against
 * Context.Item. A click runs the optional synchronous callback and then awaits the optional
 * asynchronous one. The href is recomputed from HrefFunc on every render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class TableActionColumnButton<TItem> : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::MudBlazor.MudTooltip>(0);
        __builder.AddComponentParameter(1, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Tooltip));
        __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
          __builder2.OpenComponent<global::MudBlazor.MudFab>(3);
          __builder2.AddComponentParameter(4, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Size>(global::MudBlazor.Size.Small));
          __builder2.AddComponentParameter(5, "StartIcon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Icon));
          __builder2.AddComponentParameter(6, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(this.IconColor));
          // The click is routed through OnClick rather than bound to either callback directly.
          // This means both OnClickAction and OnClickFunc can be set, and each of them runs.
          __builder2.AddComponentParameter(7, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object) this, new global::System.Func<global::System.Threading.Tasks.Task>(this.OnClick))));
          __builder2.AddComponentParameter(8, "Href", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Href));
          __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Supplied by the enclosing cell and read only when a click or render uses Context.Item. The
    /// button therefore depends on being placed where a CellContext of the same TItem is cascaded.
    /// </summary>
    [CascadingParameter] public CellContext<TItem> Context { get; set; } = null!;
    [Parameter, EditorRequired] public string Tooltip { get; set; } = string.Empty;
    [Parameter, EditorRequired] public string Icon { get; set; } = string.Empty;
    [Parameter, EditorRequired] public Color IconColor { get; set; }
    [Parameter] public Action<TItem>? OnClickAction { get; set; }
    [Parameter] public Func<TItem, Task>? OnClickFunc { get; set; }
    [Parameter] public Func<TItem, string>? HrefFunc { get; set; }

    /// <summary>
    /// Runs OnClickAction first and then awaits OnClickFunc, passing both the same row item.
    /// Either, both or neither callback may be set; with neither set, a click does nothing.
    /// </summary>
    private async Task OnClick()
    {
        OnClickAction?.Invoke(Context.Item);

        if (OnClickFunc != null)
            await OnClickFunc(Context.Item);
    }

    /// <summary>
    /// When HrefFunc is null, the null-conditional call skips evaluating Context.Item and the
    /// button gets a null href.
    /// </summary>
    private string? Href => HrefFunc?.Invoke(Context.Item);
}
