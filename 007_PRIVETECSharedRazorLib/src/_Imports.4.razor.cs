global using PRIVETEC.Shared.RazorLib.Benefit.DataGrids;
global using PRIVETEC.Shared.RazorLib.Benefit.ExpansionPanels;
global using PRIVETEC.Shared.RazorLib.Benefit.Dialogs;
global using PRIVETEC.Shared.RazorLib.Benefit.Components;
