/*
 * Action carrying the company that replaces the one stored in state.
 */
using PRIVETEC.Shared.DTOs.Check.Company;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase.Actions;

public record UpdateCompanyAction(
    CheckCompany Company);
