using Fluxor;
using System.Collections.Generic;
using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions.BankAccountActions;
using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions.BillingStatementActions;
using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions.PricingActions;

namespace PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Reducers.BillingDataReducers
{
    public class BankAccountReducers
    {

        /// <summary>
        /// Updates the list of Plaid items in the session state when an <see cref="UpdatePlaidItemsAction"/> is triggered.
        /// </summary>
        /// <param name="state">The current session state.</param>
        /// <param name="action">The action containing the updated list of plaid items.</param>
        /// <returns>A new session state with the updated list of Plaid items.</returns>
        [ReducerMethod]
        public static SessionState UpdateBatchesAction(SessionState state, UpdatePlaidItemsAction action)
        {
            // Requires BillingData to be non-null on the model. Otherwise this assignment throws.
            var stateModel = state.StateModel;
            // A null list is stored as empty.
            stateModel.BillingData.PlaidItems = action.PlaidItems ?? new List<PRIVETEC.Shared.Plaid.DTOs.PlaidItemModel>();
            return new SessionState(stateModel);
        }
    }


    public class BillingStatementReducers
    {
        /// <summary>
        /// Updates the list of billing statements in the session state when an <see cref="UpdateBillingStatementsAction"/> is triggered.
        /// </summary>
        /// <param name="state">The current session state.</param>
        /// <param name="action">The action containing the updated list of billing statements.</param>
        /// <returns>A new session state with the updated billing statements.</returns>
        [ReducerMethod]
        public static SessionState UpdateBillingStatementsAction(SessionState state, UpdateBillingStatementsAction action)
        {
            var stateModel = state.StateModel;
            // A null list is stored as empty. The current selected statement is left as it is.
            stateModel.BillingData.BillingStatements = action.BillingStatements ?? new List<PRIVETEC.Shared.Models.Billing.BillingStatementModel>();
            return new SessionState(stateModel);
        }

        /// <summary>
        /// Updates the selected billing statement in the session state when a <see cref="SelectBillingStatementAction"/> is triggered.
        /// </summary>
        /// <param name="state">The current session state.</param>
        /// <param name="action">The action indicating the selection of a billing statement.</param>
        /// <returns>A new session state with the updated selected billing statement.</returns>
        [ReducerMethod]
        public static SessionState SelectBillingStatementAction(SessionState state, SelectBillingStatementAction action)
        {
            var stateModel = state.StateModel;
            // A null statement clears the selection.
            stateModel.BillingData.SelectedBillingStatement = action.BillingStatement;
            return new SessionState(stateModel);
        }
    }

    public class PricingReducers
    {
        /// <summary>
        /// Updates the payroll pricing in the session state when an <see cref="UpdatePayrollPricingAction"/> is triggered.
        /// </summary>
        /// <param name="state">The current session state.</param>
        /// <param name="action">The action containing the updated payroll pricing.</param>
        /// <returns>A new session state with the updated payroll pricing.</returns>
        [ReducerMethod]
        public static SessionState UpdatePayrollPricingAction(SessionState state, UpdatePayrollPricingAction action)
        {
            var stateModel = state.StateModel;
            // Stored as given, so null clears the payroll pricing.
            stateModel.BillingData.PayrollPricing = action.PayrollPricing;
            return new SessionState(stateModel);
        }

        /// <summary>
        /// Updates the list of merchant pricings in the session state when an <see cref="UpdateMerchantPricingsAction"/> is triggered.
        /// </summary>
        /// <param name="state">The current session state.</param>
        /// <param name="action">The action containing the updated list of merchant pricings.</param>
        /// <returns>A new session state with the updated merchant pricings.</returns>
        [ReducerMethod]
        public static SessionState UpdateMerchantPricingsAction(SessionState state, UpdateMerchantPricingsAction action)
        {
            var stateModel = state.StateModel;
            // A null list is stored as empty.
            stateModel.BillingData.MerchantPricings = action.MerchantPricings ?? new List<PRIVETEC.Shared.Models.Pricing.MerchantPricingModel>();
            return new SessionState(stateModel);
        }
    }

}
