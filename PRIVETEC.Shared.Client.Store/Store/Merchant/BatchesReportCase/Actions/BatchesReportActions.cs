/*
 * Action records for the batches report. They reset it, change its request, load batches, and
 * select or update a single batch.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Batch;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase.Actions;

public record ResetBatchesReportStateAction();

public record UpdateBatchesRequestAction(BatchesRequest Request);
public record UpdateBatchesAction(List<BatchModel> Batches);
public record SelectBatchAction(BatchModel? Batch);
public record UpdateBatchAction(BatchModel Batch);
