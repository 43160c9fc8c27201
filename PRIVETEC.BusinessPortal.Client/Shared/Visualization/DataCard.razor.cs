using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Shared.Visualization;

public partial class DataCard
{
    /// <summary>
    /// Parameter for Title Text
    /// </summary>
    // ------------------------------------------
    [Parameter] public string Title { get; set; }
    
    /// <summary>
    /// Parameter for Value data
    /// </summary>
    // ------------------------------------------
    [Parameter] public string Data { get; set; }
    
    /// <summary>
    /// Parameter For Mud Typo
    /// </summary>
    // ------------------------------------------
    [Parameter] public Typo? Typo { get; set; }
    
    /// <summary>
    /// Method to Refresh Component
    /// </summary>
    // ------------------------------------------
    public void RefreshComponent()
    {
        // Writes to the browser console on every refresh.
        Console.WriteLine("rytd");
        // StateHasChanged only schedules a re-render; parameters do not change, so only
        // parent-side changes to the bound values show up.
        StateHasChanged();
    }
}
