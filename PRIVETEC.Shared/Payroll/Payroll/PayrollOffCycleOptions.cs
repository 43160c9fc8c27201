/*
 * Holds three switches that an update payroll request sends and its response returns.
 */
namespace PRIVETEC.Shared.Payroll.Payroll
{
    public class PayrollOffCycleOptions
    {
        public bool ForceSupplementalWithholdings { get; set; }
        public bool ApplyBenefits { get; set; }
        public bool ApplyDeductions { get; set; }
    }
}
