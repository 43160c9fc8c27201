/*
 * Payload-free action that returns the corporation state to its initial empty form.
 */
namespace PRIVETEC.Shared.Client.Store.Store.General.CorporationCase.Actions;

public record ResetCorporationStateAction;
