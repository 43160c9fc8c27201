/*
 * Fluxor feature that doubles as its own state, holding the loaded batches, which start null, and
 * the date range used to request them.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Batch;
using Fluxor;
using System;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.RecentBatchesCase
{
    public class RecentBatchesState : Feature<RecentBatchesState>
    {
        public List<BatchModel> Batches { get; set; }
        /// <summary>
        /// The window is computed whenever an instance is built, so each reset builds it again from
        /// seven days before the current day up to that day.
        /// </summary>
        public BatchesRequest BatchesRequest { get; set; } = new BatchesRequest
        {
            BatchDateAfter = DateOnly.FromDateTime(DateTime.Today).AddDays(-7),
            BatchDateBefore = DateOnly.FromDateTime(DateTime.Today),
        };

        public override string GetName() => "Recent Batches State";
        protected override RecentBatchesState GetInitialState() => new RecentBatchesState();

        public RecentBatchesState ResetState()
        {
            return GetInitialState();
        }
    }
}
