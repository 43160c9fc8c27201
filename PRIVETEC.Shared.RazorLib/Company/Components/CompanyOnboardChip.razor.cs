/*
 * Code-behind for a company onboarding chip whose handler opens the onboarding dialog through the
 * injected dialog service, but only when the company is not viewed as a third party.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
using MudBlazor;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Company.Dialogs;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Company.Components;

public partial class CompanyOnboardChip : ComponentBase
{
    [Parameter, EditorRequired]
    public CheckCompany Company { get; set; }

    [Parameter, EditorRequired]
    public bool IsThirdParty { get; set; }

    [Parameter]
    public Placement? Placement { get; set; }

    [Inject]
    public IDialogService DialogService { get; set; }

    private void OpenOnboardDialog()
    {
        // Third-party views get no dialog; the handler simply returns.
        if (IsThirdParty)
            return;

        DialogService.Show<CompanyOnboardDialog>();
    }
}
