/*
 * Computes a full-size, centered flex class string, plus optional caller classes and size.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using MudBlazor.Utilities;

namespace PRIVETEC.Shared.RazorLib.Shared.Components;

public partial class LoadingData
{
    [Parameter]
    public Size? Size { get; set; }
    [Parameter]
    public string? Class { get; set; }
    
    /// <summary>
    /// Class is appended only when non-null; "my-2" gives "d-flex justify-center align-center h-100
    /// w-100 my-2".
    /// </summary>
    private string Css => new CssBuilder()
        .AddClass("d-flex")
        .AddClass("justify-center")
        .AddClass("align-center")
        .AddClass("h-100")
        .AddClass("w-100")
        .AddClass(Class, Class != null)
        .Build();
}
