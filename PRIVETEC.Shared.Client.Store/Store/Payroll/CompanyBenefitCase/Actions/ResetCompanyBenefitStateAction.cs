/*
 * Action with no payload whose reducer returns company benefit state to its initial values.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase.Actions;

public record ResetCompanyBenefitStateAction { }
