/*
 * Renders one table row for each payment of an employee. Each row holds an options column and an
 * earnings column, and both share a TableEmployeeItemPayment that wraps the employee and that
 * payment. Child callbacks either report back to the parent through UpdateEarnings or call
 * StateHasChanged here, which re-renders every row. A single column list is shared by all rows.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Payroll.Columns.General;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns;

public class AdvancedEmployeeEarningColumns : ComponentBase
{
    [Parameter, EditorRequired]
    public PayrollEmployeeItemDto EmployeeItem { get; set; } = default!;

    [Parameter, EditorRequired]
    public Action<PayrollEmployeeItemDto> EarningsUpdated { get; set; } = default!;

    [Parameter, EditorRequired]
    public Action RefreshAllEarnings { get; set; } = default!;

    [Parameter, EditorRequired]
    public Func<PayrollEmployeeItemDto, PayrollEmployeePaymentDto, Task> OpenAggregatedEarningDetails { get; set; } = default!;

    /// <summary>
    /// The same list instance goes to every row's EmployeeEarningColumns, so all rows of this
    /// employee see the same contents.
    /// </summary>
    private List<EmployeeEarningColumns> _employeeEarningColumns = new();

    /// <summary>
    /// With no payments nothing is rendered. The sequence numbers repeat on every loop pass, which
    /// is why each row is keyed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        foreach (PayrollEmployeePaymentDto payment in EmployeeItem.Payments)
        {
            // A new wrapper is built on each render, so both columns of a row get the same
            // instance, but it is not kept between renders.
            var item = new TableEmployeeItemPayment(EmployeeItem, payment);

            builder.OpenComponent<MudTr>(0);
            builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<AdvancedOptionsColumn>(0);
                row.AddComponentParameter(1, "OpenAggregatedEarningDetails", OpenAggregatedEarningDetails);
                row.AddComponentParameter(2, "OnEarningsUpdated", (Action)UpdateEarnings);
                row.AddComponentParameter(3, "TableEmployeeItemPayment", item);
                // Passing StateHasChanged means a refresh from the options column re-renders this
                // whole component, including every payment row.
                row.AddComponentParameter(4, "RefreshPayment", (Action)StateHasChanged);
                row.CloseComponent();

                row.OpenComponent<EmployeeEarningColumns>(5);
                row.AddComponentParameter(6, "EarningsUpdated", (Action)UpdateEarnings);
                row.AddComponentParameter(7, "TableEmployeeItemPayment", item);
                row.AddComponentParameter(8, "RefreshAllEarnings", RefreshAllEarnings);
                row.AddComponentParameter(9, "EarningColumns", _employeeEarningColumns);
                row.CloseComponent();
            }));
            // Keying by PublicId lets the diff match rows to payments when payments are added,
            // removed or reordered, so ids must be distinct among sibling rows.
            builder.SetKey(payment.PublicId);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Both child callbacks end here and report the whole employee item, not the single payment
    /// that changed.
    /// </summary>
    private void UpdateEarnings()
    {
        EarningsUpdated.Invoke(EmployeeItem);
    }
}
