using PRIVETEC.BusinessPortal.Shared.Pricing;
using PRIVETEC.Shared.Client.Account;
using PRIVETEC.Shared.Client.Billing;
using PRIVETEC.Shared.Client.Pricing;
using Microsoft.Extensions.DependencyInjection;

namespace PRIVETEC.BusinessPortal.Shared;

public static class IServiceCollectionExtensions
{
    public static void InjectBusinessPortalServices(this IServiceCollection services)
    {
        // Transient, so each resolution gets a fresh pricing service and no state is shared
        // between consumers.
        services.AddTransient<IPayrollPricingService, PayrollPricingService>();
        // The shared client's account, billing statement and merchant pricing interfaces are served
        // by this part's API clients, which call the same routes under their own names.
        services.AddTransient<IAccountEmailService, Api.PRIVETEC.AccountService>();
        services.AddTransient<IAccountPasswordService, Api.PRIVETEC.AccountService>();
        services.AddTransient<IBillingStatementService, Api.PRIVETEC.BillingStatementService>();
        services.AddTransient<IMerchantPricingService, Api.PRIVETEC.MerchantPricingService>();
    }
}
