/*
 * Fluxor feature state for merchants: a list, a selection and a query request, where reset yields
 * a new default instance.
 */
using PRIVETEC.Shared.Merchant.Merchants;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantCase;

public class MerchantState : Feature<MerchantState>
{
    /// <summary>
    /// Starts null, since nothing initializes it.
    /// </summary>
    public List<MerchantDto> Merchants { get; set; }
    public MerchantDto SelectedMerchant { get; set; }
    public QueryMerchantsRequest QueryMerchantsRequest { get; set; } = new();
    public override string GetName() => "Merchants State";
    protected override MerchantState GetInitialState() => new MerchantState();
    public MerchantState ResetState() => this.GetInitialState();
}
