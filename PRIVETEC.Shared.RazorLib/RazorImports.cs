global using Microsoft.AspNetCore.Components.Web;
global using static Microsoft.AspNetCore.Components.Web.RenderMode;
global using MudBlazor;
global using Microsoft.AspNetCore.Components;
global using PRIVETEC.Shared.RazorLib.Shared.Components;
