/*
 * Wraps a MudBlazor TemplateColumn so that every row's cell shows ChildContent right-aligned in a
 * flex row. Each row's CellContext is cascaded around that content, so nested buttons can receive
 * the current row through a cascading parameter of type CellContext<TItem>.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Controls;

public class TableActionColumn<TItem> : ComponentBase
{
    /// <summary>
    /// Required
    /// A group of buttons to display in this column
    /// </summary>
    [Parameter, EditorRequired]
    public RenderFragment ChildContent { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TemplateColumn<TItem>>(0);
        builder.AddAttribute(1, "CellTemplate", (RenderFragment<CellContext<TItem>>)(context => cellBuilder =>
        {
            cellBuilder.OpenComponent<CascadingValue<CellContext<TItem>>>(2);
            cellBuilder.AddAttribute(3, "Value", context);
            cellBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenElement(5, "div");
                contentBuilder.AddAttribute(6, "class", "d-flex align-center gap-5 w-100");
                // The spacer grows to fill the free width, which pushes the buttons after it to
                // the right edge of the cell.
                contentBuilder.OpenComponent<MudSpacer>(7);
                contentBuilder.CloseComponent();
                contentBuilder.AddMarkupContent(8, "\n                ");
                contentBuilder.AddContent(9, ChildContent);
                contentBuilder.CloseElement();
            }));
            cellBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
