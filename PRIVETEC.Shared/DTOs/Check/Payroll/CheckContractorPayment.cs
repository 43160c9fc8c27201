/*
 * Represents one contractor payment line on a payroll in snake_case JSON, with derived values kept
 * on a string-based Metadata object. Constructors seed the payroll id and, when given a contractor
 * record, also its id and payment method. Hours, PayRate and OverrideAmount read and write
 * Metadata strings, so Metadata must stay non-null before any of those setters run; the
 * initializer provides one. Copy builds a new payment holding the contractor and amount data.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Utilities;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Payroll
{
    public class CheckContractorPayment
    {
        public CheckContractorPayment() { }
        public CheckContractorPayment(string payrollId)
        {
            Payroll = payrollId;
        }
        public CheckContractorPayment(string payrollId, string contractorId)
        {
            Payroll = payrollId;
            ContractorId = contractorId;
        }
        /// <summary>
        /// CheckContractor supplies its own Id, while the ContractorDto overload below takes
        /// CheckContractorId.
        /// </summary>
        public CheckContractorPayment(string payrollId, DTOs.Check.Contractor.CheckContractor contractor)
        {
            Payroll = payrollId;

            ContractorId = contractor.Id;
            PaymentMethod = contractor.PaymentMethod;
        }
        public CheckContractorPayment(string payrollId, ContractorDto contractor)
        {
            Payroll = payrollId;

            ContractorId = contractor.CheckContractorId;
            PaymentMethod = contractor.PaymentMethod;
        }

        [JsonPropertyName("id")]
        public string? Id { get; set; }

        [JsonPropertyName("payroll")]
        public string? Payroll { get; set; }

        [JsonPropertyName("contractor")]
        public string? ContractorId { get; set; }

        [JsonPropertyName("workplace")]
        public string? WorkplaceId { get; set; }

        [JsonPropertyName("payment_method")]
        public CheckPaymentMethod? PaymentMethod { get; set; }

        [JsonPropertyName("amount")]
        public decimal? Amount { get; set; }

        [JsonPropertyName("reimbursement_amount")]
        public decimal? Reimbursement { get; set; }

        [JsonPropertyName("status")]
        public CheckPayrollStatus? Status { get; set; }

        [JsonPropertyName("paper_check_number")]
        public string? PaperCheckNumber { get; set; }
        
        /// <summary>
        /// Omitted from the JSON output when null; it has no JsonPropertyName, so the serializer's
        /// naming options apply.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public Contractor? ContractorDetails { get; set; }

        [JsonIgnore]
        public decimal NetPay => Amount.GetValueOrDefault() + Reimbursement.GetValueOrDefault();

        [JsonIgnore]
        public decimal? Hours 
        { 
            get
            {
                return Conversions.TryStringToDecimal(Metadata?.Hours);
            }
            set
            {
                Metadata!.Hours = value.ToString();
            }
        }

        [JsonIgnore]
        public decimal? PayRate 
        { 
            get
            {
                return Conversions.TryStringToDecimal(Metadata?.PayRate);
            }
            set
            {
                // Clearing PayRate stores null in Metadata rather than text.
                Metadata!.PayRate = value != null ? value.ToString() : null;
            }
        }

        [JsonIgnore]
        public bool OverrideAmount 
        { 
            get
            {
                return Conversions.TryStringToBool(Metadata?.OverrideAmount);
            }
            // Any assignment, true or false, first clears Hours, PayRate and Amount, then stores
            // the flag as "True" or "False" text.
            set
            {
                Hours = null;
                PayRate = null;
                Amount = null;

                Metadata!.OverrideAmount = value.ToString();
            }
        }

        [JsonPropertyName("metadata")]
        public CheckContractorPaymentMetadata? Metadata { get; set; } = new();

        /// <summary>
        /// The copy carries contractor, payment method, amounts and a separate Metadata copy; Id,
        /// Payroll, WorkplaceId, Status, PaperCheckNumber and ContractorDetails are left unset.
        /// </summary>
        public CheckContractorPayment Copy()
        {
            return new()
            {
                ContractorId = ContractorId,
                PaymentMethod = PaymentMethod,
                Amount = Amount,
                Reimbursement = Reimbursement,
                Metadata = Metadata?.Copy(),
            };
        }

        /// <summary>
        /// Lightweight contractor summary attached through ContractorDetails.
        /// </summary>
        public record Contractor(Guid? PublicId, string Name, string Email);
    }
}
