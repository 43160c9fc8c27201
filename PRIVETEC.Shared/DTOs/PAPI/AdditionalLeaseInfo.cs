/*
 * Wraps a LeaseDetailsMap, which the constructor creates so a new instance never starts with null.
 */
namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class AdditionalLeaseInfo
    {
        public AdditionalLeaseInfo()
        {
            LeaseDetailsMap = new LeaseDetailsMap();
        }

        public LeaseDetailsMap LeaseDetailsMap { get; set; }
    }
}
