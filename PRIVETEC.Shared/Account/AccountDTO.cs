/*
 * Records pairing an optional business identifier with an optional contractor or employee
 * identifier.
 */
using PRIVETEC.Shared.Account;

namespace PRIVETEC.Shared.Account;

public record PaystubsAccountContractorRegistrationLinkRequest(
    Guid? BusinessPId, Guid? ContractorPId);
public record PaystubsAccountEmployeeRegistrationLinkRequest(
    Guid? BusinessPId, Guid? EmployeePId);
