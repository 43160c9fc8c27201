using PRIVETEC.BusinessPortal.Client.Models.StoreModels;
using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase;
using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions.BankAccountActions;
using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions.BillingStatementActions;
using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions.PricingActions;
using PRIVETEC.Shared.Models.Billing;
using PRIVETEC.Shared.Models.Pricing;
using PRIVETEC.Shared.Plaid.DTOs;
using Fluxor;

namespace PRIVETEC.BusinessPortal.Client.State;

/// <summary>
/// Thin wrapper that turns session updates into Fluxor actions, so callers never touch the
/// dispatcher directly.
/// </summary>
public class SessionManager
{
    /// <summary>
    ///     Variable for Dispatcher
    /// </summary>
    // ------------------------------------------
    private readonly IDispatcher _dispatcher;

    private readonly IState<SessionState> _sessionState;

    /// <summary>
    ///     Constructor to Session Manager
    /// </summary>
    /// <param name="sessionState"></param>
    /// <param name="dispatcher"></param>
    // ------------------------------------------
    public SessionManager(IState<SessionState> sessionState, IDispatcher dispatcher,
        Actions.BusinessActions businessActions)
    {
        _dispatcher = dispatcher;
        // Keeps the state so the state model property reads the current reducer output on each
        // access.
        _sessionState = sessionState;
        // Business user actions are exposed through this manager so one injection gives components
        // both session and business user dispatching.
        BusinessActions = businessActions;
    }

    /// <summary>
    ///     State Model Variable
    /// </summary>
    // ------------------------------------------
    public SessionStateModel StateModel => _sessionState.Value.StateModel;

    /// <summary>
    ///     Business Action Variable
    /// </summary>
    // ------------------------------------------
    public Actions.BusinessActions BusinessActions { get; }
    
    #region BANK ACCOUNT

    /// <summary>
    ///     Method For Updating Business Bank Accounts
    /// </summary>
    /// <param name="plaidItems"></param>
    // ---------------------------------------------
    public void UpdatePlaidItems(List<PlaidItemModel> plaidItems)
    {
        // Dispatch only queues the action; the session state changes when the reducer runs, not
        // when this call returns.
        _dispatcher.Dispatch(new UpdatePlaidItemsAction(plaidItems));
    }

    #endregion


    #region PRICING

    /// <summary>
    ///     Method For Updating Payroll Pricing In Session
    /// </summary>
    /// <param name="payrollPricing"></param>
    // ------------------------------------------
    public void UpdatePayrollPricing(PayrollPricingModel payrollPricing)
    {
        _dispatcher.Dispatch(new UpdatePayrollPricingAction(payrollPricing));
    }

    /// <summary>
    ///     Method For Updating Merchant Pricing In Session
    /// </summary>
    /// <param name="merchantPricings"></param>
    // ------------------------------------------
    public void UpdateMerchantPricings(List<MerchantPricingModel> merchantPricings)
    {
        _dispatcher.Dispatch(new UpdateMerchantPricingsAction(merchantPricings));
    }

    /// <summary>
    ///     Method for updating billing statements in session.
    /// </summary>
    /// <param name="billingStatements"></param>
    // ------------------------------------------
    public void UpdateBillingStatements(List<BillingStatementModel> billingStatements)
    {
        _dispatcher.Dispatch(new UpdateBillingStatementsAction(billingStatements));
    }

    /// <summary>
    ///    Method to set Selected Billing Statement
    /// </summary>
    /// <param name="billingStatement"></param>
    // ------------------------------------------
    public void SelectBillingStatement(BillingStatementModel billingStatement)
    {
        // The selection is sent as its own action rather than derived from the statement list, so
        // it can point at a statement not in the current list.
        _dispatcher.Dispatch(new SelectBillingStatementAction(billingStatement));
    }

    #endregion
}
