/*
 * Declares an empty component class in the library's root namespace; its using directives are
 * file-scoped, so they add no imports to the other files.
 */
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using MudBlazor.Services;
using PRIVETEC.Shared.RazorLib;
using PRIVETEC.Shared.RazorLib.Shared;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Chargeback;
using Fluxor.Blazor.Web.Components;

namespace PRIVETEC.Shared.RazorLib;

public class _Imports : ComponentBase
{
}
