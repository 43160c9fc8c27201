/*
 * Shows contractor tax documents fetched once through the injected contractor queries when the
 * component initializes, and requests a document's PDF through the document queries when Download
 * runs. LoadingData is true during the fetch and LoadOverlay during a download.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Document;
using PRIVETEC.Shared.DTOs.Check.Document;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Contractor.DataGrids;

public partial class ContractorDocumentsDataGrid : ComponentBase
{
    [Inject]
    public ContractorQueries ContractorQueries { get; set; }
    
    [Inject]
    public DocumentQueries DocumentQueries { get; set; }
    
    [Parameter, EditorRequired]
    public ContractorDto Contractor { get; set; }

    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await LoadData();
        
        await base.OnInitializedAsync();
    }

    private async Task LoadData()
    {
        LoadingData = true;
        var results = await ContractorQueries.ContractorTaxDocuments(false, true);
        // A null Data result becomes an empty list, so Documents is never null after loading.
        Documents = results.Data ?? new();
        LoadingData = false;
    }

    private async Task Download(CheckContractorTaxDocument document)
    {
        LoadOverlay = true;
        await DocumentQueries.ContractorTaxDocumentPdf(document, false);
        LoadOverlay = false;
        // Requests a re-render so the cleared LoadOverlay value is shown.
        StateHasChanged();
    }
    
    /// <summary>
    /// Starts empty, so it holds a list before LoadData finishes.
    /// </summary>
    private List<CheckContractorTaxDocument> Documents { get; set; } = new();
}
