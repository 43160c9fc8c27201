/*
 * Action with no data; it makes the business user reducer restore the initial state.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase.Actions;

public record ResetBusinessUserStateAction;
