/*
 * Fluxor reducers for the workplace liabilities feature. Each takes the current state and an
 * action and returns a new state object. The reset reducer drops everything back to nulls. Every
 * other reducer replaces the one field its action carries and copies the other two from the
 * current state.
 */
using PRIVETEC.Shared.Client.Store.Store.PayrollReports.WorkplaceLiabilitiesReportCase.Actions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.PayrollReports.WorkplaceLiabilitiesReportCase
{
    public static class WorkplaceLiabilitiesReducers
    {
        #region ResetWorkplaceLiabilitiesStateAction
        [ReducerMethod]
        public static WorkplaceLiabilitiesState ResetWorkplaceLiabilitiesStateAction(WorkplaceLiabilitiesState state, ResetWorkplaceLiabilitiesStateAction action)
        {
            // Delegates to ResetState, so the result is always a fresh instance with all three
            // fields null, whatever the current values were.
            return state.ResetState();
        }
        #endregion
        #region UpdateWorkplacesAction
        [ReducerMethod]
        public static WorkplaceLiabilitiesState UpdateWorkplacesAction(WorkplaceLiabilitiesState state, UpdateWorkplacesAction action)
        {
            // Arguments follow constructor order (selected workplace, workplaces, payrolls), so
            // only the list changes; a null list in the action is stored as null.
            return new(
                state.SelectedWorkplace,
                action.Workplaces,
                state.Payrolls);
        }
        #endregion
        #region UpdatePayrollsAction
        [ReducerMethod]
        public static WorkplaceLiabilitiesState UpdatePayrollsAction(WorkplaceLiabilitiesState state, UpdatePayrollsAction action)
        {
            return new(
                state.SelectedWorkplace,
                state.Workplaces,
                action.Payrolls);
        }
        #endregion
        #region SelectWorkplaceAction
        [ReducerMethod]
        public static WorkplaceLiabilitiesState SelectWorkplaceAction(WorkplaceLiabilitiesState state, SelectWorkplaceAction action)
        {
            // The chosen workplace is not checked against the Workplaces list; any value,
            // including null, is stored.
            return new(
                action.Workplace,
                state.Workplaces,
                state.Payrolls);
        }
        #endregion
    }
}
