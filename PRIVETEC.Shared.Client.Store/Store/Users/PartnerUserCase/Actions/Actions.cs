/*
 * Actions for the partner-user store: reset, select one user, update one user, or replace the
 * whole list of users.
 */
using PRIVETEC.Shared.Partner;

namespace PRIVETEC.Shared.Client.Store.Store.Users.PartnerUserCase.Actions;

public record ResetPartnerUserStateAction();

public record SelectPartnerUserAction(PartnerUserDto PartnerUser);

public record UpdatePartnerUserAction(PartnerUserDto PartnerUser);

public record UpdatePartnerUsersAction(List<PartnerUserDto> PartnerUsers);
