/*
 * Actions for clearing or replacing the logged-in user state.
 */
using PRIVETEC.Shared.Users;

namespace PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase.Actions;

public record ResetLoggedInUserStateAction();

public record UpdateLoggedInUserAction(LoggedInUser LoggedInUser);
