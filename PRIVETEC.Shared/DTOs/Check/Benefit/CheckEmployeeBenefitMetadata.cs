/*
 * Holds the benefit type as its enum-member string; Copy returns a new instance with the same
 * string.
 */
namespace PRIVETEC.Shared.DTOs.Check.Benefit;

public class CheckEmployeeBenefitMetadata
{
    public string? BenefitType { get; set; }
    
    public CheckEmployeeBenefitMetadata Copy()
    {
        return new CheckEmployeeBenefitMetadata()
        {
            BenefitType = BenefitType,
        };
    }
}
