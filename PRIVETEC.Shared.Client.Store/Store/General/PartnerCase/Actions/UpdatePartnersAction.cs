/*
 * Carries a whole partner list that replaces the stored one.
 */
using PRIVETEC.Shared.Partner;

namespace PRIVETEC.Shared.Client.Store.Store.General.PartnerCase.Actions;

public record UpdatePartnersAction(List<PartnerDto> Partners);
