using PRIVETEC.Shared.Merchant.Customers;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Utilities.MudChip
{
    public class CustomerChips
    {
        /// <summary>
        /// Only Active and Archived get their own colours. Anything else, including null, is
        /// Default.
        /// </summary>
        public static Color Status(CustomerStatus? status)
        {
            switch (status)
            {
                case CustomerStatus.Active:
                    return Color.Success;
                case CustomerStatus.Archived:
                    return Color.Error;
                default:
                    return Color.Default;
            }
        }
    }
}
