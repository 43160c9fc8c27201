/*
 * Fluxor feature that holds the chargebacks report: the loaded list, the chosen chargeback and the
 * query request. Reducers replace it with new instances rather than changing it in place, and
 * ResetState rebuilds the defaults.
 */
using Fluxor;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Batch;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase
{
    public class ChargebacksReportState : Feature<ChargebacksReportState>
    {
        /// <summary>
        /// All arguments are optional. A null request is replaced by a default range that runs from
        /// six months before today through today.
        /// </summary>
        public ChargebacksReportState(List<BatchTransactionModel> chargebacks = null, BatchTransactionModel selectedChargeback = null, TransactionsRequest chargebacksRequest = null)
        {
            Chargebacks = chargebacks;
            SelectedChargeback = selectedChargeback;
            // The range is read from the local clock each time an instance is built.
            // DateOnly.AddMonths clamps the day, so on a 31st the start date falls on the last day
            // of a shorter month.
            ChargebacksRequest = chargebacksRequest ?? new TransactionsRequest { TransactionDateAfter = DateOnly.FromDateTime(DateTime.Today).AddMonths(-6), TransactionDateBefore = DateOnly.FromDateTime(DateTime.Today) };
        }

        public TransactionsRequest ChargebacksRequest { get; set; }

        public List<BatchTransactionModel> Chargebacks { get; set; }
        public BatchTransactionModel SelectedChargeback { get; set; }

        public override string GetName() => "Chargebacks Report State";

        /// <summary>
        /// The initial state has no list loaded, no selection and the default date range.
        /// </summary>
        protected override ChargebacksReportState GetInitialState()
        {
            return new ChargebacksReportState();
        }

        /// <summary>
        /// A new default is built on each call, so the date range is worked out again from today's
        /// date.
        /// </summary>
        public ChargebacksReportState ResetState()
        {
            return GetInitialState();
        }
    }
}
