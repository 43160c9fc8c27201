global using Microsoft.AspNetCore.Components;
global using Microsoft.AspNetCore.Authorization;
global using PRIVETEC.Shared.RazorLib.Shared;

namespace PRIVETEC.BusinessPortal.Client;

/// <summary>
/// Holds no members; the global using directives above apply across every file in this project.
/// </summary>
public partial class _Imports
{
}
