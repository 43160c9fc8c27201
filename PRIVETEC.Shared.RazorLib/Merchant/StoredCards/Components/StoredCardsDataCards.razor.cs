/*
 * Shows three count tiles for the stored cards held in Fluxor state, laid out in a MudBlazor grid.
 * Each tile's text is computed on every render from the current state value, and the
 * FluxorComponent base re-renders when that injected state changes.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using PRIVETEC.Shared.Client.Store.Store.Merchant.StoredCardCase;
using PRIVETEC.Shared.Merchant.StoredCards;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.RazorLib.Shared.Analytics;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.StoredCards.Components;

public class StoredCardsDataCards : FluxorComponent
{
	[Inject]
	private IState<StoredCardState> StoredCardState { get; set; } = null!;

	/// <summary>
	/// A null list from state falls back to an empty one, so the tiles show "0" and "0 / 0" rather
	/// than throwing.
	/// </summary>
	private List<StoredCard> StoredCards => StoredCardState.Value.StoredCards ?? new List<StoredCard>();

	private string StoredCardsCount => StoredCards.Count.ToString();

	/// <summary>
	/// Expiring cards count as valid: with 3 Valid, 1 Expiring and 2 others, this yields "4 / 6".
	/// </summary>
	private string StoredCardsValidCount => StoredCards.Count(x => x.Status is StoredCardStatus.Valid or StoredCardStatus.Expiring) + " / " + StoredCardsCount;

	/// <summary>
	/// This counts only cards with Expiring status, which the chip tooltip warns are expiring
	/// soon.
	/// </summary>
	private string StoredCardsExpiringCount => StoredCards.Count(x => x.Status is StoredCardStatus.Expiring).ToString();

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Sequence numbers are literal constants so Blazor's diffing can match frames between
		// renders; gaps such as 9 and 17 are allowed because only their order matters.
		builder.OpenComponent<MudGrid>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
		{
			grid.OpenComponent<MudItem>(2);
			// Width 4 of 12 puts all three tiles on one row from sm up, while xs 12 stacks them
			// full-width.
			grid.AddAttribute(3, "sm", 4);
			grid.AddAttribute(4, "xs", 12);
			grid.AddAttribute(5, "ChildContent", (RenderFragment)(item =>
			{
				item.OpenComponent<DataCard>(6);
				item.AddAttribute(7, "Title", "Cards");
				item.AddAttribute(8, "Data", StoredCardsCount);
				item.CloseComponent();
			}));
			grid.CloseComponent();

			grid.OpenComponent<MudItem>(10);
			grid.AddAttribute(11, "sm", 4);
			grid.AddAttribute(12, "xs", 12);
			grid.AddAttribute(13, "ChildContent", (RenderFragment)(item =>
			{
				item.OpenComponent<DataCard>(14);
				item.AddAttribute(15, "Title", "Valid");
				item.AddAttribute(16, "Data", StoredCardsValidCount);
				item.CloseComponent();
			}));
			grid.CloseComponent();

			grid.OpenComponent<MudItem>(18);
			grid.AddAttribute(19, "sm", 4);
			grid.AddAttribute(20, "xs", 12);
			grid.AddAttribute(21, "ChildContent", (RenderFragment)(item =>
			{
				item.OpenComponent<DataCard>(22);
				item.AddAttribute(23, "Title", "Expiring");
				item.AddAttribute(24, "Data", StoredCardsExpiringCount);
				item.CloseComponent();
			}));
			grid.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
