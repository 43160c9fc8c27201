/*
 * Renders the required Email parameter as a MudBlazor link. The link's href is whatever
 * LinkUtilities.MailTo returns for that address, and the visible text is the address itself. The
 * link is coloured Info and is underlined only on hover.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using PRIVETEC.Shared.Utilities;

namespace PRIVETEC.Shared.RazorLib.Components;

public class EmailLink : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::MudBlazor.MudLink>(0);
        // The href is the result of MailTo. The text added as child content below is the
        // unmodified Email value, so the two strings can differ.
        __builder.AddComponentParameter(1, "Href", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(PRIVETEC.Shared.Utilities.LinkUtilities.MailTo(this.Email)));
        __builder.AddComponentParameter(2, "Underline", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Underline>(global::MudBlazor.Underline.Hover));
        __builder.AddComponentParameter(3, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Info));
        __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => __builder2.AddContent(5, this.Email)));
        __builder.CloseComponent();
    }

    [Parameter, EditorRequired] public string Email { get; set; }
}
