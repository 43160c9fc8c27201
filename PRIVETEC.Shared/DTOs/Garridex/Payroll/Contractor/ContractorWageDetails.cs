/*
 * Holds a contractor's optional pay rate and the wage period it applies to; Copy returns a new
 * instance with both values carried over.
 */
using PRIVETEC.Shared.Payroll.Wage;

namespace PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor
{
    public class ContractorWageDetails
    {
        public decimal? PayRate { get; set; }

        public WagePeriod? WagePeriod { get; set; }

        public ContractorWageDetails Copy()
        {
            return new ContractorWageDetails()
            {
                PayRate = PayRate,
                WagePeriod = WagePeriod
            };
        }
    }
}
