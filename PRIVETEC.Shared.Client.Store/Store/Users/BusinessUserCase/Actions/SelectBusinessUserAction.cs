/*
 * Action naming the business user to select, which is also written back into the list.
 */
using PRIVETEC.Shared.Models.Account;

namespace PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase.Actions;

public record SelectBusinessUserAction(BusinessUserModel BusinessUser);
