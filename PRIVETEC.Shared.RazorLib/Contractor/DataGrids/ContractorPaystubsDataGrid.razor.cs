/*
 * Displays a contractor's paystubs and lets each one be downloaded as a PDF. On initialization it
 * queries paystubs only when the contractor parameter has none, and Download requests the selected
 * paystub's PDF while showing an overlay.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Contractor.DataGrids;

public partial class ContractorPaystubsDataGrid : ComponentBase
{
    [Inject]
    public ContractorQueries ContractorQueries { get; set; }

    [Parameter]
    [EditorRequired]
    public ContractorDto Contractor { get; set; }

    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Reads straight from the Contractor parameter, so null means no paystubs are present yet.
    /// </summary>
    private List<CheckContractorPaystub>? Paystubs => Contractor.Paystubs;



    protected override async Task OnInitializedAsync()
    {
        await LoadData();
        await base.OnInitializedAsync();
    }

    private async Task LoadData()
    {
        // An empty list is not null, so it also skips the query.
        if (Paystubs is not null)
            return;

        LoadingData = true;
        await ContractorQueries.Paystubs(false, true);
        LoadingData = false;
    }


    private async Task Download(CheckContractorPaystub paystub)
    {
        LoadOverlay = true;

        await ContractorQueries.PaystubPdf(Contractor.PublicId, paystub.PayrollId, false);

        LoadOverlay = false;
        // Forces a re-render so the cleared overlay shows once the PDF request completes.
        StateHasChanged();
    }
}
