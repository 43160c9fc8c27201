/*
 * Payload-free action that returns the partner state to its initial empty form.
 */
namespace PRIVETEC.Shared.Client.Store.Store.General.PartnerCase.Actions;

public record ResetPartnerStateAction;
