/*
 * Defines the portfolio area's routes, rebuilt on each access; Routes lists only Home, and
 * Business derives a per-business path from it, so a guid g gives "/portfolio/{g}" and null gives
 * "/portfolio/".
 */
namespace PRIVETEC.Shared.Client.Navigation
{
    // ***********************************************************************
    public static class PortfolioRoutes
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
        public static UrlRoute Home { get => new UrlRoute("/portfolio", "Portfolio"); }
        // ***********************************************************************
        public static UrlRoute Business(Guid? businessPId) { return new UrlRoute($"{Home.Url}/{businessPId}", "Manage Business"); }
        // ***********************************************************************
    }
}
