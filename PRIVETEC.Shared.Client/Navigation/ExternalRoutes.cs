/*
 * Gathers links that point outside the application as UrlRoute values, each built fresh on every
 * access. Routes returns an empty list, so none of these appear among the routes it exposes. The
 * terms, privacy and two demo-booking routes are derived by appending a path to another route's
 * Url, so changing a base address moves its dependents with it.
 */
namespace PRIVETEC.Shared.Client.Navigation
{
    // ***********************************************************************
    public static class ExternalRoutes
    {
        // ***********************************************************************
        public static List<UrlRoute> Routes
        {
            get
            {
                return
                [

                ];
            }
        }
        // ***********************************************************************
        public static UrlRoute GarridexWebsite { get => new UrlRoute("https://www.vendor-site.example", "LordadorFi Website"); }
        // ***********************************************************************
        public static UrlRoute TermsAndConditions { get => new UrlRoute(GarridexWebsite.Url + "/terms-of-service", "Terms & Conditions"); }
        /// <summary>
        /// Shares the website route's Url with the terms route above; both append their path
        /// directly, so that base must not end in a slash.
        /// </summary>
        public static UrlRoute PrivacyPolicy { get => new UrlRoute(GarridexWebsite.Url + "/privacy-policy", "Privacy Policy"); }
        // ***********************************************************************
        public static UrlRoute LendingPrequalify { get => new UrlRoute("https://businessloanstatus.com/landing?refc=YOUR_REFERRAL_CODE", "Prequalify"); }
        public static UrlRoute LendingApply { get => new UrlRoute("https://businessloanstatus.com/register?refc=YOUR_REFERRAL_CODE", "Apply Now"); }
        // ***********************************************************************
        public static UrlRoute EmployeePortal { get => new UrlRoute("https://my.vendor-site.example", "Employee Portal"); }
        // ***********************************************************************
        private static UrlRoute Calendly { get => new UrlRoute("https://calendly.com", "Calendly"); }

        /// <summary>
        /// The private scheduling route above serves only as the base for these two demo links and
        /// is not exposed itself.
        /// </summary>
        public static UrlRoute PartnershipProgram { get => new UrlRoute(Calendly.Url + "/sales-contact/partnership-program-30-minute", "Partnership Program Demo"); }
        public static UrlRoute CorporatePortalDemo { get => new UrlRoute(Calendly.Url + "/sales-contact/corporate-portal-30-minute", "Corporate Portal Demo"); }
        // ***********************************************************************
    }
}
