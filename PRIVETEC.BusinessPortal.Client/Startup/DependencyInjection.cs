/*
 * Registers the services that the business portal client resolves at runtime into the
 * IServiceCollection. Inject is the single entry point: it runs the third-party, internal,
 * API-service and query helpers in that order, then hands the same collection to the shared Razor
 * library, shared client, shared store and business portal extensions. Lifetimes are chosen line
 * by line. Authentication, registration and the HTTP interceptor are scoped, so one instance is
 * shared within a scope. The error handlers, state helpers and API services are transient and
 * built fresh on each resolve. Where two registrations name the same service type, a single
 * resolve returns the one added last.
 */
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using PRIVETEC.BusinessPortal.Client.Helpers;
using PRIVETEC.BusinessPortal.Client.Helpers.Base;
using PRIVETEC.BusinessPortal.Client.State;
using PRIVETEC.BusinessPortal.Shared;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.BusinessPortal.Shared.Authentication;
using PRIVETEC.BusinessPortal.Shared.Contracts.Garridex.PaystubsUser;
using PRIVETEC.BusinessPortal.Shared.Middleware;
using PRIVETEC.BusinessPortal.Shared.Registration;
using PRIVETEC.Shared.Client;
using PRIVETEC.Shared.Client.Account;
using PRIVETEC.Shared.Client.Business;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Middleware;
using PRIVETEC.Shared.Client.Payroll.Benefit;
using PRIVETEC.Shared.Client.Payroll.Company;
using PRIVETEC.Shared.Client.Payroll.Contractor;
using PRIVETEC.Shared.Client.Payroll.Deduction;
using PRIVETEC.Shared.Client.Payroll.Department;
using PRIVETEC.Shared.Client.Payroll.Document;
using PRIVETEC.Shared.Client.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.Client.Payroll.Onboard;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.Client.Users;
using PRIVETEC.Shared.RazorLib;
using PRIVETEC.Shared.RazorLib.Handlers;
using PRIVETEC.Shared.RazorLib.JsInterop;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;

namespace PRIVETEC.BusinessPortal.Client.Startup;

/// <summary>
/// Startup-only registration helpers, visible only inside this assembly.
/// </summary>
internal static class DependencyInjection
{
    /// <summary>
    /// Extension entry point on IServiceCollection that returns nothing. It has to run before the
    /// service provider is built, because a provider that is already built does not see
    /// registrations added afterwards.
    /// </summary>
    internal static void Inject(this IServiceCollection services)
    {
        // The local helpers run before the shared extensions, so if those extensions register any
        // of the same service types, their entries replace these for single-instance resolution.
        InjectThirdParty(services);
        InjectInternal(services);
        InjectServices(services);
        InjectQueries(services);
        
        // Razor lib 
        services.InjectSharedRazorLibServices();
        
        // These shared extensions receive the collection already filled by the four helpers above.
        services.InjectSharedClientServices();
        services.InjectSharedStoreServices();
        services.InjectBusinessPortalServices();
    }
    /// <summary>
    /// Sets up MudBlazor, browser storage and the framework's authorization and cascading
    /// authentication pieces.
    /// </summary>
    private static void InjectThirdParty(IServiceCollection services)
    {
        // Add MudBlazor
        services.AddMudServices();
        
        // Add Blazored Local Storage
        services.AddBlazoredLocalStorage();
        // Session storage is registered beside local storage, so components can inject either
        // store.
        services.AddBlazoredSessionStorage();
        
        // Third Party For Auth
        services.AddAuthorizationCore();
        // App's not-found view checks the user outside AuthorizeRouteView, so the authentication
        // state is cascaded to the whole app.
        services.AddCascadingAuthenticationState();
    }
    
