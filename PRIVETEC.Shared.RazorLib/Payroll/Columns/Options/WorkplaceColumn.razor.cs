/*
 * Renders an autocomplete cell for choosing the workplace on a row's employee payment. Searches
 * only look through the employee's own Workplaces list, using WorkplaceSearch. When a workplace is
 * picked, it is stored first and then OnWorkplaceChanged and RefreshAllEarnings run in that order,
 * so both already see the new value. The cell's style comes from the payment's ShowWorkplaceError
 * flag and is read only at render time. That is why RefreshComponent exists: a parent holding a
 * reference can use it to redraw the cell when the flag changes.
 */
using System;
using System.Collections.Generic;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Search;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Options;

public class WorkplaceColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; }
    [Parameter, EditorRequired]
    public Action OnWorkplaceChanged { get; set; }
    [Parameter, EditorRequired]
    public Action RefreshAllEarnings { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", PayrollCssBuilder.CellCss(true, false));
        builder.AddComponentParameter(2, "Style", StyleFunc());
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudAutocomplete<PayrollWorkplace>>(4);
            cell.AddComponentParameter(5, "Class", PayrollCssBuilder.CellInputCss);
            cell.AddComponentParameter(6, "Style", PayrollCssBuilder.CellInputBorderStyle(0d));
            cell.AddComponentParameter(7, "Variant", Variant.Outlined);
            cell.AddComponentParameter(8, "Dense", true);
            cell.AddComponentParameter(9, "Margin", Margin.None);
            // The cancellation token is not passed on. The search runs synchronously, so it
            // finishes before any cancellation could matter.
            cell.AddComponentParameter(10, "SearchFunc", new Func<string, CancellationToken, Task<IEnumerable<PayrollWorkplace>>>((value, token) => SearchWorkplaces(value)));
            // The null-conditional lets a cleared selection show as empty text instead of
            // throwing.
            cell.AddComponentParameter(11, "ToStringFunc", new Func<PayrollWorkplace, string>(w => w?.Name));
            cell.AddComponentParameter(12, "Value", TableEmployeeItemPayment.EmployeePayment.Workplace);
            cell.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<PayrollWorkplace>(this,
                value =>
                {
                    TableEmployeeItemPayment.EmployeePayment.Workplace = value;
                    OnWorkplaceChanged?.Invoke();
                    RefreshAllEarnings?.Invoke();
                }));
            // Each suggestion shows the workplace name over its two address lines, so entries with
            // the same name can be told apart.
            cell.AddAttribute(14, "ItemTemplate", (RenderFragment<PayrollWorkplace>)(workplace => item =>
            {
                item.OpenElement(15, "div");
                item.AddAttribute(16, "class", "py-2");
                item.OpenComponent<MudText>(17);
                item.AddComponentParameter(18, "Typo", Typo.body1);
                item.AddAttribute(19, "ChildContent", (RenderFragment)(text => text.AddContent(20, workplace?.Name)));
                item.CloseComponent();
                item.AddMarkupContent(21, "\n                ");
                item.OpenComponent<MudText>(22);
                item.AddComponentParameter(23, "Typo", Typo.body2);
                item.AddAttribute(24, "ChildContent", (RenderFragment)(text => text.AddContent(25, workplace?.Address.AddressLine1)));
                item.CloseComponent();
                item.AddMarkupContent(26, "\n                ");
                item.OpenComponent<MudText>(27);
                item.AddComponentParameter(28, "Typo", Typo.body2);
                item.AddAttribute(29, "ChildContent", (RenderFragment)(text => text.AddContent(30, workplace?.Address.AddressLine2)));
                item.CloseComponent();
                item.CloseElement();
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    }
    
    /// <summary>
    /// Returns a completed task that wraps the synchronous search result, filtered from the
    /// employee's workplaces by the typed text.
    /// </summary>
    private async Task<IEnumerable<PayrollWorkplace>> SearchWorkplaces(string searchString)
    {
        return WorkplaceSearch.Search(TableEmployeeItemPayment.EmployeeItem.Employee.Workplaces, searchString);
    }

    /// <summary>
    /// Maps the error flag to a cell style. Because it is evaluated during rendering, a change to
    /// the flag shows only after a re-render.
    /// </summary>
    private string StyleFunc()
    {
        return PayrollCssBuilder.ErrorCellStyle(TableEmployeeItemPayment.EmployeePayment.ShowWorkplaceError);
    }
    
    /// <summary>
    /// Public so that a parent holding a component reference can force this cell to re-render from
    /// outside.
    /// </summary>
    public void RefreshComponent() => StateHasChanged();
}
