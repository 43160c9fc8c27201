/*
 * Action carrying a full list of contractors to place into state.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase.Actions;

public record UpdateContractorsAction(
    List<ContractorDto> Contractors);
