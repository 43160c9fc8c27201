/*
 * Fluxor feature state holding the corporation list and the selected corporation, registered under
 * a fixed name; both start null, and ResetState hands back that same empty initial state so the
 * reset reducer clears them.
 */
using PRIVETEC.Shared.Corporation;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.General.CorporationCase;

public class CorporationState : Feature<CorporationState>
{
    public CorporationState(List<CorporationDto> corporations = null, CorporationDto selectedCorporation = null)
    {
        Corporations = corporations;
        SelectedCorporation = selectedCorporation;
    }

    public List<CorporationDto> Corporations { get; set; }
    public CorporationDto SelectedCorporation { get; set; }

    public override string GetName()
    {
        return "Corporation State";
    }

    protected override CorporationState GetInitialState()
    {
        return new CorporationState();
    }

    public CorporationState ResetState()
    {
        return GetInitialState();
    }
}
