/*
 * Action carrying a single contractor to place into state.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase.Actions;

public record UpdateContractorAction(
    ContractorDto Contractor);
