/*
 * Blazor column that edits a contractor's pay rate in place on the shared contractor item. Each
 * change to the rate raises OnEarningsChanged so the parent can recalculate, and the parent can
 * call RefreshComponent to redraw it.
 */
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Payroll.Payroll;

using PRIVETEC.Shared.RazorLib.Payroll.Columns;

namespace PRIVETEC.Shared.RazorLib.Payroll.Columns.Contractor;

public partial class ContractorRateColumn : ComponentBase
{
    [Parameter, EditorRequired]
    public Action OnEarningsChanged { get; set; } = null!;

    [Parameter, EditorRequired]
    public PayrollContractorItemDto ContractorItem { get; set; } = null!;

    private decimal? PayRate
    {
        get => ContractorItem.PayRate;
        set
        {
            // The rate is stored on the item before the callback runs, so the parent's
            // recalculation reads the new value.
            ContractorItem.PayRate = value;
            OnEarningsChanged();
        }
    }

    public void RefreshComponent()
    {
        StateHasChanged();
    }
}
