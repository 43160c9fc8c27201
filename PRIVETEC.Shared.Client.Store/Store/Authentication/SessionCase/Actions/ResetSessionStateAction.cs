/*
 * Action with no data; its reducer clears both session tokens.
 */
namespace PRIVETEC.Shared.Client.Store.Store.Authentication.SessionCase.Actions;

public record ResetSessionStateAction();
