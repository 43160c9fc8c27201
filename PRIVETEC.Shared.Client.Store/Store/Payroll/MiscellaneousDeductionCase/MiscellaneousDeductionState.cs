/*
 * Fluxor feature state for miscellaneous deductions: a list and a selected entry, both null until
 * set. Reducers rebuild it through the constructor, and ResetState returns a fresh default
 * instance that drops both values.
 */
using PRIVETEC.Shared.DTOs.Check.Deduction;
using Fluxor;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase;

public class MiscellaneousDeductionState(List<CheckDeduction> miscellaneousDeductions = null, CheckDeduction selectedMiscellaneousDeduction = null) : Feature<MiscellaneousDeductionState>
{
    public List<CheckDeduction> MiscellaneousDeductions { get; set; } = miscellaneousDeductions;

    public CheckDeduction SelectedMiscellaneousDeduction { get; set; } = selectedMiscellaneousDeduction;

    public override string GetName() => "Miscellaneous Deduction State";

    protected override MiscellaneousDeductionState GetInitialState() => new();

    public MiscellaneousDeductionState ResetState() => GetInitialState();
}
