/*
 * Action carrying the id of the partner user to remove.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Users.PartnerUserCase.Actions;

public record DeletePartnerUserAction(string PartnerUserId);
