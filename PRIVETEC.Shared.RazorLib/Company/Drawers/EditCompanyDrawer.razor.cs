/*
 * Code-behind for a drawer that edits a copy of a company and saves it through the company
 * commands; the drawer is open exactly while that copy exists, and clearing it discards unsaved
 * edits.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Company;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Company.Drawers;

public partial class EditCompanyDrawer : ComponentBase
{
    #region Fields   
    [Inject]
    public CompanyQueries CompanyQueries { get; set; }

    [Inject]
    public CompanyCommands CompanyCommands { get; set; }
    #endregion

    #region Variables
    private CheckCompany CompanyCopy { get; set; }
    private bool LoadOverlay { get; set; } = false;

    private bool IsOpen
    {
        get => CompanyCopy is not null;
        // Setting true keeps the current copy, while false clears it, which closes the drawer.
        set => CompanyCopy = value ? CompanyCopy : null;
    }
    #endregion

    #region Methods
    public void OpenDrawer(CheckCompany company)
    {
        CompanyCopy = company.Copy();
        IsOpen = true;

        // Needed because OpenDrawer is called from outside this component's own events.
        StateHasChanged();
    }

    private async Task Update()
    {
        if (CompanyCopy is null)
            return;

        LoadOverlay = true;

        var response = await CompanyCommands.Update(CompanyCopy, true, true);

        // On failure the copy is kept, so the drawer stays open with the user's edits.
        if (response.Succeeded)
            IsOpen = false;

        LoadOverlay = false;
    }
    #endregion
}
