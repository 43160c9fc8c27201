/*
 * Shareholder benefits column for one employee payment row; it takes the row data and a callback
 * that reports earning changes.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Shareholder;

public partial class ShareholderBenefitsColumn : ComponentBase
{
    [Parameter, EditorRequired] 
    public Action OnEarningsChanged { get; set; } = null!;
    
    [Parameter, EditorRequired] 
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;

    /// <summary>
    /// This is a constant false, so this property never disables shareholder input.
    /// </summary>
    private bool DisableShareholder => false;
}
