/*
 * Renders a small filled MudButton in the Primary colour, showing ButtonText, with Disabled
 * forwarded from the parent. A click goes through Action, which runs the optional synchronous
 * PrimaryAction and then awaits the optional asynchronous PrimaryFunc. This is the same order
 * TableActionColumnButton uses, but without an item argument.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class TablePrimaryButton : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::MudBlazor.MudButton>(0);
        // Wrapping Action in a Func<Task> lets the EventCallback await PrimaryFunc. As a result,
        // the button re-renders only after that task finishes.
        __builder.AddComponentParameter(1, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object) this, new global::System.Func<global::System.Threading.Tasks.Task>(this.Action))));
        __builder.AddComponentParameter(2, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.Disabled));
        __builder.AddComponentParameter(3, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>(global::MudBlazor.Variant.Filled));
        __builder.AddComponentParameter(4, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Primary));
        __builder.AddComponentParameter(5, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Size>(global::MudBlazor.Size.Small));
        // The mr-4 class adds a right margin. It is the same class TableFilterButton uses.
        __builder.AddComponentParameter(6, "Class", "mr-4");
        __builder.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => __builder2.AddContent(8, this.ButtonText)));
        __builder.CloseComponent();
    }

    [Parameter] public Action? PrimaryAction { get; set; }
    [Parameter] public Func<Task>? PrimaryFunc { get; set; }

    /// <summary>
    /// Both callbacks are optional and may be combined. With neither set, a click invokes nothing,
    /// and the EventCallback still re-renders this button.
    /// </summary>
    private async Task Action()
    {
        PrimaryAction?.Invoke();

        if (PrimaryFunc != null)
            await PrimaryFunc();
    }

    [Parameter, EditorRequired] public string ButtonText { get; set; } = string.Empty;
    [Parameter] public bool Disabled { get; set; }
}
