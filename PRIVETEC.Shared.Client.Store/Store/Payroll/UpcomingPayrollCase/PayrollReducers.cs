/*
 * Fluxor reducers that produce a fresh UpcomingPayrollState for each upcoming payroll action. A
 * reset returns the initial state with a null list, and a bulk update swaps in the whole list. A
 * single update replaces the entry whose Id matches.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.UpcomingPayrollCase.Actions;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Payroll;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.UpcomingPayrollCase;

public static class PayrollReducers
{
    [ReducerMethod]
    public static UpcomingPayrollState ResetUpcomingPayrollStateAction(
        UpcomingPayrollState   state,
        ResetUpcomingPayrollStateAction action)
    {
        return state.ResetState();
    }
    
    [ReducerMethod]
    public static UpcomingPayrollState UpdateUpcomingPayrollsAction(UpcomingPayrollState state, UpdateUpcomingPayrollsAction action) => 
        new(action.UpcomingPayrolls);


    [ReducerMethod]
    public static UpcomingPayrollState UpdateUpcomingPayrollAction(UpcomingPayrollState state, UpdateUpcomingPayrollAction action) => 
        new(state.UpcomingPayrolls.Replace(x => x.Id == action.UpcomingPayroll.Id, action.UpcomingPayroll));
}
