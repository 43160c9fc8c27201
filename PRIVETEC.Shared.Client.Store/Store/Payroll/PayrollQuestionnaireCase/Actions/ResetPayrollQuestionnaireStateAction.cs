/*
 * Action with no data that clears the stored questionnaire.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollQuestionnaireCase.Actions;

public record ResetPayrollQuestionnaireStateAction;
