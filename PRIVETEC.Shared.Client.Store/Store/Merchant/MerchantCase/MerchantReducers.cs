using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantCase;

public static class MerchantReducers
{
    [ReducerMethod]
    public static MerchantState ResetMerchantStateAction(MerchantState state, ResetMerchantStateAction action) =>
        state.ResetState();

    /// <summary>
    /// Stores the given list reference as is; a null list clears the merchants. A new state object
    /// is returned so that subscribers are told of the change.
    /// </summary>
    [ReducerMethod]
    public static MerchantState UpdateMerchantsAction(MerchantState state, UpdateMerchantsAction action)
    {
        state.Merchants = action.Merchants;
        return new MerchantState { Merchants = state.Merchants, SelectedMerchant = state.SelectedMerchant, QueryMerchantsRequest = state.QueryMerchantsRequest };
    }

    /// <summary>
    /// Must run after UpdateMerchantsAction has loaded a list, because Replace is called on
    /// Merchants.
    /// </summary>
    [ReducerMethod]
    public static MerchantState UpdateMerchantAction(MerchantState state, UpdateMerchantAction action)
    {
        state.Merchants.Replace(x => x.PublicId == action.Merchant.PublicId, action.Merchant);
        // The null-conditional lets this run with no merchant selected.
        state.SelectedMerchant = (state.SelectedMerchant?.PublicId == action.Merchant.PublicId) ? action.Merchant : state.SelectedMerchant;
        return new MerchantState { Merchants = state.Merchants, SelectedMerchant = state.SelectedMerchant, QueryMerchantsRequest = state.QueryMerchantsRequest };
    }
}
