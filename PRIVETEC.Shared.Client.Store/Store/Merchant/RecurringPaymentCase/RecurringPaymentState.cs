/*
 * Fluxor feature that doubles as its own state for recurring payments, holding the loaded list,
 * the query for fetching them and the selected payment; the list and the selection start null.
 */
using PRIVETEC.Shared.Merchant.Recurring;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.RecurringPaymentCase
{
    public class RecurringPaymentState : Feature<RecurringPaymentState>
    {
        public List<RecurringPayment> RecurringPayments { get; set; }
        public QueryRecurringPaymentsRequest QueryRecurringPaymentsRequest { get; set; } = new QueryRecurringPaymentsRequest();
        public RecurringPayment SelectedRecurringPayment { get; set; }

        public override string GetName() => "Recurring Payments State";
        protected override RecurringPaymentState GetInitialState() => new RecurringPaymentState();

        public RecurringPaymentState ResetState()
        {
            return GetInitialState();
        }

        /// <summary>
        /// Shallow copy that shares the query, selection and list objects; the reducers return it
        /// after changing fields, so the state reference they hand back differs.
        /// </summary>
        public RecurringPaymentState Copy()
        {
            return new RecurringPaymentState
            {
                QueryRecurringPaymentsRequest = QueryRecurringPaymentsRequest,
                SelectedRecurringPayment = SelectedRecurringPayment,
                RecurringPayments = RecurringPayments
            };
        }
    }
}
