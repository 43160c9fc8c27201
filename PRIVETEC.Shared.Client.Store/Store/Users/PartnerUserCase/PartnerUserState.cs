/*
 * Fluxor feature state for partner users: an optional list and an optional selected user. Both are
 * null in the initial state that Fluxor starts from and that ResetState returns.
 */
using PRIVETEC.Shared.Partner;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Users.PartnerUserCase;

public class PartnerUserState : Feature<PartnerUserState>
{
    public PartnerUserState(List<PartnerUserDto>? partnerUsers = null,
        PartnerUserDto? selectedPartnerUser = null)
    {
        PartnerUsers = partnerUsers;
        SelectedPartnerUser = selectedPartnerUser;
    }

    public List<PartnerUserDto>? PartnerUsers { get; set; }
    public PartnerUserDto? SelectedPartnerUser { get; set; }

    public override string GetName()
    {
        return "Partner User State";
    }
    
    protected override PartnerUserState GetInitialState()
    {
        return new PartnerUserState();
    }
    
    /// <summary>
    /// Builds a new empty state rather than clearing this instance, so the reset reducer can return
    /// it directly as the next state.
    /// </summary>
    public PartnerUserState ResetState()
    {
        return GetInitialState();
    }
}
