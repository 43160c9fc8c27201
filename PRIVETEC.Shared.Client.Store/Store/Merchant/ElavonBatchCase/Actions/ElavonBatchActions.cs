/*
 * Action records for the Elavon batch feature: reset the state, select one batch, replace one
 * batch, replace the whole list, and change the filter.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Filters.Merchant;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.ElavonBatchCase.Actions;

public record ResetElavonBatchStateAction();
public record SelectElavonBatchAction(BatchModel Batch);
public record UpdateElavonBatchAction(BatchModel Batch);
public record UpdateElavonBatchesAction(List<BatchModel> Batches);
public record UpdateElavonBatchFilterAction(MultiBusinessBatchFilter BatchFilter);
