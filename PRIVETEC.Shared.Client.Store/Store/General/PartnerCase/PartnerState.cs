/*
 * Fluxor feature state for the partner list and selected partner, both null at start; ResetState
 * returns a fresh initial instance so the reset reducer clears both.
 */
using PRIVETEC.Shared.Partner;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.General.PartnerCase;

public class PartnerState : Feature<PartnerState>
{
    public PartnerState(List<PartnerDto> partners = null, PartnerDto selectedPartner = null)
    {
        Partners = partners;
        SelectedPartner = selectedPartner;
    }

    public List<PartnerDto> Partners { get; set; }
    public PartnerDto SelectedPartner { get; set; }

    public override string GetName()
    {
        return "Partner State";
    }

    protected override PartnerState GetInitialState()
    {
        return new PartnerState();
    }

    public PartnerState ResetState()
    {
        return GetInitialState();
    }
}
