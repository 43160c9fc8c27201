/*
 * Holds the storage key string under which session tokens are kept.
 */
namespace PRIVETEC.Shared.RazorLib.Definitions.LocalStorage;

public static class SessionKeys
{
	public const string SESSION_TOKENS = "session_tokens";
}
