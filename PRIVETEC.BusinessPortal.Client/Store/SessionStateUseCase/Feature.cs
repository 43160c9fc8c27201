/*
 * Registers SessionState with Fluxor under a display name. It uses the same
 * SessionState.GetInitialState that the reset reducer calls.
 */
using Fluxor;

namespace PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase
{
    public class Feature : Feature<SessionState>
    {
        public override string GetName()
        {
            return "Session State";
        }

        protected override SessionState GetInitialState()
        {
            return SessionState.GetInitialState();
        }
    }
}
