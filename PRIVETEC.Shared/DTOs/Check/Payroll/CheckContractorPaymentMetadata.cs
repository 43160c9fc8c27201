/*
 * Stores a contractor payment's hours, pay rate and amount-override flag as text, with Copy
 * returning a separate instance carrying all three values.
 */
namespace PRIVETEC.Shared.DTOs.Check.Payroll
{
    public class CheckContractorPaymentMetadata
    {
        public string? Hours { get; set; }
        public string? PayRate { get; set; }

        public string? OverrideAmount { get; set; }

        public CheckContractorPaymentMetadata Copy()
        {
            return new CheckContractorPaymentMetadata
            {
                Hours = Hours,
                PayRate = PayRate,
                OverrideAmount = OverrideAmount,
            };
        }
    }
}
