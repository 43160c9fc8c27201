/*
 * Action carrying one changed business user, matched into the list by Id.
 */
using PRIVETEC.Shared.Models.Account;

namespace PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase.Actions;

public record UpdateBusinessUserAction(BusinessUserModel BusinessUser);
