global using Microsoft.AspNetCore.Components.Routing;
global using PRIVETEC.Shared.RazorLib.Deduction.DataGrids;
