/*
 * Action with no payload meant to return contractor state to its initial values.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase.Actions;

public record ResetContractorStateAction { }
