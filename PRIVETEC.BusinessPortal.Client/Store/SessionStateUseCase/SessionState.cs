/*
 * Wraps a SessionStateModel. Reducers change the model taken from StateModel in place and pass
 * that same instance to a new SessionState, so the old and new states share it.
 */
using PRIVETEC.BusinessPortal.Client.Models.StoreModels;

namespace PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase
{
    public class SessionState
    {
        public SessionState(SessionStateModel stateModel)
        {
            StateModel = stateModel;
        }

        public SessionStateModel StateModel { get; }

        public static SessionState GetInitialState()
        {
            return new SessionState(new SessionStateModel());
        }
    }
}
