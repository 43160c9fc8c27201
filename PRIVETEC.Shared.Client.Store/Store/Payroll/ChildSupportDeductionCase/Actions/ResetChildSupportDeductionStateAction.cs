/*
 * Action with no payload whose reducer returns child support deduction state to its initial
 * values.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Payroll.ChildSupportDeductionCase.Actions;

public record ResetChildSupportDeductionStateAction { }
