/*
 * Builds the billing navigation routes, each getter returning a fresh UrlRoute; Routes exposes
 * only Statements, while Billing and the per-statement route stay out of that list.
 */
namespace PRIVETEC.Shared.Client.Navigation
{
    // ***********************************************************************
    public static class BillingRoutes
    {
        // ***********************************************************************
        public static List<UrlRoute> Routes
        {
            get
            {
                return new List<UrlRoute>
                {
                    Statements,
                };
            }
        }
        // ***********************************************************************
        public static UrlRoute Statements { get => new UrlRoute("/statements", "Billing Statements"); }
        // ***********************************************************************
        public static UrlRoute ViewStatement(Guid? statementPId) { return new UrlRoute($"{Statements.Url}/{statementPId}", "View Statement"); }
        // ***********************************************************************
        public static UrlRoute Billing { get => new UrlRoute("/billing", "Billing"); }
    }
}
