using MudBlazor;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.RazorLib.Utilities.Chips;

public static class InvoiceChips
{
    public static Color StatusColor(InvoiceStatus? status)
    {
        // Null and unlisted statuses show Default.
        return status switch
        {
            InvoiceStatus.Succeeded => Color.Success,
            InvoiceStatus.Processing => Color.Warning,
            InvoiceStatus.Failed => Color.Error,
            _ => Color.Default
        };
    }
}
