/*
 * Carries one changed partner, swapped into the list by matching PublicId.
 */
using PRIVETEC.Shared.Partner;

namespace PRIVETEC.Shared.Client.Store.Store.General.PartnerCase.Actions;

public record UpdatePartnerAction(PartnerDto Partner);
