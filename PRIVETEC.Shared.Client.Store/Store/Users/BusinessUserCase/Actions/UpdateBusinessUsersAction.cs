/*
 * Action carrying a full business user list that replaces the stored one.
 */
using PRIVETEC.Shared.Models.Account;

namespace PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase.Actions;

public record UpdateBusinessUsersAction(List<BusinessUserModel> BusinessUsers);
