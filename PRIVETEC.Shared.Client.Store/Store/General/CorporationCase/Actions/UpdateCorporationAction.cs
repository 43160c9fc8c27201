/*
 * Carries one changed corporation, swapped into the list by matching PublicId.
 */
using PRIVETEC.Shared.Corporation;

namespace PRIVETEC.Shared.Client.Store.Store.General.CorporationCase.Actions;

public record UpdateCorporationAction(CorporationDto Corporation);
