/*
 * Shows a placeholder where a table has nothing to show, choosing between three cases from Items
 * and IsLoading on every render. While IsLoading is true, or while Items has an element, it
 * renders nothing. When Items is an empty list, it shows a No … Found heading. When Items is null,
 * it shows a Not Loaded heading and a Fetch button that invokes the parent's RefreshData.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class TableItemsFetchControl<TItem> : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Items?.Any() yields null for a null list and false for an empty one, and comparing with
        // != true puts both into this branch. For example, Items = [] with IsLoading = false
        // renders the block, while Items = [x], or Items = null with IsLoading = true, renders
        // nothing.
        if (this.Items?.Any() != true && !this.IsLoading)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex flex-column py-6");
            // Null is read as never fetched and an empty list as fetched with no results. That is
            // why only the null branch offers the Fetch button.
            if (this.Items != null)
            {
                __builder.OpenComponent<global::MudBlazor.MudText>(2);
                __builder.AddComponentParameter(3, "Class", "mx-auto");
                __builder.AddComponentParameter(4, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
                __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
                {
                    __builder2.AddMarkupContent(6, "\n                No ");
                    // ItemsName sits between the fixed words, so ItemsName = "Orders" gives the
                    // heading No Orders Found.
                    __builder2.AddContent(7, this.ItemsName);
                    __builder2.AddMarkupContent(8, " Found\n            ");
                }));
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenComponent<global::MudBlazor.MudText>(9);
                __builder.AddComponentParameter(10, "Class", "mb-3 mx-auto");
                __builder.AddComponentParameter(11, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
                __builder.AddAttribute(12, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
                {
                    __builder2.AddContent(13, this.ItemsName);
                    __builder2.AddMarkupContent(14, " Not Loaded\n            ");
                }));
                __builder.CloseComponent();
                __builder.OpenComponent<global::MudBlazor.MudButton>(15);
                __builder.AddComponentParameter(16, "Class", "mx-auto");
                __builder.AddComponentParameter(17, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(global::MudBlazor.Color.Primary));
                __builder.AddComponentParameter(18, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>(global::MudBlazor.Variant.Outlined));
                // The EventCallback awaits RefreshData. The prompt disappears only after the
                // parent passes a non-null Items or sets IsLoading to true.
                __builder.AddComponentParameter(19, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object) this, this.RefreshData)));
                __builder.AddAttribute(20, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
                {
                    __builder2.AddMarkupContent(21, "\n                Fetch ");
                    __builder2.AddContent(22, this.ItemsName);
                }));
                __builder.CloseComponent();
            }
            __builder.CloseElement();
        }
    }

    [Parameter, EditorRequired] public Func<Task> RefreshData { get; set; } = null!;
    /// <summary>
    /// Declared non-nullable with null!, yet null is a meaningful value here because it selects the
    /// Not Loaded branch.
    /// </summary>
    [Parameter, EditorRequired] public List<TItem> Items { get; set; } = null!;
    [Parameter, EditorRequired] public string ItemsName { get; set; } = string.Empty;
    [Parameter, EditorRequired] public bool IsLoading { get; set; }
}
