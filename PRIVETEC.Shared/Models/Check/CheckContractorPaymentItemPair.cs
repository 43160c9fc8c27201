/*
 * Pairs a contractor with one payment and keeps the payment's hours, rate and amount consistent.
 * While OverrideAmount is off, hours and rate drive the amount, which is recalculated and rounded
 * to cents on every change. While it is on, only UpdateAmount writes, and it clears hours and rate
 * so they cannot disagree with a typed amount.
 */
using PRIVETEC.Shared.DTOs.Check.Contractor;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Responses.Check;
using Macross.Json.Extensions;
using System;

namespace PRIVETEC.Shared.Models.Check
{
    public class CheckContractorPaymentItemPair
    {

        /// <summary>
        /// Starts with a fresh payment built from the payroll id and leaves Contractor null.
        /// </summary>
        public CheckContractorPaymentItemPair(string payrollId)
        {
            Payment = new CheckContractorPayment(payrollId);
        }

        public CheckContractorPaymentItemPair(CheckContractor contractor, CheckContractorPayment payment)
        {
            this.Contractor = contractor;
            this.Payment = payment;

            // Zero amounts are stored as null on the passed payment object itself, so 0.00 reads
            // the same as a value never entered.
            if (payment.Amount == 0.00m)
            {
                payment.Amount = null;
            }
            if (payment.Reimbursement == 0.00m)
            {
                payment.Reimbursement = null;
            }
        }

        public CheckContractor Contractor { get; set; }

        public CheckContractorPayment Payment { get; set; }

        /// <summary>
        /// Does nothing in override mode. Amount is null unless both rate and hours are present;
        /// hours pass to the calculator as double, and the result is rounded to two places.
        /// </summary>
        public void UpdateHours(decimal? hours)
        {
            if (Payment.OverrideAmount)
            {
                return;
            }
            Payment.Hours = hours;
            Payment.Amount = Payment.PayRate.HasValue && Payment.Hours.HasValue
                ? Math.Round(WageCalculator.CalculateHourlyGrossPay(Payment.PayRate.Value, (double)Payment.Hours.Value), 2)
                : null;
        }

        public void UpdateRate(decimal? payRate)
        {
            if (Payment.OverrideAmount)
            {
                return;
            }
            Payment.PayRate = payRate;
            Payment.Amount = Payment.PayRate.HasValue && Payment.Hours.HasValue
                ? Math.Round(WageCalculator.CalculateHourlyGrossPay(Payment.PayRate.Value, (double)Payment.Hours.Value), 2)
                : null;
        }

        /// <summary>
        /// Only acts in override mode. For example, 123.456 is stored as 123.46, and hours and rate
        /// become null.
        /// </summary>
        public void UpdateAmount(decimal? amount)
        {
            if (!Payment.OverrideAmount)
            {
                return;
            }
            Payment.Hours = null;
            Payment.PayRate = null;
            Payment.Amount = amount.HasValue ? Math.Round(amount.Value, 2) : null;
        }
    }
}