    /// <summary>
    /// Registers the portal's own authentication, registration, interceptor, error handling and
    /// state helpers.
    /// </summary>
    private static void InjectInternal(IServiceCollection services)
    {
        // Scoped, so the cascading authentication state and any component that injects
        // AuthenticationStateProvider get the same custom provider instance within a scope.
        services.AddScoped<AuthenticationStateProvider, CustomAuthenticationStateProvider>();
        
        // For HTTPCLIENT
        services.AddScoped<AuthenticationHandler>();
        services.AddScoped<AuthenticationService>();
        
        // Registration Bits
        services.AddScoped<RegistrationHandler>();
        services.AddScoped<RegistrationService>();
        
        // Middleware bits
        services.AddScoped<IHttpInterceptorService, HttpInterceptorService>();
        
        // Add to the snackbar handler
        services.AddTransient<ISnackbarErrorHandler,SnackbarErrorHandler>();
        // ErrorHandler is registered twice, once under IErrorHandler and once as itself. Both
        // registrations are transient, so the two ways of resolving it yield separate instances
        // that share no state.
        services.AddTransient<IErrorHandler, ErrorHandler>();
        services.AddTransient<ErrorHandler>();
        // SessionManager's constructor takes BusinessActions, so the BusinessActions registration
        // on the next line must remain for it to resolve. Each consumer gets its own manager, but
        // each one reads the state model from the injected state on every access.
        services.AddTransient<SessionManager>();
        services.AddTransient<State.Actions.BusinessActions>();
        services.AddTransient<ClipboardInterop>();
        // Resolved into SessionStateComponent through its GarridexQuery property.
        services.AddTransient<IGarridexQueryHandler, GarridexQueryHandler>();
    }

