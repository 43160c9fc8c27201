/*
 * Global using directives make these namespaces available in every C# file of this project.
 */
global using Fluxor;
global using PRIVETEC.Shared.Enums;
global using Microsoft.AspNetCore.Authorization;
global using Microsoft.AspNetCore.Components;
global using Microsoft.AspNetCore.Components.Web;

namespace PRIVETEC.BusinessPortal.RazorLib;

public class _Imports : ComponentBase
{
}
