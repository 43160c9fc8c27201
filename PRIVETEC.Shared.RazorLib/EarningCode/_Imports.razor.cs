/*
 * Empty component class in the EarningCode namespace, with no members or rendering of its own.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.EarningCode;

public class _Imports : ComponentBase
{
}
