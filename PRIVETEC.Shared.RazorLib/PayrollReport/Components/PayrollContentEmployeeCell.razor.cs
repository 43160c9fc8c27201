/*
 * Renders one employee's payroll summary: a subtitle showing Id, then a two-column grid of
 * label/value rows for name, email, total reimbursements and net pay. BuildRenderTree lays out the
 * outer pieces and hands each row to RenderRow. Each value is passed as a fragment, so every row
 * shares the same layout: label on the left, right-aligned value on the right.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Components;

public class PayrollContentEmployeeCell : ComponentBase
{
    /* Public Properties */
    [Parameter, EditorRequired]
    public string Id { get; set; }

    [Parameter, EditorRequired]
    public CheckPayrollItem.Employee Employee { get; set; }

    [Parameter, EditorRequired]
    public decimal NetPay { get; set; }

    /// <summary>
    /// Defaults to an empty list, so when no value is supplied the reimbursement row shows the
    /// formatted sum of zero.
    /// </summary>
    [Parameter, EditorRequired]
    public List<CheckReimbursement> Reimbursements { get; set; } = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Class", "mb-5");
        builder.AddComponentParameter(2, "Typo", Typo.subtitle2);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddContent(4, Id)));
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(5);
        builder.AddComponentParameter(6, "Spacing", 1);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(grid =>
        {
            // The Name and Email rows dereference Employee, so that parameter must be non-null
            // before rendering.
            RenderRow(grid, "Name:", value => value.AddContent(0, Employee.Name), false);
            RenderRow(grid, "Email:", value => value.AddContent(0, Employee.Email), false);
            RenderRow(grid, "Reimbursements:",
                value => value.AddContent(0, Reimbursements.Sum(x => x.Amount.GetValueOrDefault()).ToCurrency()), true);
            RenderRow(grid, "Net Pay:", value => value.AddContent(0, NetPay.ToCurrency()), true);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits two MudItems with xs=6, so each row fills one 12-column grid line: the label on the
    /// left and the value, right-aligned, on the right. The bold flag adds the fw-bold class to the
    /// value only, never to the label.
    /// </summary>
    private static void RenderRow(RenderTreeBuilder builder, string label, RenderFragment value, bool bold)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "xs", 6);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(3);
            item.AddComponentParameter(4, "Typo", Typo.body2);
            item.AddAttribute(5, "ChildContent", (RenderFragment)(text => text.AddContent(6, label)));
            item.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(7);
        builder.AddComponentParameter(8, "xs", 6);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(10);
            item.AddComponentParameter(11, "Align", Align.Right);
            if (bold)
            {
                item.AddComponentParameter(12, "Class", "fw-bold");
            }
            item.AddComponentParameter(13, "Typo", Typo.body2);
            item.AddAttribute(14, "ChildContent", value);
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
