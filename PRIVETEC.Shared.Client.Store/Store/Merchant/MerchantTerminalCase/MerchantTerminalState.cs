/*
 * Fluxor feature state for merchant terminals, named "MerchantTerminals State". The terminal list
 * starts null, and the query request starts as a new instance.
 */
using PRIVETEC.Shared.Merchant.Merchants;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;

public class MerchantTerminalState : Feature<MerchantTerminalState>
{
    public List<MerchantTerminal> MerchantTerminals { get; set; }
    public MerchantTerminal SelectedMerchantTerminal { get; set; }
    public QueryMerchantTerminalsRequest QueryMerchantTerminalsRequest { get; set; } = new();
    public override string GetName() => "MerchantTerminals State";
    protected override MerchantTerminalState GetInitialState() => new MerchantTerminalState();
    /// <summary>
    /// Returns a new default instance and leaves this one unchanged.
    /// </summary>
    public MerchantTerminalState ResetState() => this.GetInitialState();
}
