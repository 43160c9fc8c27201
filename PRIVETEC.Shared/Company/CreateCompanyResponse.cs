/*
 * Carries a business model together with its company data in one response.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.Shared.Company;

public record CreateCompanyResponse(BusinessModel Business, CheckCompany Company);
