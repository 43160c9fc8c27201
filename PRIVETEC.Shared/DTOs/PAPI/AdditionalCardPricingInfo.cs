/*
 * Carries one string setting, ClearAndSimpleType, which the constructor presets to a fixed code.
 */
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class AdditionalCardPricingInfo
    {
        public AdditionalCardPricingInfo()
        {
            ClearAndSimpleType = "C&S1123";
        }

        public string ClearAndSimpleType { get; set; }
    }
}
