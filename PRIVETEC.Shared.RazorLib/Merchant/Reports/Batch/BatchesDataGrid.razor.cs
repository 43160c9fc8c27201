/*
 * Shows the batches held in the Fluxor batches report state as a searchable grid. Data is fetched
 * through the report queries only when that state has no list yet. Batches reads straight from the
 * injected state, so whatever the query stores there appears on the next render, and Filter
 * narrows the rows by the search text.
 */
using System.Threading.Tasks;
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Batch;
using PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Columns;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Controls;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch;

public partial class BatchesDataGrid : FluxorComponent
{
    private List<BatchModel> Batches => BatchesReportState.Value.Batches;
    private bool LoadingData { get; set; }
    private string? _searchString;

    protected override async Task OnInitializedAsync()
    {
        // Null means nothing has been loaded yet; an already loaded list, even an empty one, is
        // reused without another fetch.
        if (Batches is not null)
        {
            return;
        }

        await RefreshData();
    }

    private async Task RefreshData()
    {
        LoadingData = true;
        await BatchesReportQueries.GetAll();
        LoadingData = false;
    }

    private bool Filter(BatchModel batch)
    {
        // Blank or whitespace-only search text lets every row through.
        if (string.IsNullOrWhiteSpace(_searchString))
        {
            return true;
        }
        else
        {
            // A row matches if any of three fields starts with the search text, ignoring case: the
            // settlement date (written with the weekday first, so "mon" matches any Monday), the
            // customer name, or the ElavonMID. A null date or name simply fails its own check.
            return batch.SettlementDate?.ToString("dddd, MMM dd, yyyy").StartsWith(_searchString, StringComparison.InvariantCultureIgnoreCase) == true ||
                batch.CustomerName?.StartsWith(_searchString, StringComparison.InvariantCultureIgnoreCase) == true ||
                batch.ElavonMID.StartsWith(_searchString, StringComparison.InvariantCultureIgnoreCase);
        }
    }
    [Inject]
    private BatchesReportQueries BatchesReportQueries { get; set; } = null!;

    [Inject]
    private IState<BatchesReportState> BatchesReportState { get; set; } = null!;
}
