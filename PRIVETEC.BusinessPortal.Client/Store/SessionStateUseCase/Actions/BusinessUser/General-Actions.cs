/*
 * Actions for business users in the session state. One replaces the whole list. The other sets the
 * selected user, and when that user is not null its reducer also passes it to Replace on the list,
 * matched by Id.
 */
using System.Collections.Generic;
using PRIVETEC.Shared.Models.Account;

namespace PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions.BusinessUser
{
    public class SelectBusinessUser
    {
        public BusinessUserModel BusinessUser { get; }

        public SelectBusinessUser(BusinessUserModel businessUser)
        {
            BusinessUser = businessUser;
        }
    }

    public class UpdateBusinessUsers
    {
        public List<BusinessUserModel> BusinessUsers { get; }

        public UpdateBusinessUsers(List<BusinessUserModel> businessUsers)
        {
            BusinessUsers = businessUsers;
        }
    }
}
