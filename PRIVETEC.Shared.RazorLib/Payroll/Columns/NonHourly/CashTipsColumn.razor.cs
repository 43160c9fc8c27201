/*
 * Takes a payment row and an Action callback from its parent as required Blazor component
 * parameters.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.NonHourly;

public partial class CashTipsColumn
{
    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;
}
