using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase.Actions.BusinessUser;
using PRIVETEC.Shared.Models.Account;
using Fluxor;

namespace PRIVETEC.BusinessPortal.Client.State.Actions;

/// <summary>
/// Holds no state of its own; every method is a single dispatch, so it is registered as transient.
/// </summary>
public class BusinessActions
{
    /// <summary>
    ///     Dispatcher Variable
    /// </summary>
    // ------------------------------------------
    private readonly IDispatcher _dispatcher;

    /// <summary>
    ///     Constructor to Business Users actions
    /// </summary>
    /// <param name="dispatcher"></param>
    // ------------------------------------------
    public BusinessActions(IDispatcher dispatcher)
    {
        _dispatcher = dispatcher;
    }

    /// <summary>
    ///     Method For Updating Business Users State
    /// </summary>
    /// <param name="businessUsers"></param>
    // ------------------------------------------
    public void UpdateBusinessUsers(List<BusinessUserModel> businessUsers)
    {
        // The list is passed into the action as given; an empty list still dispatches and replaces
        // the stored users.
        _dispatcher.Dispatch(new UpdateBusinessUsers(businessUsers));
    }

    /// <summary>
    ///     Method to select business user in state
    /// </summary>
    /// <param name="businessUser"></param>
    // ------------------------------------------
    public void SelectBusinessUser(BusinessUserModel businessUser)
    {
        _dispatcher.Dispatch(new SelectBusinessUser(businessUser));
    }
}
