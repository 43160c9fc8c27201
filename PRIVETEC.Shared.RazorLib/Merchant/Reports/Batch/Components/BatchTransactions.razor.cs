/*
 * Shows a batch's transactions in a dense data grid with hover highlighting, paging and a search
 * box in the toolbar. The search text lives in a private field. The toolbar field writes it
 * through a callback, and the grid's QuickFilter calls Filter on each row against it, so typing
 * narrows the rows the grid and pager show. Rows come only from the Transactions parameter, and
 * nothing here loads or changes them.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Columns;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Components;

public class BatchTransactions : ComponentBase
{
	/// <summary>
	/// Holds the current search text. It is null until the user types, and Filter treats null as no
	/// filter.
	/// </summary>
	private string _searchString;

	[Parameter, EditorRequired]
	public List<BatchTransactionModel> Transactions { get; set; } = new List<BatchTransactionModel>();

	private bool LoadingData { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudDataGrid<BatchTransactionModel>>(0);
		builder.AddComponentParameter(1, "Items", (IEnumerable<BatchTransactionModel>)Transactions);
		builder.AddComponentParameter(2, "Elevation", 0);
		builder.AddComponentParameter(3, "Bordered", false);
		builder.AddComponentParameter(4, "Outlined", false);
		builder.AddComponentParameter(5, "Hover", true);
		builder.AddComponentParameter(6, "Dense", true);
		builder.AddAttribute(7, "ToolBarContent", (RenderFragment)(toolbar =>
		{
			toolbar.OpenComponent<MudSpacer>(8);
			toolbar.CloseComponent();
			toolbar.OpenComponent<TableSearchField>(10);
			toolbar.AddComponentParameter(11, "Placeholder", "Search by Card Brand, Card Number, or Reference No.");
			toolbar.AddComponentParameter(12, "SearchString", _searchString);
			// The callback is created with this component as its receiver, so Blazor re-renders
			// the component after the assignment. That re-render applies QuickFilter again with
			// the new text.
			toolbar.AddComponentParameter(13, "SearchStringChanged",
				EventCallback.Factory.Create<string>(this, value => _searchString = value));
			toolbar.CloseComponent();
		}));
		builder.AddAttribute(14, "Columns", (RenderFragment)(columns =>
		{
			columns.OpenComponent<TransactionDateColumn>(15);
			columns.CloseComponent();
			columns.OpenComponent<MerchantColumn>(17);
			columns.CloseComponent();
			columns.OpenComponent<AmountColumn>(19);
			columns.CloseComponent();
			columns.OpenComponent<CardBrandColumn>(21);
			columns.CloseComponent();
			columns.OpenComponent<CardNumberColumn>(23);
			columns.CloseComponent();
			columns.OpenComponent<RefundColumn>(25);
			columns.CloseComponent();
			columns.OpenComponent<ChargebackColumn>(27);
			columns.CloseComponent();
			columns.OpenComponent<ActionsColumn>(29);
			columns.CloseComponent();
		}));
		builder.AddAttribute(30, "PagerContent", (RenderFragment)(pager =>
		{
			pager.OpenComponent<MudDataGridPager<BatchTransactionModel>>(31);
			pager.CloseComponent();
		}));
		// Filter is passed as a method group and reads the field each time it runs, so the grid
		// always filters with the latest text.
		builder.AddComponentParameter(32, "QuickFilter", (Func<BatchTransactionModel, bool>)Filter);
		builder.CloseComponent();
	}

	private bool Filter(BatchTransactionModel transaction)
	{
		// Blank or whitespace text keeps every row. Otherwise a row stays when its card plan, card
		// number or reference number starts with the text, ignoring case under the invariant
		// culture. For example, "ab" keeps reference "ABC123" but not "XAB1", because only
		// prefixes match.
		return string.IsNullOrWhiteSpace(_searchString) ||
			transaction.CardPlan.StartsWith(_searchString, StringComparison.InvariantCultureIgnoreCase) ||
			transaction.CardNumber.StartsWith(_searchString, StringComparison.InvariantCultureIgnoreCase) ||
			transaction.ReferenceNumber.StartsWith(_searchString, StringComparison.InvariantCultureIgnoreCase);
	}
}
