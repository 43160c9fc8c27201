/*
 * Renders the row-actions column of a MudBlazor grid of BatchTransactionModel rows, plus one
 * ViewTransactionDrawer that every row shares. Each row gets a small info-coloured button inside a
 * tooltip. Clicking it passes that row's item to OpenDrawer, which forwards it to the drawer
 * instance captured while rendering. The column has no title and turns off sorting, filtering and
 * column options.
 */
using PRIVETEC.Shared.DTOs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Columns;

public class ActionsColumn : ComponentBase
{
    /// <summary>
    /// Set by the reference capture when the drawer renders, so it is null until this component has
    /// rendered once.
    /// </summary>
    private ViewTransactionDrawer _viewTransactionDrawer;

    /// <summary>
    /// Called from each row's button. The single drawer is reused and receives whichever row was
    /// clicked.
    /// </summary>
    private void OpenDrawer(BatchTransactionModel transaction)
    {
        _viewTransactionDrawer.OpenDrawer(transaction);
    }


    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudBlazor.TemplateColumn<PRIVETEC.Shared.DTOs.BatchTransactionModel>>(0);
        __builder.AddComponentParameter(1, "Title", "");
        __builder.AddComponentParameter(2, "ShowColumnOptions", (bool?)false);
        __builder.AddComponentParameter(3, "ShowFilterIcon", (bool?)false);
        __builder.AddComponentParameter(4, "Sortable", (bool?)false);
        __builder.AddAttribute(5, "CellTemplate", (Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<PRIVETEC.Shared.DTOs.BatchTransactionModel>>)((context) => (__builder2) => {
            __builder2.OpenElement(6, "div");
            __builder2.AddAttribute(7, "class", "d-flex align-center justify-end");
            __builder2.OpenComponent<MudBlazor.MudTooltip>(8);
            __builder2.AddComponentParameter(9, "Text", "View Transaction Details");
            __builder2.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<MudBlazor.MudFab>(11);
                // The lambda captures this row's context, so each button opens its own item.
                // Passing this as the receiver makes the component re-render after the click.
                __builder3.AddComponentParameter(12, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OpenDrawer(context.Item)));
                // Inline SVG path markup is passed as the button icon instead of a named icon
                // constant.
                __builder3.AddComponentParameter(13, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
                __builder3.AddComponentParameter(14, "Color", Color.Info);
                __builder3.AddComponentParameter(15, "Size", Size.Small);
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(16, "\n\n");
        // Sits outside the template column, so only one drawer exists rather than one per row.
        __builder.OpenComponent<PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.ViewTransactionDrawer>(17);
        // The drawer instance is stored here, so OpenDrawer can reach it after rendering.
        __builder.AddComponentReferenceCapture(18, (__value) => {
            _viewTransactionDrawer = (PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.ViewTransactionDrawer)__value;
        }
        );
        __builder.CloseComponent();
    }
}
