/*
 * Renders a stored card's status as a small label chip, coloured by status and wrapped in a
 * tooltip about days until expiration. Colour, tooltip text and chip label are all read from the
 * StoredCard parameter on each render.
 */
using PRIVETEC.Shared.Merchant.StoredCards;
using PRIVETEC.Shared.Extensions;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PRIVETEC.Shared.RazorLib.Merchant.StoredCards.Components;

public class StoredCardStatusChip : ComponentBase
{
	/// <summary>
	/// This must be set before rendering, because the colour, tooltip and label all read its
	/// Status.
	/// </summary>
	[Parameter]
	[EditorRequired]
	public StoredCard StoredCard { get; set; } = null!;

	/// <summary>
	/// Any status other than these three falls back to the default colour with an empty tooltip.
	/// </summary>
	private Color ChipColor => StoredCard.Status switch
	{
		StoredCardStatus.Valid => Color.Success,
		StoredCardStatus.Expiring => Color.Warning,
		StoredCardStatus.Expired => Color.Error,
		_ => Color.Default
	};

	/// <summary>
	/// For example, a Valid card with DaysUntilExpiration 40 gives "Card will expire in 40 days",
	/// while an Expired card ignores the day count.
	/// </summary>
	private string TooltipText => StoredCard.Status switch
	{
		StoredCardStatus.Valid => $"Card will expire in {StoredCard.DaysUntilExpiration} days",
		StoredCardStatus.Expiring => $"WARNING: Card expiring in {StoredCard.DaysUntilExpiration} days",
		StoredCardStatus.Expired => "Card is past expiration date. Update expiry date",
		_ => string.Empty
	};

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudTooltip>(0);
		builder.AddAttribute(1, "Text", TooltipText);
		// The chip is the tooltip's child content, so hovering over the chip shows TooltipText.
		builder.AddAttribute(2, "ChildContent", (RenderFragment)(tooltip =>
		{
			tooltip.OpenComponent<MudChip<string>>(3);
			tooltip.AddAttribute(4, "Label", true);
			tooltip.AddAttribute(5, "Size", Size.Small);
			tooltip.AddAttribute(6, "Color", ChipColor);
			tooltip.AddAttribute(7, "ChildContent", (RenderFragment)(chip =>
			{
				// The chip label comes from the status enum's Description extension, not from its
				// name.
				chip.AddContent(8, StoredCard.Status.Description());
			}));
			tooltip.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
