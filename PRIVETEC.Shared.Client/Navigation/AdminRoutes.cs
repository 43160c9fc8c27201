/*
 * Holds the admin area's navigation routes; Routes lists only Home, and each access to either
 * property builds new objects, which still compare equal because UrlRoute is a record.
 */
namespace PRIVETEC.Shared.Client.Navigation
{
    // ***********************************************************************
    public static class AdminRoutes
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
        public static UrlRoute Home
        {
            get
            {
                return new UrlRoute("/admin", "Admin");
            }
        }
    }
}
