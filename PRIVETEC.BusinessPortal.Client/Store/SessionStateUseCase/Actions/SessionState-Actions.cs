/*
 * Actions that reset the whole session state or replace its user. A null user is stored as given.
 */
using PRIVETEC.Shared.Models;

namespace PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions
{
    public class ResetSessionStateAction
    {
        public ResetSessionStateAction() { }
    }

    public class UpdateUserAction
    {
        public UpdateUserAction(User user)
        {
            User = user;
        }

        public User User { get; }
    }
}
