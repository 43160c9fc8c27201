using PRIVETEC.Shared.Client.Navigation;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Shared.Navigation;

/// <summary>
/// Component To handle navigation
/// </summary>
public class Redirect : ComponentBase
{
    /// <summary>
    /// Parameter for URL Routes
    /// </summary>
    // ------------------------------------------
    [Parameter] public UrlRoute? UrlRoute { get; set; }
    
    /// <summary>
    /// NaviCation Manager
    /// </summary>
    // ------------------------------------------
    [Inject] private NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// Override On Parameter Set
    /// </summary>
    // ------------------------------------------
    protected override void OnParametersSet()
    {
        // A null route does nothing, so the component can be rendered before its target is known
        // without navigating.
        if (UrlRoute is null)
            return;
        
        // Navigate to Url
        NavigationManager.NavigateTo(UrlRoute.Url, false);
    }
}
