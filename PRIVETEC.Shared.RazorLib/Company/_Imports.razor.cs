/*
 * Empty component class in the Company namespace with no rendering.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Company;

public class _Imports : ComponentBase
{
}
