/*
 * Action carrying the contractor to mark as the selected one.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase.Actions;

public record SelectContractorAction(
    ContractorDto Contractor);
