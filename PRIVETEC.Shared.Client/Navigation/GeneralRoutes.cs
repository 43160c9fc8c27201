
/*
 * Defines the site's navigation targets as UrlRoute values, each pairing a path with a display
 * title. Every getter builds a new UrlRoute on each access, so callers never share or mutate a
 * common instance. Some paths are built from Home.Url: "/" plus "password-recovery" gives
 * "/password-recovery". The reset and confirm methods interpolate their arguments into a query
 * string, as in "/confirm-email?id=5&token=ab". Routes returns only a subset of these values as a
 * list.
 */
namespace PRIVETEC.Shared.Client.Navigation
{
    public static class GeneralRoutes
    {
        // ***********************************************************************
        public static List<UrlRoute> Routes
        {
            // A new list is built on every read, so a caller that adds to or removes from it does
            // not change what later reads return.
            get
            {
                // Only Account is listed; the auth and info pages below are reached directly.
                return new List<UrlRoute>
                {
                    Account,
                };
            }
        }
        // ***********************************************************************
        public static UrlRoute Home { get => new UrlRoute("/", "Home"); }
        // ***********************************************************************
        public static UrlRoute Login { get => new UrlRoute("/login", "Login"); }
        /// <summary>
        /// Login, Logout and Register use literal absolute paths rather than Home.Url, so they keep
        /// their values if Home's path changes.
        /// </summary>
        public static UrlRoute Logout { get => new UrlRoute("/logout", "logout"); }
        public static UrlRoute Register { get => new UrlRoute("/register", "Register"); }
        // ***********************************************************************
        public static UrlRoute Account { get => new UrlRoute("/account", "Account"); }
        // ***********************************************************************    
        public static UrlRoute PasswordRecovery { get => new UrlRoute(Home.Url + "password-recovery", "Password Recovery"); }
        /// <summary>
        /// Id and token are inserted without URL escaping; a null value leaves its parameter empty.
        /// </summary>
        public static UrlRoute ResetPassword(string? id, string? token) { return new UrlRoute($"{Home.Url}reset-password?id={id}&token={token}", "Reset Password"); }
        // ***********************************************************************
        public static UrlRoute ConfirmEmail(string? id, string? token) { return new UrlRoute($"{Home.Url}confirm-email?id={id}&token={token}", "Confirm Email"); }
        /// <summary>
        /// The Guid token needs no escaping; null gives "token=".
        /// </summary>
        public static UrlRoute ConfirmNewEmail(Guid? token) { return new UrlRoute($"{Home.Url}confirm-new-email?token={token}", "Confirm New Email"); }
        // ***********************************************************************      
        public static UrlRoute Lending { get => new UrlRoute("/lending", "Lending"); }
        /// <summary>
        /// Like Lending, these pages use fixed literal paths, and their titles are display text
        /// that need not match the path words.
        /// </summary>
        public static UrlRoute WorkersComp { get => new UrlRoute("/workers-compensation", "Workers Comp"); }
        public static UrlRoute RetirementPlans { get => new UrlRoute("/retirement-plans", "Retirement Plans"); }
        public static UrlRoute HealthInsurance { get => new UrlRoute("/health-insurance", "Health Insurance"); }
    }
}