    /// <summary>
    /// Binds each API contract to its implementation, all as transient services.
    /// </summary>
    private static void InjectServices(IServiceCollection services)
    {
        // Business
        services.AddTransient<IBusinessUserService, BusinessPortal.Shared.Services.Garridex.General.BusinessUserService>();

        // PRIVETEC
        services.AddTransient<IAccountService, BusinessPortal.Shared.Api.PRIVETEC.AccountService>();
        services.AddTransient<IAddressService, BusinessPortal.Shared.Api.PRIVETEC.AddressService>();
        // The interface is written with its full namespace, so this binds the portal's
        // authorization contract and leaves alone the ASP.NET Core IAuthorizationService that
        // AddAuthorizationCore registers.
        services.AddTransient<BusinessPortal.Shared.Api.PRIVETEC.Interfaces.IAuthorizationService, BusinessPortal.Shared.Api.PRIVETEC.AuthorizationService>();
        services.AddTransient<IBillingStatementService, BusinessPortal.Shared.Api.PRIVETEC.BillingStatementService>();
        services.AddTransient<IBusinessService, BusinessPortal.Shared.Api.PRIVETEC.BusinessService>();
        services.AddTransient<IPayrollQuestionnaireService, BusinessPortal.Shared.Api.PRIVETEC.PayrollQuestionnaireService>();
        services.AddTransient<IEmailService, BusinessPortal.Shared.Api.PRIVETEC.EmailService>();
        services.AddTransient<IMerchantApplicationService, BusinessPortal.Shared.Api.PRIVETEC.MerchantApplicationService>();
        services.AddTransient<IMerchantPricingService, BusinessPortal.Shared.Api.PRIVETEC.MerchantPricingService>();
        services.AddTransient<IPayrollPricingService, BusinessPortal.Shared.Api.PRIVETEC.PayrollPricingService>();
        services.AddTransient<IPhoneService, BusinessPortal.Shared.Api.PRIVETEC.PhoneService>();
        services.AddTransient<IPlaidService, BusinessPortal.Shared.Api.PRIVETEC.PlaidService>();
        
        // Garridex
        services.AddTransient<IPaystubsUserService, BusinessPortal.Shared.Services.Garridex.PaystubsUser.PaystubsUserService>();
        
        // Account
        services.AddTransient<ILoggedInUserService, BusinessPortal.Shared.Services.Users.LoggedInUserService>();

        // PRIVETEC Payroll
        services.AddTransient<IEmployeeBenefitService, BusinessPortal.Shared.Payroll.Benefit.EmployeeBenefitService>();
        // BenefitsProviderService is written without a namespace, so it binds to the imported
        // namespace that declares that name rather than a BusinessPortal.Shared type. The same
        // holds for EmployeeService and PayrollReportService below.
        services.AddTransient<IBenefitsProviderService, BenefitsProviderService>();
        services.AddTransient<ICompanyService, BusinessPortal.Shared.Payroll.Company.CompanyService>();
        services.AddTransient<ICompanyBenefitService, BusinessPortal.Shared.Payroll.Benefit.CompanyBenefitService>();
        services.AddTransient<IContractorPaymentService, BusinessPortal.Shared.Payroll.Payroll.ContractorPaymentService>();
        services.AddTransient<IEmployeeDeductionService, BusinessPortal.Shared.Payroll.Deduction.EmployeeDeductionService>();
        services.AddTransient<IDocumentService, BusinessPortal.Shared.Payroll.Document.DocumentService>();
        services.AddTransient<IEarningCodeService, BusinessPortal.Shared.Payroll.Earning.EarningCodeService>();
        services.AddTransient<IPayrollItemService, BusinessPortal.Shared.Payroll.Payroll.PayrollItemService>();
        services.AddTransient<IPayScheduleService, BusinessPortal.Shared.Payroll.PaySchedule.PayScheduleService>();
        services.AddTransient<IOnboardService, BusinessPortal.Shared.Payroll.Onboard.OnboardService>();
        services.AddTransient<IWorkplaceService, BusinessPortal.Shared.Payroll.Workplace.WorkplaceService>();
        services.AddTransient<IEmployeeService, EmployeeService>();
        services.AddTransient<IContractorService, BusinessPortal.Shared.Payroll.Contractor.ContractorService>();
        services.AddTransient<IDepartmentService, BusinessPortal.Shared.Payroll.Department.DepartmentService>();
        
        // PRIVETEC Payroll Timekeeping
        services.AddTransient<IEmployeeTimesheetService, BusinessPortal.Shared.Timekeeping.Employee.EmployeeTimesheetService>();
        services.AddTransient<IEmployeeTimecardService, BusinessPortal.Shared.Timekeeping.Employee.EmployeeTimecardService>();
        services.AddTransient<IEmployeeTimecardBreakService, BusinessPortal.Shared.Timekeeping.Employee.EmployeeTimecardBreakService>();
        
        // PRIVETEC Payroll Payroll
        services.AddTransient<IPayrollService, BusinessPortal.Shared.Payroll.Payroll.PayrollService>();
        services.AddTransient<IPayrollReportService, PayrollReportService>();
        services.AddTransient<ITimekeepingSettingsService, BusinessPortal.Shared.Timekeeping.TimekeepingSettingsService>();
        
        // Account
        services.AddTransient<IPaystubsAccountService, BusinessPortal.Shared.Services.Account.PaystubsAccountService>();
        
        // Plaid
        services.AddTransient<BusinessPortal.Shared.Api.Plaid.Interfaces.IPlaidLinkService, BusinessPortal.Shared.Api.Plaid.PlaidLinkService>();
        // The Plaid link and item services use interfaces from their own Plaid namespace, separate
        // from the IPlaidService contract bound above.
        services.AddTransient<BusinessPortal.Shared.Api.Plaid.Interfaces.IPlaidItemService, BusinessPortal.Shared.Api.Plaid.PlaidItemService>();
        
    }

    /// <summary>
    /// Query classes are added under their concrete type only, so consumers must inject
    /// PaystubsUserQueries itself rather than an interface.
    /// </summary>
    private static void InjectQueries(IServiceCollection services)
    {
        // General
        services.AddTransient<Queries.Garridex.PaystubsUser.PaystubsUserQueries>();
    }
    
    
}
