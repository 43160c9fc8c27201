/*
 * Holds a stored installment plan's state: who is charged, the amount and tax per installment, the
 * billing schedule, the card and address details, and counters for progress through the plan.
 * Members marked JsonIgnore derive the full name, the total per charge and the completion state
 * from the stored fields. UpdateRequest copies the editable fields into an update request.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums.Converge;

namespace PRIVETEC.Shared.Merchant.Installment
{
    public class InstallmentPayment
    {
        public Guid? PublicId { get; set; }
        public Guid BusinessPId { get; set; }
        public Guid TerminalPId { get; set; }
        public Guid MerchantPId { get; set; }
        public Guid? CustomerPId { get; set; }
        public string? ConvergeId { get; set; }
        public decimal Amount { get; set; }
        public decimal? SalesTax { get; set; }
        public string? Description { get; set; }
        public string? MaskedCard { get; set; }
        public int TotalInstallments { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? NextSkippedDate { get; set; }
        public Address Address { get; set; } = new();
        public BillingCyclePeriod BillingCycle { get; set; }
        public SemiMonthlyBillingType? SemiMonthlyBilling { get; set; }
        public bool IsEndOfMonth { get; set; }
        public string? Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// The completion members treat this as a one-based position: a value of 1 gives zero
        /// completed installments.
        /// </summary>
        public int NextInstallment { get; set; }
        public int RecurringBatchCount { get; set; }
        public DateTime? NextPaymentDate { get; set; }
        public DateTime? LastPaymentDate { get; set; }
        public DateTime? CardExpiration { get; set; }

        [JsonIgnore]
        public string FullName => FirstName + " " + LastName;

        /// <summary>
        /// A missing SalesTax counts as zero, so Amount 100 gives 100 when SalesTax is null and
        /// 108.25 when SalesTax is 8.25.
        /// </summary>
        [JsonIgnore]
        public decimal TotalAmount => Amount + (SalesTax ?? 0);

        [JsonIgnore]
        public int CompletedInstallments => NextInstallment - 1;

        /// <summary>
        /// Uses &gt;= so the plan stays completed past the last installment; with 12 installments,
        /// NextInstallment 13 gives 12 completed and true.
        /// </summary>
        [JsonIgnore]
        public bool Completed => CompletedInstallments >= TotalInstallments;

        /// <summary>
        /// Splits Address into separate street, city, zip, state and country fields, and maps
        /// PublicId to InstallmentPId; StartDate, NextInstallment and LastPaymentDate are not
        /// copied.
        /// </summary>
        public UpdateInstallmentPaymentRequest UpdateRequest() => new()
        {
            InstallmentPId = PublicId,
            TerminalPId = TerminalPId,
            CustomerPId = CustomerPId,
            ConvergeId = ConvergeId,
            TotalInstallments = TotalInstallments,
            Amount = Amount,
            SalesTax = SalesTax,
            Description = Description,
            Street1 = Address.Street1,
            Street2 = Address.Street2,
            City = Address.City,
            Zipcode = Address.Zipcode,
            State = Address.State,
            Country = Address.Country,
            Email = Email, 
            FirstName = FirstName,
            LastName = LastName,
            BillingCycle = BillingCycle,
            SemiMonthlyBilling = SemiMonthlyBilling,
            NextPaymentDate = NextPaymentDate,
            IsEndOfMonth = IsEndOfMonth
        };
    }
}
