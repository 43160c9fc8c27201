/*
 * Fluxor feature and reducers for the logged-in user: a reset yields an empty state, and an update
 * replaces the whole state with one holding the given user.
 */
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase.Actions;
using PRIVETEC.Shared.Users;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase;

public static class LoggedInUserReducers
{
    [ReducerMethod]
    public static LoggedInUserState ResetLoggedInUserStateAction(LoggedInUserState state, ResetLoggedInUserStateAction action)
    {
        return new LoggedInUserState();
    }

    /// <summary>
    /// This handles UpdateLoggedInUserAction, since Fluxor matches a reducer to an action by its
    /// parameter type rather than by its method name.
    /// </summary>
    [ReducerMethod]
    public static LoggedInUserState SelectLoggedInUserAction(LoggedInUserState state, UpdateLoggedInUserAction action)
    {
        return new LoggedInUserState(action.LoggedInUser);
    }
}

public class LoggedInUserState : Feature<LoggedInUserState>
{
    /// <summary>
    /// Leaves LoggedInUser unset, and it is used for both the initial and the reset state.
    /// </summary>
    public LoggedInUserState()
    {
    }

    public LoggedInUserState(LoggedInUser loggedInUser)
    {
        LoggedInUser = loggedInUser;
    }

    public LoggedInUser LoggedInUser { get; set; }

    public override string GetName()
    {
        return "Logged-in User State";
    }

    protected override LoggedInUserState GetInitialState()
    {
        return new LoggedInUserState();
    }
}
