/*
 * Carries three off-cycle payroll flags under snake_case names, covering supplemental withholding,
 * benefits and post-tax deductions; all default to false, and Copy duplicates all three into a new
 * instance.
 */
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Payroll
{
    public class CheckOffCycleOptions
    {
        [JsonPropertyName("force_supplemental_withholding")]
        public bool ForceSupplementalWithholding { get; set; }

        [JsonPropertyName("apply_benefits")]
        public bool ApplyBenefits { get; set; }

        [JsonPropertyName("apply_post_tax_deductions")]
        public bool ApplyPostTaxDeductions { get; set; }

        public CheckOffCycleOptions Copy()
        {
            return new CheckOffCycleOptions
            {
                ForceSupplementalWithholding = ForceSupplementalWithholding,
                ApplyBenefits = ApplyBenefits,
                ApplyPostTaxDeductions = ApplyPostTaxDeductions
            };
        }
    }
}
