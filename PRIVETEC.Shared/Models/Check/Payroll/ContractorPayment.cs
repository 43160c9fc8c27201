/*
 * Wraps a contractor and their Check payment so the pay fields can be edited together. In normal
 * mode, UpdateHours and UpdateRate recompute Amount from rate and hours. In override mode, only
 * UpdateAmount takes effect, and it clears hours and rate. The two error flags report an hourly
 * entry that has only one of hours and rate filled in.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Responses.Check;

namespace PRIVETEC.Shared.Models.Check.Payroll
{
    public class ContractorPayment
    {
        public ContractorPayment() { }

        public ContractorPayment(ContractorDto contractor, CheckContractorPayment payment)
        {
            Contractor = contractor;
            Payment = payment;

            // clear amount if it is zero
            if (payment.Amount == 0m)
                Payment.Amount = null;

            // A zero reimbursement also becomes null, and GrossPay still counts it as 0.
            if (payment.Reimbursement == 0m)
                Payment.Reimbursement = null;
        }

        public ContractorDto Contractor { get; set; }
        public CheckContractorPayment Payment { get; set; }

        /// <summary>
        /// Null parts count as zero, so Amount 100.50 with a null Reimbursement gives 100.50.
        /// </summary>
        public decimal GrossPay => (Payment?.Amount ?? 0) + (Payment?.Reimbursement ?? 0);

        public bool ShowPayRateError
        {
            get
            {
                // Hours entered but no rate. A null Hours makes the lifted comparison false.
                if (Payment.Hours > 0 && !Payment.OverrideAmount && Payment.PayRate == null)
                    return true;

                return false;
            }
        }

        public bool ShowHoursError
        {
            get
            {
                // Rate entered but no hours. A null PayRate makes the comparison false.
                if (Payment.Hours == null && !Payment.OverrideAmount && Payment.PayRate > 0)
                    return true;

                return false;
            }
        }

        public void UpdateHours(decimal? hours)
        {
            // A typed amount in override mode is left untouched by changes to hours.
            if (Payment.OverrideAmount)
                return;

            Payment.Hours = hours;
            // Amount stays null until both rate and hours are set, then it is rounded to 2 places
            // using decimal.Round's default banker's rounding.
            Payment.Amount = (Payment.PayRate == null || Payment.Hours == null) ? null : decimal.Round(WageCalculator.HourlyGross(Payment.PayRate, Payment.Hours), 2);
        }

        public void UpdateRate(decimal? payRate)
        {
            if (Payment.OverrideAmount)
                return;

            Payment.PayRate = payRate;
            Payment.Amount = (Payment.PayRate == null || Payment.Hours == null) ? null : decimal.Round(WageCalculator.HourlyGross(Payment.PayRate, Payment.Hours), 2);
        }

        public void UpdateAmount(decimal? amount)
        {
            if (!Payment.OverrideAmount)
                return;

            // Hours and rate are cleared so the entered amount is not tied to stale hourly values.
            Payment.Hours = null;
            Payment.PayRate = null;
            Payment.Amount = amount == null ? null : decimal.Round(amount.Value, 2);
        }
    }
}
