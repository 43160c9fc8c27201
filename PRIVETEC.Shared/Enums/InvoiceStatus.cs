/*
 * Invoice states without display text; Draft is value 0 and the default.
 */
namespace PRIVETEC.Shared.Enums;

public enum InvoiceStatus
{
    Draft,
    Pending,
    Paid,
    Overdue,
    Sent,
    InProgress,
}
