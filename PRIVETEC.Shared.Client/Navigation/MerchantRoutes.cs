/*
 * Defines the merchant area's navigation routes as UrlRoute values rebuilt on every access, most
 * of them nested under Home by appending to its Url, so renaming Home's path moves the whole tree.
 * Routes lists nine entries; the routes that take an id, two of the report pages and the
 * invoice-payment pages are left out of it. Some entries also carry an AltTitle, passed after a
 * null AltUrl.
 */
namespace PRIVETEC.Shared.Client.Navigation
{
    public static class MerchantRoutes
    {
        // ***********************************************************************
        public static List<UrlRoute> Routes
        {
            get
            {
                return new List<UrlRoute>
                {
                    Home,
                    Customers,
                    Invoices,
                    StoredCards,
                    Subscriptions,
                    Installments,
                    Analytics,
                    Reports,
                    ReportBatches,
                };
            }
        }
        // ***********************************************************************
        public static UrlRoute Home { get => new UrlRoute("/merchant", "Merchant", null, "Merchant Services"); }
        // ***********************************************************************
        public static UrlRoute Customers { get => new UrlRoute(Home.Url + "/customers", "Manage Customers", null, "Customers"); }
        // ***********************************************************************
        public static UrlRoute Customer(Guid? customerPId) { return new UrlRoute($"{Customers.Url}/{customerPId}", "Manage Customer"); }
        /// <summary>
        /// Builds on Customer so the customer path is written once; with ids c and i,
        /// CustomerInvoice gives "/merchant/customers/{c}/invoices/{i}", and a null id leaves that
        /// segment empty.
        /// </summary>
        public static UrlRoute CustomerInvoices(Guid? customerPId) { return new UrlRoute($"{Customer(customerPId).Url}/invoices", "Customer Invoices"); }
        public static UrlRoute CustomerInvoice(Guid? customerPId, Guid? invoicePId) { return new UrlRoute($"{Customer(customerPId).Url}/invoices/{invoicePId}", "Manage Invoice"); }
        // ***********************************************************************
        public static UrlRoute Invoices { get => new UrlRoute(Home.Url + "/invoices", "Manage Invoices"); }
        /// <summary>
        /// Shares the "Manage Invoice" title with the customer-scoped route above but lives at
        /// "/merchant/invoices/{id}".
        /// </summary>
        public static UrlRoute Invoice(Guid? invoicePId) { return new UrlRoute($"{Invoices.Url}/{invoicePId}", "Manage Invoice"); }
        // ***********************************************************************
        public static UrlRoute InvoicePaymentLink(Guid? invoicePId) { return new UrlRoute($"/pay-invoice/{invoicePId}", "Pay Invoice"); }
        /// <summary>
        /// The payment link and the paid page sit at the root rather than under "/merchant",
        /// because they do not append to Home's Url.
        /// </summary>
        public static UrlRoute InvoicePaid { get => new UrlRoute("/invoice-paid", "Invoice Paid"); }
        // ***********************************************************************
        public static UrlRoute StoredCards { get => new UrlRoute(Home.Url + "/cards", "Card Manager"); }
        // ***********************************************************************
        public static UrlRoute Subscriptions { get => new UrlRoute(Home.Url + "/subscriptions", "Manage Subscriptions", null, "Subscriptions"); }
        // ***********************************************************************
        public static UrlRoute Installments { get => new UrlRoute(Home.Url + "/installments", "Manage Installments", null, "Installments"); }
        // ***********************************************************************
        public static UrlRoute Analytics { get => new UrlRoute(Home.Url + "/analytics", "Merchant Analytics"); }
        // ***********************************************************************
        public static UrlRoute Reports { get => new UrlRoute(Home.Url + "/reports", "Merchant Reports"); }
        public static UrlRoute ReportBatches { get => new UrlRoute(Reports.Url + "/batches", "Batches Report"); }
        /// <summary>
        /// Three levels deep: Home, Reports and ReportBatches are each rebuilt to produce
        /// "/merchant/reports/batches/{id}".
        /// </summary>
        public static UrlRoute ReportBatchesDetails(Guid? batchPId) { return new UrlRoute($"{ReportBatches.Url}/{batchPId}", "Batches Report Details"); }

        /// <summary>
        /// These two report pages share the Reports prefix but are not in the Routes list.
        /// </summary>
        public static UrlRoute ReportTransactions { get => new UrlRoute(Reports.Url + "/transactions", "Transactions Report"); }
        public static UrlRoute ReportChargebacks { get => new UrlRoute(Reports.Url + "/chargebacks", "Chargebacks Report"); }
        // ***********************************************************************
    }
}
