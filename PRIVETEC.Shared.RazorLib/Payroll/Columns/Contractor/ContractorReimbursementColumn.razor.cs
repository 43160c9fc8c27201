/*
 * Code-behind for a reimbursement column with no logic of its own. It holds only the contractor
 * item and the earnings-changed callback that the parent passes in.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using PRIVETEC.Shared.Payroll.Payroll;

using PRIVETEC.Shared.RazorLib.Payroll.Columns;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Contractor;

public partial class ContractorReimbursementColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;
        
    [Parameter, EditorRequired]
    public PayrollContractorItemDto ContractorItem { get; set; } = null!;
}
