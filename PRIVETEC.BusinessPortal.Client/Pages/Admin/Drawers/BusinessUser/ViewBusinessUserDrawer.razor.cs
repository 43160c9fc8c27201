/*
 * Drawer showing the business user selected in session state, with editing, role adding and
 * deletion. OpenDrawer reloads that user through BusinessUserQueries. Edits go into
 * BusinessUserCopy, and edit mode is on exactly while that copy exists. Closing the drawer clears
 * the session selection and leaves edit mode. Roles are added through an AddRolesDialog that calls
 * back into AddRoles, and deletion goes through a ConfirmDialog that calls Delete.
 */
#nullable enable
using PRIVETEC.BusinessPortal.Client.Helpers.Base;
using PRIVETEC.BusinessPortal.Client.Shared.Components;
using PRIVETEC.BusinessPortal.Client.Shared.Dialogs;
using PRIVETEC.BusinessPortal.Client.Shared.Drawers;
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.Shared.Client.Store.Commands.Users;
using PRIVETEC.Shared.Client.Store.Queries.Users;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Account;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Admin.Drawers.BusinessUser;

public partial class ViewBusinessUserDrawer : SessionStateComponent
{
    private bool _isOpen;
    
    [Inject] public IDialogService DialogService { get; set; } = null!;
    [Inject] public BusinessUserCommands BusinessUserCommands { get; set; } = null!;
    [Inject] public BusinessUserQueries BusinessUserQueries { get; set; } = null!;
    [Inject] public PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces.IAuthorizationService AuthorizationService { get; set; } = null!;
    [Inject] public IErrorHandler ErrorHandler { get; set; } = null!;

    public BusinessUserModel? BusinessUser => StateModel.SelectedBusinessUser;
    public BusinessUserModel? BusinessUserCopy { get; set; }
    
    public bool LoadingData { get; set; }
    public bool LoadOverlay { get; set; }
    
    public bool IsOpen
    {
        get => _isOpen;
        set
        {
            _isOpen = value;
            // Opening only sets the flag; only closing clears the selection and edit state.
            if (value) return;
            SessionManager.BusinessActions.SelectBusinessUser(null);
            EditMode = false;
        }
    }

    public bool EditMode
    {
        get => BusinessUserCopy is not null;
        // Entering edit mode stores the object returned by Copy() of the selected user; with no
        // user selected the copy is null, so EditMode still reads false.
        set => BusinessUserCopy = value ? BusinessUser?.Copy() : null;
    }
    
    public async Task OpenDrawer()
    {
        LoadingData = true;
        IsOpen = true;
        // The query result is not read here; LoadingData stays true until the query finishes, and
        // the view is rendered again afterwards.
        await BusinessUserQueries.Get(BusinessUser?.Id, false, true);
        LoadingData = false;
        StateHasChanged();
    }

    /// <summary>
    /// Edits are made on the copy; on success the saved user is shown, on failure edit mode stays on
    /// so the typed changes are kept for another try.
    /// </summary>
    public async Task Update()
    {
        LoadOverlay = true;
        StateHasChanged();
        // BusinessUserCopy is null when edit mode is off.
        var result = await BusinessUserCommands.Update(BusinessUserCopy, true, true);
        if (result.Succeeded)
        {
            // The returned user becomes the selected user before the copy is discarded, so the
            // view shows the saved data.
            SessionManager.BusinessActions.SelectBusinessUser(result.Data);
            EditMode = false;
        }
        LoadOverlay = false;
        StateHasChanged();
    }

    /// <summary>
    /// Offers the roles there are that the user lacks in AddRolesDialog.
    /// </summary>
    public async Task OpenAddRoles()
    {
        var roles = await AuthorizationService.GetAll();
        ErrorHandler.ShowResult_Snackbar(roles, showSuccess: false);
        // Errors go to a snackbar, while a successful load shows nothing; no dialog opens if
        // loading failed or no user is selected.
        if (!roles.Succeeded || BusinessUser is null)
            return;

        // AddRoles is passed as a callback, so the roles picked in the dialog come back through
        // it; a user with null Roles is shown as having none.
        var parameters = new DialogParameters()
        {
            { "AddRole", new Func<User, List<AuthRole>, Task>(AddRoles) },
            { "Roles", roles.Data },
            { "EmployeeRoles", BusinessUser.Roles ?? [] },
            { "Employee", new User(BusinessUser.ToLoggedInUser()) },
        };

        DialogService.Show<AddRolesDialog>("Add Roles", parameters);
    }

    /// <summary>
    /// The answer holds the user's roles after the change, which the view then shows.
    /// </summary>
    public async Task AddRoles(User user, List<AuthRole> roles)
    {
        var result = await AuthorizationService.AddRoles(new UserRolesPair { UserId = user.Id, Roles = roles });
        ErrorHandler.ShowResult_Snackbar(result, "Roles added");
        if (result.Succeeded && BusinessUser is not null)
            BusinessUser.Roles = result.Data!;
        StateHasChanged();
    }

    public void ConfirmDelete()
    {
        // Delete runs only when the dialog submits; the message asks the user to type the user id,
        // which is passed as the verification value.
        var parameters = new DialogParameters()
        {
            { "SubmitActionAsync", new Func<Task>(Delete) },
            { "SubmitColor", Color.Error },
            { "Verification", BusinessUser?.Id },
            { "ConfirmButtonText", "Delete Business User" },
            { "Title", "Delete User" },
            { "Message1", "Confirm deletion" },
            { "Message2", $"Enter the user id below and confirm if you are sure you want to delete {BusinessUser?.FullName} - {BusinessUser?.Id}. This action cannot be reversed." },
            { "Message3", $"User Id: {BusinessUser?.Id}" },
        };
        
        DialogService.Show<ConfirmDialog>("", parameters);
    }
    
    public async Task Delete()
    {
        LoadOverlay = true;
        StateHasChanged();

        // The overlay is cleared before the result is checked, and a successful delete closes the
        // drawer, which also clears the selected user.
        var result = await BusinessUserCommands.Delete(BusinessUser?.Id, false, true);
        LoadOverlay = false;
        StateHasChanged();
        
        if (result.Succeeded) 
            IsOpen = false;
    }
}
