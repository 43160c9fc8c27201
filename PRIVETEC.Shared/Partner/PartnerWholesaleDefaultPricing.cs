/*
 * Default wholesale rates and payroll minimum for a partner, each nullable so an unset value stays
 * distinct from zero. Copy duplicates all four values into a new instance.
 */
namespace PRIVETEC.Shared.Partner;


public class PartnerWholesaleDefaultPricing
{
    public decimal? EmployeeRate { get; set; }
    public decimal? ContractorRate { get; set; }
    public decimal? NextDayRate { get; set; }
    public decimal? PayrollMinimum { get; set; }
    
    public PartnerWholesaleDefaultPricing Copy()
    {
        return new PartnerWholesaleDefaultPricing
        {
            EmployeeRate = EmployeeRate,
            ContractorRate = ContractorRate,
            NextDayRate = NextDayRate,
            PayrollMinimum = PayrollMinimum
        };
    }
}
