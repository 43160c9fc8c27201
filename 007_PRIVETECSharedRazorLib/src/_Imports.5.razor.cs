global using PRIVETEC.Shared.RazorLib.Controls;
global using Microsoft.AspNetCore.Components;
