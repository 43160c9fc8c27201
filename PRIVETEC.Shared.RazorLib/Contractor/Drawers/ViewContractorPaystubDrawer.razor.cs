/*
 * A drawer shows one contractor paystub. Its open state is not stored. It is derived from whether
 * both Contractor and Paystub are set. OpenDrawer opens it by assigning both, and setting IsOpen
 * to false clears them. Download asks the contractor queries for that paystub's PDF.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.RazorLib.Contractor.Components;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Contractor.Drawers;

public partial class ViewContractorPaystubDrawer : ComponentBase
{
    [Inject]
    public ContractorQueries ContractorQueries { get; set; } = null!;

    private ContractorDto? Contractor { get; set; }
    private CheckContractorPaystub? Paystub { get; set; }
    private bool LoadOverlay { get; set; }
    
    private bool IsOpen
    {
        get => Contractor is not null && Paystub is not null;
        // Setting true keeps whatever values are present, so only OpenDrawer can actually open the
        // drawer.
        set
        {
            Contractor = value ? Contractor : null;
            Paystub = value ? Paystub : null;
        }
    }

    public void OpenDrawer(ContractorDto contractor, CheckContractorPaystub paystub)
    {
        Contractor = contractor;
        Paystub = paystub;
        // A directly invoked public method gets no automatic re-render, so this call makes the
        // drawer appear.
        StateHasChanged();
    }

    private async Task Download()
    {
        // Nothing is requested once the drawer has been closed and its data cleared.
        if (Contractor is null || Paystub is null)
            return;
        LoadOverlay = true;
        await ContractorQueries.PaystubPdf(Contractor.PublicId, Paystub.PayrollId);
        LoadOverlay = false;
    }
}
