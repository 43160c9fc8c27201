/*
 * Carries the list of BatchModel entries to store as aggregated batches.
 */
using PRIVETEC.Shared.DTOs;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase.Actions;

public record UpdateAggregateElavonBatchesAction(List<BatchModel> Batches);
