/*
 * Holds one employee together with one benefit, both settable with no checks.
 */
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Check.Employee;

namespace PRIVETEC.Shared.Models.Check
{
    public class CheckEmployeeBenefitPair
    {
        public CheckEmployee Employee { get; set; }

        public CheckBenefit Benefit { get; set; }
    }
}
