/*
 * Declares an empty component class in the library's root namespace.
 */
namespace PRIVETEC.Shared.RazorLib
{
    public class _Imports : Microsoft.AspNetCore.Components.ComponentBase
    {
    }
}
