global using PRIVETEC.BusinessPortal.Client.Http;
global using PRIVETEC.BusinessPortal.Client.Http.Requests;
global using PRIVETEC.BusinessPortal.Client.EndPoints;
global using PRIVETEC.BusinessPortal.Shared.ViewModels;
global using PRIVETEC.BusinessPortal.Shared.Models;
global using Microsoft.AspNetCore.Components;
global using Microsoft.AspNetCore.Authorization;
global using PRIVETEC.Shared.RazorLib.Shared;

namespace PRIVETEC.BusinessPortal.Client;

/// <summary>
/// Holds no members; the global using directives above apply across every file in this project.
/// </summary>
public class _Imports : ComponentBase
{
}
