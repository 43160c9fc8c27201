/*
 * Holds the user, their business users, the selected one and billing data. The constructor sets
 * BillingData to a new instance, so it starts out non-null.
 */
using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Models.Data;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Account;

namespace PRIVETEC.BusinessPortal.Client.Models.StoreModels
{
    public class SessionStateModel
    {
        public SessionStateModel()
        {
            ResetBillingData();
        }

        public User User { get; set; }
        public List<BusinessUserModel> BusinessUsers { get; set; }
        public BusinessUserModel SelectedBusinessUser { get; set; }
        public BillingData BillingData { get; set; }

        /// <summary>
        /// Swaps in fresh billing data and leaves the user fields untouched.
        /// </summary>
        public void ResetBillingData()
        {
            BillingData = new BillingData();
        }
    }
}
