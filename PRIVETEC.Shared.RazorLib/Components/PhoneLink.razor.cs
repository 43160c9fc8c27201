/*
 * Renders the required Phone parameter as a MudBlazor link. The link's href is whatever
 * LinkUtilities.Tel returns for that number, and the visible text is the number itself. The link
 * is coloured Info and is underlined only on hover.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using PRIVETEC.Shared.Utilities;

namespace PRIVETEC.Shared.RazorLib.Components;

public class PhoneLink : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::MudBlazor.MudLink>(0);
        // The href is the result of Tel. The text added as child content below is the unmodified
        // Phone value, so the two strings can differ.
        __builder.AddComponentParameter(1, "Href", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(PRIVETEC.Shared.Utilities.LinkUtilities.Tel(this.Phone)));
        __builder.AddComponentParameter(2, "Underline", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Underline>(global::MudBlazor.Underline.Hover));
        __builder.AddComponentParameter(3, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Info));
        __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => __builder2.AddContent(5, this.Phone)));
        __builder.CloseComponent();
    }

    [Parameter, EditorRequired] public string Phone { get; set; }
}
