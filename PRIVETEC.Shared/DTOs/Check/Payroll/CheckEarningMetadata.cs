/*
 * Holds an earning's pay rate as text, with Copy returning a separate instance carrying the same
 * value.
 */
namespace PRIVETEC.Shared.DTOs.Check.Payroll
{
    public class CheckEarningMetadata
    {
        public string? PayRate { get; set; }

        public CheckEarningMetadata Copy()
        {
            return new CheckEarningMetadata
            {
                PayRate = PayRate,
            };
        }
    }
}
