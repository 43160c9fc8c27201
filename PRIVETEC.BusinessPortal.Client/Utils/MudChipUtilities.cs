/*
 * Maps batch request types and billing cycle periods to MudBlazor chip colors; any value not
 * listed, and a null billing cycle, falls back to Color.Default, so only OneTime cycles stand out.
 */
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Enums.Garridex;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Utils;

public static class MudChipUtilities
{
    public static Color GetColor_BatchType(BatchType type) => type switch
    {
        BatchType.POST => Color.Info,
        BatchType.PUT => Color.Warning,
        BatchType.GET => Color.Success,
        _ => Color.Default
    };

    public static Color GetColor_BillingCycle(BillingCyclePeriod? billingCycle) => billingCycle switch
    {
        BillingCyclePeriod.OneTime => Color.Warning,
        _ => Color.Default
    };
}
