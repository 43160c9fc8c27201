/*
 * Code-behind for an account menu that logs the user out through the injected
 * AuthenticationHandler and then sends them to the login route. An exception from either step
 * shows an error snackbar instead.
 */
using PRIVETEC.BusinessPortal.Shared.Authentication;
using PRIVETEC.Shared.Client.Navigation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.RazorLib.Navigation;

public partial class AccountOptionsMenu : ComponentBase
{
    [Inject]
    public AuthenticationHandler AuthenticationHandler { get; set; }

    [Inject]
    public NavigationManager NavigationManager { get; set; }

    [Inject]
    public ISnackbar Snackbar { get; set; }

    public async Task ExecuteLogout()
    {
        try
        {
            await AuthenticationHandler.Logout();
            // Passing true forces a full browser reload rather than client-side routing, so
            // in-memory state from the session does not carry over.
            NavigationManager.NavigateTo(GeneralRoutes.Login.Url,
                true);
        }
        catch (Exception)
        {
            Snackbar.Add("Something went wrong, please try again!",
                MudBlazor.Severity.Error);
        }
    }
}
