/*
 * Fluxor reducers for the chargebacks report. Each one takes the current state and one dispatched
 * action and returns a new ChargebacksReportState, copying over the fields that the action does
 * not change. Reset returns the defaults. The other reducers swap in the request, the list, or one
 * list entry together with the selection.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase
{
    public static class ChargebacksReportReducers
    {
        [ReducerMethod]
        public static ChargebacksReportState ResetChargebacksReportStateAction(ChargebacksReportState state, ResetChargebacksReportStateAction action)
        {
            return 
                state.ResetState();
        }

        /// <summary>
        /// Only the request changes here; the loaded list and the selection are kept until a later
        /// action replaces them.
        /// </summary>
        [ReducerMethod]
        public static ChargebacksReportState UpdateChargebacksRequestAction(ChargebacksReportState state, UpdateChargebacksRequestAction action)
        {
            return new ChargebacksReportState(
                state.Chargebacks, 
                state.SelectedChargeback, 
                action.Request);
        }

        /// <summary>
        /// Only the list is replaced. The selection is kept as it was, even if the new list no
        /// longer holds that chargeback.
        /// </summary>
        [ReducerMethod]
        public static ChargebacksReportState UpdateChargebacksAction(ChargebacksReportState state, UpdateChargebacksAction action)
        {
            return new ChargebacksReportState(
                action.Chargebacks, 
                state.SelectedChargeback, 
                state.ChargebacksRequest);
        }

        /// <summary>
        /// Selecting also writes the given chargeback into the list entry with the matching
        /// PublicId, so the list and the selection show the same data.
        /// </summary>
        [ReducerMethod]
        public static ChargebacksReportState SelectChargebackAction(ChargebacksReportState state, SelectChargebackAction action)
        {
            return new ChargebacksReportState(
                state.Chargebacks.Replace(x => x.PublicId == action.Chargeback?.PublicId, action.Chargeback), 
                action.Chargeback, 
                state.ChargebacksRequest);
        }

        [ReducerMethod]
        public static ChargebacksReportState UpdateChargebackAction(ChargebacksReportState state, UpdateChargebackAction action)
        {
            // Chargeback must not be null here, because its PublicId is read without a null check.
            var chargebacks = state.Chargebacks.Replace(x => x.PublicId == action.Chargeback.PublicId, action.Chargeback);

            // The selection is replaced only when it is the same chargeback, matched by PublicId;
            // otherwise it is left as it was.
            return new ChargebacksReportState(
                chargebacks,
                state.SelectedChargeback?.PublicId == action.Chargeback.PublicId ? action.Chargeback : state.SelectedChargeback,
                state.ChargebacksRequest);
        }
    }
}
