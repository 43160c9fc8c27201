/*
 * These global usings apply to every C# file in the project, so component code can use Blazor,
 * MudBlazor, Fluxor, logging and the payroll employee DTOs without its own using lines.
 */
global using Microsoft.AspNetCore.Components;
global using Microsoft.AspNetCore.Components.Forms;
global using Microsoft.AspNetCore.Components.Routing;
global using Microsoft.AspNetCore.Components.Web;
global using Microsoft.AspNetCore.Components.Web.Virtualization;
global using Microsoft.JSInterop;
global using System.Text;
global using MudBlazor;
global using Fluxor;
global using Fluxor.Blazor.Web.Components;
global using Microsoft.AspNetCore.Components.Authorization;
global using Microsoft.Extensions.Logging;
global using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
global using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.RazorLib.Employee;

/// <summary>
/// Declares no members and renders nothing.
/// </summary>
public class _Imports : ComponentBase
{
}
