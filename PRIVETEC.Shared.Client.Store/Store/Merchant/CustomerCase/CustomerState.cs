/*
 * Holds the Fluxor feature state for customer records and five kinds of related record: invoices,
 * transactions, installment payments, recurring payments and stored cards. For each kind it keeps
 * the last query request, the loaded list and the selected item. The reducers in the reducer
 * classes set one property on the state they receive and then return Copy(), so the store gets a
 * new object that carries every property. GetInitialState and ResetState build a blank instance in
 * which each request is a new default object and each list and selection is null.
 */
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Installment;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Merchant.StoredCards;
using PRIVETEC.Shared.Merchant.Transactions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;

/// <summary>
/// The empty primary constructor takes no values, so every property starts from its own
/// initializer, and GetInitialState depends on that.
/// </summary>
public class CustomerState() : Feature<CustomerState>
{
    /// <summary>
    /// Each Query…Request property starts as a new default object instead of null, so a fresh or
    /// reset state already has a request to read.
    /// </summary>
    public QueryCustomersRequest QueryCustomersRequest { get; set; } = new();
    /// <summary>
    /// The list and selection properties have no initializer, so they are null in a fresh state,
    /// unlike the request properties.
    /// </summary>
    public List<Customer>? Customers { get; set; }
    public Customer? SelectedCustomer { get; set; }
    public QueryInvoicesRequest QueryInvoicesRequest { get; set; } = new();
    public List<Invoice>? Invoices { get; set; }
    public Invoice? SelectedInvoice { get; set; }
    public QueryTransactionsRequest QueryTransactionsRequest { get; set; } = new();
    public List<ConvergeTransaction>? Transactions { get; set; }
    public ConvergeTransaction? SelectedTransaction { get; set; }
    public QueryInstallmentPaymentsRequest QueryInstallmentPaymentsRequest { get; set; } = new();
    public List<InstallmentPayment>? InstallmentPayments { get; set; }
    public InstallmentPayment? SelectedInstallmentPayment { get; set; }
    public QueryRecurringPaymentsRequest QueryRecurringPaymentsRequest { get; set; } = new();
    public List<RecurringPayment>? RecurringPayments { get; set; }
    public RecurringPayment? SelectedRecurringPayment { get; set; }
    public QueryStoredCardsRequest QueryStoredCardsRequest { get; set; } = new();
    public List<StoredCard>? StoredCards { get; set; }
    public StoredCard? SelectedStoredCard { get; set; }
    /// <summary>
    /// Fluxor registers the feature under this name.
    /// </summary>
    public override string GetName()
    {
        return "Customers State";
    }
    /// <summary>
    /// A parameterless new instance is the initial state, so all eighteen properties take their
    /// initializer values.
    /// </summary>
    protected override CustomerState GetInitialState()
    {
        return new CustomerState();
    }
    /// <summary>
    /// The values of the current instance are ignored and a new initial state is returned, so all
    /// six record kinds are cleared together.
    /// </summary>
    public CustomerState ResetState()
    {
        return GetInitialState();
    }
    /// <summary>
    /// Makes a shallow copy: the new instance points at the same lists, request objects and
    /// selected items. A list changed through either instance is therefore seen through both.
    /// Reducers call it after changing a property so that they return a different reference from
    /// the one they received.
    /// </summary>
    public CustomerState Copy()
    {
        return new CustomerState
        {
            QueryCustomersRequest = this.QueryCustomersRequest,
            SelectedCustomer = this.SelectedCustomer,
            Customers = this.Customers,
            QueryInvoicesRequest = this.QueryInvoicesRequest,
            SelectedInvoice = this.SelectedInvoice,
            Invoices = this.Invoices,
            QueryTransactionsRequest = this.QueryTransactionsRequest,
            SelectedTransaction = this.SelectedTransaction,
            Transactions = this.Transactions,
            QueryInstallmentPaymentsRequest = this.QueryInstallmentPaymentsRequest,
            SelectedInstallmentPayment = this.SelectedInstallmentPayment,
            InstallmentPayments = this.InstallmentPayments,
            QueryRecurringPaymentsRequest = this.QueryRecurringPaymentsRequest,
            SelectedRecurringPayment = this.SelectedRecurringPayment,
            RecurringPayments = this.RecurringPayments,
            QueryStoredCardsRequest = this.QueryStoredCardsRequest,
            SelectedStoredCard = this.SelectedStoredCard,
            StoredCards = this.StoredCards,
        };
    }
}
