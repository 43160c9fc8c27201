/*
 * Pairs an optional business identifier with the company data to create.
 */
using PRIVETEC.Shared.DTOs.Check.Company;

namespace PRIVETEC.Shared.Company;

public record CreateCompanyRequest(Guid? BusinessPId, CheckCompany Company);
