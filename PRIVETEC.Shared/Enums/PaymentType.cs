/*
 * Payment kinds without labels: Onetime is 0, the default, and Recurring is 1.
 */
namespace PRIVETEC.Shared.Enums;

public enum PaymentType
{
    Onetime,
    Recurring
}
