/*
 * Describes the equipment and terminal services for an application. A new instance starts with the
 * Training type and the Elavon network. It also has one ConvergeNextGen item flagged
 * AddDoNotDeploy and one terminal auto-close service, so the default is never empty.
 */
using PRIVETEC.Shared.Enums.PAPI;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class EquipmentInfo
    {
        public EquipmentInfo()
        {
            TrainingType = Enums.PAPI.TrainingType.Training;
            Network = Enums.PAPI.Network.Elavon;
            EquipmentItems = new List<EquipmentItem>();
            TerminalServices = new List<TerminalService>();

            // This three-argument constructor overrides the DEPLOY default that ItemSettings would
            // otherwise set.
            EquipmentItems.Add(new EquipmentItem(EquipmentItemCode.ConvergeNextGen, DeployType.AddDoNotDeploy));
            TerminalServices.Add(new TerminalService(TerminalServiceType.TERMINAL_AUTO_CLOSE));
        }
        [Required]
        public List<EquipmentItem> EquipmentItems { get; set; }
        [Required]
        public List<TerminalService> TerminalServices { get; set; }
        [Required]
        public TrainingType? TrainingType { get; set; }
        [Required]
        public Network? Network { get; set; }
    }
}
