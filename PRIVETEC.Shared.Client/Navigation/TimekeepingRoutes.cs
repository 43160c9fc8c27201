/*
 * Holds the standalone timekeeping route at "/timekeeping", whose path differs from
 * PayrollRoutes.Timekeeping under "/payroll"; Routes lists just this Home entry, built fresh on
 * each access.
 */
namespace PRIVETEC.Shared.Client.Navigation
{
    // ***********************************************************************
    public static class TimekeepingRoutes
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
        public static UrlRoute Home { get => new UrlRoute("/timekeeping", "Timekeeping"); }
        // ***********************************************************************
    }
}
