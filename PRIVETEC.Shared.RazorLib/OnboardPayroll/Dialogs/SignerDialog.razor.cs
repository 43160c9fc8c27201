/*
 * Runs a MudBlazor dialog that asks for the logged-in user's title during payroll onboarding.
 * Continuing dispatches the updated user to the Fluxor store, awaits the caller's onboarding
 * callback with that title, and then closes the dialog with an Ok result. Closing cancels the
 * dialog and then tells the parent.
 */
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase.Actions;
using PRIVETEC.Shared.Users;
using Fluxor;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Dialogs;

public partial class SignerDialog
{
    [Inject]
    public IDispatcher Dispatcher { get; set; }

    [CascadingParameter] private MudDialogInstance MudDialog { get; set; }
    [Parameter] public LoggedInUser LoggedInUser { get; set; }
    [Parameter] public Func<string, Task> ContinueOnboard { get; set; }
    [Parameter] public Action OnDialogClosed { get; set; }
    [Parameter] public string Title { get; set; } = string.Empty;

    protected override void OnInitialized()
    {
        MudDialog.SetOptions(new DialogOptions { NoHeader = true, BackdropClick = false });
        base.OnInitialized();
    }

    private async Task Continue()
    {
        // If the title is blank or whitespace, the dialog stays open, and nothing is dispatched or
        // continued.
        if (string.IsNullOrWhiteSpace(LoggedInUser.Title))
        {
            return;    
        }
        
        Dispatcher.Dispatch(new UpdateLoggedInUserAction(LoggedInUser));
        await ContinueOnboard(LoggedInUser.Title);
        MudDialog.Close(DialogResult.Ok(true));
    }

    private void Close()
    {
        MudDialog.Cancel();

        OnDialogClosed?.Invoke();
    }
}
