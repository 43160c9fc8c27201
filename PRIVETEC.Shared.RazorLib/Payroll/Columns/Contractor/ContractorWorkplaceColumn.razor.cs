/*
 * Workplace picker column for one contractor on a payroll. Searches look only at this contractor's
 * own workplaces. OnWorkplaceChanged reports a change to the parent, and RefreshComponent lets the
 * parent redraw this column after outside updates.
 */
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Search;

using PRIVETEC.Shared.RazorLib.Payroll.Columns;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Contractor;

public partial class ContractorWorkplaceColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public Action OnWorkplaceChanged { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public PayrollContractorItemDto PayrollContractorItem { get; set; } = null!;
    
    private async Task<IEnumerable<PayrollWorkplace>> SearchWorkplaces(string searchString)
    {
        // The filtering is done in memory over the contractor's workplace list, so the returned
        // task is already complete.
        return WorkplaceSearch.Search(
            PayrollContractorItem.Contractor.Workplaces, 
            searchString);
    }

    /// <summary>
    /// StateHasChanged is protected, so this public wrapper is how a parent forces a re-render.
    /// </summary>
    public void RefreshComponent()
    {
        StateHasChanged();
    }
}
