namespace PRIVETEC.Shared.Merchant.Recurring;

public static class RecurringRequestExtensions
{
    /// <summary>
    /// Copies only the schedule fields and description; amount, card, customer and address on
    /// current stay unchanged.
    /// </summary>
    public static void UpdateRecurring(this IRecurringPayment current, IRecurringPayment updated)
    {
        current.Description = updated.Description;
        current.SkipPayment = updated.SkipPayment;
        current.IsEndOfMonth = updated.IsEndOfMonth;
        current.NextPaymentDate = updated.NextPaymentDate;
        // BillingCycle is assigned before SemiMonthlyBilling: with UpdateRecurringPaymentRequest as
        // target its setter clears SemiMonthlyBilling if the old cycle was Semimonthly.
        current.BillingCycle = updated.BillingCycle;
        current.SemiMonthlyBilling = updated.SemiMonthlyBilling;
    }
}
