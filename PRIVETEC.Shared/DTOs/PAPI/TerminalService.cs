/*
 * Models a terminal service and its auto-close time. AutoCloseTime is held as a TimeSpan and not
 * serialized. It is exposed instead through ServiceSpecifics, which turns the time into text and
 * back using one fixed pattern.
 */
using PRIVETEC.Shared.Enums.PAPI;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class TerminalService
    {
        public TerminalService()
        {
            AutoCloseTime = Consts.PAPI.EBoardingInfo.EquipmentInfo.DEFAULT_AUTOSETTLE_TIME;
        }

        public TerminalService(TerminalServiceType type)
        {
            AutoCloseTime = Consts.PAPI.EBoardingInfo.EquipmentInfo.DEFAULT_AUTOSETTLE_TIME;
            Type = type;
        }

        [JsonIgnore]
        public TimeSpan? AutoCloseTime { get; set; }

        [Required]
        public TerminalServiceType? Type { get; set; }

        [Required]
        public string? ServiceSpecifics
        {
            get
            {
                if (AutoCloseTime != null)
                {
                    // Formats as a 24-hour time with semicolons and a fixed zone suffix, so 22:30
                    // becomes text starting "22;30;". A span that is negative or 24 hours or more
                    // makes FromTimeSpan throw.
                    return TimeOnly.FromTimeSpan((TimeSpan)AutoCloseTime).ToString("HH;mm;EST (UTC-05:00)"); 
                }
                return null;
                
            }
            set
            {
                // Null or blank text clears the time. Any other text must match the same pattern
                // exactly, or ParseExact throws FormatException.
                AutoCloseTime = String.IsNullOrWhiteSpace(value) ? null : TimeOnly.ParseExact(value, "HH;mm;EST (UTC-05:00)", CultureInfo.InvariantCulture).ToTimeSpan();
            }
        }
    }
}
