/*
 * Fluxor feature state for the batches report. It holds the loaded batches, the selected batch and
 * the request used to fetch them. When no request is passed, the constructor sets the date range
 * to the last 14 days.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Batch;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase;

public class BatchesReportState : Feature<BatchesReportState>
{
    /// <summary>
    /// The transactions and transactionsRequest parameters fill Batches and BatchesRequest.
    /// </summary>
    public BatchesReportState(List<BatchModel>? transactions = null, BatchModel? selectedBatch = null, BatchesRequest? transactionsRequest = null)
    {
        Batches = transactions;
        SelectedBatch = selectedBatch;
        // The default range runs from 14 days before today (BatchDateAfter) to today
        // (BatchDateBefore).
        BatchesRequest = transactionsRequest ?? new BatchesRequest
        {
            BatchDateAfter = DateOnly.FromDateTime(DateTime.Today).AddDays(-14),
            BatchDateBefore = DateOnly.FromDateTime(DateTime.Today)
        };
    }

    public BatchesRequest BatchesRequest { get; set; }

    public List<BatchModel>? Batches { get; set; } //NULL = not initialized, Empty List maybe valid
    public BatchModel? SelectedBatch { get; set; }

    public override string GetName() => "Batches Report State";

    protected override BatchesReportState GetInitialState()
    {
        return new BatchesReportState();
    }

    public BatchesReportState ResetState()
    {
        return GetInitialState();
    }
}
