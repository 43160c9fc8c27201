/*
 * Holds the JavaScript function name "open" as a constant for JS interop calls.
 */
namespace PRIVETEC.Shared.Definitions.JsInterop;

public static class JsMethodSignatures
{
    public const string OPEN = "open";
}
