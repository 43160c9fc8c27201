/*
 * Empty component class for the Department folder, adding no members.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Department;

public class _Imports : ComponentBase
{
}
