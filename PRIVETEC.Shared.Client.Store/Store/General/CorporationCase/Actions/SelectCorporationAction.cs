/*
 * Carries the corporation to select; reducers also write it into the list.
 */
using PRIVETEC.Shared.Corporation;

namespace PRIVETEC.Shared.Client.Store.Store.General.CorporationCase.Actions;

public record SelectCorporationAction(CorporationDto Corporation);
