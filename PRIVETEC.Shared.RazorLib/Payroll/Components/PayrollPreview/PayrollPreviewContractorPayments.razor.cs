/*
 * Code-behind for a payroll preview section listing contractor payments. The parent supplies the
 * payroll, its contractors and two permission flags. The component downloads a paper check through
 * the injected query service while showing a loading overlay.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Payroll.Components.CheckNumber;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components.PayrollPreview;

public partial class PayrollPreviewContractorPayments
{
    [Inject]
    public ContractorPaymentQueries ContractorPaymentQueries { get; set; } = null!;

    [Parameter, EditorRequired]
    public CheckPayroll Payroll { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public List<PayrollContractor> Contractors { get; set; } = null!;

    [Parameter, EditorRequired]
    public bool AllowPaperCheckDownload { get; set; } = false;

    [Parameter, EditorRequired]
    public bool AllowCheckNumberUpdate { get; set; } = false;

    /// <summary>
    /// Set true before a paper check request and back to false once it returns.
    /// </summary>
    private bool LoadOverlay { get; set; } = false;

    private async Task DownloadPaperCheck(string checkContractorId)
    {
        LoadOverlay = true;
        // Rerenders before the await so the overlay is visible while the request runs.
        StateHasChanged();
        
        await ContractorPaymentQueries.PaperCheck(checkContractorId);
        
        LoadOverlay = false;
        StateHasChanged();
    }

    private PayrollContractor? FindContractor(string checkContractorId)
    {
        // Returns null when no contractor has that id; with duplicate ids, the first in list order
        // wins.
        return Contractors.FirstOrDefault(x => x.CheckContractorId == checkContractorId);
    }
}
