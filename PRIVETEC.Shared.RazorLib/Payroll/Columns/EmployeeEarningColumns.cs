/*
 * Renders one employee's earning columns and registers the component in a list owned by the
 * parent, so every row can be redrawn through RefreshComponent. An earning change redraws gross
 * pay and then notifies the parent. A salary-flag change redraws the regular hours and workplace
 * columns. Disposal takes the component out of the shared list.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Payroll.Columns.EarningCode;
using PRIVETEC.Shared.RazorLib.Payroll.Columns.General;
using PRIVETEC.Shared.RazorLib.Payroll.Columns.Hourly;
using PRIVETEC.Shared.RazorLib.Payroll.Columns.NonHourly;
using PRIVETEC.Shared.RazorLib.Payroll.Columns.Options;
using PRIVETEC.Shared.RazorLib.Payroll.Columns.Shareholder;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns;

public partial class EmployeeEarningColumns : ComponentBase, IDisposable
{
    private GrossPayColumn _grossPayColumn = null!;
    private ReimbursementsColumn _reimbursementsColumn = null!;
    private RegularHoursColumn _regularHoursColumn = null!;
    private WorkplaceColumn _workplaceColumn = null!;
    
    [CascadingParameter(Name = "EmployeeAdvancedLayout")]
    public bool EmployeeAdvancedLayout { get; set; }

    /// <summary>
    /// This list is owned by the caller; each instance adds itself on initialization and removes
    /// itself on disposal.
    /// </summary>
    [Parameter, EditorRequired]
    public List<EmployeeEarningColumns> EarningColumns { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public TableEmployeeItemPayment TableEmployeeItemPayment { get; set; } = null!;

    [Parameter, EditorRequired] 
    public Action<PayrollEmployeeItemDto> OpenManageReimbursementsDrawer { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public Action EarningsUpdated { get; set; } = null!;
    
    [Parameter, EditorRequired] 
    public Action RefreshAllEarnings { get; set; } = null!;

    protected override void OnInitialized()
    {
        EarningColumns.Add(this);
        base.OnInitialized();
    }
    
    public void RefreshComponent()
    {
        StateHasChanged();
    }
    
    private void OnEarningsChanged()
    {
        // The null-conditional call skips a column whose reference is not yet assigned, and the
        // parent is still notified.
        _grossPayColumn?.RefreshComponent();
        EarningsUpdated.Invoke();
    }
    
    private void OnIsSalaryChanged()
    {
        _regularHoursColumn?.RefreshComponent();
        _workplaceColumn?.RefreshComponent();
    }

    /// <summary>
    /// Without this removal, disposed components would stay in the shared list and keep being
    /// refreshed.
    /// </summary>
    void IDisposable.Dispose()
    {
        EarningColumns.Remove(this);
    }
}
