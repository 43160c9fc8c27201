/*
 * Actions for the terminal feature: reset, select a terminal that may be null, and update one
 * terminal.
 */
using PRIVETEC.Shared.Merchant.Merchants;

namespace PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase.Actions;

public record ResetMerchantTerminalStateAction;
public record SelectMerchantTerminalAction(MerchantTerminal MerchantTerminal);
public record UpdateMerchantTerminalAction(MerchantTerminal MerchantTerminal);
