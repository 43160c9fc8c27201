/*
 * Action with no payload whose reducer clears the stored company to null.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase.Actions;

public record ResetCompanyStateAction { }
