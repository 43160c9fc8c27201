/*
 * Renders a small outlined MudButton coloured Info, with an inline SVG start icon and the caller's
 * ButtonText. A click calls the synchronous OpenFilter delegate, and Disabled is forwarded so the
 * parent can block clicks.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class TableFilterButton : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::MudBlazor.MudButton>(0);
        __builder.AddComponentParameter(1, "StartIcon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10 18h4v-2h-4v2zM3 6v2h18V6H3zm3 7h12v-2H6v2z\"/>"));
        // OpenFilter is a plain Action, so the callback completes as soon as it returns. Any work
        // it starts without awaiting is not waited for before this button re-renders.
        __builder.AddComponentParameter(2, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object) this, this.OpenFilter)));
        __builder.AddComponentParameter(3, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.Disabled));
        __builder.AddComponentParameter(4, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>(global::MudBlazor.Variant.Outlined));
        __builder.AddComponentParameter(5, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Info));
        __builder.AddComponentParameter(6, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Size>(global::MudBlazor.Size.Small));
        // The mr-4 class adds a right margin. It is the same class TablePrimaryButton uses.
        __builder.AddComponentParameter(7, "Class", "mr-4");
        __builder.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => __builder2.AddContent(9, this.ButtonText)));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Unlike ButtonText, this has no initializer, so it stays null until the parent supplies a
    /// delegate.
    /// </summary>
    [Parameter, EditorRequired] public Action OpenFilter { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter, EditorRequired] public string ButtonText { get; set; } = string.Empty;
}
