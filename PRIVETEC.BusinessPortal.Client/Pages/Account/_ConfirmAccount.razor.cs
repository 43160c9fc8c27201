/*
 * Confirms a user's account from query-string values and shows it inside the login layout. On
 * first load it awaits the branding config and keeps Loading true meanwhile. Each time parameters
 * are set, it clears VerificationComplete. When both query values are non-blank, it then calls
 * ConfirmAccount, which sends them to the account service and records the outcome in the two
 * verification flags.
 */
using PRIVETEC.BusinessPortal.Client.Helpers.Base;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Account
{
    [Layout(typeof(LoginLayout))]
    public partial class _ConfirmAccount : ComponentBase
    {
        [Inject]
        private BrandingConfig BrandingConfig { get; set; } = null!;
        [Inject]
        public ISnackbar Snackbar { get; set; } = null!;
        [Inject]
        public IAccountService AccountService { get; set; } = null!;
        [Inject]
        public IErrorHandler ErrorHandler { get; set; } = null!;

        /// <summary>
        /// Filled from the query key "tokenId", not "userId".
        /// </summary>
        [Parameter]
        [SupplyParameterFromQuery(Name = "tokenId")]
        public string? UserId { get; set; }

        [Parameter]
        [SupplyParameterFromQuery(Name = "token")]
        public string? Token { get; set; }

        /// <summary>
        /// A whitespace-only value counts as missing, so no confirmation call is made.
        /// </summary>
        public bool AreParametersValid => !string.IsNullOrWhiteSpace(UserId) && !string.IsNullOrWhiteSpace(Token);

        public bool VerificationComplete { get; set; }

        public bool VerificationSucceeded { get; set; }

        private bool Loading { get; set; }

        protected override async Task OnInitializedAsync()
        {
            Loading = true;
            await BrandingConfig.GetWhitelabelConfig();
            Loading = false;

            return;
        }

        protected override async Task OnParametersSetAsync()
        {
            // If the parameters are invalid, this stays false and VerificationSucceeded keeps its
            // previous value.
            VerificationComplete = false;

            if (AreParametersValid)
                await ConfirmAccount();

            await base.OnParametersSetAsync();
            return;
        }

        public async Task ConfirmAccount()
        {
            // The null-forgiving operators rely on the caller having checked AreParametersValid
            // first.
            var request = new EmailConfirmationData(UserId!, Token!);

            var result = await AccountService.ConfirmEmail(request);

            if (result.Succeeded == true)
            {
                Snackbar.Add("Account & Email Verified", Severity.Success);
                VerificationSucceeded = true;
            }
            else
            {
                ErrorHandler.ShowError_Snackbar(result.Error);
                VerificationSucceeded = false;
            }

            // Set after either branch, so it means the call finished, not that it succeeded.
            VerificationComplete = true;
        }

    }
}
