/*
 * Fluxor feature state holding the business user list and the selected user. The parameterless
 * constructor makes the initial state, where both are null. Reducers use the two-argument
 * constructor to build each new state.
 */
using PRIVETEC.Shared.Models.Account;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase;

public class BusinessUserState : Feature<BusinessUserState>
{
    public BusinessUserState() { }

    public BusinessUserState(List<BusinessUserModel> businessUsers, BusinessUserModel selectedBusinessUser)
    {
        BusinessUsers = businessUsers;
        SelectedBusinessUser = selectedBusinessUser;
    }

    public List<BusinessUserModel> BusinessUsers { get; set; }
    public BusinessUserModel SelectedBusinessUser { get; set; }

    public override string GetName()
        => "Business User State";

    protected override BusinessUserState GetInitialState()
        => new();

    /// <summary>
    /// Gives the reset reducer access to the protected initial-state factory.
    /// </summary>
    public BusinessUserState ResetState() => GetInitialState();
}
