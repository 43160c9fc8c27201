global using PRIVETEC.Shared.RazorLib.Benefit.DataGrids;
global using PRIVETEC.Shared.RazorLib.Benefit.Components;
