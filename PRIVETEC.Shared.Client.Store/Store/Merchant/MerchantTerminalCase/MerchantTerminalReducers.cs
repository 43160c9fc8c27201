/*
 * Fluxor reducers for the merchant terminal feature. Reset swaps in a fresh default state, and
 * select sets the selected terminal. Update replaces the matching terminal in the stored list by
 * PublicId, and also refreshes the selection when it is that same terminal.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase.Actions;
using PRIVETEC.Shared.Extensions;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;

public static class MerchantTerminalReducers
{
    [ReducerMethod]
    public static MerchantTerminalState ResetMerchantTerminalStateAction(MerchantTerminalState state, ResetMerchantTerminalStateAction action) 
        => state.ResetState();
    
    /// <summary>
    /// The selection may be null. A new state object is returned so that subscribers are told of
    /// the change.
    /// </summary>
    [ReducerMethod]
    public static MerchantTerminalState SelectMerchantTerminalAction(MerchantTerminalState state, SelectMerchantTerminalAction action)
    {
        state.SelectedMerchantTerminal = action.MerchantTerminal;
        // All three properties are copied by reference, so the new state shares its list and query
        // request with the previous state object.
        return new MerchantTerminalState { MerchantTerminals = state.MerchantTerminals, SelectedMerchantTerminal = state.SelectedMerchantTerminal, QueryMerchantTerminalsRequest = state.QueryMerchantTerminalsRequest };
    }
    
    [ReducerMethod]
    public static MerchantTerminalState UpdateMerchantTerminalAction(
        MerchantTerminalState state, UpdateMerchantTerminalAction action)
    {
        state.MerchantTerminals.Replace(
            x => x.PublicId == action.MerchantTerminal.PublicId,
            action.MerchantTerminal);
        
        // A null selection gives null for the PublicId comparison and stays null. A selection of a
        // different terminal is kept.
        state.SelectedMerchantTerminal = 
            (state.SelectedMerchantTerminal?.PublicId == action.MerchantTerminal.PublicId)
                ? action.MerchantTerminal
                : state.SelectedMerchantTerminal;
        
        return state;
    }
}
