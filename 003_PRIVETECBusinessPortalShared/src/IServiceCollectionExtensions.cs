using PRIVETEC.BusinessPortal.Shared.Pricing;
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
    }
}
