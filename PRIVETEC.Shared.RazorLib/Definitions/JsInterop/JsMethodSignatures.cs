/*
 * String names used in JavaScript interop, including dotted function paths under a CheckOnboard
 * object.
 */
namespace PRIVETEC.Shared.RazorLib.Definitions.JsInterop;

public static class JsMethodSignatures
{
	public const string OPEN = "open";
	public const string CHECK_ONBOARD_COMPONENT = "CheckOnboard.onboard";
	public const string CHECK_ONBOARD_SINGLE_COMPONENT = "CheckOnboard.component";
	public const string INVOKE_CHECK_ONBOARD_COMPONENT_CLOSED = "OnboardClosed";
}
