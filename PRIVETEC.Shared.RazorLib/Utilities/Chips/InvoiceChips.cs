/*
 * Converts an optional invoice status into a MudBlazor chip colour, so Paid, Pending and Overdue
 * each get a distinct Success, Warning or Error colour.
 */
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
            InvoiceStatus.Paid => Color.Success,
            InvoiceStatus.Pending => Color.Warning,
            InvoiceStatus.Overdue => Color.Error,
            _ => Color.Default
        };
    }
}
