/*
 * Action records that the aggregate Elavon batch reducers handle; a null Batch on selection clears
 * the selected batch.
 */
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase.Actions;

public record ResetAggregateElavonBatchStateAction();

public record SelectAggregateElavonBatchAction(BatchModel? Batch);
public record UpdateAggregateElavonBatchAction(BatchModel Batch);
