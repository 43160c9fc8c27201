global using System;
global using System.Net.Http;
global using System.Net.Http.Json;
global using System.Net.Http.Headers;
global using System.Net;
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
global using Microsoft.AspNetCore.Components.Routing;
global using Microsoft.AspNetCore.Components.Web.Virtualization;


global using Blazored.SessionStorage;
global using Blazored.LocalStorage;

global using MudBlazor;
global using MudBlazor.Utilities;
global using Severity = MudBlazor.Severity;

global using Fluxor;
global using Fluxor.Blazor.Web.Components;

global using FluentValidation;
global using Newtonsoft.Json;

global using PRIVETEC.Shared;
global using PRIVETEC.Shared.Models.General;
global using PRIVETEC.Shared.Models;
global using PRIVETEC.Shared.Contracts;
global using PRIVETEC.Shared.Utilities;

global using PRIVETEC.Shared.Client.Handlers;
global using PRIVETEC.Shared.Client.Interop;
global using PRIVETEC.Shared.Client.Navigation;
global using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
global using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase.Actions;

global using PRIVETEC.Shared.Client;

global using PRIVETEC.Shared.Models.Check;
global using PRIVETEC.Shared.Models.General;

global using PRIVETEC.Shared.Partner;

global using PRIVETEC.Shared.Enums;


global using PRIVETEC.Shared.RazorLib.Shared;
global using PRIVETEC.Shared.RazorLib.Benefit.Components;
global using PRIVETEC.Shared.RazorLib.Benefit.DataGrids;
global using PRIVETEC.Shared.RazorLib.Controls;
global using PRIVETEC.Shared.RazorLib.Deduction.DataGrids;
