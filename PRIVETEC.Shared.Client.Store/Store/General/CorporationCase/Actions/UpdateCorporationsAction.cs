/*
 * Carries a whole corporation list that replaces the stored one.
 */
using PRIVETEC.Shared.Corporation;

namespace PRIVETEC.Shared.Client.Store.Store.General.CorporationCase.Actions;

public record UpdateCorporationsAction(List<CorporationDto> Corporations);
