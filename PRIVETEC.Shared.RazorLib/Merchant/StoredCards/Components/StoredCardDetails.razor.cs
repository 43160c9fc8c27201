/*
 * Read-only view of one stored card, laid out as two titled MudGrid sections for card and
 * cardholder details. BuildRenderTree is built from four static helpers. Each helper wraps its
 * output in a render-tree region, so it can number its own frames from 0 while the caller gives
 * only one sequence number per call. Missing values such as a null expiration or address are
 * passed on as null text, with no placeholder.
 */
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.StoredCards;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.StoredCards.Components;

public class StoredCardDetails : ComponentBase
{
	/// <summary>
	/// Must be set by the parent; the render reads its members without a null check.
	/// </summary>
	[Parameter, EditorRequired]
	public StoredCard StoredCard { get; set; } = null!;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		AddSectionHeader(builder, 1, "Card Information");
		builder.OpenComponent<MudGrid>(2);
		builder.AddComponentParameter(3, "Class", "mb-12");
		builder.AddAttribute(4, "ChildContent", (RenderFragment)(grid =>
		{
			AddField(grid, 5, "Card Number", StoredCard.MaskedCard);
			// Two-digit month and year: a date in March 2027 shows as 03/27, and a null date
			// passes null to the field.
			AddField(grid, 6, "Expiration", StoredCard.ExpirationDate?.ToString("MM/yy"));
			// Enum values are shown through the Description extension rather than their raw names.
			AddField(grid, 7, "Card Brand", StoredCard.CardBrand.Description());
			AddField(grid, 8, "Card Type", StoredCard.CardType.Description());
		}));
		builder.CloseComponent();
		AddSectionHeader(builder, 9, "Cardholder Information");
		builder.OpenComponent<MudGrid>(10);
		builder.AddComponentParameter(11, "Class", "mb-12");
		builder.AddAttribute(12, "ChildContent", (RenderFragment)(grid =>
		{
			AddField(grid, 13, "Name", StoredCard.FullName);
			AddField(grid, 14, "Email", StoredCard.Email);
			// Address uses a full-width item instead of AddField, so both address lines stack
			// under one label; a null Address leaves both lines empty.
			grid.OpenComponent<MudItem>(15);
			grid.AddComponentParameter(16, "xs", 12);
			grid.AddAttribute(17, "ChildContent", (RenderFragment)(item =>
			{
				AddLabel(item, 18, "Address");
				AddValue(item, 19, StoredCard.Address?.AddressLine1);
				AddValue(item, 20, StoredCard.Address?.AddressLine2);
			}));
			grid.CloseComponent();
		}));
		builder.CloseComponent();
		builder.CloseElement();
	}

	private static void AddSectionHeader(RenderTreeBuilder builder, int sequence, string title)
	{
		// The region gives this helper its own sequence space, which is why it can restart at 0 on
		// every call and still be called several times from one parent with different sequence
		// numbers.
		builder.OpenRegion(sequence);
		AddLabel(builder, 0, title);
		builder.OpenComponent<MudDivider>(1);
		builder.AddComponentParameter(2, "Class", "mt-1 mb-4");
		builder.CloseComponent();
		builder.CloseRegion();
	}

	private static void AddField(RenderTreeBuilder builder, int sequence, string label, string? value)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<MudItem>(0);
		// Half width from medium screens up and full width below, so fields pair two per row on
		// wider layouts and stack on narrow ones.
		builder.AddComponentParameter(1, "md", 6);
		builder.AddComponentParameter(2, "xs", 12);
		builder.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
		{
			AddLabel(item, 4, label);
			AddValue(item, 5, value);
		}));
		builder.CloseComponent();
		builder.CloseRegion();
	}

	private static void AddLabel(RenderTreeBuilder builder, int sequence, string text)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<MudText>(0);
		builder.AddComponentParameter(1, "Class", "fw-bold");
		builder.AddComponentParameter(2, "Typo", Typo.subtitle2);
		builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(4, text)));
		builder.CloseComponent();
		builder.CloseRegion();
	}

	private static void AddValue(RenderTreeBuilder builder, int sequence, string? text)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<MudText>(0);
		builder.AddComponentParameter(1, "Typo", Typo.body2);
		// A null text renders as empty content, which is how missing fields appear.
		builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(3, text)));
		builder.CloseComponent();
		builder.CloseRegion();
	}
}
