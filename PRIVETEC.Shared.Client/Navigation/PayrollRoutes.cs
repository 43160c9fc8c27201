/*
 * Builds the payroll area's navigation routes, with every path hanging off Home's "/payroll" Url,
 * so changing it moves them all. Each access creates a new UrlRoute. Routes holds twelve entries,
 * including the three report methods called with no payroll id; Analytics, the other report pages
 * and the routes that need an id are left out. Per-payroll routes take the id as a string, while
 * employee and contractor routes take a nullable Guid.
 */
namespace PRIVETEC.Shared.Client.Navigation
{
    // ***********************************************************************
    public static class PayrollRoutes
    {
        // ***********************************************************************
        public static List<UrlRoute> Routes
        {
            get
            {
                // Calling the report methods without an argument concatenates a null id as an
                // empty string, so these list entries end in a slash, e.g.
                // "/payroll/reports/payroll-summary/".
                return new List<UrlRoute>
                {
                    Home,
                    Onboard,
                    Company,
                    Employees,
                    Contractors,
                    Benefits,
                    Deductions,
                    Timekeeping,
                    Reports,
                    ReportPayrollSummary(),
                    ReportPayrollDetails(),
                    ReportEarningsDetails()
                };
            }
        }
        // ***********************************************************************
        public static UrlRoute Home { get => new UrlRoute("/payroll", "Payroll", null, "Payroll Services"); }
        // ***********************************************************************
        public static UrlRoute Onboard { get => new UrlRoute(Home.Url + "/onboard", "Onboard Payroll"); }
        // ***********************************************************************
        public static UrlRoute Company { get => new UrlRoute(Home.Url + "/company", "Manage Company"); }
        // ***********************************************************************
        public static UrlRoute Payroll(string checkPayrollId, bool loadTimekeepingData = false) { return new UrlRoute($"{Home.Url}/{checkPayrollId}?loadTimekeepingData={loadTimekeepingData}", "Run Payroll"); }
        /// <summary>
        /// Payroll above adds a query flag, so Payroll("p1", false) yields
        /// "/payroll/p1?loadTimekeepingData=False" with bool's capitalized text, while preview and
        /// review add a path segment, "/payroll/p1/preview". A null id leaves an empty segment,
        /// "/payroll//preview".
        /// </summary>
        public static UrlRoute PayrollPreview(string checkPayrollId) { return new UrlRoute(Home.Url + "/" + checkPayrollId + "/preview", "Preview Payroll"); }
        public static UrlRoute PayrollReview(string checkPayrollId) { return new UrlRoute(Home.Url + "/" + checkPayrollId + "/review", "Review Payroll"); }
        // ***********************************************************************
        public static UrlRoute Employees { get => new UrlRoute(Home.Url + "/employees", "Manage Employees"); }
        /// <summary>
        /// Guid ids print in the default hyphenated form; a null id leaves "/payroll/employees/".
        /// </summary>
        public static UrlRoute Employee(Guid? employeePId) { return new UrlRoute($"{Employees.Url}/{employeePId}", "Manage Employee"); }

        public static UrlRoute Contractors { get => new UrlRoute(Home.Url + "/contractors", "Manage Contractors"); }
        public static UrlRoute Contractor(Guid? contractorPid) { return new UrlRoute($"{Contractors.Url}/{contractorPid}", "Manage Contractor"); }
        // ***********************************************************************
        public static UrlRoute Benefits { get => new UrlRoute(Home.Url + "/benefits", "Manage Benefits"); }
        // ***********************************************************************
        public static UrlRoute Deductions { get => new UrlRoute(Home.Url + "/deductions", "Manage Deductions"); }
        // ***********************************************************************
        public static UrlRoute Timekeeping { get => new UrlRoute(Home.Url + "/timekeeping", "Timekeeping", null, "Time & Attendance"); }
        // ***********************************************************************
        public static UrlRoute Analytics { get => new UrlRoute(Home.Url + "/analytics", "Payroll Analytics"); }
        // ***********************************************************************
        public static UrlRoute Reports { get => new UrlRoute(Home.Url + "/reports", "Payroll Reports"); }
        /// <summary>
        /// With an id such as "42" the path becomes "/payroll/reports/payroll-summary/42"; the
        /// other two report methods below follow the same pattern.
        /// </summary>
        public static UrlRoute ReportPayrollSummary(string? payrollId = null) { return new UrlRoute(Reports.Url + "/payroll-summary/" + payrollId, "Payroll Summary"); }
        public static UrlRoute ReportPayrollDetails(string? payrollId = null) { return new UrlRoute(Reports.Url + "/payroll-details/" + payrollId, "Payroll Details"); }
        public static UrlRoute ReportEarningsDetails(string? payrollId = null) { return new UrlRoute(Reports.Url + "/earnings-details/" + payrollId, "Earnings Details"); }

        /// <summary>
        /// These fixed report pages take no id and are not part of Routes.
        /// </summary>
        public static UrlRoute ReportLiabilities { get => new UrlRoute(Reports.Url + "/liabilities", "Liabilities Summary"); }

        public static UrlRoute ReportMonthlyPayroll { get => new UrlRoute(Reports.Url + "/monthly-payroll", "Monthly Payroll Summary"); }

        public static UrlRoute ReportEmployeeEarnings { get => new UrlRoute(Reports.Url + "/employee-earnings", "Employee Earnings"); }

        public static UrlRoute ReportWorkplaceLiabilities { get => new UrlRoute(Reports.Url + "/workplace-liabilities", "Workplace Liabilities"); }
        // ***********************************************************************
    }
}
