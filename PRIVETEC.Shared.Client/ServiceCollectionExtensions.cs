/*
 * Registers the shared client services with the dependency-injection container so the host can
 * resolve them by interface. Nearly every entry maps an interface to its implementation with a
 * transient lifetime. One entry instead exposes the host's HttpClient under a key, for the
 * corporation and partner user services. The method returns the same collection so that further
 * registrations can be chained.
 */
using PRIVETEC.Shared.Client.Corporation;
using PRIVETEC.Shared.Client.Merchant.ElavonBatch;
using PRIVETEC.Shared.Client.Merchant.Analytics;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Merchant.Installment;
using PRIVETEC.Shared.Client.Merchant.Invoices;
using PRIVETEC.Shared.Client.Merchant.Lightbox;
using PRIVETEC.Shared.Client.Merchant.Merchants;
using PRIVETEC.Shared.Client.Merchant.StoredCards;
using PRIVETEC.Shared.Client.Merchant.Transactions;
using PRIVETEC.Shared.Client.Partner;
using PRIVETEC.Shared.Client.Payroll.WorkersComp;
using PRIVETEC.Shared.Client.Payroll.RetirementPlans;
using PRIVETEC.Shared.Client.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.Client.Tracking;
using PRIVETEC.Shared.Client.Users;
using PRIVETEC.Shared.Client.Whitelabel;
using Microsoft.Extensions.DependencyInjection;
using PRIVETEC.Shared.Client.Merchant.Recurring;
using PRIVETEC.Shared.Client.Merchant.Preauth;
using PRIVETEC.Shared.HttpClients;

namespace PRIVETEC.Shared.Client
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Call this once during startup, before the provider is built. The ApiService subclasses
        /// shown in this document need an HttpClient from the container, and this method registers
        /// only the keyed entry for it, never a plain HttpClient. If no HttpClient is registered
        /// elsewhere, resolving those services fails.
        /// </summary>
        public static IServiceCollection InjectSharedClientServices(this IServiceCollection services)
        {
            // Transient means the container builds a new instance on every resolution. Each
            // service type is registered only once here, so the order of these calls does not
            // decide which implementation gets resolved. Registering an interface a second time
            // would make the later entry the one returned.
            services.AddTransient<ITrackingService, TrackingService>();
            services.AddTransient<IWhitelabelService, WhitelabelService>();
            services.AddTransient<IElavonBatchService, ElavonBatchService>();
            services.AddTransient<IElavonBatchTransactionService, ElavonBatchTransactionService>();
            services.AddTransient<IMerchantAnalyticsService, MerchantAnalyticsService>();
            services.AddTransient<ICustomerAddressService, CustomerAddressService>();
            services.AddTransient<ICustomerContactAddressService, CustomerContactAddressService>();
            services.AddTransient<ICustomerContactEmailService, CustomerContactEmailService>();
            services.AddTransient<ICustomerContactPhoneService, CustomerContactPhoneService>();
            services.AddTransient<ICustomerContactService, CustomerContactService>();
            services.AddTransient<ICustomerEmailService, CustomerEmailService>();
            services.AddTransient<ICustomerPhoneService, CustomerPhoneService>();
            services.AddTransient<ICustomerService, CustomerService>();
            services.AddTransient<IInstallmentService, InstallmentService>();
            services.AddTransient<IInvoicePaymentService, InvoicePaymentService>();
            services.AddTransient<IInvoiceService, InvoiceService>();
            services.AddTransient<ILightboxService, LightboxService>();
            services.AddTransient<IMerchantService, MerchantService>();
            services.AddTransient<IMerchantTerminalService, MerchantTerminalService>();
            services.AddTransient<IPreauthService, PreauthService>();
            services.AddTransient<IRecurringService, RecurringService>();
            services.AddTransient<IStoredCardService, StoredCardService>();
            services.AddTransient<ICreditCardService, CreditCardService>();
            services.AddTransient<ITransactionService, TransactionService>();
            // The payroll clients shown in this document follow the same pattern, and each one
            // receives the HttpClient through its constructor.
            services.AddTransient<IContractorItemService, ContractorItemService>();
            services.AddTransient<IEmployeeItemService, EmployeeItemService>();
            services.AddTransient<IEmployeePaymentService, EmployeePaymentService>();
            services.AddTransient<IEmployeeReimbursementService, EmployeeReimbursementService>();
            services.AddTransient<IWorkersCompService, WorkersCompService>();
            services.AddTransient<IRetirementPlansService, RetirementPlansService>();
            services.AddTransient<IPayrollReportService, PayrollReportService>();
            services.AddTransient<ITimekeepingService, TimekeepingService>();
            services.AddTransient<ITimecardApprovalService, TimecardApprovalService>();
            services.AddTransient<IUpcomingPayrollService, UpcomingPayrollService>();
            services.AddTransient<ICorporationService, CorporationService>();
            services.AddTransient<IPartnerService, PartnerService>();
            // The corporation and partner user services ask for the ApiClient by key; it is the
            // host's HttpClient under that name.
            services.AddKeyedScoped(ClientSettings.ApiClient, (sp, _) => sp.GetRequiredService<HttpClient>());
            // These services are transient, but their keyed client is scoped. The factory result
            // is therefore cached per scope, and every instance created within one scope gets the
            // same HttpClient object.
            services.AddTransient<ICorporationUserService, CorporationUserService>();
            services.AddTransient<IPartnerUserService, PartnerUserService>();
            // Returning the collection lets the caller chain further registrations.
            return services;
        }
    }
}
