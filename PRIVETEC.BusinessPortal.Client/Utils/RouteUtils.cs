/*
 * Builds one new list of every route by appending the admin, billing, general, merchant and
 * payroll route groups in that order, keeping any duplicates between groups.
 */
#nullable disable
using PRIVETEC.Shared.Client.Navigation;

namespace PRIVETEC.BusinessPortal.Client.Utils;

public static class RouteUtils
{
    public static IEnumerable<UrlRoute> GetAllRoutes()
    {
        var routes = new List<UrlRoute>();
        routes.AddRange(AdminRoutes.Routes);
        routes.AddRange(BillingRoutes.Routes);
        routes.AddRange(GeneralRoutes.Routes);
        routes.AddRange(MerchantRoutes.Routes);
        routes.AddRange(PayrollRoutes.Routes);
        return routes;
    }
}
