/*
 * Confirms an email change from query-string values tokenId, token and email. OnInitialized
 * creates the NewEmailConfirmation model, and OnParametersSet then copies the three values into
 * it. ResetPassword sends the model to AccountService.UpdateEmail and sets VerificationSucceeded
 * from the result, showing either a success snackbar or the error through ErrorHandler.
 */
using PRIVETEC.BusinessPortal.Client.Helpers.Base;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Validators;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Account;

[Layout(typeof(LoginLayout))]
public partial class _UpdateEmail : ComponentBase
{
    //*********************************************** INJECTS ***********************************************//
    [Inject]
    public ISnackbar Snackbar { get; set; }

    [Inject]
    public IAccountService AccountService { get; set; }

    [Inject]
    public IErrorHandler ErrorHandler { get; set; }

    //*********************************************** PARAMS ***********************************************//
    [Parameter]
    [SupplyParameterFromQuery(Name = "tokenId")]
    public string? TokenId { get; set; }
    
    [Parameter]
    [SupplyParameterFromQuery(Name = "token")]
    public string? Token { get; set; }
    
    [Parameter]
    [SupplyParameterFromQuery(Name = "email")]
    public string? Email { get; set; }

    /// <summary>
    /// All three values must be non-blank; if only token is empty or whitespace, this is false.
    /// </summary>
    public bool AreParametersValid => !string.IsNullOrWhiteSpace(TokenId) &&
                                      !string.IsNullOrWhiteSpace(Token) &&
                                      !string.IsNullOrWhiteSpace(Email);

    /// <summary>
    /// Recomputed on each read by validating the whole confirmation model.
    /// </summary>
    public bool CanSubmit => ModelValidator.Validate(NewEmailConfirmation).Succeeded;
    

    //*********************************************** LOCALS ***********************************************//
    public NewEmailConfirmation NewEmailConfirmation { get; set; }

    public bool VerificationSucceeded { get; set; }
    
    /// <summary>
    /// Runs before the first OnParametersSet, so the model already exists when the query values are
    /// copied into it.
    /// </summary>
    protected override void OnInitialized()
    {
        NewEmailConfirmation = new NewEmailConfirmation();
        VerificationSucceeded = false;
        
        base.OnInitialized();
    }
    
    protected override void OnParametersSet()
    {
        // Copies only when all three values are present, so the model keeps its earlier values if
        // any one is blank.
        if (AreParametersValid)
        {
            NewEmailConfirmation.TokenId = TokenId;
            NewEmailConfirmation.Token = Token;
            NewEmailConfirmation.Email = Email;
        }

        base.OnParametersSet();
    }
    
    public async Task ResetPassword()
    {
        var result = await AccountService.UpdateEmail(NewEmailConfirmation);
        
        if (result.Succeeded)
        {
            Snackbar.Add("Email Changed", Severity.Success);
            // Set on both branches, so a failed attempt after a success resets it to false.
            VerificationSucceeded = true;
        }
        else
        {
            ErrorHandler.ShowError_Snackbar(result.Error);
            VerificationSucceeded = false;
        }
    }
}
