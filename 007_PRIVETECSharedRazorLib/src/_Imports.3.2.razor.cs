global using Microsoft.AspNetCore.Components.Routing;
//PENDING global using PRIVETEC.Shared.RazorLib.Deduction.DataGrids;
