/*
 * Adds a fixed list of concrete command, query and selector classes from this store assembly to an
 * IServiceCollection, each as a transient service registered under its own class type. Components
 * therefore inject the class itself rather than an interface. Registering only records the type:
 * nothing is built until the container first resolves it, and by then every constructor dependency
 * it needs must be registered somewhere. Command types come first, then query types, then the
 * selectors; since each line names its own type, the order does not change how any single type
 * resolves.
 */
using System.Reflection;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Client.Store.Commands.Account;
using PRIVETEC.Shared.Client.Store.Commands.Business;
using PRIVETEC.Shared.Client.Store.Commands.Corporation;
using PRIVETEC.Shared.Client.Store.Commands.Partner;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Department;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Deduction;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Questionnaire;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Commands.Timekeeping;
using PRIVETEC.Shared.Client.Store.Commands.Users;
using PRIVETEC.Shared.Client.Store.Queries.Billing;
using PRIVETEC.Shared.Client.Store.Queries.Business;
using PRIVETEC.Shared.Client.Store.Queries.Corporation;
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Analytics;
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Batch;
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Chargeback;
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Transaction;
using PRIVETEC.Shared.Client.Store.Queries.Partner;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Contractor;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Deduction;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Department;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Document;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Questionnaire;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Queries.Pricing;
using PRIVETEC.Shared.Client.Store.Queries.Timekeeping;
using PRIVETEC.Shared.Client.Store.Queries.Users;
using PRIVETEC.Shared.Client.Store.Selectors;
using Microsoft.Extensions.DependencyInjection;

namespace PRIVETEC.Shared.Client.Store;

/// <summary>
/// Registers the command, query and selector services of the shared client store that components
/// take from the container; its Fluxor features, reducers and effects come in through the host's
/// AddFluxor scan of this assembly.
/// </summary>
public static class IServiceCollectionExtensions
{
    /// <summary>
    /// Call once while building the host's service collection, before the container is built, so
    /// every service below resolves; the host adds Fluxor with this assembly in its scan.
    /// </summary>
    public static void InjectSharedStoreServices(this IServiceCollection services)
    {
        // Fluxor itself is not added here: the host makes its one AddFluxor call and scans this
        // assembly (found through ISharedClientStoreMarker) beside its own, so the store's features,
        // reducers and effects are registered once and the command and query types below can take
        // the dispatcher and state features as constructor dependencies.
        
        services.AddTransient<AccountEmailCommands>();
        // With a transient lifetime, each resolution and each injection point gets a new instance.
        // A value set on one command object is therefore never seen by another component or by a
        // later resolution, so anything that must be shared cannot be kept in fields of these
        // classes.
        services.AddTransient<AccountPasswordCommands>();
        services.AddTransient<BusinessUserCommands>();
        services.AddTransient<BusinessCommands>();
        services.AddTransient<ChildSupportDeductionCommands>();
        services.AddTransient<CompanyCommands>();
        services.AddTransient<CompanyBenefitCommands>();
        services.AddTransient<CompanyCommands>();
        services.AddTransient<ContractorCommands>();
        services.AddTransient<ContractorOnboardCommands>();
        services.AddTransient<ContractorItemCommands>();
        services.AddTransient<ContractorPaymentCommands>();
        services.AddTransient<CorporationCommands>();
        services.AddTransient<CorporationUserCommands>();
        services.AddTransient<DepartmentCommands>();
        services.AddTransient<EarningCodeCommands>();
        services.AddTransient<EmployeeCommands>();
        services.AddTransient<EmployeeBenefitCommands>();
        services.AddTransient<EmployeeOnboardCommands>();
        services.AddTransient<EmployeeTimecardCommands>();
        services.AddTransient<EmployeeTimecardBreakCommands>();
        services.AddTransient<EmployeeItemCommands>();
        services.AddTransient<EmployeePaymentCommands>();
        services.AddTransient<EmployeeReimbursementCommands>();
        services.AddTransient<MiscellaneousDeductionCommands>();
        services.AddTransient<PartnerCommands>();
        services.AddTransient<PartnerUserCommands>();
        services.AddTransient<PayrollCommands>();
        services.AddTransient<PayrollQuestionnaireCommands>();
        services.AddTransient<PayrollItemCommands>();
        services.AddTransient<PayScheduleCommands>();
        services.AddTransient<TimecardApprovalCommands>();
        services.AddTransient<TimekeepingSettingsCommands>();
        services.AddTransient<WorkplaceCommands>();
        // The query types follow the same transient rule. Each AddTransient call registers only
        // the concrete class as the service type, so a component that asks for an interface one of
        // these classes implements will not receive it through these lines.
        services.AddTransient<AggregateBillingStatementQueries>();
        services.AddTransient<AggregateElavonBatchQueries>();
        services.AddTransient<BatchesReportQueries>();
        services.AddTransient<BusinessUserQueries>();
        services.AddTransient<BusinessQueries>();
        services.AddTransient<BenefitProviderQueries>();
        services.AddTransient<BillingStatementQueries>();
        services.AddTransient<ChargebacksReportQueries>();
        services.AddTransient<CompanyQueries>();
        services.AddTransient<CompanyBenefitQueries>();
        services.AddTransient<ContractorQueries>();
        services.AddTransient<ContractorPaymentQueries>();
        services.AddTransient<CorporationQueries>();
        services.AddTransient<CorporationUserQueries>();
        services.AddTransient<DeductionQueries>();
        services.AddTransient<DepartmentQueries>();
        services.AddTransient<DocumentQueries>();
        services.AddTransient<EarningCodeQueries>();
        services.AddTransient<ElavonBatchQueries>();
        services.AddTransient<EmployeeQueries>();
        services.AddTransient<EmployeeBenefitQueries>();
        services.AddTransient<EmployeeTimecardQueries>();
        services.AddTransient<EmployeeTimesheetQueries>();
        services.AddTransient<LoggedInUserQueries>();
        services.AddTransient<MerchantAnalyticsQueries>();
        services.AddTransient<MerchantPricingQueries>();
        services.AddTransient<PartnerQueries>();
        services.AddTransient<PartnerUserQueries>();
        services.AddTransient<PayScheduleQueries>();
        services.AddTransient<PayrollPricingQueries>();
        services.AddTransient<PayrollItemQueries>();
        services.AddTransient<PayrollReportQueries>();
        services.AddTransient<PayrollQueries>();
        services.AddTransient<PayrollQuestionnaireQueries>();
        services.AddTransient<TimekeepingSettingsQueries>();
        services.AddTransient<TransactionsReportQueries>();
        services.AddTransient<UpcomingPayrollQueries>();
        services.AddTransient<WorkplaceQueries>();
        // The selectors are registered the same way. This method names every type explicitly and
        // does no assembly scan of its own, so a new command, query or selector class becomes
        // injectable only once a line for it is added here.
        services.AddTransient<BusinessSelector>();
        services.AddTransient<CustomerSelector>();
        // If a listed class needs a constructor dependency that was never registered, this method
        // still completes. The error appears as an exception when that class is first resolved,
        // unless the container is built with ValidateOnBuild enabled.
        services.AddTransient<TerminalSelector>();
    }
}
