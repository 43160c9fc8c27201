/*
 * Counts miscellaneous and child support deductions from two injected Fluxor states, giving totals
 * and how many are active today; every count is recomputed on each read.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ChildSupportDeductionCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using PRIVETEC.Shared.RazorLib.Shared.Analytics;
using PRIVETEC.Shared.DTOs.Check.Deduction;

namespace PRIVETEC.Shared.RazorLib.Deduction.Components;

public partial class DeductionsDataCards : FluxorComponent
{
    [Inject]
    public IState<MiscellaneousDeductionState> MiscellaneousDeductionState { get; set; }
    [Inject]
    public IState<ChildSupportDeductionState> ChildSupportDeductionState { get; set; }

    /// <summary>
    /// A null list gives zero instead of throwing.
    /// </summary>
    public int MiscDeductions => MiscellaneousDeductionState.Value.MiscellaneousDeductions?.Count ?? 0;
    public int ChildSupportDeductions => ChildSupportDeductionState.Value.ChildSupportDeductions?.Count ?? 0;
    /// <summary>
    /// Active means today falls within the start and end dates inclusive, or the end date is null.
    /// A null start date fails the range test. A deduction starting tomorrow with no end date still
    /// counts.
    /// </summary>
    public int ActiveMiscDeductions => MiscellaneousDeductionState.Value.MiscellaneousDeductions?.Where(x =>
        (x.EffectiveStart?.Date <= DateTime.Today.Date 
        && x.EffectiveEnd?.Date >= DateTime.Today.Date)
        || x.EffectiveEnd == null)
        .Count() ?? 0;
    /// <summary>
    /// Uses the same active rule as the miscellaneous count.
    /// </summary>
    public int ActiveChildSupportDeductions => ChildSupportDeductionState.Value.ChildSupportDeductions?.Where(x =>
        (x.EffectiveStart?.Date <= DateTime.Today.Date
        && x.EffectiveEnd?.Date >= DateTime.Today.Date)
        || x.EffectiveEnd == null)
        .Count() ?? 0;
}
