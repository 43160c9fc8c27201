/*
 * Fluxor feature holding the loaded corporation users and the currently selected one, both
 * nullable; the initial state has neither.
 */
using PRIVETEC.Shared.Corporation;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Users.CorporationUserCase;

public class CorporationUserState : Feature<CorporationUserState>
{
    public CorporationUserState(List<CorporationUserDto>? corporationUsers = default, CorporationUserDto? selectedCorporationUser = default)
    {
        CorporationUsers = corporationUsers;
        SelectedCorporationUser = selectedCorporationUser;
    }

    public List<CorporationUserDto>? CorporationUsers { get; set; }

    public CorporationUserDto? SelectedCorporationUser { get; set; }

    /// <inheritdoc/>
    public override string GetName()
    {
        return "Corporation User State";
    }

    protected override CorporationUserState GetInitialState()
    {
        return new CorporationUserState();
    }

    /// <summary>
    /// Returns a new empty state rather than a copy, so both the list and the selection are
    /// dropped.
    /// </summary>
    public CorporationUserState ResetState()
    {
        return GetInitialState();
    }
}
