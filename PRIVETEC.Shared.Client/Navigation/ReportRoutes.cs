/*
 * Defines the top-level reports area at "/reports", separate from the "/merchant/reports" and
 * "/payroll/reports" prefixes; Routes lists only Home, and the batch summary routes nest under it.
 */
namespace PRIVETEC.Shared.Client.Navigation
{
    public static class ReportRoutes
    {
        // ***********************************************************************
        public static List<UrlRoute> Routes
        {
            get
            {
                return new List<UrlRoute>
                {
                    Home,
                };
            }
        }
        // ***********************************************************************
        public static UrlRoute Home { get => new UrlRoute("/reports", "Reports"); }
        // ***********************************************************************
        public static UrlRoute ElavonBatchSummaries { get => new UrlRoute(Home.Url + "/batch-summaries", "Batch Summaries"); }
        /// <summary>
        /// Appends the batch id to the batch summaries path, e.g. "/reports/batch-summaries/{id}";
        /// a null id leaves a trailing slash.
        /// </summary>
        public static UrlRoute ElavonBatchSummary(Guid? batchPId) { return new UrlRoute($"{ElavonBatchSummaries.Url}/{batchPId}", "Batch Summary"); }
        // ***********************************************************************
    }
}
