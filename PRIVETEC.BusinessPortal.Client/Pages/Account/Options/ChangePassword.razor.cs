/*
 * Lets the signed-in user change their password. OnInitializedAsync creates an empty NewPassword
 * model. UpdatePassword validates that model with ModelValidator, sends it to AccountService, and
 * reports the outcome through ErrorHandler as a snackbar.
 */
using PRIVETEC.BusinessPortal.Client.Helpers.Base;
using PRIVETEC.BusinessPortal.Client.Validation;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Consts;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Validators;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

namespace PRIVETEC.BusinessPortal.Client.Pages.Account.Options;

public partial class ChangePassword : ComponentBase
{
    //*********************************************** INJECTS ***********************************************//
    [Inject]
    public IAccountService AccountService { get; set; }
    
    
    [Inject]
    public IErrorHandler ErrorHandler { get; set; }

    
    //*********************************************** LOCALS ***********************************************//
    public NewPassword NewPassword { get; set; }
    
    /// <summary>
    /// Recomputed on every read by running the full validator over NewPassword, so it reflects the
    /// model's current field values.
    /// </summary>
    public bool CanSubmit => ModelValidator.Validate(NewPassword).Succeeded;

    protected override async Task OnInitializedAsync()
    {
        // Created before first render so the page always has a non-null model to bind to.
        NewPassword = new NewPassword();

        await base.OnInitializedAsync();
    }
    
    public async Task UpdatePassword()
    {
        // Validation runs again here so an invalid model is never sent to the service, whatever
        // the caller's state.
        if (!CanSubmit)
        {
            return;
        }
        
        var result = await AccountService.UpdatePassword(NewPassword);
        // Shows either the given success text or the result's error in a snackbar.
        ErrorHandler.ShowResult_Snackbar(result, "Password updated successfully", true);
    }
}
