global using System;
global using System.Net.Http;
global using System.Net.Http.Json;
global using System.Net.Http.Headers;
global using System.Collections.Generic;
global using System.Linq;
global using System.Threading.Tasks;
global using System.Threading;
global using System.Text.Json;
global using System.Text.Json.Serialization;
global using System.Diagnostics;
global using Microsoft.Extensions.Configuration;
global using Microsoft.Extensions.Logging;
global using Microsoft.Extensions.DependencyInjection;
global using Microsoft.JSInterop;
global using Microsoft.AspNetCore.Components;
global using Microsoft.AspNetCore.Components.Forms;
global using Microsoft.AspNetCore.Components.Web.Virtualization;


global using Blazored.SessionStorage;
global using Blazored.LocalStorage;

global using MudBlazor;
global using MudBlazor.Utilities;

global using Fluxor;
global using Fluxor.Blazor.Web.Components;

global using PRIVETEC.Shared;
global using PRIVETEC.Shared.Models.General;

global using PRIVETEC.Shared.Client.Auth;
global using PRIVETEC.Shared.Client.Dashboard;
global using PRIVETEC.Shared.Client.ComponentRenderers;
global using PRIVETEC.Shared.Client.Enums;
global using PRIVETEC.Shared.Client.Extensions;
global using PRIVETEC.Shared.Client.Factories;
global using PRIVETEC.Shared.Client.Handlers;
global using PRIVETEC.Shared.Client.Interop;
global using PRIVETEC.Shared.Client.Navigation;
global using PRIVETEC.Shared.Client.Store.Store.Capabilities;
global using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
global using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase.Actions;
global using PRIVETEC.Shared.Client.Store.Store.General.EmployeeCase;
global using PRIVETEC.Shared.Client.Store.Store.General.EmployeeCase.Actions;
global using PRIVETEC.Shared.Client.Store.Store.General.StateCase;
global using PRIVETEC.Shared.Client.Store.Store.General.StateCase.Actions;
global using PRIVETEC.Shared.Client.Store.Store.Install;
global using PRIVETEC.Shared.Client.Store.Store.Platform;
global using PRIVETEC.Shared.Client.Store.Store.Platform.Action;
global using PRIVETEC.Shared.Client.Store.Store.Register;

global using PRIVETEC.Shared.Client;
global using PRIVETEC.Shared.Interop;

global using PRIVETEC.Shared.Models.Admin.User;
global using PRIVETEC.Shared.Models.Auth;
global using PRIVETEC.Shared.Models.Check;
global using PRIVETEC.Shared.Models.General;
global using PRIVETEC.Shared.Models.Proline;
global using PRIVETEC.Shared.Models.Register.Api;

global using PRIVETEC.Shared.Partner;

global using PRIVETEC.Shared.Enums;
global using PRIVETEC.Shared.Enums.Proline;
global using PRIVETEC.Shared.Interfaces.General;

global using PRIVETEC.Shared.Models.Admin.User;
global using PRIVETEC.Shared.Models.Auth;
global using PRIVETEC.Shared.Models.Platform.Request;
global using PRIVETEC.Shared.Models.Proline;
global using PRIVETEC.Shared.Models.Proline.Request;
global using PRIVETEC.Shared.Models.Proline.Response;
global using PRIVETEC.Shared.Models.Register.Api;

global using PRIVETEC.Shared.Client.State.Capabilities;
global using PRIVETEC.Shared.RazorLib.Shared;
