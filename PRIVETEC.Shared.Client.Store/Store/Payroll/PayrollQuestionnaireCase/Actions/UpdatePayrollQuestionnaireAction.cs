/*
 * Action carrying a questionnaire model to place in state.
 */
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollQuestionnaireCase.Actions;

public record UpdatePayrollQuestionnaireAction(CheckQuestionnaireModel Questionnaire);
