/*
 * Renders a contractor's earning columns; when an earning changes it redraws the net pay column,
 * then notifies the parent through EarningsUpdated.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Payroll.Columns.Contractor;
using PRIVETEC.Shared.RazorLib.Payroll.Columns.Options;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns;

public partial class ContractorEarningColumns : ComponentBase
{
    private ContractorNetPayColumn _contractorNetPayColumn = null!;
    private ContractorRateColumn _contractorRateColumn = null!;
    private ContractorHoursColumn _contractorHoursColumn = null!;
    
    [Parameter, EditorRequired]
    public PayrollContractorItemDto ContractorItem { get; set; } = null!;
    
    [Parameter, EditorRequired] 
    public Action EarningsUpdated { get; set; } = null!;
    
    /// <summary>
    /// There is no null check, so the net pay column reference must be assigned before this runs,
    /// or it throws a NullReferenceException.
    /// </summary>
    private void OnEarningsChanged()
    {
        _contractorNetPayColumn.RefreshComponent();
        EarningsUpdated();
    }
}
