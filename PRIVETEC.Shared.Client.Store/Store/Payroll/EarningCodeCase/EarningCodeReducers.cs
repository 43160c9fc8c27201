/*
 * Fluxor reducers that map each earning-code action to a new EarningCodeState. None of them
 * changes the incoming instance. Each replaces only the field its action concerns and copies the
 * other field across unchanged.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase.Actions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase;

public static class EarningCodeReducers
{
    [ReducerMethod]
    public static EarningCodeState ResetEarningCodeStateAction(EarningCodeState state, ResetEarningCodeStateAction action)
    {
        return state.ResetState();
    }

    [ReducerMethod]
    public static EarningCodeState UpdateEarningCodesAction(EarningCodeState state, UpdateEarningCodesAction action)
    {
        // The current selection is carried over as it is, even if the new list no longer holds
        // that earning code.
        return new EarningCodeState(earningCodes: action.EarningCodes, state.SelectedEarningCode);
    }

    [ReducerMethod]
    public static EarningCodeState SelectEarningCodeAction(EarningCodeState state, SelectEarningCodeAction action)
    {
        return new EarningCodeState(earningCodes: state.EarningCodes, selectedEarningCode: action.EarningCode);
    }
}
