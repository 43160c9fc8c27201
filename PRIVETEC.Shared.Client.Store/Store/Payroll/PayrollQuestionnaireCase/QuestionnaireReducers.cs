/*
 * Reducers for the questionnaire feature that ignore the prior state. Reset builds a state with no
 * questionnaire, and update builds one holding only the action's questionnaire, so an update
 * carrying null also clears it.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollQuestionnaireCase.Actions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollQuestionnaireCase;

public static class QuestionnaireReducers
{
    [ReducerMethod]
    public static PayrollQuestionnaireState ResetPayrollQuestionnaireStateAction(PayrollQuestionnaireState state,
        ResetPayrollQuestionnaireStateAction action)
    {
        return new PayrollQuestionnaireState();
    }

    [ReducerMethod]
    public static PayrollQuestionnaireState UpdatePayrollQuestionnaireAction(PayrollQuestionnaireState state,
        UpdatePayrollQuestionnaireAction action)
    {
        return new PayrollQuestionnaireState(action.Questionnaire);
    }
}
