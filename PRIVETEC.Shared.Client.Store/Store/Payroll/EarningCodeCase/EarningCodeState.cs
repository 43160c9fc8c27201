/*
 * Fluxor feature that holds the earning-code list and the selected code, both nullable and both
 * null at start. Fluxor reads GetName and GetInitialState to register the feature. ResetState just
 * returns a new initial state, so a reset drops both the list and the selection.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase.Actions;
using PRIVETEC.Shared.Payroll.Earning;
using Fluxor;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase;

public class EarningCodeState : Feature<EarningCodeState>
{
    public EarningCodeState(List<EarningCodeDto>? earningCodes = null, EarningCodeDto? selectedEarningCode = null)
    {
        EarningCodes = earningCodes;
        SelectedEarningCode = selectedEarningCode;
    }

    /// <summary>
    /// Stays null until an update action supplies a list, so null and an empty list are different
    /// values.
    /// </summary>
    public List<EarningCodeDto>? EarningCodes { get; set; }
    public EarningCodeDto? SelectedEarningCode { get; set; }

    public override string GetName() => "Earning Code State";

    protected override EarningCodeState GetInitialState() => new(earningCodes: null, selectedEarningCode: null);

    /// <summary>
    /// Builds a fresh instance and never reads the current one.
    /// </summary>
    public EarningCodeState ResetState() => GetInitialState();
}
