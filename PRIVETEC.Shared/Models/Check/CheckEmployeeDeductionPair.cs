/*
 * Holds one employee together with one deduction, both settable with no checks.
 */
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Check.Employee;

namespace PRIVETEC.Shared.Models.Check
{
    public class CheckEmployeeDeductionPair
    {

        public CheckEmployee Employee { get; set; }

        public CheckDeduction Deduction { get; set; }
    }
}
