/*
 * Carries a MultiBusinessBatchFilter to store for the aggregated batch state.
 */
using PRIVETEC.Shared.Filters.Merchant;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase.Actions;

public record UpdateAggregateElavonBatchFilterAction(MultiBusinessBatchFilter BatchFilter);
