/*
 * A MudBlazor dialog, built by hand in BuildRenderTree, where a user enters a refund amount for a
 * card transaction and submits it. The amount field's icon and the submit button's enabled state
 * both come from CanSubmit, so they follow the entered amount on each render. Submit sends a
 * return request for the selected terminal and reports the outcome through the snackbar and
 * response handlers. On success it closes the dialog, calls the caller's SubmitAction, re-queries
 * the refunded transaction, writes it into the customer or general transaction list as
 * CustomerRequest chooses, and dispatches that list back to the Fluxor store.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Transaction;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionCase.Actions;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Client.Merchant.Transactions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Transactions.Dialogs;

public class TransactionRefundDialog : ComponentBase
{
	/// <summary>
	/// Shown as the amount field's adornment icon while CanSubmit is true; EmptyCircleIcon is shown
	/// otherwise.
	/// </summary>
	private const string CheckCircleIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm-2 15-5-5 1.41-1.41L10 14.17l7.59-7.59L19 8l-9 9z\"/>";

	private const string EmptyCircleIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M12,2C6.47,2,2,6.47,2,12c0,5.53,4.47,10,10,10s10-4.47,10-10C22,6.47,17.53,2,12,2z M12,20c-4.42,0-8-3.58-8-8 c0-4.42,3.58-8,8-8s8,3.58,8,8C20,16.42,16.42,20,12,20z\"/></g>";

	[CascadingParameter] private MudDialogInstance MudDialog { get; set; } = default!;
	
	[Parameter, EditorRequired] public bool CustomerRequest { get; set; }
	
	[Parameter, EditorRequired] public Action SubmitAction { get; set; } = default!;

	[Parameter, EditorRequired] public ConvergeTransaction Transaction { get; set; } = default!;

	[Inject] private IState<CustomerState> CustomerState { get; set; } = default!;

	[Inject] private IState<TransactionState> TransactionState { get; set; } = default!;

	[Inject] private IState<MerchantTerminalState> MerchantTerminalState { get; set; } = default!;

	[Inject] private ITransactionResponseHandler TransactionResponseHandler { get; set; } = default!;

	[Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = default!;

	[Inject] private ITransactionService TransactionService { get; set; } = default!;

	[Inject] private ICreditCardService CreditCardService { get; set; } = default!;

	[Inject] private IDispatcher Dispatcher { get; set; } = default!;
	
	/// <summary>
	/// Passed to the LoadingOverlay rendered after the dialog; Submit sets it only around the
	/// return call.
	/// </summary>
	private bool LoadOverlay { get; set; }
	
	/// <summary>
	/// Stays null until the user types, which keeps CanSubmit false.
	/// </summary>
	private decimal? Amount { get; set; }
	
	/// <summary>
	/// May be null, in which case Submit sends a null TerminalPId.
	/// </summary>
	private MerchantTerminal SelectedTerminal => MerchantTerminalState.Value.SelectedMerchantTerminal;

	/// <summary>
	/// Lifted comparisons with a null Amount are false, so an empty field disables submit. With a
	/// transaction of 50.00, 50.00 passes while 0 and 50.01 fail.
	/// </summary>
	private bool CanSubmit => Amount > 0 && Amount <= Transaction.Amount;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<ScrollableDialog>(0);
		// Each RenderFragment gets its own builder, so sequence numbers start again at 0 inside
		// it.
		builder.AddAttribute(1, "TitleContent", (RenderFragment)(title =>
		{
			title.OpenComponent<MudText>(0);
			title.AddAttribute(1, "Typo", Typo.h6);
			title.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Refund Payment")));
			title.CloseComponent();
		}));
		builder.AddAttribute(2, "DialogContent", (RenderFragment)(content =>
		{
			content.OpenElement(0, "div");
			content.AddAttribute(1, "class", "mt-3 mb-5");

			content.OpenComponent<MudText>(2);
			content.AddAttribute(3, "Class", "mb-4");
			content.AddAttribute(4, "Typo", Typo.subtitle1);
			content.AddAttribute(5, "ChildContent", (RenderFragment)(text =>
			{
				text.AddContent(0, "Enter the amount you want to return to ");
				text.OpenElement(1, "b");
				text.AddContent(2, Transaction.FullName);
				text.CloseElement();
				text.AddContent(3, ". This action cannot be reversed.");
			}));
			content.CloseComponent();

			content.OpenComponent<MudNumericField<decimal?>>(6);
			content.AddAttribute(7, "Class", "mt-8 mb-10");
			content.AddAttribute(8, "Label", "Refund Amount");
			content.AddAttribute(9, "Required", true);
			content.AddAttribute(10, "Immediate", true);
			// The field's Min allows 0, but CanSubmit still rejects 0, so the button stays
			// disabled at that value.
			content.AddAttribute(11, "Min", (decimal?)0m);
			content.AddAttribute(12, "Max", (decimal?)Transaction.Amount);
			content.AddAttribute(13, "HideSpinButtons", true);
			content.AddAttribute(14, "Variant", Variant.Outlined);
			content.AddAttribute(15, "Margin", Margin.Dense);
			content.AddAttribute(16, "Adornment", Adornment.End);
			content.AddAttribute(17, "AdornmentColor", CanSubmit ? Color.Success : Color.Default);
			content.AddAttribute(18, "AdornmentIcon", CanSubmit ? CheckCircleIcon : EmptyCircleIcon);
			content.AddAttribute(19, "HelperText", $"You can refund up to {Transaction.Amount.ToCurrency()}");
			content.AddAttribute(20, "AutoFocus", true);
			content.AddAttribute(21, "Value", Amount);
			// The callback targets this component, so each new value re-renders it and recomputes
			// the icon, the colour and the button's Disabled state.
			content.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => { Amount = value; }));
			content.CloseComponent();

			content.CloseElement();
		}));
		builder.AddAttribute(3, "DialogActions", (RenderFragment)(actions =>
		{
			actions.OpenComponent<MudButton>(0);
			actions.AddAttribute(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
			actions.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Cancel")));
			actions.CloseComponent();

			actions.OpenComponent<MudButton>(3);
			actions.AddAttribute(4, "Class", "ml-5 px-8");
			actions.AddAttribute(5, "Color", Color.Error);
			actions.AddAttribute(6, "Variant", Variant.Filled);
			actions.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Submit));
			actions.AddAttribute(8, "Disabled", !CanSubmit);
			actions.AddAttribute(9, "ChildContent", (RenderFragment)(text =>
			{
				text.AddContent(0, "Refund ");
				// When Amount is null this adds no text, and the button reads just "Refund ".
				text.AddContent(1, Amount?.ToCurrency());
			}));
			actions.CloseComponent();
		}));
		builder.CloseComponent();

		// Rendered as a top-level sibling after ScrollableDialog, not inside its content.
		builder.OpenComponent<LoadingOverlay>(4);
		builder.AddAttribute(5, "Loading", LoadOverlay);
		builder.CloseComponent();
	}

	protected override void OnInitialized()
	{
		MudDialog.SetOptions(new DialogOptions { MaxWidth = MaxWidth.ExtraSmall, CloseButton = true, FullWidth = true });
		
		base.OnInitialized();
	}

	private async Task Submit()
	{
		// Rechecks the amount, so a call made while the amount is out of range does nothing.
		if (CanSubmit)
		{
			LoadOverlay = true;
			// Rendering before the await lets the overlay show during the return call.
			StateHasChanged();
			
			var request = new CreditCardReturnRequest
			{
				TerminalPId = SelectedTerminal?.PublicId,
				TransactionId = Transaction.TransactionId,
				RefundAmount = Amount
			};
			
			var result = await CreditCardService.Return(request);

			// Both handlers run whether or not the return succeeded, and both are given
			// result.Data, which may be null.
			SnackbarErrorHandler.ShowResult(result, $"{result.Data?.Amount.ToCurrency()} Refunded", true);
			TransactionResponseHandler.ShowResponse(result.Data, true);
			
			LoadOverlay = false;
			StateHasChanged();

			if (result.Succeeded)
			{
				// The dialog is closed and the caller notified before the follow-up query, so the
				// refresh below runs after the dialog is gone.
				MudDialog.Close(DialogResult.Ok(true));
				SubmitAction();

				var transactionParameters = new QueryTransactionsRequest
				{
					TerminalPId = request.TerminalPId,
					TransactionId = result.Data?.TransactionId
				};
				
				var queryResult = await TransactionService.Query(transactionParameters);

				// Falls back to the transaction from the return response when the query yields no
				// data or an empty list.
				var transaction = queryResult.Data?.FirstOrDefault() ?? result.Data;
				
				// Upsert matches on TransactionId. A null list in state is skipped through the
				// null-conditional call.
				if(CustomerRequest)
					CustomerState.Value.Transactions?.Upsert(x => x.TransactionId == transaction?.TransactionId, transaction);
				
				else
					TransactionState.Value.Transactions?.Upsert(x => x.TransactionId == transaction?.TransactionId, transaction);


				// The same list instance that was just upserted is dispatched, so the store
				// receives the updated contents.
				if (CustomerRequest)
					Dispatcher.Dispatch(new UpdateCustomerTransactionsAction(CustomerState.Value.Transactions));
				
				else
					Dispatcher.Dispatch(new UpdateTransactionsAction(TransactionState.Value.Transactions));
			}
		}
	}

	private void Cancel()
	{
		// Cancel closes with the same DialogResult.Ok(true) as a successful refund, so that result
		// alone does not tell the two apart.
		MudDialog.Close(DialogResult.Ok(true));
	}
}
