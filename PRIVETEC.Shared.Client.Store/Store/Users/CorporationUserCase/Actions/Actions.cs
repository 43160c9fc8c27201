/*
 * Message records dispatched through Fluxor to the corporation-user reducers, each carrying an id,
 * one user, a full list, or nothing for a reset.
 */
using PRIVETEC.Shared.Corporation;

namespace PRIVETEC.Shared.Client.Store.Store.Users.CorporationUserCase.Actions;

public record DeleteCorporationUserAction(string CorporationUserId);

public record ResetCorporationUserStateAction();

public record SelectCorporationUserAction(CorporationUserDto CorporationUser);

public record UpdateCorporationUserAction(CorporationUserDto CorporationUser);

public record UpdateCorporationUsersAction(List<CorporationUserDto> CorporationUsers);
