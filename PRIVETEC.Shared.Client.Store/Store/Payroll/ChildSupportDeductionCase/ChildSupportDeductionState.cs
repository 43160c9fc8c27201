/*
 * Fluxor feature holding the loaded child support deductions and the one selected, both nullable
 * and null at start. Reducers make new instances through the constructor, and reset builds a fresh
 * initial instance instead of clearing this one.
 */
using PRIVETEC.Shared.DTOs.Check.Deduction;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.ChildSupportDeductionCase;

public class ChildSupportDeductionState : Feature<ChildSupportDeductionState> 
{
    public ChildSupportDeductionState(
        List<CheckDeduction>? childSupportDeductions = default,
        CheckDeduction? selectedChildSupportDeduction = default)
    {
        ChildSupportDeductions = childSupportDeductions;
        SelectedChildSupportDeduction = selectedChildSupportDeduction;
    }
    public List<CheckDeduction>? ChildSupportDeductions { get; set; }
    public CheckDeduction? SelectedChildSupportDeduction { get; set; }

    /// <summary>
    /// Name under which Fluxor registers this feature.
    /// </summary>
    public override string GetName()
    {
        return "Child Support Deduction State";
    }

    protected override ChildSupportDeductionState GetInitialState()
        => new ChildSupportDeductionState(default, default);

    /// <summary>
    /// Returns a new empty state and reads nothing from the current instance.
    /// </summary>
    public ChildSupportDeductionState ResetState() =>
        GetInitialState();
}
