/*
 * Navigates to /login as soon as the component initializes, showing a loading spinner meanwhile.
 * forceLoad false keeps the move inside the client-side router instead of reloading the page.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Shared.Auth;

public class RedirectToLogin : ComponentBase
{
    [Inject] public NavigationManager NavManager { get; set; }

    protected override void OnInitialized()
    {
        NavManager.NavigateTo("/login", forceLoad:false);
        base.OnInitialized();
    }
    
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.AddMarkupContent(0, "<div class=\"app-loader\"><p><i class=\"fas fa-spin fa-spinner\"></i> The application is loading...</p></div>");
    }
}
