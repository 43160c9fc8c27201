/*
 * Carries the partner to select; reducers also write it into the list.
 */
using PRIVETEC.Shared.Partner;

namespace PRIVETEC.Shared.Client.Store.Store.General.PartnerCase.Actions;

public record SelectPartnerAction(PartnerDto Partner);
