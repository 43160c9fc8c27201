/*
 * Per-item terminal settings, all required. Defaults are SafeT security, standard IP connection,
 * quick close, host capture and DEPLOY. EquipmentItem may replace the deploy type.
 */
using PRIVETEC.Shared.Enums.PAPI;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class ItemSettings
    {
        public ItemSettings()
        {
            SecurityLevel = Enums.PAPI.SecurityLevel.SafeT;
            ConnectionType = Enums.PAPI.ConnectionType.STANDARD_IP;
            CloseMethod = Enums.PAPI.CloseMethod.Quick;
            CaptureMethod = Enums.PAPI.CaptureMethod.Host;
            DeployType = Enums.PAPI.DeployType.DEPLOY;
        }
        [Required]
        public SecurityLevel? SecurityLevel { get; set; }

        [Required]
        public ConnectionType? ConnectionType { get; set; }

        [Required]
        public CloseMethod? CloseMethod { get; set; }

        [Required]
        public CaptureMethod? CaptureMethod { get; set; }

        [Required]
        public DeployType? DeployType { get; set; }
    }
}
